using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager gm;

    public bool boolGameStart;
    public bool boolGameComplete;
    public bool boolGameOver;

    /// <summary>
    /// Index of the last level; completing it keeps the saved level there.
    /// </summary>
    public const int MaxLevel = 69;

    HandleMovement movement;
    Transform player;
    Transform finish;
    float startZ;

    void Awake()
    {
        gm = this;
        movement = FindObjectOfType<HandleMovement>();
        player = movement.transform;
        finish = FindObjectOfType<FinishEffect>().transform;
        startZ = player.position.z;
    }

    /// <summary>
    /// The camera refreshes the static back limit only in its FixedUpdate, which may run after
    /// this one: take it now so a run started at once is not judged by the last level's limit.
    /// </summary>
    void Start()
    {
        CameraMovement.MaxBackRangPosition = FindObjectOfType<CameraMovement>().MaxBackRangPositionGameObject.transform.position;
    }

    /// <summary>
    /// 当前关卡（从 0 开始），没有存档时为 0
    /// </summary>
    public static int GetCurLevel()
    {
        return PlayerPrefs.GetInt("CurLevel", 0);
    }

    /// <summary>
    /// Share of the run from the player's start to the finish.
    /// </summary>
    public float GetLevelProgress()
    {
        return (player.position.z - startZ) / (finish.position.z - startZ);
    }

    public static void RestartGame()
    {
        SceneManager.LoadScene("Level" + (GetCurLevel() + 1));
    }

    /// <summary>
    /// The player moves only while the game runs, as the camera does.
    /// </summary>
    void FixedUpdate()
    {
        movement.enabled = boolGameStart && !boolGameComplete && !boolGameOver;
        if (!movement.enabled)
        {
            return;
        }
        if (player.position.z < CameraMovement.MaxBackRangPosition.z)
        {
            boolGameOver = true;
            PanelManager.mInstance.OpenPanel(PanelManager.mSceneNameEnum.GameOverPanel);
        }
        else if (player.position.z >= finish.position.z)
        {
            boolGameComplete = true;
            finish.GetComponent<FinishEffect>().FinishEffectobj.SetActive(true);
            PlayerPrefs.SetInt("CurLevel", Mathf.Clamp(GetCurLevel() + 1, 0, MaxLevel));
            PanelManager.mInstance.OpenPanel(PanelManager.mSceneNameEnum.GameOverPanel);
        }
    }
}

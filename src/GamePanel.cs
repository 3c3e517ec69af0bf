/*
 * In-game header that shows the current and next level numbers and a progress bar. The numbers are
 * refreshed each time the panel is enabled, and the bar is refilled every frame from GameManager.
 */
using UnityEngine;
using UnityEngine.UI;
public class GamePanel : SceneCtrl
{
    Image ProgressImage;

    Text CurrentLevelText;
    Text NextLevelText;

    private void Awake()
    {
        ProgressImage = gameObject.FindChild<Image>("GamePanelFill");

        CurrentLevelText = gameObject.FindChild<Text>("GamePanelCurrent");
        NextLevelText = gameObject.FindChild<Text>("GamePanelNext");
    }
    // Use this for initialization
    void Start ()
    {	
	}

    private void OnEnable()
    {
        CurrentLevelText.text = (GameManager.GetCurLevel() + 1).ToString();
        // Levels are shown counting from one. A current level of 4 shows 5 and 6. A level at or
        // past MaxLevel shows MAX as the next level.
        if (GameManager.GetCurLevel() >= GameManager.MaxLevel)
        {
            NextLevelText.text = "MAX";
        }
        else
        {
            NextLevelText.text = (GameManager.GetCurLevel() + 2).ToString();
        }

    }
    // Update is called once per frame
    void Update()
    {        
        // Image.fillAmount is clamped by Unity to the range 0 to 1.
        ProgressImage.fillAmount = GameManager.gm.GetLevelProgress();
    }

    }

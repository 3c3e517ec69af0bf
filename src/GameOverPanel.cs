/*
 * Game-over screen. Its restart button resets the game and returns to the start panel, and each
 * time the screen is shown it displays the level that was reached.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class GameOverPanel : SceneCtrl
{
    Button RestartBtn;
    Text LevelText;
    private void Awake()
    {
        RestartBtn = gameObject.FindChild<Button>("RestartBtn");
        LevelText = gameObject.FindChild<Text>("LevelText");
    }
    // Use this for initialization
    void Start ()
    {
        BindButton(RestartBtn, () =>
        {
            GameManager.RestartGame();
            PanelManager.mInstance.OpenPanel(PanelManager.mSceneNameEnum.StartPanel);
            

        }, UIBase.ButtonAniType.shake);
    }
    private void OnEnable()
    {
        // GetCurLevel counts from zero, so level 0 is shown as 第 1 关.
        LevelText.text = string.Format("第 {0} 关", GameManager.GetCurLevel()+1);
    }
    // Update is called once per frame
    void Update () {
		
	}
}

/*
 * Title screen that toggles background music and starts play when the panel is clicked. SoundBtn
 * flips AudioManager.SoundSwitch, starts or stops sound 0, and swaps the on and off images.
 * OnEnable brings the images in line with the stored switch, and Start does the same for the
 * music.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class StartPanel :   SceneCtrl ,  IPointerClickHandler 
{
    Button SoundBtn;

    GameObject MusicONImg;
    GameObject MusicOffImg;



    private void Awake()
    {
        SoundBtn = gameObject.FindChild<Button>("SoundBtn");

        MusicONImg = gameObject.FindChild("MusicONImg");
        MusicOffImg = gameObject.FindChild("MusicOffImg");

    }
    private void OnEnable()
    {
        MusicONImg.SetActive(AudioManager.SoundSwitch);
        MusicOffImg.SetActive(!AudioManager.SoundSwitch);
    }
    // Use this for initialization
    void Start ()
    {
        // The switch lives in AudioManager and is not reset here, so re-entering the title screen
        // keeps the last choice.
        if (AudioManager.SoundSwitch)
        {
            AudioManager.PlaySound(0, true);            
        }
        else
        {
            AudioManager.Stop(0);
        }
        BindButton(SoundBtn, () =>
        {
            AudioManager.SoundSwitch = !AudioManager.SoundSwitch;
            if (AudioManager.SoundSwitch)
            {
                AudioManager.PlaySound(0, true);
            }
            else
            {
                AudioManager.Stop(0);
            }
            MusicONImg.SetActive(AudioManager.SoundSwitch);
            MusicOffImg.SetActive(!AudioManager.SoundSwitch);

        }, UIBase.ButtonAniType.shake);

    }

    // Update is called once per frame
    void Update () {

    }
    /// <summary>
    /// A click on the panel itself sets boolGameStart and opens GamePanel. A click on SoundBtn is
    /// handled by the button and does not reach this handler.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {

        GameManager.gm.boolGameStart = true;
        PanelManager.mInstance.OpenPanel(PanelManager.mSceneNameEnum.GamePanel);


    }
}

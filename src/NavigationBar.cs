/*
 * Fills the top navigation bar with coins, gifts, title and level, and keeps the gift button in
 * step with the coin count. At 100 coins or more the button is interactable, animated and red;
 * below that it is gray and still. The back button first closes the camera canvas and restores
 * music; otherwise it leaves the main menu camera setup or loads the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class NavigationBar : MonoBehaviour
{
    [SerializeField] private Text _coinText;
    [SerializeField] private Text _giftText;
    [SerializeField] private Text titleText;
    [SerializeField] private Text lvlText;
    [SerializeField] public Button giftButton;
    [SerializeField] public Button backButton;

    private Image giftBG;
    private Animator giftAnimation;
    private bool canOpen;
    private void Awake()
    {
        // The gift button's second child holds the background image that CheckGiftButton tints.
        giftBG = giftButton.transform.GetChild(1).GetComponent<Image>();
    }
    private void OnEnable()
    {
        // OnEnable runs before Start, so the Animator is fetched here for both.
        if(giftAnimation == null)
        {
            giftAnimation = giftButton.transform.GetChild(0).GetComponent<Animator>();
        }

        giftAnimation.SetBool("isShown", canOpen);
    }
    void Start()
    {
        if (PlayerPrefsManager.Instance != null)
        {
            // Without a PlayerPrefsManager, canOpen stays false.
            canOpen = PlayerPrefsManager.Instance.PlayerData.CurrencyData.Coins >= 100;
        }

        giftAnimation.SetBool("isShown", canOpen);
    }

    public void SetTitle(string title)
    {
        titleText.text = title;
    }
    public void SetLevel(string lvl)
    {
        lvlText.text = lvl;
    }
    public void SetCoin(int value)
    {
        _coinText.text = value.ToString();
        // Example: 120 coins enables the button with a red background, while 99 disables it with a
        // gray one.
        CheckGiftButton(value);
    }
    public void SetGift(int value)
    {
        _giftText.text = value.ToString();
    }
    public void SetGiftButton(bool active)
    {
        // Unlike CheckGiftButton, this leaves the background color as it is.
        giftButton.interactable = active;
        canOpen = active;

        giftAnimation.SetBool("isShown", canOpen);
    }

    public void OnClickHead()
    {
        var data = PlayerPrefsManager.Instance.PlayerData;
        static_audiomanager.getInstance.PlaySound("AudioSFX/button_1", transform, true, false);
        // The check uses the saved coin total, not the number shown in the bar.
        if (data.CurrencyData.Coins >= 100)
        {
            OnCameraManager.instance.ShowOnCameraCanvas(true);
            OnCameraManager.instance.ShowRewards(true);
        }
    }

    void OnClickReward(string sceneName)
    {
        TransitionManager.instance.onSceneFinishLoad -= OnClickReward;
        RewardManager.Instance.RewardCount = 1;
    }

    public void OnClickBack()
    {
        static_audiomanager.getInstance.PlaySound("AudioSFX/button_1", transform, false, false);
        // With the camera canvas open, Back only closes it and restarts the scene's music if it
        // has stopped, then returns without leaving the scene.
        if (OnCameraManager.instance.isActive)
        {
            OnCameraManager.instance.ShowOnCameraCanvas(false);
            var aSource = Application.loadedLevelName == "MainMenu" ? static_audiomanager.getInstance.GetAudioSourceFromClipsDictionary("AudioBGM/mainmenu") : static_audiomanager.getInstance.GetAudioSourceFromClipsDictionary("AudioBGM/gameover_ambient");
            if (aSource != null)
            {
                if (!aSource.isPlaying)
                {
                    static_audiomanager.getInstance.StopClips();
                    aSource.Play();
                }
            }
            return;
        }

        if (Application.loadedLevelName == "MainMenu")
        {
			if(CameraHolder.instance.gameObject.activeSelf)
		        CameraHolder.instance.SwitchSetup(true);
        }
        else
        {
            TransitionManager.instance.SceneSwitch("MainMenu");
        }

    }

    public void EnableBack(bool value)
    {
        backButton.gameObject.SetActive(value);
    }

    private void CheckGiftButton(int coins)
    {
        giftButton.interactable = (coins >= 100);
        canOpen = giftButton.interactable;
        giftAnimation.SetBool("isShown", giftButton.interactable);


        giftBG.color = (giftButton.interactable) ? Color.red : Color.gray;

    }
}

/*
 * Owns a scene-persistent canvas with its own camera and a reward panel. ShowCameraCanvas switches
 * the camera and panel together and locks the navigation gift button while they are shown.
 * ShowRewardPanel fades the panel's group over 0.75 s, tinting the camera background with the
 * panel's BG color during the fade and restoring the saved color afterwards.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class OnCameraCanvas : MonoBehaviour
{
    [SerializeField]
    private Camera _camera;

    [SerializeField]
    private GameObject _poolObject;

    [SerializeField]
    private RewardPanel _rewardPanel;
    public RewardPool rewardPool;
    public UnlockedPanelPool unlockedPanelPool;

    Color _camBG;
    public RewardPanel rewardPanel; 
    private void Awake()
    {
        DontDestroyOnLoad(this);
        // Saved so ShowRewards can put it back after each fade.
        _camBG = _camera.backgroundColor;
        rewardPanel = transform.GetChild(0).GetComponent<RewardPanel>();
    }
    /// <summary>
    /// show rewards
    /// </summary>
    public void ShowRewardPanel(bool value)
    {
        StartCoroutine(ShowRewards(value));
    }

    void OnDestroy()
    {
        Debug.LogError("Destroy");
    }

    /// <summary>
    /// shows main camera for OnCameraCanvas
    /// </summary>
    public void ShowCameraCanvas(bool value)
    {
        _camera.gameObject.SetActive(value);
        OnScreenManager.instance.navigation.giftButton.interactable = !value;
        _rewardPanel.gameObject.SetActive(value);
    }

    IEnumerator ShowRewards(bool value)
    {
        _rewardPanel.PlayBGM();
        _rewardPanel.gameObject.SetActive(true);
        _camera.backgroundColor = _rewardPanel.BG.color;

        float from = (value) ? 0 : 1;
        float to = (!value) ? 0 : 1;

        float t = 0f;
        float duration = 0.75f;

        // Input stays off during the fade and is enabled at the end only when showing.
        _rewardPanel.group.interactable = false;

        if (value)
        {
            _rewardPanel.OnEnter(100);
        }

        while (t < duration)
        {
            t += Time.deltaTime;
            yield return Yielders.EndOfFrame;
            _rewardPanel.group.alpha = Mathf.Lerp(from, to, t / duration);
        }

        _rewardPanel.group.interactable = value;
        _rewardPanel.gameObject.SetActive(value);
        _camera.backgroundColor = _camBG;
    }
}

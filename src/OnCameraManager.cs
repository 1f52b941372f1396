/*
 * Gives one manager for the camera canvas: the instance property returns the manager found in the
 * scene or creates one. On Awake it finds an OnCameraCanvas or loads one from Resources, parents
 * itself under it and starts hidden. After that, its methods forward to the canvas and its reward
 * panel.
 */
using UnityEngine;

public class OnCameraManager : MonoBehaviour
{
    private const string CameraCanvasPath = "OnScreenCanvas/OnCameraCanvas";
    //singleton
    private static OnCameraManager _instance;
    public static OnCameraManager instance
    {
        get
        {
            // A scene object is used first; a new GameObject is made only when none exists.
            _instance = _instance ?? FindObjectOfType<OnCameraManager>();
            _instance = _instance ?? new GameObject("OnCamera Manager").AddComponent<OnCameraManager>();

            return _instance;
        }
    }

    public OnCameraCanvas cameraCanvas;
    public bool isActive;
    public System.Action<bool> OnShowCanvas;
    private void Awake()
    {
        CreateCanvas();
        DontDestroyOnLoad(this);

    }

    void CreateCanvas()
    {
        OnCameraCanvas _cameraCanvas = FindObjectOfType<OnCameraCanvas>();

        if (_cameraCanvas == null)
        {
            _cameraCanvas = (Instantiate(Resources.Load(CameraCanvasPath)) as GameObject).GetComponent<OnCameraCanvas>();
        }

        transform.SetParent(_cameraCanvas.transform);
        cameraCanvas = _cameraCanvas;

        ShowOnCameraCanvas(false);
    }

    /// <summary>
    /// show rewards UI
    /// </summary>
    public void ShowRewards(bool value)
    {
        cameraCanvas.ShowRewardPanel(value);
        if (value)
        {
            OnScreenManager.instance.ShowNavigationBar(true);
        }
    }

    /// <summary>
    /// show camera canvas
    /// </summary>
    public void ShowOnCameraCanvas(bool value)
    {
        // NavigationBar.OnClickBack reads isActive to decide whether Back closes this canvas.
        isActive = value;
        cameraCanvas.ShowCameraCanvas(value);

        // Listeners hear every change, including the hide issued during Awake.
        if (OnShowCanvas != null)
        {
            OnShowCanvas(value);
        }
    }

	public void OpenFreeGift()
	{
		cameraCanvas.rewardPanel.OnClickFree();
	}

	public void InitializePool(){
		cameraCanvas.rewardPool.gameObject.SetActive(true);
		cameraCanvas.unlockedPanelPool.gameObject.SetActive(true);
	}

	public void DisableButtons(){
		cameraCanvas.rewardPanel.DisableButtons();
	}
}

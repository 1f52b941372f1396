using UnityEngine;
using System.Collections;

public delegate void OnSceneLoad (string value);

/// <summary>
/// Class containing methods for transitions between scenes.
/// </summary>
public class TransitionManager : MonoBehaviour {
	const string TransitionCanvasPath = "OnScreenCanvas/OnScreenCanvas";
	private static TransitionManager _instance = null;
	public TutorialDataManager tooltipManager { get; private set; }
	public static TransitionManager instance
	{
		get {
			_instance = _instance ?? FindObjectOfType<TransitionManager>();
			_instance = _instance ?? new GameObject("Transition Manager").AddComponent<TransitionManager>();
			return _instance;
		}
	}
	public OnScreenCanvas canvas;
	private GameObject canvasPrefab;
	public event OnSceneLoad onSceneStartLoad;
	public event OnSceneLoad onSceneFinishLoad;
	public event OnSceneLoad onNewSceneShow;
	void Awake() {
		OnScreenCanvas checker = FindObjectOfType<OnScreenCanvas>();
		canvasPrefab = Resources.Load(TransitionCanvasPath) as GameObject;
		// The overlay persists across scenes, so a second copy is only instantiated when none
		// exists yet.
		if(checker == null) {
			canvas = Instantiate(canvasPrefab).GetComponent<OnScreenCanvas>();
		} else {
			canvas = checker;
		}
		transform.parent = canvas.gameObject.transform;
		canvas.InitializeTextures();
		tooltipManager = CSVParser.ParseCSVFile<TutorialDataManager>("Data/CSV/TutorialData","TutorialList");
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Switch to another scene
	/// </summary>
	/// <param name="sceneName">Name of the <see cref="sceneName"/>.</param>
	public void SceneSwitch(string sceneName) {
		// Defaults: a 0.25 s fade plus a 0.5 s offset, so the load starts after 0.75 s.
		SceneSwitch(sceneName, 0.25f);
	}

	/// <summary>
	/// Switch to another scene within in the specified seconds (delay).
	/// </summary>
	/// <param name="sceneName">Name of the <see cref="sceneName"/>.</param>
	/// <param name="delay">Duration in seconds before switching.</param>
	public void SceneSwitch(string sceneName, float delay) {	
		SceneSwitch(sceneName,delay,0.5f);
	}

	/// <summary>
	/// Switch to another scene within in the specified seconds (delay), with offsetDelay duration before switching scene from delay duration.
	/// </summary>
	/// <param name="sceneName">Name of the <see cref="sceneName"/>.</param>
	/// <param name="delay">Duration in seconds before switching.</param>
	/// <param name="offsetDelay">Duration in seconds before the start of switching from 'delay' duration.</param>
	public void SceneSwitch (string sceneName, float delay, float offsetDelay) {
		EnableLoading(true, delay);
		StartCoroutine(DelayedSceneSwitch(sceneName, delay, offsetDelay, false));
	}

	public void SceneSwitch (string sceneName, float delay, float offsetDelay, bool withDesc, string title="", string desc="", string page="1/1") {
		EnableLoading(true, delay);
		OnScreenManager.instance.SetInfoIconSmall(string.Empty, string.Empty, false, 0f, string.Empty, true);
		// Random.Range with ints excludes its upper bound, so every tip can be chosen. An empty
		// list would fail at the indexing below.
		int index = UnityEngine.Random.Range(0, tooltipManager.TutorialList.Count);
		TutorialData currentData = tooltipManager.TutorialList[index];
		
		if(withDesc) {
			OnScreenManager.instance.SetInfoBox(currentData.Title, currentData.TipText, page, withDesc, delay);
		}
		StartCoroutine(DelayedSceneSwitch(sceneName, delay, offsetDelay, withDesc));
	}

	/// <summary>
	/// Buttons stay blocked from the start until the new scene is loaded and the offset has passed.
	/// </summary>
	IEnumerator DelayedSceneSwitch(string sceneName, float delay, float offsetDelay, bool withDesc) {
		canvas.EnableButtonBlocker(true);
		yield return Yielders.Get(delay + offsetDelay);
		if(onSceneStartLoad != null) {
			onSceneStartLoad(sceneName);
		}
		// "StageSelect" loads the MainMenu scene, but listeners are told the previous scene was
		// "StageSelect" so they can open stage selection there.
		string lastSceneName = (sceneName == "StageSelect") ? "StageSelect" : Application.loadedLevelName;
		sceneName = (sceneName == "StageSelect") ? "MainMenu" : sceneName;
		AsyncOperation async = Application.LoadLevelAsync(sceneName);
		yield return async;
		Resources.UnloadUnusedAssets();
		while (!async.isDone) {
			yield return null;
		}
		if(onSceneFinishLoad != null) {
			onSceneFinishLoad(sceneName);
		}
		yield return Yielders.Get(offsetDelay);
		canvas.EnableButtonBlocker(false);
		EnableLoading(false, delay);
		if(withDesc) {
			OnScreenManager.instance.SetInfoBox(string.Empty, string.Empty, string.Empty,false, delay);
		}
		// Waits one more step so the new scene is visible before onNewSceneShow fires.
		yield return Yielders.Get(0f);
		if(onNewSceneShow != null) {
			onNewSceneShow(lastSceneName);
		}
	}

	private void EnableLoading(bool value, float duration = 2f) {

			canvas.SetLoading(value, duration);

	}

}

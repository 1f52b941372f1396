/*
 * Drives the stage select screen. Start parses the stage, mission and zombie CSV data, adds
 * missing progress entries, spawns stageCount buttons through StageArea, sets their icons and
 * locks, and starts the menu music. A click looks up the stage by the button's name, gathers its
 * missions and zombies, and hands them to the popup before moving the player marker.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System;
using StageSelect;

public class StageSelectManager : MonoBehaviour {
	private static StageSelectManager  _instance = null ;
	public StageDatasManager StageDataManager        { get; private set; }
	public MissionDatasManager         MissionData   { get; private set; }
	public ZombiesDataManager          ZombiesManager{ get; private set; }

	[SerializeField] private TextAsset    stageDatas;
	[SerializeField] private TextAsset    missionDatas;
	[SerializeField] private Transform    stagesParent;
	[SerializeField] private Transform    stagesParentsParent;
	[SerializeField] private GameObject   stageButtonPrefab;
	[SerializeField] private int          stageCount;
	[SerializeField] private GameObject   stageButtonsGroup;
	[SerializeField] private StageArea    stageArea;


	List<StageButton>           stageButtons = new List<StageButton>();
	List<TextAsset>             stagesDatas = new List<TextAsset>();
	private bool        isUnlockAll;
	public  int         currentStage = -1;
	private PlayerPrefsManager prefsManager;
	const string STAGE_DATA_ASSETS = "Data/Stages/";

	public static StageSelectManager Instance { 
		get {
			if(_instance == null) {
				_instance = (StageSelectManager) FindObjectOfType (typeof(StageSelectManager));
			}
			// Found once with FindObjectOfType and cached; returns null while no instance is in
			// the scene.
			return _instance;
		}
	}
	
	void Awake () {
		if(stageArea == null) {
			// Falls back to the first child's StageArea when none is assigned in the inspector.
			stageArea = transform.GetChild(0).GetComponent<StageArea>();
		}
	}
	// Use this for initialization
	void Start () {

		prefsManager = PlayerPrefsManager.Instance;
		// Order matters: data must exist before buttons get icons, and buttons must exist before
		// SetIcons disables any.
		InitializeStagesAndMissions ();
		InitializeStageButtons ();
		SetIcons ();
		PlayBGM ();
	}

	private void PlayBGM () {

		AudioSource menuMusic = static_audiomanager.getInstance.GetAudioSourceFromClipsDictionary("AudioBGM/mainmenu");
		// When the clip is missing, the audio cache is cleared, clips stop, the menu clips load,
		// and this method calls itself again to play them.
		if (menuMusic != null) {
			if (!menuMusic.isPlaying) static_audiomanager.getInstance.PlayMusic("AudioBGM/mainmenu",true);
		} else {
			static_audiomanager.getInstance.ClearCache();
			static_audiomanager.getInstance.StopClips();
			PreloadAudio();
			PlayBGM();
		}

	}
	void OnDestroy () {
		for (int i=0; i < stageButtons.Count; i++) {
			stageButtons[i].OnClickStageButton -= OnClickStage;
		}
		
	}

	/// <summary>
	/// Initializing Stage and Mission Data.
	/// </summary>
	void InitializeStagesAndMissions () {
		StageDataManager = CSVParser.ParseCSVFile<StageDatasManager> ("Data/CSV/StageData", "StageList");
		StageDataManager.InitializeStages();
		MissionData = CSVParser.ParseCSVFile<MissionDatasManager> ("Data/CSV/MissionsData", "MissionDatas");
		ZombiesManager = CSVParser.ParseCSVFile<ZombiesDataManager> ("Data/CSV/ZombiesData", "ZombieList");
		RecordStages ();
	}

	void RecordStages () {
		StageProgress stageProgress = prefsManager.PlayerData.StageProgress;
		foreach (StageData stageData in StageDataManager.StageList) {
			// Only missing names get a fresh entry with no stars, so existing progress is kept.
			if (!stageProgress.Progress.ContainsKey (stageData.Name)) {
				StageProgressData spData = new StageProgressData ();
				spData.Name = stageData.Name;
				spData.IsCompleted = false;
				spData.StarCount = 0;
				stageProgress.Progress.Add (stageData.Name, spData);
			}
		}
	}


	void InitializeStageButtons () {
		// Buttons are created for stageCount, not for the list length, and index i is passed to
		// StageArea.
		for (int i = 0; i < stageCount; i++) {
			StageButton stageButton = stageArea.InstantiateButton (i);
			stageButton.OnClickStageButton += OnClickStage;
			stageButtons.Add (stageButton);
		}
	}

	void UnlockCompletedStages () {
		StageData currentStage = StageDataManager.GetCurrentStage ();
		if (currentStage != null) {
			int stageNumber = GetStageNumberByName (currentStage.Name);
			Debug.Log (stageNumber);
			for (int i = stageNumber - 1; i < stageButtons.Count; i++) {
			}
		}
	}

	void SetIcons () {
		currentStage = -1;
		for (int i = 0; i < stageCount; i++) {
			StageData stageData = StageDataManager.StageList [i];
			// Stage i pairs with mission row i by position, not through the stage's MissionList,
			// so both lists need at least stageCount rows.
			stageArea.SetIcons (MissionData.MissionDatas [i].MissionType, i, stageData.IsCompleted);
			// currentStage ends as the highest completed index, or -1 if none; e.g. stages 0 and 2
			// completed gives 2.
			currentStage = (stageData.IsCompleted) ? i : currentStage;

				// A stage stays playable up to the one after the last completed stage; with none
				// completed, only stage 1 is open.
				if (i - 1 > currentStage && !isUnlockAll) {
					// E.g. with stage 2 the last completed one, stages 0 to 3 stay enabled and i =
					// 4 is the first disabled.
					stageButtons [i].DisableButton ();
				}
		}
		stageArea.SetPlayerPosition(currentStage);
	}

	public void OnClickStage (string stageName) {
		static_audiomanager.getInstance.PlaySound("AudioSFX/button_1", transform, false, false);
		// Clicks are ignored while the player marker moves, but the click sound still plays.
		if (stageArea.isPlayerMoving)
			return;

		StageData stageData = StageDataManager.GetStageByName (stageName);

		if (stageData != null) {
			List<MissionsData> missionsData = MissionData.GetAllMissionsByStage (stageData.MissionList);
			List<ZombieData> zombiesData = ZombiesManager.GetAllZombiesByStage (stageData.ZombieList);
			// The popup opens only when the stage has both missions and zombies, while StageArea
			// still gets the click.
			if (missionsData.Count > 0 && zombiesData.Count > 0) {
				StageSelectPopup.Instance.SetPopupData (stageData, missionsData, zombiesData, 0.25f);
			}
			stageArea.OnClickStage (stageName);
		}
	}

	private int GetStageNumberByName (string stageName) {
		// Takes the first run of digits; e.g. "Stage12" gives 12, and a name with no digits makes
		// int.Parse throw.
		string numberString = Regex.Match (stageName, @"\d+").Value;
		int stageNumber = int.Parse (numberString);
		return stageNumber;
	}

	void PreloadAudio () {
		static_audiomanager audioManager = static_audiomanager.getInstance;
		audioManager.LoadAudioClips (new string[] {
			"AudioBGM/mainmenu"
		}, AudioClipType.BGM);

		audioManager.LoadAudioClips (new string[] {
			"AudioSFX/button_vehicle",
			"AudioSFX/button_weapon",
			"AudioSFX/button_1",
			"AudioSFX/car_rev2"
		}, AudioClipType.SFX);
	}

	public void EnableBackAreaButton (bool value) {
		stageArea.areaButton.gameObject.SetActive (value);
	}
}

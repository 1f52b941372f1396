using UnityEngine;
using System.Collections;

/// <summary>
/// The Game scene's start: sets up the car and the city for the stage that StageDataHolder holds,
/// and runs the countdown once the loading screen is done.
/// </summary>
public class GameManager : MonoBehaviour
{
	private const string ENDLESS_STAGE = "Endless";

	/// <summary>
	/// Only the city reports to the loading screen, once it is generated.
	/// </summary>
	private const int LOADING_ITEMS = 1;

	private static GameManager _instance;
	public static GameManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = GameObject.FindObjectOfType(typeof(GameManager)) as GameManager;
			}
			return _instance;
		}
	}

	private void Start()
	{
		StageData stage = StageDataHolder.Instance.StageData;

		CityManager.Instance.isEndless = stage.StageType == ENDLESS_STAGE;

		LoadingScreen.Instance.SetLoadingItems(LOADING_ITEMS);
		LoadingScreen.Instance.OnDoneLoading += OnDoneLoading;

		CarManager.Instance.SetUpCar();
		CityManager.Instance.InitializeCity(stage.StageLength, StageDataHolder.Instance.Missions);
	}

	private void OnDoneLoading()
	{
		// The loading screen outlives this scene, so the handler is removed after its one use.
		LoadingScreen.Instance.OnDoneLoading -= OnDoneLoading;
		StartCoroutine(StartStage());
	}

	private IEnumerator StartStage()
	{
		yield return StartCoroutine(OnScreenManager.instance.canvas.CountDownIEnum());
		CarManager.Instance.InitializeCar();
		EnemyManager.Instance.SpawnStageZombies();
	}

	/// <summary>
	/// Points the car's mission navigator at the main mission block's event.
	/// </summary>
	public void GetMissionDirectionAstar()
	{
		MissionNavigator.Instance.target = CityManager.Instance.mainMissionBlock.GetEvent().transform.position;
		MissionNavigator.Instance.Initialize();
	}
}

using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Single persistent loading screen that counts loaded items and hides itself when all have
/// reported.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
    public static LoadingScreen Instance { get; private set; }

    [SerializeField] private GameObject loadingGroup;
    [SerializeField] private CanvasGroup loadingTextFader;

    private bool isLoading = false;
    private int itemsToLoad;
    private int itemsToLoadCount;

    public float ProgressValue { get; private set; }
    public float fadeSpeed = 5;
    bool fadeIn = true;
    public Action OnDoneLoading;
    private void Awake()
    {
        // A second copy destroys itself so the first instance stays the only one.
        if (Instance)
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
        Instance = this;	
    }

    void Update()
    {
        if (isLoading)
        {
            AnimateLoading();
        }
    }

    /// <summary>
    /// Set the amount of items to be loaded.
    /// </summary>
    public void SetLoadingItems(int itemsToLoad)
    {
        this.itemsToLoad = itemsToLoad;
    }

    void Reset()
    {
        itemsToLoad = 0;
        itemsToLoadCount = 0;
        ProgressValue = 0f;
    }

    /// <summary>
    /// Show the loading screen
    /// </summary>
    /// <param name="sceneName">the scene to be loaded after this</param>
    /// <param name="show">Show the loading screen or hide it?</param>
    public void Show(string sceneName = null, bool show = true)
    {
        // Hiding clears the counters and raises OnDoneLoading before the group is turned off.
        if (!show)
        {
            loadingTextFader.alpha = 0;
            Reset();

            if(OnDoneLoading != null) { OnDoneLoading(); }
        }

        isLoading = show;
        loadingGroup.SetActive(show);

        if (show)
            StartCoroutine(LoadScene(sceneName));
    }

    /// <summary>
    /// Counts a loaded item and hides the loading screen
    /// once all items are loaded.
    /// </summary>
    public void ItemLoaded(string n = null)
    {
        Debug.Log(itemsToLoad);

        // Hides on the call that brings the count to itemsToLoad, e.g. with 3 items the third call
        // hides. With 0 or 1 items the first call hides.
        if (itemsToLoadCount + 1 < itemsToLoad)
        {
            itemsToLoadCount++;
        }
        else
        {
            Show(null,false);
        }
    }

    void AnimateLoading()
    {
        // The alpha bounces between 0 and 1 at one unit per second; the clamp makes the exact 0
        // and 1 checks reachable.
        if (loadingTextFader.alpha == 0f) fadeIn = true;
        else if (loadingTextFader.alpha == 1f) fadeIn = false;

        if (fadeIn) loadingTextFader.alpha += Time.deltaTime;
        else loadingTextFader.alpha -= Time.deltaTime;

        loadingTextFader.alpha = Mathf.Clamp(loadingTextFader.alpha, 0f, 1f);
    }

    IEnumerator LoadScene(string sceneName)
    {
        Application.LoadLevelAsync(sceneName);

        yield return null;
    }
}

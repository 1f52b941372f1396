/*
 * Drives the running game through GameRun, Engine and Host to check scene transitions, the
 * on-screen overlay, the loading screen and the audio cache. Each test starts a scene, then calls
 * singletons such as TransitionManager.instance or OnScreenManager.instance and steps frames
 * before reading state. UI objects are found by path under the cloned overlay canvas, so renaming
 * or moving a child there breaks the lookups.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OverlayTests
{
	/// <summary>
	/// Resolves a path relative to the cloned OnScreenCanvas root and returns its Text component.
	/// </summary>
	static Text TextAt(string path) { return Host.Find("OnScreenCanvas(Clone)/" + path).GetComponent<Text>(); }

	[Fact]
	public void ASceneSwitchRaisesItsEventsInOrderAndFreesTheButtons()
	{
		GameRun.Start("MainMenu");
		List<string> seen = new List<string>();
		TransitionManager transitions = TransitionManager.instance;
		// Each handler records its event as text so the order of all three can be compared at
		// once; the finish entry also records which level is loaded at that moment.
		transitions.onSceneStartLoad += s => seen.Add("start " + s);
		transitions.onSceneFinishLoad += s => seen.Add("finish " + s + " in " + Application.loadedLevelName);
		transitions.onNewSceneShow += s => seen.Add("show " + s);

		transitions.SceneSwitch("StageSelect");
		// The blocker is already active when SceneSwitch returns, before any frame runs.
		Assert.True(transitions.canvas.blocker.gameObject.activeSelf);
		GameRun.Until(() => seen.Count == 3);

		// The finish event carries the old scene name and fires while MainMenu is still loaded,
		// before the show event for the new scene.
		Assert.Equal(new[] { "start StageSelect", "finish MainMenu in MainMenu", "show StageSelect" }, seen);
		Assert.False(transitions.canvas.blocker.gameObject.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheCurtainHoldsFromBootToTheMenuUntilTheSwitchFadesIt()
	{
		GameRun.Start("Loader");
		GameRun.Until(() => Application.loadedLevelName == "MainMenu");
		OnScreenCanvas overlay = TransitionManager.instance.canvas;
		CanvasGroup curtain = overlay.loading.GetComponent<CanvasGroup>();

		// Steps one frame at a time while the blocker is up and checks that the curtain is fully
		// opaque on each of those frames; it may fade only after the blocker drops.
		for (; overlay.blocker.gameObject.activeSelf; Engine.Frame()) Assert.Equal(1f, curtain.alpha);
		GameRun.Until(() => curtain.alpha == 0f);
	}

	[Fact]
	public void ACurtainShownWhileItLiftsStaysWithItsHead()
	{
		GameRun.Start("MainMenu");
		OnScreenCanvas overlay = TransitionManager.instance.canvas;
		// Starts lifting the curtain over one second, then after ten frames shows it again with a
		// quarter-second fade; ninety frames later it must be opaque and its first child's
		// animator must still have isShown set.
		overlay.SetLoading(false, 1f);
		Engine.Frames(10);
		overlay.SetLoading(true, 0.25f);
		Engine.Frames(90);

		Assert.Equal(1f, overlay.loading.GetComponent<CanvasGroup>().alpha);
		Assert.True(overlay.loading.transform.GetChild(0).GetComponent<Animator>().GetBool("isShown"));
	}

	[Fact]
	public void TheShadeAtOnceAndTheBarShownWhileItSlidesOutEndShown()
	{
		GameRun.Start("MainMenu");
		// A zero duration applies the shade at once, so both alphas read 1 without a frame being
		// stepped.
		OnScreenManager.instance.ShowShade(true, 0f);
		Assert.Equal(1f, Host.Find("OnScreenCanvas(Clone)/InfoCanvas/Shade").GetComponent<Image>().color.a);
		Assert.Equal(1f, Host.Find("OnScreenCanvas(Clone)/InfoCanvas/Shade/Bars").GetComponent<CanvasGroup>().alpha);

		GameObject bar = Host.Find("OnScreenCanvas(Clone)/InfoCanvas/NotificationBar");
		// Hides the bar, lets it slide for sixty frames, then shows it again; after 240 frames it
		// must be active and resting at (0, -50).
		OnScreenManager.instance.SetNotificationBar("REACH THE EXIT", false);
		Engine.Frames(60);
		OnScreenManager.instance.SetNotificationBar("REACH THE EXIT", true);
		Engine.Frames(240);
		Assert.True(bar.activeSelf);
		Assert.Equal(new Vector2(0f, -50f), bar.GetComponent<RectTransform>().anchoredPosition);
	}

	[Fact]
	public void TheTipSwitchShowsEveryTipOfTheTableInTheInfoBox()
	{
		GameRun.Start("MainMenu");
		HashSet<string> shown = new HashSet<string>();
		// Each of thirty seeds picks a tip; the set keeps distinct title and description pairs,
		// and its size must equal the tip table's count, so the seeds must reach every entry.
		for (int seed = 0; seed < 30; seed++)
		{
			UnityEngine.Random.InitState(seed);
			TransitionManager.instance.SceneSwitch("MainMenu", 0.25f, 0.5f, true);
			// No frame is stepped before reading, so the tip text is set during the SceneSwitch
			// call.
			shown.Add(TextAt("InfoCanvas/InfoBox/Title").text + ": " + TextAt("InfoCanvas/InfoBox/Description").text);
		}

		Assert.Equal(TransitionManager.instance.tooltipManager.TutorialList.Count, shown.Count);
		Assert.Contains("Gifts: Spend coins on gifts to unlock cars and weapons.", shown);
	}

	[Fact]
	public void InfoTextIsLetterSpaced()
	{
		GameRun.Start("MainMenu");
		OnScreenManager.instance.SetInfoText("WAVE 2", true, 0f);
		// Characters are joined with single spaces, so the one space in WAVE 2 becomes three: the
		// joining space, the original space, then another joining space.
		Assert.Equal("W A V E   2", TextAt("InfoCanvas/InfoText").text);
	}

	/// <summary>
	/// Failed and Success get fixed background colours, and any other icon name falls back to
	/// white; SubTextBG's size is checked for an eight-character sub text.
	/// </summary>
	[Theory]
	[InlineData("Failed", 1f, 0f, 0f)]
	[InlineData("Success", 1f, 0.921568632f, 0.0156862754f)]
	[InlineData("Unknown", 1f, 1f, 1f)]
	public void TheSmallBannerTakesItsIconColourAndAWidthByLength(string icon, float r, float g, float b)
	{
		GameRun.Start("MainMenu");
		OnScreenManager.instance.SetInfoIconSmall("MISSION DONE", icon, true, 1f, "12345678");
		Engine.Frames(80);

		Assert.Equal(new Color(r, g, b, 1f), Host.Find("OnScreenCanvas(Clone)/InfoCanvas/InfoIconTextSmall/BG").GetComponent<Image>().color);
		Assert.Equal("DONE", TextAt("InfoCanvas/InfoIconTextSmall/RightText").text);
		Assert.Equal(new Vector2(96f, 35f), Host.Find("OnScreenCanvas(Clone)/InfoCanvas/InfoIconTextSmall/SubTextBG").GetComponent<RectTransform>().sizeDelta);
	}

	[Fact]
	public void TheLoadingScreenHidesOnTheLastReportedItem()
	{
		GameRun.Start("MainMenu");
		LoadingScreen screen = LoadingScreen.Instance;
		int done = 0;
		screen.OnDoneLoading += () => done++;
		screen.Show("MainMenu");
		Engine.Frames(2);
		GameObject group = Host.Find("LoadingScreen/LoadingGroup");
		// With two items expected, the group stays visible after the first report and hides on the
		// second, raising OnDoneLoading once.
		screen.SetLoadingItems(2);

		screen.ItemLoaded("city");
		Assert.True(group.activeSelf);
		Assert.Equal(0, done);
		screen.ItemLoaded("car");
		Assert.False(group.activeSelf);
		Assert.Equal(1, done);
	}

	[Fact]
	public void TheGiftButtonOpensAtAHundredCoins()
	{
		GameRun.Start("MainMenu");
		Button gift = OnScreenManager.instance.navigation.giftButton;
		Image bg = gift.transform.GetChild(1).GetComponent<Image>();
		Animator pulse = gift.transform.GetChild(0).GetComponent<Animator>();

		// Ninety-nine coins leave the gift button grey, locked and without its pulse; a hundred
		// make it red, clickable and pulsing.
		OnScreenManager.instance.SetCoin(99);
		Assert.Equal("99", TextAt("NavigationBar/CoinText").text);
		Assert.False(gift.interactable || pulse.GetBool("isShown"));
		Assert.Equal(Color.gray, bg.color);
		OnScreenManager.instance.SetCoin(100);
		Assert.True(gift.interactable && pulse.GetBool("isShown"));
		Assert.Equal(Color.red, bg.color);
	}

	[Fact]
	public void TheGiftPlaysItsMusicAndBackBringsTheMenuMusicBack()
	{
		GameRun.Start("Loader");
		GameRun.Until(() => Application.loadedLevelName == "MainMenu");
		Engine.Frames(60);
		AudioSource menu = static_audiomanager.getInstance.GetAudioSourceFromClipsDictionary("AudioBGM/mainmenu");
		Assert.True(menu.isPlaying && !Host.Find("StageMap").activeSelf);

		// The gift button swaps the menu music for the rewards music, and the back button swaps
		// them back.
		Host.Click("OnScreenCanvas(Clone)/NavigationBar/GiftButton");
		AudioSource gift = static_audiomanager.getInstance.GetAudioSourceFromClipsDictionary("AudioBGM/rewards_bgm");
		Assert.True(gift.isPlaying && !menu.isPlaying);
		Engine.Frames(60);
		Host.Click("OnScreenCanvas(Clone)/NavigationBar/BackButton");
		Assert.True(menu.isPlaying && !gift.isPlaying);
	}

	[Fact]
	public void AudioClipsAreCachedByPathAndAMissingPathHasNone()
	{
		GameRun.Start("MainMenu");
		static_audiomanager audio = static_audiomanager.getInstance;
		// A path with no clip is loaded next to a real one; the real path must get an AudioSource
		// and the missing one must return null.
		audio.LoadAudioClips(new[] { "AudioSFX/button_1", "AudioSFX/no_such_clip" }, AudioClipType.SFX);
		AudioSource first = audio.GetAudioSourceFromClipsDictionary("AudioSFX/button_1");
		// Loading the same path again, and passing a null array, must keep the first cached
		// AudioSource, compared by reference.
		audio.LoadAudioClips(new[] { "AudioSFX/button_1" }, AudioClipType.SFX);
		audio.LoadAudioClips(null, AudioClipType.SFX);

		Assert.NotNull(first);
		Assert.Same(first, audio.GetAudioSourceFromClipsDictionary("AudioSFX/button_1"));
		Assert.Null(audio.GetAudioSourceFromClipsDictionary("AudioSFX/no_such_clip"));
		audio.PlayMusic("AudioBGM/mainmenu", true);
		Assert.True(audio.GetAudioSourceFromClipsDictionary("AudioBGM/mainmenu").isPlaying);
		audio.StopClips();
		Assert.False(audio.GetAudioSourceFromClipsDictionary("AudioBGM/mainmenu").isPlaying);
	}
}

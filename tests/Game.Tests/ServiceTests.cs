/*
 * Exercises the game's services one job at a time: app links, the sound manager's BGM and SE
 * channels, the save file's layout and reload, save utilities, ads, analytics, UI helper
 * components, timer and scaling utilities, and native alerts. Each test starts a scene through
 * Boot or Play from GameTest. Results are read from the Logged text the services write, from
 * component state and from the save file. EditorRestart leaves play mode and boots again, so saved
 * data is read back from disk.
 */
using System;
using System.IO;
using GoogleMobileAds.Api;
using PrefabInPrefabAsset;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Jobs 18 to 26: links, sound, save data, ads, analytics, UI helpers, utilities and alerts.
public class ServiceTests : GameTest
{
	/// <summary>
	/// Returns every AudioSource on the named child of the SoundManager object. A BGM's own source
	/// is picked by casting its Bgm value to an index.
	/// </summary>
	static AudioSource[] Sources(string kind) { return Obj("SoundManager").transform.Find(kind).GetComponents<AudioSource>(); }

	[Fact]
	public void Job18_AppLink()
	{
		Boot();
		ClearLog();
		// App buttons are picked by index and each opens its own URL. OnLink with 9 opens nothing.
		Host.Click("App", 1);
		Assert.Contains("OpenURL " + Define.UrlOizako1, Logged);
		Host.Click("App", 4);
		Assert.Contains("OpenURL " + Define.UrlOizako4, Logged);
		ClearLog();
		Obj("AppLink").GetComponent<AppLink>().OnLink(9);
		Assert.DoesNotContain("OpenURL", Logged);
	}

	[Fact]
	public void Job19_SoundManager()
	{
		// Stopping before any BGM has played does nothing.
		Frames(1);
		// Called one frame in, before Boot has played any BGM, StopBgm has to return without
		// error.
		SoundManager.Instance.StopBgm(0f);
		Boot();
		SoundManager sound = SoundManager.Instance;
		AudioSource top = Sources("Bgm")[(int)SoundManager.Bgm.Top];
		Assert.Equal(1f, top.volume, 3);
		// Halfway through the 0.5 s fade-out, after 15 frames, the volume is about 0.5. After 31
		// frames the source has stopped.
		sound.StopBgm(0.5f);
		Frames(15);
		Assert.Equal(0.5f, top.volume, 1);
		Frames(16);
		Assert.False(top.isPlaying);
		// PlayBgm fades in the same way and reaches about 0.5 after 15 frames. Pause and resume
		// change isPlaying at once.
		sound.PlayBgm(SoundManager.Bgm.Top, 0.5f);
		Frames(15);
		Assert.Equal(0.5f, top.volume, 1);
		sound.PauseBgm();
		Assert.False(top.isPlaying);
		sound.ResumeBgm();
		Assert.True(top.isPlaying);

		// A track started without a fade during a fade-out keeps playing.
		AudioSource select = Sources("Bgm")[(int)SoundManager.Bgm.Select];
		sound.StopBgm(0.5f);
		// Select is started with no fade while Top is fading out, and after 40 frames Select plays
		// at full volume 1.
		sound.PlayBgm(SoundManager.Bgm.Select, 0f);
		Frames(40);
		Assert.True(select.isPlaying);
		Assert.Equal(1f, select.volume, 3);

		// Two sources for each SE: a third call finds them busy.
		Frames(60);
		// PlaySe returns the index of the free source it used, 0 then 1, and -1 when both are
		// busy. StopSe frees source 1 at once, and source 0 has finished 30 frames later.
		Assert.Equal(0, sound.PlaySe(SoundManager.Se.Warp));
		Assert.Equal(1, sound.PlaySe(SoundManager.Se.Warp));
		Assert.Equal(-1, sound.PlaySe(SoundManager.Se.Warp));
		Assert.True(sound.PlayingSe(SoundManager.Se.Warp, 1));
		sound.StopSe(SoundManager.Se.Warp, 1);
		Assert.False(sound.PlayingSe(SoundManager.Se.Warp, 1));
		Frames(30);
		Assert.False(sound.PlayingSe(SoundManager.Se.Warp, 0));

		// With sound off in the config, PlaySe plays nothing and returns -1.
		SaveManager.Instance.Config.IsSound = false;
		Assert.Equal(-1, sound.PlaySe(SoundManager.Se.Warp));
	}

	[Fact]
	public void Job20_SaveData()
	{
		Boot();
		// The expected length is 256 + 127 * 32 + 8 bytes. The first 8 bytes read as the Int64 2,
		// and byte 8, the sound switch, is on after Boot.
		byte[] file = File.ReadAllBytes(Define.SAVE_FILE);
		Assert.Equal(256 + 127 * 32 + 8, file.Length);
		Assert.Equal(2, BitConverter.ToInt64(file, 0));
		Assert.Equal(1, file[8]);
		Assert.Equal(1, file[256 + 32]);
		Assert.Equal(0, file[256 + 64]);

		// A changed retry count survives Save, leaving play mode and booting again.
		Stages[5].RetryCount = 7;
		SaveManager.Instance.Save();
		EditorRestart();
		Assert.Equal(7, Stages[5].RetryCount);
		Assert.True(Stages[1].IsReleased);

		SaveManager.StageData copy = null;
		// Copy fills the null ref with a new StageData that holds the same values.
		SaveManager.StageData.Copy(Stages[5], ref copy);
		Assert.NotSame(Stages[5], copy);
		Assert.Equal(7, copy.RetryCount);

		// DebugStageAllClear saves every stage as cleared and released, and the next restart reads
		// that back.
		SaveManager.Instance.DebugStageAllClear();
		EditorRestart();
		Assert.All(Stages, s => Assert.True(s.IsClear && s.IsReleased));
	}

	/// <summary>
	/// Leaves play mode, starts the host again and boots, so the asserts that follow read data
	/// loaded from the save file.
	/// </summary>
	static void EditorRestart()
	{
		UnityEditor.EditorApplication.ExitPlaymode();
		Host.Start();
		Boot();
	}

	[Fact]
	public void Job21_SaveUtilities()
	{
		Boot();
		// Five stages are released and three cleared. Stage 4 counts as a key stage, and after
		// ReleaseStage stage 8 is released but 9 is not. Stages 5 and 40 are not key stages.
		SaveProgress(5, 3);
		SceneManager.LoadScene("Stage04");
		Frames(2);
		Assert.True(SaveUtility.IsKeyStage());
		Assert.Equal(3, SaveUtility.GetClearStageNum());
		SaveUtility.ReleaseStage();
		Assert.True(Stages[8].IsReleased);
		Assert.False(Stages[9].IsReleased);

		SceneManager.LoadScene("Stage05");
		Frames(2);
		Assert.False(SaveUtility.IsKeyStage());
		SceneManager.LoadScene("Stage40");
		Frames(2);
		Assert.False(SaveUtility.IsKeyStage());
	}

	[Fact]
	public void Job22_Ads()
	{
		// With the static banner view cleared, the first frame logs the footer banner being
		// created at the bottom. Interstitials stay disabled through Top and are enabled once a
		// stage loads.
		AdMobBanner.BannerView = null;
		Frames(1);
		Assert.Contains("BannerView YOUR_ADMOB_FOOTER_ID created Banner 320x50 at Bottom", Logged);
		Assert.True(AdInterstitial.IsDisable);
		Boot();
		Assert.True(AdInterstitial.IsDisable);
		SceneManager.LoadScene("Stage01");
		Frames(2);
		Assert.False(AdInterstitial.IsDisable);

		AdInterstitial.LoadAd();
		ClearLog();
		// Show displays the loaded ad, destroys it and loads a new one, so the held ad changes and
		// the last log line is the new load.
		InterstitialAd shown = AdInterstitial.interstitialAd;
		AdInterstitial.Show(AdInterstitial.Type.Default);
		Assert.Contains("YOUR_ADMOB_INTERSTITIAL_ID shown", Logged);
		Assert.Contains("YOUR_ADMOB_INTERSTITIAL_ID destroyed", Logged);
		Assert.NotSame(shown, AdInterstitial.interstitialAd);
		Assert.EndsWith("YOUR_ADMOB_INTERSTITIAL_ID loaded", Logged.Trim());

		// Each type has its place; a new type needs a new banner.
		foreach (var place in new[] { (AdRectangle.AdType.Center, "Center"), (AdRectangle.AdType.Clear, "Bottom"), (AdRectangle.AdType.GameOver, "90,1000") })
		{
			ClearLog();
			// Center, Clear and GameOver place the rectangle at Center, Bottom and 90,1000. A
			// second Show of the same type creates nothing.
			AdRectangle.Show(place.Item1);
			Assert.Contains("YOUR_ADMOB_RECT_ID created MediumRectangle 300x250 at " + place.Item2, Logged);
			ClearLog();
			AdRectangle.Show(place.Item1);
			Assert.DoesNotContain("created", Logged);
		}

		ClearLog();
		AdRectangle2.Show();
		Assert.Contains("YOUR_ADMOB_FOOTER_RECT_ID created MediumRectangle 300x250 at Center", Logged);
		// AdRectangle2's rect list has index 1 at 90,585, sized 900 by 750, and index 2 at y 1170.
		Assert.Equal(new Rect(90, 585, 900, 750), AdRectangle2.RectList[1]);
		Assert.Equal(1170f, AdRectangle2.RectList[2].y);

		ClearLog();
		AdADGRectangle.Show();
		// The ADG rectangle logs its init with margin 0,0,0,585 and then show. Hide logs a load
		// and then a hide.
		Assert.Contains("ADG init YOUR_ADG_RECT_ID FREE 300x250 x 30 scale 1 margin 0,0,0,585", Logged);
		Assert.Contains("ADG show", Logged);
		AdADGRectangle.Hide();
		Assert.EndsWith("ADG load" + Environment.NewLine + "ADG hide", Logged.Trim());
		GameObject adg = new GameObject("AdADGRectangle", typeof(AdADGRectangle));
		ClearLog();
		// A failed-to-receive message sent to a new AdADGRectangle object only logs another load.
		adg.SendMessage("ADGFailedToReceiveAd", "no fill");
		Assert.Equal("ADG load", Logged.Trim());

		ClearLog();
		// Creating an AdBanner object logs no error on its first frame.
		new GameObject("AdBanner", typeof(AdBanner));
		Frames(1);
		Assert.DoesNotContain("Error", Logged);
	}

	[Fact]
	public void Job23_Analytics()
	{
		Boot();
		ClearLog();
		// Each analytics call runs in its own session: start, then the screen or event line, then
		// stop.
		Utility.AnalyticsScene("Help");
		Utility.AnalyticsEvent("Game", "Share", "Stage:3", 1);
		Assert.Equal(string.Join(Environment.NewLine, "Analytics session start", "Analytics screen Help", "Analytics session stop",
			"Analytics session start", "Analytics event Game/Share/Stage:3/1", "Analytics session stop"), Logged.Trim());
	}

	[Fact]
	public void Job24_UiHelpers()
	{
		Boot();
		GameObject button = new GameObject("Button", typeof(Button), typeof(ButtonCustom));
		GameObject label = Host.Make("Label", button, typeof(Text), typeof(ButtonText));
		Frames(1);
		// ButtonCustom sets the pressed colour's red to about 0.2118 and removes itself.
		// ButtonText dims the child label to alpha 0.125 while the button is not interactable and
		// restores white when it is.
		Assert.Equal(0.2118f, button.GetComponent<Button>().colors.pressedColor.r, 4);
		Assert.Null(button.GetComponent<ButtonCustom>());
		button.GetComponent<Button>().interactable = false;
		Frames(1);
		Assert.Equal(0.125f, label.GetComponent<Text>().color.a);
		button.GetComponent<Button>().interactable = true;
		Frames(1);
		Assert.Equal(Color.white, label.GetComponent<Text>().color);

		// The EffectDie clone removes itself after about a second: it is there after 59 frames and
		// gone after 62.
		GameObject effect = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("EffectDie"));
		Frames(59);
		Assert.NotNull(Obj("EffectDie(Clone)"));
		Frames(3);
		Assert.Null(Obj("EffectDie(Clone)"));

		GameObject layered = new GameObject("Layered", typeof(SpriteRenderer), typeof(MeshRenderer), typeof(SortingLayer));
		layered.GetComponent<SortingLayer>().LayerName = "UI";
		layered.GetComponent<SortingLayer>().OrderInLayer = 3;
		// SortingLayer applies its layer name and order to every Renderer on the object, both the
		// sprite and the mesh.
		Assert.All(layered.GetComponents<Renderer>(), r => Assert.True(r.sortingLayerName == "UI" && r.sortingOrder == 3));

		GameObject dummy = new GameObject("Dummy", typeof(VirtualPrefab));
		GameObject marker = new GameObject(">PrefabInPrefab Dummy", typeof(VirtualPrefab));
		// After one frame each VirtualPrefab component is gone. The plain object survives, while
		// the one named ">PrefabInPrefab Dummy" is destroyed.
		Frames(1);
		Assert.Null(dummy.GetComponent<VirtualPrefab>());
		Assert.True(dummy != null);
		Assert.True(marker == null);

		Play();
		Animator swim = Obj("Sprite").GetComponent<Animator>();
		// Holding the mouse for 40 frames speeds the swim animation past 4. Ninety frames after
		// release it is back to 1.
		Input.SetMouseButton(0, true);
		Frames(40);
		Assert.True(swim.speed > 4);
		Input.SetMouseButton(0, false);
		Frames(90);
		Assert.Equal(1f, swim.speed);
	}

	[Fact]
	public void Job25_Utility()
	{
		Boot();
		int calls = 0;
		// The 1 s timer counts only scaled time. Thirty frames, then 100 paused frames, then 29
		// more make 59 running frames and it has not fired. Two more frames fire it once, and it
		// does not repeat.
		Utility.SetTimer(1.0f, () => calls++);
		Frames(30);
		Time.timeScale = 0;
		Frames(100);
		Time.timeScale = 1;
		Frames(29);
		Assert.Equal(0, calls);
		Frames(2);
		Assert.Equal(1, calls);
		Frames(60);
		Assert.Equal(1, calls);

		// GetRandom(1, 4) stays within 1 to 3, so the upper bound is excluded.
		for (int i = 0; i < 50; ++i) Assert.InRange(Utility.GetRandom(1, 4), 1, 3);
		// One second after the Unix epoch in UTC is 1000 milliseconds.
		Assert.Equal(1000, Utility.UnixMilliseconds(new DateTime(1970, 1, 1, 0, 0, 1, DateTimeKind.Utc)));
		Assert.Equal(100, Utility.ScalingWidth(100));
		Assert.Equal(0.5f, Utility.ScalingHeightAspect(0.5f), 4);

		// Density reads 3 both before and after the change to 720 by 1280. At that size a height
		// of 100 scales to 66, and 1080 by 1920 is set back for the tests that follow.
		Assert.Equal(3f, Utility.GetDensity());
		Screen.SetResolution(720, 1280, true);
		Assert.Equal(3f, Utility.GetDensity());
		Assert.Equal(66, Utility.ScalingHeight(100));
		Screen.SetResolution(1080, 1920, true);
	}

	[Fact]
	public void Job26_Alert()
	{
		Play();
		int decided = 0, cancelled = 0;
		ClearLog();
		UIManager.Instance.ShowAlert("Retry?", "Yes", "No", () => decided++, () => cancelled++);
		// ShowAlert logs the native alert with the Manager object's SendMessageAlert as its
		// callback. A message of 0 runs the decide action and closes the alert, and 1 runs the
		// cancel action.
		Assert.Contains("Alert Retry? [Yes] [No] -> Manager.SendMessageAlert", Logged);
		Assert.True(UIManager.Instance.IsShowAlert);
		Obj("Manager").SendMessage("SendMessageAlert", "0");
		Assert.Equal(1, decided);
		Assert.False(UIManager.Instance.IsShowAlert);
		Obj("Manager").SendMessage("SendMessageAlert", "1");
		Assert.Equal(1, cancelled);
	}
}

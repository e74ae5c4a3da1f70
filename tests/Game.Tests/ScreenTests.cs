/*
 * Walks the start-up, Top and Select screens through the GameTest host. It covers the managers and
 * save file made at launch, the Top screen's sound switch, help and start buttons, and the Select
 * screen's panels, paging, stage choice and back button. Clicks and touches go through Host and
 * time passes through Frames. Most checks read scene names, UI components and the Logged text that
 * the game's services write.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 1 to 9: the start, Top and Select.
public class ScreenTests : GameTest
{
	[Fact]
	public void Job01_Start()
	{
		// There is no Boot here. After the first frame StageManager already reports 40 stages, and
		// by the second frame Top is loaded with the save, sound and fade managers and the save
		// file on disk.
		Frames(1);
		Assert.Equal(40, StageManager.Instance.StageMax);
		SaveManager save = SaveManager.Instance;
		Frames(1);
		Assert.Equal(Config.Scene.Top, Scene);
		// The SaveManager taken after one frame is still the instance after the scene change.
		Assert.True(save == SaveManager.Instance && save != null);
		Assert.NotNull(SoundManager.Instance);
		Assert.NotNull(FadeManager.Instance);
		Assert.True(File.Exists(Define.SAVE_FILE));
	}

	[Fact]
	public void Job02_TopScreen()
	{
		AdRectangle2.BannerView = null;
		Frames(2);
		Assert.False(FadeManager.Instance.IsTransition);
		Frames(38);
		Assert.True(FadeManager.Instance.IsTransition);
		Assert.Equal("top_btn_sound_on", Obj("Setting").GetComponent<Image>().sprite.name);
		foreach (string line in new[] { "Play BgmTop", "Play SeTitle", "BannerView YOUR_ADMOB_FOOTER_ID shown", "Analytics screen Top" })
		{
			Assert.Contains(line, Logged);
		}
		// Only the footer banner is shown on Top; the rectangle ad is not.
		Assert.DoesNotContain("RECT_ID shown", Logged);
	}

	[Fact]
	public void Job03_SoundSwitch()
	{
		Boot();
		Host.Click("Setting");
		Assert.False(SaveManager.Instance.Config.IsSound);
		// Byte 8 of the save file holds the sound switch and is written at once: 0 after turning
		// sound off, 1 after turning it back on.
		Assert.Equal(0, File.ReadAllBytes(Define.SAVE_FILE)[8]);
		Assert.Equal(0.0f, SoundManager.Instance.BgmConfigVolume);
		Assert.Equal("top_btn_sound_off", Obj("Setting").GetComponent<Image>().sprite.name);
		Host.Click("Setting");
		Assert.Equal(1, File.ReadAllBytes(Define.SAVE_FILE)[8]);
		Assert.Equal(1.0f, SoundManager.Instance.BgmConfigVolume);
		Assert.Equal("top_btn_sound_on", Obj("Setting").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void Job04_Help()
	{
		Boot();
		ClearLog();
		Host.Click("Help");
		Assert.Contains("Play SeDecide", Logged);
		Host.Click("HelpClose");
		Assert.Contains("Play SeCancel", Logged);
	}

	[Fact]
	public void Job05_Start()
	{
		Boot();
		Host.Click("Start");
		Frames(1);
		// With nothing cleared yet, Start passes through Select for one frame and goes straight on
		// to Stage01.
		Assert.Equal("Select", Scene);
		Frames(1);
		Assert.Equal("Stage01", Scene);

		// Once stage 1 is cleared, Select stays.
		SaveProgress(2, 1);
		// Host.Start and Boot begin again from the saved file, so the progress just saved is what
		// the Select decision reads.
		Host.Start();
		Boot();
		Host.Click("Start");
		Frames(5);
		Assert.Equal("Select", Scene);
	}

	[Fact]
	public void Job06_SelectScreen()
	{
		Boot();
		SaveProgress(21, 1);
		// Stage 34 is released by hand while 22 to 33 stay locked, and it is saved that way, so
		// entering Select has to repair the gap.
		Stages[34].IsReleased = true;
		SaveManager.Instance.Save();
		ClearLog();
		Host.Click("Start");
		Frames(5);

		// Save repair: 34 released means 33 too.
		Assert.True(Stages[33].IsReleased);
		// Reloading from disk shows the repaired flag was saved, not only set in memory.
		SaveManager.Instance.Load();
		Assert.True(Stages[33].IsReleased);

		// These asserts take the panels in stage order. panels[0] is stage 1, cleared and perfect
		// with its baby image. panels[21] is stage 22, locked, though its hidden Unlock text
		// already reads 22.
		StagePanel[] panels = Object.FindObjectsOfType<StagePanel>();
		Assert.Equal(40, panels.Length);
		Assert.True(panels[0].transform.Find("Unlock").Find("Perfect").gameObject.activeSelf);
		Assert.False(panels[1].transform.Find("Unlock").Find("Perfect").gameObject.activeSelf);
		Assert.Equal("collection_baby_01", panels[0].ImageBaby.sprite.name);
		Assert.Null(panels[1].ImageBaby.sprite);
		Assert.True(panels[20].transform.Find("Unlock").gameObject.activeSelf);
		Assert.True(panels[21].transform.Find("Lock").gameObject.activeSelf);
		Assert.False(panels[21].transform.Find("Unlock").gameObject.activeSelf);
		Assert.Equal("22", panels[21].transform.Find("Unlock").Find("Text").GetComponent<Text>().text);

		// The highest released stage, 34, is on page 2.
		Assert.Equal(-1080f, Obj("Content").transform.localPosition.x);
		// On the last page Prev is enabled and Next is disabled.
		Assert.True(Obj("Prev").GetComponent<Button>().interactable);
		Assert.False(Obj("Next").GetComponent<Button>().interactable);
		foreach (string line in new[] { "Play BgmSelect", "BannerView YOUR_ADMOB_FOOTER_ID shown", "Analytics screen Select" })
		{
			Assert.Contains(line, Logged);
		}
	}

	[Fact]
	public void Job07_SelectPaging()
	{
		Boot();
		SaveProgress(2, 1);
		Host.Click("Start");
		Frames(2);
		Transform content = Obj("Content").transform;

		// Each page move settles within 30 frames. Next lands at -1080 and disables itself, and
		// Prev returns to 0 and disables itself.
		Host.Click("Next");
		Frames(30);
		Assert.Equal(-1080f, content.localPosition.x);
		Assert.False(Obj("Next").GetComponent<Button>().interactable);
		Host.Click("Prev");
		Frames(30);
		Assert.Equal(0f, content.localPosition.x);
		Assert.False(Obj("Prev").GetComponent<Button>().interactable);

		// A swipe released past half a page.
		content.localPosition = new Vector3(-600, 0, 0);
		// Releasing at -600, more than 540 into the 1080-wide page, settles on -1080.
		Tap();
		Frames(30);
		Assert.Equal(-1080f, content.localPosition.x);

		// A fast swipe back, and a short slow one that snaps back.
		content.localPosition = new Vector3(-1000, 0, 0);
		// A rightward velocity of 600 counts as a fast swipe back, so -1000 still returns to 0. At
		// -200 with no velocity the swipe is too short and snaps back to 0.
		Obj("ScrollView").GetComponent<ScrollRect>().velocity = new Vector2(600, 0);
		Tap();
		Frames(30);
		Assert.Equal(0f, content.localPosition.x);
		content.localPosition = new Vector3(-200, 0, 0);
		Tap();
		Frames(30);
		Assert.Equal(0f, content.localPosition.x);
	}

	[Fact]
	public void Job08_SelectToStage()
	{
		Boot();
		SaveProgress(2, 1);
		Host.Click("Start");
		Frames(2);

		// Locked panels have no button to click.
		Assert.Equal(2, Object.FindObjectsOfType<Button>().Count(b => b.name == "Unlock"));
		// Only stages 1 and 2 have Unlock buttons, so index 2 matches none and no transition
		// starts.
		Host.Click("Unlock", 2);
		Assert.False(FadeManager.Instance.IsTransition);
		ClearLog();
		// Stage 2's panel starts the fade without the decide sound, and 31 frames later Stage02 is
		// loaded.
		Host.Click("Unlock", 1);
		Assert.DoesNotContain("SeDecide", Logged);
		Frames(31);
		Assert.Equal("Stage02", Scene);
	}

	[Fact]
	public void Job09_Back()
	{
		Boot();
		SaveProgress(2, 1);
		Host.Click("Start");
		Frames(2);
		ClearLog();
		// Back plays the decide sound and returns to Top on the next frame.
		Host.Click("Back");
		Assert.Contains("Play SeDecide", Logged);
		Frames(1);
		Assert.Equal(Config.Scene.Top, Scene);
	}
}

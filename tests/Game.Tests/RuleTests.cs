/*
 * Checks edge cases of the game's rules against real scenes, through the shared GameTest helpers.
 * It covers repeat and last-stage clears and their saved retry counts, a jump from the last stage,
 * the Select start page, warp pairing and cooldown, touches and clicks that must be ignored, the
 * review prompt, and BGM handling. Each test starts from Boot or Play and moves time on with
 * Frames. Asserts therefore read state only after the frames that a scene load, fade or timer
 * needs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The rules the jobs rest on, and the harmless mistakes the code checks for.
public class RuleTests : GameTest
{
	/// <summary>
	/// Loads a stage by scene name and waits two frames, so the scene's objects have started before
	/// the test queries them.
	/// </summary>
	static void Load(string stage)
	{
		SceneManager.LoadScene(stage);
		Frames(2);
	}

	[Fact]
	public void StageClear_FirstRepeatAndLast()
	{
		Boot();
		Load("Stage03");
		// The retry count is read from GameManager at clear time. Here 4 becomes stage 3's saved
		// count, and the clear releases stage 4.
		GameManager.RetryCount = 4;
		SaveUtility.StageClear();
		Assert.True(Stages[3].IsClear && Stages[4].IsReleased);
		Assert.Equal(4, Stages[3].RetryCount);

		// A repeat clear keeps the lowest retry count.
		Stages[3].IsGrow = true;
		// A worse count of 6 leaves 4 in place but still resets IsGrow. A better count of 1 then
		// replaces it.
		GameManager.RetryCount = 6;
		SaveUtility.StageClear();
		Assert.Equal(4, Stages[3].RetryCount);
		Assert.False(Stages[3].IsGrow);
		GameManager.RetryCount = 1;
		SaveUtility.StageClear();
		Assert.Equal(1, Stages[3].RetryCount);

		// Stage 40 is the last stage: clearing it marks it clear but releases no stage 41.
		Load("Stage40");
		SaveUtility.StageClear();
		Assert.True(Stages[40].IsClear);
		Assert.False(Stages[41].IsReleased);
	}

	[Fact]
	public void StageJumps_StayOnTheLastStage()
	{
		Boot();
		Load("Stage40");
		Assert.False(Obj("Canvas").FindObject("Next").GetComponent<Button>().interactable);
		GameManager.RetryCount = 3;
		// On the last stage the jump reloads Stage40 instead of moving on, and the retry count
		// still drops from 3 to 0.
		StageManager.Instance.JumpNextStage();
		Frames(1);
		Assert.Equal("Stage40", Scene);
		Assert.Equal(0, GameManager.RetryCount);
		Assert.Equal(40, StageManager.Instance.StageNo);
	}

	[Fact]
	public void SelectStartPage_ByHighestReleasedStage()
	{
		foreach (int released in new[] { 20, 21 })
		{
			Restart();
			Boot();
			SaveProgress(released, 1);
			Host.Click("Start");
			Frames(2);
			// The Select page follows the highest released stage: 20 keeps the content at x 0,
			// while 21 moves it one page, to -1080.
			Assert.Equal(released > 20 ? -1080f : 0f, Obj("Content").transform.localPosition.x);
		}
	}

	[Fact]
	public void Warp_PairsAndCooldown()
	{
		Boot();
		Load("Stage01");
		GimmickWarp warpIn = Obj("WarpIn").GetComponent<GimmickWarp>();
		GimmickWarp warpOut = Obj("WarpOut").GetComponent<GimmickWarp>();
		Assert.Same(warpOut, WarpManager.Instance.GetPair(warpIn));
		Assert.Same(warpIn, WarpManager.Instance.GetPair(warpOut));
		// Changing the exit's No breaks the pair, and GetPair then returns the gate that was
		// passed in.
		warpOut.No = 2;
		Assert.Same(warpIn, WarpManager.Instance.GetPair(warpIn));

		// The first GetInteval call returns 0 and the next returns 0.1. Six frames later it is
		// still about 0.1, and after 30 more it is back to 0.
		Assert.Equal(0f, WarpManager.Instance.GetInteval(warpIn));
		Assert.Equal(0.1f, WarpManager.Instance.GetInteval(warpIn), 4);
		Frames(6);
		Assert.Equal(0.1f, WarpManager.Instance.GetInteval(warpIn), 2);
		Frames(30);
		Assert.Equal(0f, WarpManager.Instance.GetInteval(warpIn));

		// Before the first tap a gate does nothing.
		Host.Touch("WarpIn");
		// The game has not started without a tap, so after 40 frames the player is still away from
		// the gate.
		Frames(40);
		Assert.NotEqual(warpIn.transform.position.x, Obj("Player").transform.position.x);
	}

	[Fact]
	public void TutorialSign_IgnoredBeforeTheGameStarts()
	{
		Boot();
		Load("Stage01");
		// The sign is touched before the first tap: it stays in the scene and time keeps running
		// at scale 1.
		Host.Touch("Sign");
		Assert.NotNull(Obj("Sign"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Review_AtTheClearCountsOnly()
	{
		// Stages cleared before, the review already given, and whether the count is one of 10, 20, 32.
		foreach (var clear in new[] { (9, false, true), (10, false, false), (9, true, true) })
		{
			Restart();
			// Each case plays the stage after the cleared count, so reaching its goal adds one: 9
			// cleared gives 10, a review count, and 10 gives 11, which is not.
			Play("Stage" + (clear.Item1 + 1).ToString("00"));
			SaveProgress(clear.Item1, clear.Item1);
			SaveManager.Instance.Config.IsReview = clear.Item2;
			ClearLog();
			Host.Touch("Goal");
			Frames(240);
			// The review line is logged only at a review count that has not been reviewed yet.
			// Interstitials are turned off at every review count, reviewed or not.
			Assert.Equal(clear.Item3 && !clear.Item2, Logged.Contains("Review " + Define.TEXT_REVIEW));
			Assert.Equal(clear.Item3, AdInterstitial.IsDisable);
		}
	}

	[Fact]
	public void PopupButtons_ActOnlyOnAClearScreen()
	{
		Play();
		Host.Touch("Wall");
		Frames(32);
		// With a black-out fade under way the Retry click is ignored. The count stays 0, and 31
		// frames on the scene is still Stage01 with the fade image fully opaque.
		FadeManager.Instance.BlackOut(0.5f, null);
		Host.Click("Retry");
		Assert.Equal(0, GameManager.RetryCount);
		Frames(31);
		Assert.Equal("Stage01", Scene);
		Assert.Equal(1f, FadeManager.Instance.GetComponent<Image>().color.a);
	}

	[Fact]
	public void Sound_SameBgmAndMuted()
	{
		Boot();
		ClearLog();
		// Asking for the BGM that is already playing logs no new Play line.
		SoundManager.Instance.PlayBgm(SoundManager.Bgm.Top, 0.5f);
		Assert.DoesNotContain("Play", Logged);
		Host.Click("Setting");
		// With sound switched off through Setting, stopping the BGM sets PlayingBgm to None and
		// the first Bgm source's volume to 0, yet that source is still playing.
		SoundManager.Instance.StopBgm(0.5f);
		Frames(60);
		Assert.Equal(SoundManager.Bgm.None, SoundManager.Instance.PlayingBgm);
		Assert.Equal(0f, Obj("SoundManager").transform.Find("Bgm").GetComponents<AudioSource>()[0].volume);
		Assert.True(Obj("SoundManager").transform.Find("Bgm").GetComponents<AudioSource>()[0].isPlaying);
	}
}

/*
 * Plays stages from start to finish: the loading phase and first tap, swimming physics, each cause
 * of death, retry, the goal and clear screen, moving on from it, sharing, and the gimmicks a stage
 * holds. Play from GameTest brings a stage into the running state, and Host touches and leaves
 * named colliders. Asserts read GameManager's status, the player's Rigidbody2D and the Logged text
 * after a counted number of frames.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Jobs 10 to 17: playing a stage.
public class StageTests : GameTest
{
	/// <summary>
	/// Looked up again on each use, so it follows whichever Player object is current.
	/// </summary>
	static Rigidbody2D Body { get { return Obj("Player").GetComponent<Rigidbody2D>(); } }
	/// <summary>
	/// FindObject also returns inactive children, which the checks on closed popups need.
	/// </summary>
	static GameObject Popup(string name) { return Obj("Canvas").FindObject(name); }

	[Fact]
	public void Job10_StageStart()
	{
		Boot();
		// With loading enabled the stage spends 30 frames in Loading before None. The player's
		// Animator then runs about 60 more frames and stops, and only a tap moves the status to
		// Game.
		GameManager.IsLoadingEnable = true;
		SceneManager.LoadScene("Stage01");
		Frames(1);
		Assert.Equal(GameManager.Status.Loading, GameManager.Instance.GameStatus);
		Frames(30);
		Assert.Equal(GameManager.Status.None, GameManager.Instance.GameStatus);
		Assert.True(Obj("Player").GetComponent<Animator>().enabled);
		Frames(61);
		Assert.False(Obj("Player").GetComponent<Animator>().enabled);
		Tap();
		Assert.Equal(GameManager.Status.Game, GameManager.Instance.GameStatus);

		Transform cam = Camera.main.transform;
		Frames(60);
		// After 60 frames of play the camera is past x 0.4 and level with or ahead of the player.
		// The background sits at -0.2 times the camera's x.
		Assert.True(cam.position.x > 0.4f);
		Assert.True(cam.position.x >= Obj("Player").transform.position.x);
		Assert.Equal(-cam.position.x * 0.2f, Obj("BackGround").transform.localPosition.x, 3);
		// The first bubble is active and the water texture has scrolled away from zero.
		Assert.True(Obj("Bubble").transform.GetChild(0).gameObject.activeSelf);
		Assert.NotEqual(Vector2.zero, Obj("Water").GetComponent<MeshRenderer>().material.GetTextureOffset("_MainTex"));
	}

	[Fact]
	public void Job11_Swimming()
	{
		Play();
		SpriteRenderer sprite = Obj("Sprite").GetComponent<SpriteRenderer>();
		Player player = Obj("Player").GetComponent<Player>();
		Input.SetMouseButton(0, true);
		// Pressing shows the swim sprite on the first frame and the normal one again after 8
		// frames.
		Frames(1);
		Assert.Same(player.SwimImage, sprite.sprite);
		Frames(7);
		Assert.Same(player.NormalImage, sprite.sprite);
		Frames(200);
		// Capped before each physics step, which adds one step's push.
		Assert.InRange(Body.velocity.y, 9.0f, 9.5f);
		// Held for 200 frames, the player moves at 3.7 to 3.9 forward, and the sprite's up points
		// left. Once released, the player is falling within 60 frames.
		Assert.InRange(Body.velocity.x, 3.7f, 3.9f);
		Assert.True(Obj("Player").transform.up.x < 0);
		Input.SetMouseButton(0, false);
		Frames(60);
		Assert.True(Body.velocity.y < 0);
	}

	[Fact]
	public void Job12_Death()
	{
		// Each cause runs from a fresh restart: touching a wall, a Dossun or a dead object, or
		// being left behind by a camera moved to x 20.
		foreach (string cause in new[] { "Wall", "Dossun", "Dead", "left" })
		{
			Restart();
			Play();
			ClearLog();
			if (cause == "left") Camera.main.transform.position = new Vector3(20, 0, -10);
			else Host.Touch(cause);
			// One frame after death the effect, the hit sprite and the die sound are there.
			// Thirty-three frames after, the player is gone, the status is GameOver, the footer
			// banner is hidden and the rectangle is shown.
			Frames(1);
			Assert.NotNull(Obj("EffectDie(Clone)"));
			Assert.Equal("game_image_chara_hit", Obj("Sprite").GetComponent<SpriteRenderer>().sprite.name);
			Assert.Contains("Play SeDie", Logged);
			Frames(32);
			Assert.Null(Obj("Player"));
			Assert.Equal(GameManager.Status.GameOver, GameManager.Instance.GameStatus);
			Assert.True(Popup("GameOver").activeInHierarchy);
			Assert.Contains("YOUR_ADMOB_FOOTER_ID hidden", Logged);
			Assert.Contains("YOUR_ADMOB_RECT_ID shown", Logged);
		}
	}

	[Fact]
	public void Job13_Retry()
	{
		Play();
		Host.Touch("Wall");
		Frames(31);
		GameManager before = GameManager.Instance;
		// Retry adds one retry at once. It reloads Stage01 31 frames later with a new GameManager
		// and the GameOver popup closed.
		Host.Click("Retry");
		Assert.Equal(1, GameManager.RetryCount);
		Frames(31);
		Assert.Equal("Stage01", Scene);
		Assert.NotSame(before, GameManager.Instance);
		Assert.False(Popup("GameOver").activeInHierarchy);
	}

	[Fact]
	public void Job14_Goal()
	{
		Play();
		GameManager.RetryCount = 2;
		ClearLog();
		Host.Touch("Goal");
		// Touching the goal twice, with a leave between, logs the goal sound only once and enters
		// ClearEvent.
		Host.Leave("Goal");
		Host.Touch("Goal");
		Assert.Equal(GameManager.Status.ClearEvent, GameManager.Instance.GameStatus);
		Assert.Equal(2, Logged.Split("Play SeGoal").Length);
		AudioSource bgm = Obj("SoundManager").transform.Find("Bgm").GetComponents<AudioSource>()[(int)SoundManager.Bgm.Game];
		// During the clear event the game BGM is fading, so its volume is between 0.1 and 0.9
		// after 60 frames.
		Frames(60);
		Assert.InRange(bgm.volume, 0.1f, 0.9f);
		Frames(180);
		// By 240 frames after the goal the clear popup is up with Next enabled. The retry count of
		// 2 goes into the analytics event, and stage 1 is saved clear with 2 retries, stage 2
		// released and stage 3 not.
		Assert.True(Popup("Clear").activeInHierarchy);
		Assert.True(Popup("Next").GetComponent<Button>().interactable);
		Assert.Contains("Analytics event Game/Clear/Stage:1/2", Logged);
		Assert.Contains("YOUR_ADMOB_RECT_ID created MediumRectangle 300x250 at Bottom", Logged);
		Assert.DoesNotContain("Review", Logged);
		SaveManager.Instance.Load();
		Assert.True(Stages[1].IsClear);
		Assert.Equal(2, Stages[1].RetryCount);
		Assert.True(Stages[2].IsReleased);
		Assert.False(Stages[3].IsReleased);
	}

	[Fact]
	public void Job15_FromClear()
	{
		Play();
		Host.Touch("Goal");
		Frames(240);
		// Next loads Stage02, which starts in Loading. After that stage's goal, Menu returns to
		// Select.
		Host.Click("Next");
		Frames(31);
		Assert.Equal("Stage02", Scene);
		Assert.Equal(GameManager.Status.Loading, GameManager.Instance.GameStatus);

		Frames(100);
		Tap();
		Host.Touch("Goal");
		Frames(240);
		Host.Click("Menu");
		Frames(31);
		Assert.Equal("Select", Scene);
	}

	[Fact]
	public void Job16_Share()
	{
		Play();
		Host.Touch("Goal");
		Frames(240);
		ClearLog();
		// Share writes share.png to the persistent data path and sends the text through a Twitter
		// SEND intent. OnShare(3) sends the other text after a leading 1, and Link 6 opens a store
		// page through a VIEW intent.
		Host.Click("Share");
		Frames(3);
		Assert.Contains("startActivity Intent(package=com.twitter.android, action=android.intent.action.SEND, android.intent.extra.TEXT=" + Define.SHARE_TWITTER + ", type=text/plain)", Logged);
		Assert.True(File.Exists(Application.persistentDataPath + "/share.png"));
		Obj("Canvas").GetComponent<Share>().OnShare(3);
		Frames(3);
		Assert.Contains("android.intent.extra.TEXT=1" + Define.SHARE_TWITTER_B + ",", Logged);

		Host.Click("Link", 6);
		Assert.Contains("startActivity Intent(action=android.intent.action.VIEW, data=https://play.google.com/store/apps/details?id=com.example.game7)", Logged);
	}

	[Fact]
	public void Job17_Gimmicks()
	{
		Play();
		Transform player = Obj("Player").transform;

		// Spring: an impulse of Power away from its centre.
		Obj("Bane").transform.position = player.position + new Vector3(-3, -4, 0);
		Vector2 before = Body.velocity;
		Host.Touch("Bane");
		Host.Leave("Bane");
		// The spring sits 3 left of and 4 below the player, so the push points along (0.6, 0.8).
		// Velocity rises by 6 and 8, a push of length 10.
		Assert.Equal(before.x + 6, Body.velocity.x, 3);
		Assert.Equal(before.y + 8, Body.velocity.y, 3);

		// Suction pulls toward the player, unless a wall is between.
		Rigidbody2D item = Obj("Item").GetComponent<Rigidbody2D>();
		Host.Touch("Suction");
		Frames(10);
		// The item starts moving toward the player, to the left.
		Assert.True(item.velocity.x < 0);
		// Another collider leaving does not end the pull.
		Obj("Suction").SendMessage("OnTriggerExit2D", Obj("Wall").GetComponent<Collider2D>());
		item.velocity = Vector2.zero;
		Frames(10);
		Assert.True(item.velocity.x < 0);
		Host.Leave("Suction");
		item.velocity = Vector2.zero;
		// A wall placed halfway between the player and the suction blocks the pull, leaving the
		// item's x velocity at 0.
		Obj("Wall").transform.position = (player.position + Obj("Suction").transform.position) * 0.5f;
		Host.Touch("Suction");
		Frames(10);
		Assert.Equal(0f, item.velocity.x);
		Host.Leave("Suction");

		// The middle dead zone alone does not kill.
		Host.Touch("MiddleDeadZone");
		Frames(2);
		Host.Leave("MiddleDeadZone");
		Assert.NotNull(Obj("Player"));

		// Tutorial sign: its popup stops time until closed.
		Host.Touch("Sign");
		Assert.True(Obj("CanvasTutorial").FindObject("Help").activeInHierarchy);
		Assert.Equal(0f, Time.timeScale);
		// The sign removes itself when touched. Close sets time back to scale 1 and hides the
		// tutorial popup.
		Assert.Null(Obj("Sign"));
		Frames(5);
		Host.Click("Close");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Obj("CanvasTutorial").FindObject("Popup").activeSelf);

		// Warp: into the gate, to its pair, the camera catches up, out along the gate's up.
		Vector3 exit = Obj("WarpOut").transform.position;
		Host.Touch("WarpIn");
		Host.Leave("WarpIn");
		Frames(31);
		// Thirty-one frames in, the player is at the exit, the warp camera is on and the player is
		// shrunk below scale 1. Once the camera catches up it is at or past the exit, the next
		// frame launches the player at 7 upward, and the player is full size 40 frames later.
		Assert.Equal(exit.x, player.position.x, 3);
		Assert.True(GameManager.Instance.IsWarpCamera);
		Assert.True(player.localScale.x < 1);
		for (int i = 0; i < 300 && GameManager.Instance.IsWarpCamera; ++i) Frames(1);
		Assert.True(Camera.main.transform.position.x >= exit.x);
		Frames(1);
		Assert.Equal(7f, Body.velocity.y, 3);
		Frames(40);
		Assert.Equal(1f, player.localScale.x);
	}
}

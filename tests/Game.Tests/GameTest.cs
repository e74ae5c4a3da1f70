using System;
using System.IO;
using UnityEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game as the example host does, from the Init scene, with a new save file and
// the console (the stand-ins' log) captured.
public abstract class GameTest : IDisposable
{
	readonly StringWriter _Log = new StringWriter();
	readonly TextWriter _Out = Console.Out;

	protected GameTest()
	{
		Console.SetOut(_Log);
		Restart();
	}

	// A new run: no objects, no save file, the Init scene next.
	protected static void Restart()
	{
		EditorApplication.ExitPlaymode();
		File.Delete(Define.SAVE_FILE);
		GameManager.RetryCount = 0;
		GameManager.IsLoadingEnable = false;
		Host.Start();
	}

	// A script's exception, which the engine logs and goes on from, fails the test.
	public void Dispose()
	{
		EditorApplication.ExitPlaymode();
		Console.SetOut(_Out);
		Assert.DoesNotContain("Error: System.", Logged);
	}

	protected string Logged { get { return _Log.ToString(); } }
	protected void ClearLog() { _Log.GetStringBuilder().Clear(); }

	protected static void Frames(int n) { Host.Frames(n); }
	protected static string Scene { get { return SceneManager.GetActiveScene().name; } }
	protected static GameObject Obj(string name) { return GameObject.Find(name); }
	protected static SaveManager.StageData[] Stages { get { return SaveManager.Instance.Stage; } }

	// Init, then the Top screen after its fade-in.
	protected static void Boot()
	{
		Frames(40);
		Assert.Equal(Config.Scene.Top, Scene);
	}

	// A tap on the screen: held for one frame.
	protected static void Tap()
	{
		Input.SetMouseButton(0, true);
		Frames(1);
		Input.SetMouseButton(0, false);
		Frames(1);
	}

	// Boots, opens the stage and starts the game with the first tap.
	protected static Player Play(string stage = "Stage01")
	{
		Boot();
		SceneManager.LoadScene(stage);
		Frames(100);
		Tap();
		Assert.Equal(GameManager.Status.Game, GameManager.Instance.GameStatus);
		return Obj("Player").GetComponent<Player>();
	}

	// Marks stages 1 to last released, those up to cleared as cleared, and saves.
	protected static void SaveProgress(int last, int cleared)
	{
		for (int i = 1; i <= last; ++i)
		{
			Stages[i].IsReleased = true;
			Stages[i].IsClear = i <= cleared;
		}
		SaveManager.Instance.Save();
	}
}

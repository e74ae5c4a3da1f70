using UnityEngine;

/// <summary>
/// The state of a stage, from loading through play to the clear or game over.
/// </summary>
public class GameManager : Singleton<GameManager>
{
	public enum Status
	{
		None,		//最初のタップ前
		Loading,	//ロード中
		Game,		//ゲーム中
		ClearEvent,	//ゴール演出
		GameOver,	//ゲームオーバー
	}

	public static int RetryCount;			//リトライ回数
	public static bool IsLoadingEnable;		//ロード演出を出すか

	public Status GameStatus { get; set; }
	public bool IsPlayGoalSe { get; set; }
	public bool IsWarpCamera { get; set; }

	void Start()
	{
		GameStatus = IsLoadingEnable ? Status.Loading : Status.None;
		IsLoadingEnable = false;

		//フェードイン後にロード終了
		FadeManager.Instance.BlackIn(0.5f, () =>
		{
			if (GameStatus == Status.Loading)
			{
				GameStatus = Status.None;
			}
		});

		SoundManager.Instance.PlayBgm(SoundManager.Bgm.Game, 0.5f);
	}

	//クリア
	public void Clear()
	{
		Singleton<UIManager>.Instance.OnClear();
	}

	//ゲームオーバー
	public void GameOver()
	{
		GameStatus = Status.GameOver;
		Singleton<UIManager>.Instance.OnGameOver();
	}
}

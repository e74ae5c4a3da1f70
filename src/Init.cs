using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start, in the Init scene: creates the persistent managers and opens the Top scene.
/// </summary>
public class Init : MonoBehaviour
{
	void Start()
	{
		SaveManager.CreateInstance();
		SoundManager.CreateInstance();
		FadeManager.CreateInstance();

		//ステージ一覧の読み込み
		StageManager.CreateInstance();

		SceneManager.LoadScene(Config.Scene.Top);
	}
}

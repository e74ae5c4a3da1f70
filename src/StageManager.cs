/*
 * Maps stage numbers to scene names read from the Stage text resource and loads those scenes. The
 * name list is static and filled once, with a placeholder at index 0, so stage n is entry n and
 * StageMax is the count minus one. Each instance's Start finds the active scene in the list to set
 * StageNo and the tutorial flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StageManager : Singleton<StageManager>
{
	private static List<string>	_SceneName = new List<string>();
	private int _StageNo;

	public int StageNo
	{
		get { return _StageNo; }
	}

	public int StageMax
	{
		get { return _SceneName.Count-1; }
	}

	public bool IsTutorial {
		get;
		set;
	}

	void Awake()
	{
	}

    void Start()
    {
		//StageManager.csへのスクリプトEXCは一回
		//ほとんどのスクリプトがStage構成を知りたい
		//各スクリプトは初期化タイミングで情報を取りたいのでSingletonのInterfaceに書けない

		if (_SceneName.Count == 0)
		{
			_SceneName.Add("Dummy");

			//非同期読み込みがあるのでStarで安全に落すことに
			TextAsset text = Resources.Load<TextAsset> ("Stage");
			// Splitting on both \r and \n leaves empty strings between CRLF pairs and for blank
			// lines; these are skipped below.
			string[]  stages = text.text.Split(new char[]{ '\r', '\n' });

			foreach (string stage in stages)
			{
				if (stage.Length == 0) continue;
				_SceneName.Add(stage);
			}
		}

        string name = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
		// If the active scene is not a stage, no match is found and _StageNo keeps its prior
		// value, 0 for a new object, so the analytics event below is skipped.
		for (int i = 1; i < _SceneName.Count; i++)
		{
			if (name == _SceneName[i])
			{
				_StageNo = i;
				break;
			}
		}

		IsTutorial = false;
		if (StageNo == 1)
		{
			IsTutorial = true;
		}

        if (_StageNo > 0)
        {
            Utility.AnalyticsEvent("Game", "Play", string.Format ("Stage:{0}", _StageNo), 0);
        }
    }

	void Update()
	{
	}

	public static void CreateInstance ()
	{
		if (StageManager.Instance == null)
		{
			GameObject obj = new GameObject ("StageManager");
			obj.AddComponent<StageManager> ();
		}
	}

	//次のステージに進む
	public void JumpNextStage()
	{
		GameManager.RetryCount 	= 0; 
        UIManager.ReccommendCount = 0;
        // Stays on the last stage when already there, instead of indexing past the list.
        _StageNo 				= Mathf.Min(_StageNo + 1, _SceneName.Count - 1);
		UnityEngine.SceneManagement.SceneManager.LoadScene (_SceneName [_StageNo]);
	}

	//指定ステージに飛ぶ
	public void JumpStage(int no)
	{
		GameManager.RetryCount 	= 0;
        UIManager.ReccommendCount = 0;
        // no is not checked; a value outside 0 to StageMax makes the list lookup below throw.
        _StageNo 				= no;
		UnityEngine.SceneManagement.SceneManager.LoadScene (_SceneName [_StageNo]);
	}

	public static void JumpSelectScene(bool interstitial = true)
	{
		#region UPDATE 2.4

		UnityEngine.SceneManagement.SceneManager.LoadScene ("Select");

		#endregion
	}

	public static void JumpTopScene(bool interstitial = true)
	{
		#region UPDATE 2.4
			
		UnityEngine.SceneManagement.SceneManager.LoadScene("Top");

		#endregion
	}

	//リロード
	public static void Reload()
	{
		#region UPDATE 2.4

		// The reload waits for the half-second blackout, then reloads the active scene by name.
		FadeManager.Instance.BlackOut (0.5f, ()=>
		{
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		});

		#endregion
	}
}

using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Fades the screen through the alpha of a black full-screen Image. Kept across scene loads.
/// </summary>
public class FadeManager : Singleton<FadeManager>
{
	Image _Image;					//フェード画像
	Action _Update = Utility.Nothing;	//更新
	Action _Callback;				//フェード後のコールバック
	float _Sec;
	float _Timer;
	float _From;
	float _To;

	/// <summary>
	/// True only while the screen is clear and no fade runs.
	/// </summary>
	public bool IsTransition
	{
		get { return _Update == (Action)Utility.Nothing && _Image.color.a <= 0.0f; }
	}

	void Awake()
	{
		//singleton保証.
		if (Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);

		// 起動時は黒
		_Image = gameObject.AddComponent<Image>();
		_Image.color = Color.black;
	}

	void Update()
	{
		_Update();
	}

	public static void CreateInstance()
	{
		if (Instance == null)
		{
			GameObject obj = new GameObject("FadeManager");
			obj.AddComponent<FadeManager>();
		}
	}

	//暗転
	public void BlackOut(float sec, Action cb)
	{
		StartFade(1.0f, sec, cb);
	}

	//明転
	public void BlackIn(float sec, Action cb)
	{
		StartFade(0.0f, sec, cb);
	}

	void StartFade(float to, float sec, Action cb)
	{
		_From = _Image.color.a;
		_To = to;
		_Sec = sec;
		_Timer = 0.0f;
		_Callback = cb;
		_Update = UpdateFade;
	}

	void UpdateFade()
	{
		_Timer += Time.deltaTime;
		float rate = _Sec > 0.0f ? Mathf.Min(_Timer / _Sec, 1.0f) : 1.0f;
		_Image.color = new Color(0, 0, 0, Mathf.Lerp(_From, _To, rate));
		if (rate < 1.0f) return;

		//終了
		Action cb = _Callback;
		_Callback = null;
		_Update = Utility.Nothing;
		if (cb != null)
		{
			cb();
		}
	}
}

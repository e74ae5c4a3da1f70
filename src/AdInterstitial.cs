/*
 * Keeps one shared interstitial ad and reloads it after each close. Start creates the ad if
 * needed. LoadAd also creates it if missing, requests content and subscribes HandleAdClosed, which
 * destroys the ad, clears the field and calls LoadAd again. Show displays whatever is held and
 * does nothing while it is null. The component survives scene loads, and its per-frame hook tracks
 * the active scene name to set IsDisable.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using System;

/// <summary>
/// インタースティシャル広告
/// </summary>
public class AdInterstitial : MonoBehaviour 
{
    public static InterstitialAd interstitialAd = null;     //!< 広告
    public static int count = 0;                            //!< カウント

    Action _Update = Utility.Nothing;

	/// <summary>
	/// 広告を出すタイミングの種類
	/// </summary>
	public enum Type
	{
		Default,
		Failed,
	}

    /// <summary>
    /// 無効化しているか
    /// </summary>
    public static bool IsDisable { get; set; }

    /// <summary>
	/// 初期化時やっておくこと
	/// </summary>
    void Awake()
    {
        DontDestroyOnLoad(this);

        // IsDisable starts true and stays true until UpdateDisableScene sees a scene other than
        // Init or Top. After that the hook is swapped for Utility.Nothing and the scene is no
        // longer checked.
        IsDisable = true;
        _Update = UpdateDisableScene;
    }

    /// <summary>
    /// 早い段階での処理
    /// シーン読み込み後とかに安定動作するため
    /// </summary>
    void Start()
	{
		if ( interstitialAd == null )
		{
			interstitialAd = new InterstitialAd (Define.ADMOB_INTERSTITIAL_ID);
		}
    }

	/// <summary>
	/// 広告の読み込み
	/// </summary>
	public static void LoadAd()
	{
        if(interstitialAd == null)
        {
            interstitialAd = new InterstitialAd(Define.ADMOB_INTERSTITIAL_ID);
        }

        AdRequest request = new AdRequest.Builder().Build();
		interstitialAd.LoadAd( request );
        interstitialAd.OnAdClosed += HandleAdClosed;
	}

    /// <summary>
    /// 毎フレーム呼ばれる更新処理
    /// </summary>
    void Update()
    {
        _Update();
    }

    /// <summary>
    /// 広告を表示
    /// </summary>
    /// <param name="type">広告を出すタイミング</param>
    public static void Show(Type type = Type.Default)
	{
		if ( interstitialAd == null )
		{
			return;
		}

		interstitialAd.Show ();
	}

    /// <summary>
    /// 無効化して良いシーンかチェックし描画を許可
    /// </summary>
    void UpdateDisableScene()
    {
        switch (SceneManager.GetActiveScene().name)
        {
            case Config.Scene.Init:
            case Config.Scene.Top:
                IsDisable = true;
                break;
            default:
                IsDisable = false;
                _Update = Utility.Nothing;
                break;
        }
    }

    /// <summary>
    /// The field is nulled before LoadAd so LoadAd builds a new InterstitialAd instead of reusing
    /// the destroyed one.
    /// </summary>
    static void HandleAdClosed(object sender, EventArgs e)
    {
        interstitialAd.Destroy();
        interstitialAd = null;

        LoadAd();
    }
}

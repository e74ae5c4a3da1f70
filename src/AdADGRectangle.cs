/*
 * Sets up a single rectangle ad through ADGUnitySDK and records three candidate screen rectangles
 * for it. Setup runs once: it sizes the ad from Resolution and density, configures the SDK and
 * calls initADG. Show calls Setup first, so callers need no separate preparation, then re-sends a
 * centred placement and resumes the ad. Hide loads a new ad before hiding it, and a receive
 * failure triggers another load when the SDK allows it.
 */
using UnityEngine;

public class AdADGRectangle : MonoBehaviour 
{
	static readonly int Width = 300;                         //!< 広告幅
	static readonly int Height = 250;                        //!< 広告高
    static readonly int Bottom = 170;                         //!< 広告下位置
    static readonly int BaseHeight = 750;                   //!< 広告の基準の大きさ
    static readonly int CenterHeight = 874;                 //!< センターの大きさ

    /// <summary>
    /// Set on the first Setup call. Later calls, including those made by Show, return at once.
    /// </summary>
    static bool _Init = false;
    /// <summary>
    /// Half the ad's height in pixels. Show uses it to rebuild the same bottom margin that Setup
    /// gave the SDK.
    /// </summary>
    static int _HalfHeight = 0;


    static bool visibility;
	static float density;
	static Rect rect;

	/// <summary>
	/// Index 0 is the centred rectangle from CreateTexture, 1 is the centre recomputed from
	/// _HalfHeight, and 2 sits flush with the bottom. All three share x, width and height in
	/// pixels.
	/// </summary>
	public static Rect[] RectList = new Rect[3];

    /// <summary>
    /// スタート
    /// </summary>
    void Start () 
	{
	}

    /// <summary>
    /// 毎フレーム呼ばれる更新処理
    /// </summary>
    void Update () 
	{
	}

    /// <summary>
    /// 準備
    /// </summary>
    public static void Setup()
	{
        // 初期化は一度のみ
        if ( _Init ){ return; }

        _Init = true;

        density = Utility.GetDensity();

        // The ad's pixel height, Height * density * scale, always equals Resolution.height / 1920
        // * BaseHeight. For example, Resolution.height 1920 and density 3 give scale 750 / 750 =
        // 1, so the ad is 900 by 750 px.
        float scale = (float)Resolution.height / Define.BASE_SCREEN_HEIGHT;
		scale *= BaseHeight;

		float w = Height * density;
		scale = scale / w;

		// デンシティで割っていないのはアスペクト比で決定しているため
		int width = (int)( Width * density * scale );
		int height = (int)( Height * density * scale );

		// Centres the rectangle. A 1080 by 1920 resolution with a 900 by 750 ad gives x 90 and y
		// 585.
		int x = (int)( Resolution.width * 0.5f - width * 0.5f );
        int y = Resolution.height / 2 - height / 2;

        // 中央に配置するので半分の高さを求めておく
        _HalfHeight = (int)( Height * scale * density * 0.5f );

        ADGUnitySDK.AndroidLocationID = Define.ADG_RECT_ID;
        ADGUnitySDK.AdType = "FREE";
        ADGUnitySDK.Horizontal = "CENTER";
        ADGUnitySDK.Vertical = "BOTTOM";
        // The SDK receives Width, Height and X without the density factor, and X is divided by it,
        // unlike the pixel values stored in RectList.
        ADGUnitySDK.Width = (int)( Width * scale );
        ADGUnitySDK.Height = (int)( Height * scale );
        ADGUnitySDK.X = ((Resolution.width * 0.5f - ADGUnitySDK.Width * density * 0.5f)) / density;
        ADGUnitySDK.Scale = scale;
        // With vertical BOTTOM, a bottom margin of half the screen height minus _HalfHeight lifts
        // the ad so its centre is at mid-screen. For example, 1920 and 375 give 585.
        ADGUnitySDK.Margin = new int[]{0, 0, 0, (int)(Resolution.height * 0.5f - _HalfHeight) };
		ADGUnitySDK.MessageObjName = "AdADGRectangle";
		ADGUnitySDK.initADG();

		// CreateTexture fills RectList[0], so it must run before the lines below read
		// RectList[0].x.
		CreateTexture (x, y, width, height);

        // ３つ分のサイズを格納しておく
        y = (int)(Resolution.height * 0.5f - _HalfHeight);
        RectList[1] = new Rect(RectList[0].x, y, width, height);
        y = Resolution.height - height;
        RectList[2] = new Rect(RectList[0].x, y, width, height);

        visibility = false;
	}

    /// <summary>
    /// 表示
    /// </summary>
    public static void Show()
    {
        // Setup returns at once after its first run, so the SDK is configured only once.
        Setup();

        ADGUnitySDK.showADG ();
        // Location and margin are re-sent on every show with the same values Setup configured.
        ADGUnitySDK.changeLocationADG("CENTER", "BOTTOM");
        ADGUnitySDK.changeMarginADG(new int[]{0, 0, 0, (int)(Resolution.height * 0.5f - _HalfHeight) });
        ADGUnitySDK.resumeADG ();
    }

    /// <summary>
    /// 非表示
    /// </summary>
    public static void Hide()
    {
        // Loads a new ad, then hides the view. Show later resumes it.
        ADGUnitySDK.loadADG ();
        ADGUnitySDK.hideADG();
	}

    /// <summary>
    /// テクスチャ作成
    /// </summary>
    /// <param name="x">X位置</param>
    /// <param name="y">Y位置</param>
    /// <param name="width">幅</param>
    /// <param name="height">高さ</param>
    static void CreateTexture( int x, int y, int width, int height )
	{
		// texw and texh grow to the smallest power of two that is at least width and height, so
		// 900 gives 1024 and 750 gives 1024.
		int texw = 1;
		int texh = 1;
		while( texw < width ) { texw <<= 1; }
		while( texh < height ) { texh <<= 1; }

		RectList[0] = new Rect(x, y, width, height);
	}

	// 広告の更新に失敗するとinitADGを再設定するのが面倒なので
	// loadADGを呼び広告の更新に成功する状態にしておく
	public void ADGFailedToReceiveAd(string msg)
	{
		// Loads again only when canCallADG returns true. Otherwise the failure is ignored.
		if (ADGUnitySDK.canCallADG())
		{
			ADGUnitySDK.loadADG ();
		}
	}
}

/*
 * Builds one centred medium-rectangle banner and records three pixel rectangles for it. Setup
 * sizes the ad from Resolution and density, creates, loads and hides the banner, then fills
 * RectList. Show runs Setup only while _Init is false and then shows the banner. Hide hides the
 * banner and requests a new ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public class AdRectangle2 : MonoBehaviour 
{
    static readonly int Width = 300;                         //!< 広告幅
	static readonly int Height = 250;                        //!< 広告高
    static readonly int Bottom = 170;                       //!< 広告下位置
    static readonly int BaseHeight = 750;                   //!< 広告の基準の大きさ
    static readonly int CenterHeight = 874;                 //!< センターの大きさ

    static bool _Init = false;
    public static BannerView BannerView;


    static bool visibility;
	static Rect rect;


    static int _HalfHeight = 0;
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
        // Only Show checks _Init. Setup itself runs its full body on every call.
        _Init = true;

        float density = Utility.GetDensity();
        float scale = (float)Resolution.height / Define.BASE_SCREEN_HEIGHT;
		scale *= BaseHeight;

		float w = Height * density;
		// Resolution.height 960 with density 2 gives scale 0.5 * 750 / 500 = 0.75. The ad is then
		// 450 by 375 px, half its size at 1920.
		scale = scale / w;

		// デンシティで割っていないのはアスペクト比で決定しているため
		int width = (int)( Width * density * scale );
		int height = (int)( Height * density * scale );

		int x = (int)( Resolution.width * 0.5f - width * 0.5f );
        int y = Resolution.height / 2 - height / 2;

        // 広告の半分の高さ
        _HalfHeight = (int)( Height * scale * density * 0.5f );

        BannerView = new BannerView( Define.ADMOB_FOOTER_RECT_ID, AdSize.MediumRectangle, AdPosition.Center );
        AdRequest request = new AdRequest.Builder().Build();
        BannerView.LoadAd(request);
        BannerView.Hide();

		// Must run before RectList[1] and RectList[2] are set, because they copy RectList[0].x.
		CreateTexture (x, y, width, height);

        // ３つ分のサイズを格納しておく
        y = (int)(Resolution.height * 0.5f - _HalfHeight);
        RectList[1] = new Rect(RectList[0].x, y, width, height);
        y = Resolution.height - height;
        RectList[2] = new Rect(RectList[0].x, y, width, height);

        visibility = false;
	}

    public static void Show()
    {
		if ( !_Init )
        {
            Setup();
        }

        BannerView.Show();
    }

    public static void Hide()
    {
        // Does nothing before Show has set it up. After hiding, a new ad is loaded for the next Show.
        if (BannerView == null)
        {
            return;
        }
        BannerView.Hide();

        AdRequest request = new AdRequest.Builder().Build();
        BannerView.LoadAd(request);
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
		int texw = 1;
		int texh = 1;
		while( texw < width ) { texw <<= 1; }
		while( texh < height ) { texh <<= 1; }

		RectList[0] = new Rect(x, y, width, height);
	}
}

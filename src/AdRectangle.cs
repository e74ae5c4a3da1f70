/*
 * Manages one shared medium-rectangle banner whose placement depends on an AdType. Setup reuses
 * the banner when the type is unchanged: it shows it and returns. Otherwise Setup destroys the old
 * banner, builds a new one at the centre, the bottom or a computed pixel position, loads it and
 * leaves it hidden. Show calls Setup and then shows, so the banner ends visible on either path.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public class AdRectangle : MonoBehaviour
{
    /// <summary>
    /// バナーの出すタイミングのタイプ
    /// </summary>
    public enum AdType
    {
        GameOver,
        Center,
        Clear,
        Max
    }

    static readonly int Width = 300;                        //!< 広告幅
    static readonly int Height = 250;                       //!< 広告高
    static readonly int Bottom = 170;                       //!< 広告下位置
    static readonly int BaseHeight = 750;                   //!< 広告の基準の大きさ
    static readonly int CenterHeight = 874;                 //!< センターの大きさ

    /// <summary>
    /// The type the current BannerView was built for. Setup compares against it to choose between
    /// reusing and rebuilding.
    /// </summary>
    static AdType _adType = AdType.Max;                     //!< 広告の表示タイプ

    static bool _Init = false;
    public static BannerView BannerView;

    static int _HalfHeight = 0;

    /// <summary>
    /// スタート
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// 毎フレーム更新
    /// </summary>
    void Update()
    {
    }

    /// <summary>
    /// 準備
    /// </summary>
    /// <param name="type">広告の表示箇所のタイプ</param>
    public static void Setup(AdType type)
    {
        _Init = true;

        // 表示タイプが変更された場合はバナーを解放
        if (BannerView != null)
        {
            if (type != _adType)
            {
                BannerView.Destroy();
            }
            else
            {
                // 設定済みなら表示だけして終了
                BannerView.Show();
                return;
            }
        }

        _adType = type;

        float density = Utility.GetDensity();
        float scale = (float)Resolution.height / Define.BASE_SCREEN_HEIGHT;
        scale *= BaseHeight;

        float w = Height * density;
        // Resolution.height 1920 and density 2 give scale 750 / 500 = 1.5, so the banner is 900 by
        // 750 px. The pixel height always comes out as Resolution.height / 1920 * BaseHeight.
        scale = scale / w;

        // デンシティで割っていないのはアスペクト比で決定しているため
        int width = (int)(Width * density * scale);
        int height = (int)(Height * density * scale);

        int x = (int)(Resolution.width * 0.5f - width * 0.5f);
        // Puts the banner's bottom edge Utility.ScalingHeight(Bottom) pixels above the screen
        // bottom. Only the default case, reached by GameOver or Max, uses x and y.
        int y = Resolution.height - height - Utility.ScalingHeight(Bottom);

        // 広告の半分の高さ
        _HalfHeight = (int)(Height * scale * density * 0.5f);

        // タイプごとに表示位置を変更
        switch (type)
        {
            case AdType.Center:
                BannerView = new BannerView(Define.ADMOB_RECT_ID, AdSize.MediumRectangle, AdPosition.Center);
                break;
            case AdType.Clear:
                BannerView = new BannerView( Define.ADMOB_RECT_ID, AdSize.MediumRectangle, AdPosition.Bottom );
                break;
            default:
                BannerView = new BannerView( Define.ADMOB_RECT_ID, AdSize.MediumRectangle, x, y );
                break;
        }
        
        AdRequest request = new AdRequest.Builder().Build();
        BannerView.LoadAd(request);
        // A newly built banner is left hidden. Show makes it visible right after Setup returns.
        BannerView.Hide();
    }

    /// <summary>
    /// 表示
    /// </summary>
    /// <param name="type">広告の表示箇所のタイプ</param>
    public static void Show(AdType type)
    {
        Setup(type);
        BannerView.Show();
    }

    /// <summary>
    /// 非表示
    /// </summary>
    public static void Hide()
    {
        // Before the first Setup there is no banner, and Hide does nothing.
        if (BannerView != null)
        {
            AdRequest request = new AdRequest.Builder().Build();
            BannerView.LoadAd(request);
            BannerView.Hide();
        }
    }

    /// <summary>
    /// 広告の受信に失敗した時のコールバック
    /// </summary>
    /// <param name="msg">メッセージ</param>
    void ADGFailedToReceiveAd(string msg)
    {
    }
}

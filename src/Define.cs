/*
 * Holds the game's constants: store and share texts, ad unit IDs, the reference screen size,
 * review and notification settings, growth limits, a resource path pattern, and enums for tags,
 * layers and sizes. Every field is const or static readonly, so callers read them without creating
 * an instance.
 */
using UnityEngine;

public class Define
{
    // ボタンで出すアプリへのリンク
    public const string UrlOizako1 = "https://play.google.com/store/apps/details?id=jp.app.zako";
    public const string UrlOizako2 = "https://play.google.com/store/apps/details?id=jp.app.sasuzako";
    public const string UrlOizako3 = "https://play.google.com/store/apps/details?id=jp.app.zako3";
    public const string UrlOizako4 = "https://play.google.com/store/apps/details?id=jp.app.zako4";
    public const string UrlOizako6 = "https://play.google.com/store/apps/details?id=jp.app.zako6";
    public const string UrlOizako7 = "https://play.google.com/store/apps/details?id=jp.app.zako7";

    /// <summary>
    /// Layer index 11 as a plain number, unlike Layer below, which holds bit masks.
    /// </summary>
    public const int LayerWarpPlayer = 11;

    public static readonly string PACKAGE_NAME = "com.newapp.oizako";
    public static readonly string APP_NAME = "おいザコ！ 泳げないザコに用はない！";
    public static readonly string APP_ID = "YOUR_APP_ID";
    /// <summary>
    /// Combined with Application.persistentDataPath when Define's static fields are initialised.
    /// </summary>
    public static readonly string SAVE_FILE = Application.persistentDataPath + "/savedata.bin";

	/// <summary>
	/// 1080 by 1920 is the reference screen. The ad classes divide Resolution.height by
	/// BASE_SCREEN_HEIGHT to scale their sizes.
	/// </summary>
	public static readonly float BASE_SCREEN_WIDTH 	= 1080.0f;		//!< 解像度基準値
	public static readonly float BASE_SCREEN_HEIGHT = 1920.0f;		//!< 解像度基準値
    public static readonly int RECOMMEND_VIDEO_INTERVAL = 5;        //!< 動画広告の表示間隔

    // 共有時のサイトへのURL
    public static readonly string STORE_PATH = "https://play.google.com/store/apps/details?id="
                                               + PACKAGE_NAME;
    public static readonly string SHARE_HASH_TAG = "#おいザコ5 ";
	public static readonly string SHARE_APP_URL = "【DL】http://download.example/app/";
    public static readonly string SHARE_MOVIE_URL = "https://movie.example/";
    public static readonly string SHARE_COMMENT_A = "おいザコ！泳げないザコに用はない！";
    public static readonly string SHARE_COMMENT_B = "ステージクリア！";
    /// <summary>
    /// Built at type initialisation from a comment, the hashtag and the download text. No separator
    /// is added beyond the trailing space inside SHARE_HASH_TAG.
    /// </summary>
    public static readonly string SHARE_TWITTER = SHARE_COMMENT_A + SHARE_HASH_TAG + SHARE_APP_URL;
    public static readonly string SHARE_TWITTER_B = SHARE_COMMENT_B + SHARE_HASH_TAG + SHARE_APP_URL;

    // レビューを依頼するステージ番号
    public static readonly int[] REVIEW_STAGE_NO = new int[]{ 10, 20, 32 };

	// レビューで表示する文言
	public static readonly string TEXT_REVIEW = "プレイありがとうございます！もし楽しかったらレビューでコメントもらえると、今後の励みになります！";
	public static readonly string TEXT_REVIEW_YES = "レビューしてあげる";
	public static readonly string TEXT_REVIEW_NO = "レビューなんかしない";

    public static readonly string LOCAL_NOTIFICATION_MESSAGE = "おいザコ！そろそろ泳ぎたくなってんじゃないのか？";     //!< ローカル通知
    /// <summary>
    /// 60 * 60 * 24 is 86400 seconds, one day.
    /// </summary>
    public static readonly int LOCAL_NOTIFICATION_LATE_SEC = 60 * 60 * 24;  //!< 何秒後に実行するか

    public static readonly int PARTY_TRACK_ID = 0;                                                  //!< パーティートラックID
    public static readonly string PARTY_TRACK_KEY = "YOUR_PARTY_TRACK_KEY";                         //!< パーティートラックKEY

    public static readonly string ADMOB_APPLICATION_ID = "YOUR_ADMOB_APPLICATION_ID";               //!< AdMobAppID
    public static readonly string ADMOB_INTERSTITIAL_ID = "YOUR_ADMOB_INTERSTITIAL_ID";             //!< AdMobIndID
    public static readonly string ADMOB_FOOTER_ID = "YOUR_ADMOB_FOOTER_ID";                         //!< AdMobBnID
    public static readonly string ADMOB_FOOTER_RECT_ID = "YOUR_ADMOB_FOOTER_RECT_ID";
    public static readonly string ADMOB_RECT_ID = "YOUR_ADMOB_RECT_ID";                             //!< 矩形広告ID

    // ADG設定
    public static readonly string ADG_ID = "YOUR_ADG_ID";                       //!< ADGFootersID
    public static readonly string ADG_RECT_ID = "YOUR_ADG_RECT_ID";             //!< ADGCenterSizeID
	
    // 成長
    public static readonly int MIN_SIZE_LEVEL = 0;      //!< 成長最小値
    /// <summary>
    /// Matches SizeDef below, from 0 for Small to 2 for Large.
    /// </summary>
    public static readonly int MAX_SIZE_LEVEL = 2;      //!< 成長最大値

    // パス
    public static readonly string PATH_COLLECTION = "collection_baby_{0:00}";


    /// <summary>
    /// タグ
    /// </summary>
    public enum Tag
    {
        Player,         //!< プレイヤー
        Goal,           //!< ゴール
        Suction,        //!< 吸い込み
        Dead,           //!< 死亡
        Dossun,         //!< ドッ
        Bg,             //!< 背景
        Bane,           //!< バネ
        Stone,          //!< 石ころ
        Fixed,          //!< 固定
        Warp,           //!< ワープ
        MiddleDeadZone, //!< 中くらいの死亡エリア
        Untagged,       //!< 未定義
    }

	/// <summary>
	/// レイヤー
	/// </summary>
	public enum Layer
	{
		/// <summary>
		/// The values are bit masks for layers 8, 9 and 10, so they can be combined: Bg | Gimmick
		/// is 768.
		/// </summary>
		Bg       = 1 << 8,      //!< 背景
		Gimmick  = 1 << 9,      //!< ギミック
        Gimmick2 = 1 << 10,     //!< 一部のギミック
    }

	/// <summary>
	/// Size定義
	/// </summary>
    public enum SizeDef
    {
        /// <summary>
        /// The numbers line up with MIN_SIZE_LEVEL and MAX_SIZE_LEVEL, so a size level can be cast
        /// to SizeDef.
        /// </summary>
        Small	= 0,	//!< 小
        Middle	= 1,	//!< 中
		Large	= 2,	//!< 大
    }
}

using UnityEngine;

public class AdBanner : MonoBehaviour {

    /// <summary>
    /// Static, so only the first AdBanner to start runs the body of Init.
    /// </summary>
    static bool _Init = false;                      //!< 初期化済みか
    static bool visibility;
	static Rect rect;
	static Texture2D texture;

    readonly int Width = 318;                        //!< 広告幅
	readonly int Height = 50;                       //!< 広告高
    readonly int BaseHeight = 170;                  //!< 広告の基準の大きさ

    /// <summary>
    /// 初期化
    /// </summary>
    void Start () 
	{
		Init();
	}

    /// <summary>
    /// 毎フレーム呼ばれる更新処理
    /// </summary>
    void Update()
	{
	}

    /// <summary>
    /// 初期化
    /// </summary>
    void Init()
	{
		if ( !_Init ) 
		{
			_Init = true;

			float density = Utility.GetDensity();
			// Same scale rule as the rectangle ads: height 1920 and density 3 give 170 / 150,
			// about 1.13.
			float scale = (float)Resolution.height / Define.BASE_SCREEN_HEIGHT;
			scale *= BaseHeight;

			float w = Height * density;
			scale = scale / w;
		}
	}

    /// <summary>
    /// 表示
    /// </summary>
    public static void Show()
	{
	}

    /// <summary>
    /// 非表示
    /// </summary>
    public static void Hide()
	{
	}
}

using UnityEngine;

public class AdFive : MonoBehaviour 
{
    static bool _IsInit = false;               //!< 初期化済みか

    /// <summary>
    /// スタート
    /// </summary>
    void Start () 
	{
		// Show and Hide do nothing, so they can be called without any setup.
		if ( !_IsInit ) 
		{
		}
	}

    /// <summary>
    /// 毎フレーム呼ばれる更新処理
    /// </summary>
    void Update () 
	{
	}

    /// <summary>
    /// バナーを表示
    /// </summary>
    public static void Show()
	{
	}

    /// <summary>
    /// バナーを非表示
    /// </summary>
    public static void Hide()
	{
	}
}

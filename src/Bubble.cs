/*
 * Pools five bubble effects under this object and reactivates one every five seconds. Start
 * instantiates the EffectBubble prefab MaxNum times, all inactive. Update counts down _Interval
 * and takes the first inactive bubble from GetDontUseObject, placing it horizontally relative to
 * the main camera. Active bubbles are skipped, so while all five are in use a tick passes with no
 * new bubble.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 泡管理
/// </summary>
public class Bubble : MonoBehaviour 
{
    const int MaxNum = 5;           //!< プールする数
    const float Interval = 5.0f;    //!< 生成間隔
    const float Range = 10.0f;      //!< 生成範囲

    /// <summary>
    /// Starts at 0, so the first bubble appears on the first Update.
    /// </summary>
    float _Interval = 0;                                //!< 計算用
    List<GameObject> _List = new List<GameObject>();    //!< オブジェクトリスト

    /// <summary>
    /// スタート
    /// </summary>
    void Start () 
	{
        GameObject prefab = Resources.Load<GameObject>("EffectBubble");
        for ( int i = 0; i < MaxNum; ++i )
        {
            GameObject bubble = Instantiate(prefab) as GameObject;
            bubble.SetActive(false);
            bubble.transform.parent = transform;
            _List.Add(bubble);
        }
    }

    /// <summary>
    /// 毎フレーム呼ばれる更新処理
    /// </summary>
    /// <remarks>泡を作成</remarks>
    void Update () 
	{
        _Interval -= Time.deltaTime;
        if ( _Interval <= 0.0f )
        {
            _Interval = Interval;

            GameObject bubble = GetDontUseObject();
            if ( bubble != null )
            {
                // With SpeedRate 1, the argument to GetRandom is 10 * 1 * 10 = 100, and the 0.1
                // factor turns a result of 100 into 10 units.
                float x = Utility.GetRandom((int)(Range * Singleton<PlayerManager>.Instance.SpeedRate* Range)) * 0.1f;

                Vector3 pos = bubble.transform.position;
                pos.x = x + Camera.main.transform.position.x;

                bubble.transform.position = pos;
            }
        }
	}

    /// <summary>
    /// まだ使用していないオブジェクトを取得
    /// </summary>
    public GameObject GetDontUseObject()
    {
        GameObject obj = null;
        foreach( GameObject bubble in _List )
        {
            if ( !bubble.activeSelf )
            {
                obj = bubble;
                bubble.SetActive(true);
                break;
            }
        }
        return obj;
    }
}

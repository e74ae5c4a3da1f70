/*
 * Scrolls the camera forward during play and loops two background panels behind it. Start reads
 * the goal from the last child of the Bg object and shifts the camera by an amount that depends on
 * the aspect ratio. It then moves the wave and both panels back by the same amount. Each frame,
 * MoveCamera acts only in the Game and ClearEvent states, while MoveBg always runs. Outside warp
 * the camera never passes _GoalPos.
 */
using UnityEngine;

/// <summary>
/// カメラ（プレイヤー）の操作
/// </summary>
public class CameraMove : MonoBehaviour 
{
    const float SCROLL_SPEED      = 0.5f;       //!< スクロールの速度
    const float SCROLL_SPEED_WARP = 10.0f;      //!< スクロールの速度

    const float SCROLL_BG_OFFSET = 21.6f;   //!< 背景スクロールのオフセット
    const float SCROLL_BG_SPEED_RATE = 0.2f;//!< スクロールの生成レート

    float _GoalPos;                         //!< ゴール位置
    Transform _Bg;                          //!< バック管理オブジェクト
    int _BgIndex;                           //!< 配列のカレント
    Transform[] _BgList = new Transform[2]; //!< 背景オブジェクト
    int _BgNo = 1;                          //!< 背景の番号

    /// <summary>
    /// スタート
    /// </summary>
    void Start () 
	{
        GameObject obj = GameObject.Find("Bg");
        if ( obj != null )
        {
            Transform trans = obj.transform.GetChild(obj.transform.childCount - 1);
            if ( trans != null )
            {
                _GoalPos = trans.position.x;
            }
        }

        float left = 5.4f;
        // add is the camera's half-width in world units minus 5.4. With orthographicSize 9.6, a
        // 1080 by 1920 screen gives 0.5625 * 9.6 - 5.4 = 0, and a 1440 by 1920 screen gives 1.8.
        float add = ( (float)Resolution.width / Resolution.height * Camera.main.orthographicSize - left );

        Vector3 pos = transform.position;
        pos.x = add;
        transform.position = pos;

        // _GoalPos is reduced by add, the same offset applied to the camera's start.
        _GoalPos -= add;

        _BgIndex = 0;
        _BgNo = 1;
        _Bg = transform.Find("BackGround");
        _BgList[0] = _Bg.Find("BackGround0");
        _BgList[1] = _Bg.Find("BackGround1");

        // ぽよん波を調整
        Transform wareWave = transform.Find("Wave");
        pos = wareWave.position;
        pos.x -= add;
        wareWave.position = pos;

        // カメラ調整。調整しないと初期位置が((20.4, 0, 0)になるため
        foreach ( Transform trans in _BgList )
        {
            pos = trans.position;
            pos.x -= add;
            trans.position = pos;
        }
    }

    /// <summary>
    /// 毎フレーム呼ばれる更新処理
    /// </summary>
    void Update () 
	{
        MoveCamera();
        MoveBg();
    }

    /// <summary>
    /// カメラの移動
    /// </summary>
    void MoveCamera()
    {
        if ( Singleton<GameManager>.Instance.GameStatus != GameManager.Status.Game 
          && Singleton<GameManager>.Instance.GameStatus != GameManager.Status.ClearEvent )
        {
            return;
        }

        // プレイヤー位置を基準に移動
        float playerPosX = Singleton<PlayerManager>.Instance.GetHeadPosX();

        // カメラワープ時のとき
        if ( Singleton<GameManager>.Instance.IsWarpCamera )
        {
            Vector3 pos = transform.position;

            // プレイヤーの頭と同じ位置になったら終了
            if ( pos.x >= playerPosX ) 
            {
                Singleton<GameManager>.Instance.IsWarpCamera = false;
            }
            else
            {
                // Warp moves at 10 units per second, capped at the head position. The flag clears
                // on the next frame after the head is reached.
                pos.x = Mathf.Min( pos.x + SCROLL_SPEED_WARP * Time.deltaTime, playerPosX );
                transform.position = pos;
            }
        }
        else
        {
            // プレイヤーの頭の後ろにはいかないようにする
            if( transform.position.x < playerPosX )
            {
                Vector3 pos = transform.position;
                // When the head is ahead of the camera, the camera jumps to it at once, clamped to
                // _GoalPos, and skips the normal scroll this frame.
                pos.x = Mathf.Min( playerPosX, _GoalPos );
                transform.position = pos;
                return;
            } 
            
            // 移動
            Vector3 transPos = transform.position;
            // Normal scroll is 0.5 units per second times SpeedRate and stops at _GoalPos.
            float speed = SCROLL_SPEED * Singleton<PlayerManager>.Instance.SpeedRate;
            transPos.x = Mathf.Min( transPos.x + speed * Time.deltaTime, _GoalPos );
            transform.position = transPos;
        }
    }

    /// <summary>
    /// 背景の移動
    /// </summary>
    void MoveBg() 
    {
        Vector3 pos;

        // カメラ移動
        pos = _Bg.transform.localPosition;
        // The container's local x is minus a fifth of the camera x, so a camera x of 108 gives
        // -21.6.
        pos.x = -transform.position.x * SCROLL_BG_SPEED_RATE;
        _Bg.transform.localPosition = pos;

        // カメラ境界で移動
        if ( _Bg.transform.localPosition.x < _BgNo * -SCROLL_BG_OFFSET )
        {
            // Each time the container passes another multiple of -21.6, the panel at _BgIndex
            // moves 43.2 forward and the index alternates, so the two panels leapfrog. The first
            // swap comes after camera x 108 and the next after 216.
            pos = _BgList[_BgIndex].localPosition;
            pos.x += ( SCROLL_BG_OFFSET * 2 );
            _BgList[_BgIndex].localPosition = pos;

            _BgNo++;
            _BgIndex = (_BgIndex + 1) % _BgList.Length;
        }
    }
}

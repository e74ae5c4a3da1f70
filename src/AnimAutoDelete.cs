/*
 * Destroys its GameObject once an Animator finishes a state named Play. Start takes the Animator
 * on this object or, if there is none, the first direct child that has one. If none is found,
 * Update never destroys anything.
 */
using UnityEngine;

/// <summary>
/// 再生が終わったら削除するアニメーション
/// </summary>
public class AnimAutoDelete : MonoBehaviour 
{
    Animator _Anim;                     //!< アニメーター

    /// <summary>
    /// スタート
    /// </summary>
    void Start () 
	{
		_Anim = GetComponent<Animator>();
		if ( _Anim == null ) 
		{
			for ( int i = 0; i < transform.childCount; ++i ) 
			{
				_Anim = transform.GetChild(i).GetComponent<Animator>();
				if ( _Anim != null ) { break; }
			}
		}
	}

    /// <summary>
    /// 毎フレーム呼ばれる更新処理
    /// </summary>
    void Update () 
	{
		if ( _Anim != null )
		{
			AnimatorStateInfo stateInfo = _Anim.GetCurrentAnimatorStateInfo(0);
			if ( stateInfo.IsName("Play") && stateInfo.normalizedTime >= 1.0f ) 
			{
				Destroy(gameObject);
			}
		}
	}
}

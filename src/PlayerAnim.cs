using UnityEngine;

public class PlayerAnim : MonoBehaviour
{
	private Animator _Anim;	//アニメーション.
	private Rigidbody2D _Rigid;	//剛体.

	/// <summary>
	/// 初期化
	/// </summary>
	void Start ()
	{
		_Anim = GetComponent<Animator>();
		_Rigid = transform.parent.GetComponent<Rigidbody2D>();
	}
	
	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
		//上昇速度によってアニメスピードを変える.
		if(_Anim != null && _Rigid != null) {
			// Lerp clamps t to 0..1, so falling or horizontal motion plays at speed 1 and
			// straight-up motion at 5.
			_Anim.speed = Mathf.Lerp(1.0f, 5.0f, _Rigid.velocity.normalized.y);
		}
	}
}

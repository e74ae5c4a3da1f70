using UnityEngine;

/// <summary>
/// Base of the stage's gimmicks. Velocity is the gimmick's own movement, measured each frame.
/// </summary>
public class GimmickBase : MonoBehaviour
{
	public Vector2 Velocity { get; private set; }
	Vector3 _PrePos;	//前フレームの位置

	protected virtual void Start()
	{
		_PrePos = transform.position;
	}

	protected virtual void Update()
	{
		//時間停止中は保持
		if (Time.deltaTime <= 0.0f) return;

		Velocity = (transform.position - _PrePos) / Time.deltaTime;
		_PrePos = transform.position;
	}

	//プレイヤーに当たったか
	protected bool IsHitPlayer(Collider2D collision)
	{
		return collision.tag == Define.Tag.Player.ToString();
	}
}

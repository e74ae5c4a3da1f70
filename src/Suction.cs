/*
 * Pulls the parent's Rigidbody2D toward the player while the player stays inside this trigger.
 * Entering latches the player's transform. Each stay frame during the Game status pushes toward
 * the player when no collider on layers 8 or 9 lies between them, with gravity switched off.
 * Exiting ends the pull.
 */
using UnityEngine;

public class Suction : MonoBehaviour
{
	const float _Power = 20.0f;
	Rigidbody2D _Rigid;
	Transform _Player;
	bool _IsAction = false;
	void Start()
	{
		// The force goes to the parent's Rigidbody2D, not this trigger's own object, so the parent
		// must have one before Start runs.
		_Rigid = transform.parent.GetComponent<Rigidbody2D>();
	}
	void Update()
	{
	}
	public void OnTriggerEnter2D(Collider2D collision)
	{
		// Only the first player contact is latched; later enters are ignored until OnTriggerExit2D
		// clears _IsAction.
		if (_IsAction)	return;

		//プレイヤー以外を弾くため
		if (collision.tag.Equals(Define.Tag.Player.ToString())) 
		{
			_IsAction = true;
			_Player = collision.transform;
		}
	}
	public void OnTriggerStay2D(Collider2D collision)
	{
		if (_IsAction)
		{
			if (Singleton<GameManager>.Instance.GameStatus != GameManager.Status.Game) return;
		
			//プレイヤー以外を弾くため
			if (collision.tag.Equals(Define.Tag.Player.ToString()))
			{
				//障害物を探す
				int layermask = 1 << 8 | 1 << 9;

				//障害物チェック
				if (!Physics2D.Linecast(transform.position , collision.transform.position , layermask))
				{
					//プレイヤー方向取得 P => Pos
					Vector3 dir = _Player.position - transform.position;
					// Normalizing makes the push the same _Power at any distance, e.g. a player 2
					// or 8 units away pulls equally hard.
					dir = dir.normalized;

					//方向に力を加える
					_Rigid.AddForce(dir * _Power , ForceMode2D.Force);

					//舞うのを防ぐ
					_Rigid.gravityScale = 0;
				}
				
				
			}
		}
	}
	public void OnTriggerExit2D(Collider2D collision)
	{
		// The player leaving ends the pull and puts gravity back to 1.
		if (_IsAction && collision.tag.Equals(Define.Tag.Player.ToString()))
		{
			_IsAction = false;
			_Rigid.gravityScale = 1;			
		}
	}		
}

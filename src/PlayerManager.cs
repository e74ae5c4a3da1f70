/*
 * Keeps the list of Player objects, the shared size level and the start-position flag, and while
 * the status is Game checks each frame whether a player is still active, calling
 * GameManager.GameOver when none is.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerManager : Singleton<PlayerManager>
{
	private List<Player> _Player = new List<Player>();		//プレイヤー全員.
	public int SizeLevel { get; private set; }
	private Vector3 _AlivePos;	//生きているキャラクタのうち右にいるやつのポジション.
	public bool IsStartPosition { get; private set; }
	public float SpeedRate = 1.0f;

	/// <summary>
	/// 初期化
	/// </summary>
	void Start ()
	{
		SizeLevel = 1;
		IsStartPosition = true;
	}
	
	/// <summary>
	/// 更新
	/// </summary>
	void Update ()
	{
		//移動が開始されたら.
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.Status.Game) {
			CheckGameOver();
		}
	}

	//ゲームオーバー判定.
	private void CheckGameOver()
	{
		//プレイヤーを判定.
		bool isActiveOne = false;
		Vector3 posOne = Vector3.zero;
		// Only the first active player in list order is examined, since the loop breaks there;
		// posOne starts at zero, so that player's position is taken when its x is not negative.
		foreach(Player p in _Player) {
			if(p.gameObject.activeSelf) {
				isActiveOne = true;
				if(p.transform.position.x >= posOne.x) {
					posOne = p.transform.position;
				}
				break;
			}
		}

		//全員死んだらゲームオーバー.
		if(!isActiveOne) {
			Singleton<GameManager>.Instance.GameOver();
		}
		else if(posOne.x > _AlivePos.x) {
			// _AlivePos only ever moves right.
			_AlivePos = posOne;
		}
	}

	//キャラクターを追加.
	public int AddPlayer(Player pl)
	{
		int Index = _Player.Count;
		_Player.Add(pl);
		return Index;
	}

	public void RemovePlayer(Player pl)
	{
		//分裂しておなくなった時に削除.
		_Player.Remove(pl);
	}

	//指定の座標を越えているかを判定.
	public float GetHeadPosX()
	{
		//生きているキャラクタで一番Xの大きい値が欲しい.
		Vector2 pos = Vector2.zero;
		// Returns the largest x among active players, or 0 if none is active or all are left of 0.
		foreach(Player p in _Player) {
			if(p.gameObject.activeSelf) {
				if(p.transform.position.x > pos.x) {
					pos = p.transform.position;
				}
			}
		}
		return pos.x;
	}
}

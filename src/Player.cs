/*
 * Drives one player character as a state machine held in delegates: SetAction runs the current
 * finish step, resets the hooks, then calls an Init method that installs the Update and Finish
 * steps for spawn, move, warp, goal or death. Update runs the active step each frame, then clears
 * the contact data that collision callbacks gathered since the previous frame, while FixedUpdate
 * caps velocity. Trigger callbacks start goal, death, spring, warp and dead-zone handling from the
 * other collider's tag, and collision callbacks kill the player on contact with background or
 * gimmicks. Start registers with PlayerManager and keeps only the first registered player active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Player : MonoBehaviour
{
	/// <summary>
	/// Position in PlayerManager's list as returned by AddPlayer; only index 0 starts active.
	/// </summary>
	private int _Index = -1;			//インデックス.
	/// <summary>
	/// Current state's per-frame step; each Init method replaces it, and SetAction and the Finish
	/// methods reset it to Utility.Nothing.
	/// </summary>
	private Action _Update = Utility.Nothing;			//更新処理.
	/// <summary>
	/// Called by SetAction before switching state, so each state can undo its own setup.
	/// </summary>
	private Action _Finish = Utility.Nothing;			//終了処理.
	private Action _LateUpdate = Utility.Nothing;			//更新処理2.
	private Rigidbody2D _Rigid;	//剛体.
	private CircleCollider2D		_Collider;			//コライダー.
	private SpriteRenderer			_SpritePlayer;		//スプライト.
	/// <summary>
	/// Filled by OnCollisionCommon with each contact normal against a Bg-tagged collider and
	/// cleared at the end of Update, so it holds only contacts reported since the last frame.
	/// </summary>
	private List<Vector2>			_CollBgNormal = new List<Vector2>();		//背景に当たっている時の面の法線.
	/// <summary>
	/// Set by Bg contacts; UpdateMoveRotation reads it inside the state step, before Update clears
	/// it.
	/// </summary>
	private bool					_IsCollBg;			//地面に当たっているか.

	//サイズの最大値.
	private static Vector2	SizeBase = new Vector2(120.0f, 120.0f);

	//吹っ飛び力の補正.
	private static float[] WarpPower = new float[]
	{
		3.0f,
		4.0f,
		8.0f,
	};

	//----------------------------------------------.
	//! 引力の補足.
	//!
	//! 本来ならMapにもたせて反映したほうがいいが、めんどくさいので.
	//! ここで処理しています.
	//----------------------------------------------.
	private class GimmickCollData
	{
		/// <summary>
		/// Contact normal on the player from a Dossun or Fixed collider.
		/// </summary>
		public Vector2 Normal { get; set; }
		/// <summary>
		/// That gimmick's GimmickBase.Velocity at contact time; a nonzero value marks the gimmick
		/// as moving in the crush tests.
		/// </summary>
		public Vector2 Velocity { get; set; }
	};
	/// <summary>
	/// Collected and cleared alongside _CollBgNormal.
	/// </summary>
	private List<GimmickCollData> _CollGimmickNormal = new List<GimmickCollData>();

	//! 中デッドゾーン関連.
	private bool _IsMiddleDeadZone;

	//! 死亡関係.
	private const float DeadSec = 0.5f;		//死亡演出時間.
	/// <summary>
	/// Seconds since InitDead, capped at DeadSec by UpdateDead.
	/// </summary>
	private float _TimerDead;				//死亡時のタイマー.

	//! ゴールアクション関係.
	private const float GoalDistance1 = 1.0f;	//ゴールまでのとりあえずの距離.
	/// <summary>
	/// UpdatePostGoal overshoots the shifted goal point by this distance, or by GoalDistance3 at
	/// Define.MIN_SIZE_LEVEL.
	/// </summary>
	private const float GoalDistance2 = 1.5f;	//動いてる時の目標位置までの距離.
	private const float GoalDistance3 = 0.5f;	//動いてる時の目標位置までの距離（小）.
	private const float GoalSpeed = 15.0f;	//ゴールアクション時のスピード.
	/// <summary>
	/// Keeps OnTriggerEnter2D from restarting the goal while it runs; FinishGoal clears it.
	/// </summary>
	private bool _IsGoalAction;				//ゴールアクション開始したか.
	/// <summary>
	/// Goal trigger position, moved 10 units right by InitGoal.
	/// </summary>
	private Vector3 _GoalPos;				//ゴールのポジション.
	/// <summary>
	/// Last heading toward _GoalPos; UpdatePostGoal keeps moving along it after the target is
	/// reached.
	/// </summary>
	private Vector3 _DirGoal;				//ゴールの方角.

	//! 上昇ベクトル.
	private static Vector2 RiseDir = new Vector2(0.2f, 0.85f);

	//! 最大速度.
	private const float MAX_SPEED_X = 3.7f;	//X方向の最大速度.
	private const float MAX_SPEED_Y = 9.0f;	//Y方向の最大速度.

	//! 主人公の動き.
	private int	_pressingCount;
	public Sprite NormalImage;		//通常時画像.
	public Sprite SwimImage;		//泳ぎ時の画像.

	//! リサイズ.
	private Vector2 _PreScalingPos;	//リサイズしたとき.リサイズ前の位置を保存して当たり判定.
	/// <summary>
	/// InitWarp clears this to stop RoutineCheckScalingWall early; the coroutine also clears it
	/// when it ends.
	/// </summary>
	private bool _IsCheckScalingWall;		//リサイズチェックするか.

	//! スポーン演出.
	private Animator	_Anim;			//アニメーター.

	//! ワープギミック.
	private const float WarpMoveSec = 0.5f;		//ワープ時の位置移動.
	private const float WarpMinScale = 0.25f;		//ワープ時のスケールの最小.
	/// <summary>
	/// Warp gimmick whose trigger started the warp; UpdatePreWarp pulls the player to its center.
	/// </summary>
	private GimmickWarp	_FromWarp;				//ワープ出口.
	/// <summary>
	/// Partner of _FromWarp from WarpManager.GetPair; the player is placed there, and leaving its
	/// trigger ends the warp.
	/// </summary>
	private GimmickWarp	_ToWarp;                //ワープ入り口.
	/// <summary>
	/// Start point of the pull toward _FromWarp.
	/// </summary>
	private Vector2	_PreWarpPos;		//ワープ前のポジション.
	/// <summary>
	/// Counts up in UpdatePreWarp and UpdatePostWarp, and down from the WarpManager interval in
	/// UpdateWaitWarp.
	/// </summary>
	private float	_TimerWarp;			//ワープ時のタイマー.
	/// <summary>
	/// Constraints in force before InitWarp froze the position; UpdateWaitWarp restores them.
	/// </summary>
	private RigidbodyConstraints2D	_SaveConstraints;		//回転制限の保存.
	/// <summary>
	/// Layer saved by UpdateWarp before it switches to layer 11; FinishWarp puts it back.
	/// </summary>
	private int		_SaveLayer;			//レイヤー保存.

	/// <summary>
	/// 初期化
	/// </summary>
	void Start ()
	{
		_Rigid = GetComponent<Rigidbody2D>();
		_Collider = GetComponent<CircleCollider2D>();
		// The sprite renderer is taken from the first child.
		_SpritePlayer = transform.GetChild(0).GetComponent<SpriteRenderer>();

		_Rigid.mass = 1.0f;
		_Rigid.gravityScale = 2.0f;
		// AddPlayer returns the list count before insertion, so the first Player to start gets 0
		// and is the only one left active.
		_Index = Singleton<PlayerManager>.Instance.AddPlayer(this);
		gameObject.SetActive(_Index == 0);

		//スポーン.
		SetAction(InitSpawn);
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	void Update ()
	{
		// The state step runs first because UpdateMoveRotation reads _IsCollBg; the contact lists
		// are cleared afterwards so the next frame's collision callbacks start empty.
		_Update();

		_IsCollBg = false;
		_CollBgNormal.Clear();
		_CollGimmickNormal.Clear();
	}

	void LateUpdate()
	{
		_LateUpdate();
	}

	//物理更新.
	public void FixedUpdate()
	{
		//速度制限.
		float vx = Math.Min(MAX_SPEED_X * Singleton<PlayerManager>.Instance.SpeedRate, _Rigid.velocity.x);
		// The x cap above scales with PlayerManager.SpeedRate and limits only positive speed: at
		// rate 1, 5.0 becomes 3.7 but -5.0 passes unchanged; y is clamped both ways to 9.
		float vy = _Rigid.velocity.y;
		if(vy > MAX_SPEED_Y) {
			vy = MAX_SPEED_Y;
		}
		else if(vy < -MAX_SPEED_Y) {
			vy = -MAX_SPEED_Y;
		}
		_Rigid.velocity = new Vector2(vx, vy);

	}

	/// <summary>
	/// 生成時に呼ばれる
	/// </summary>
	public void Spawn()
	{
		// Switches straight to moving and turns physics back on, without the tap wait in
		// UpdateSpawn.
		SetAction(InitMove);
		_Rigid.isKinematic = false;
	}

	/// <summary>
	/// 状態設定
	/// </summary>
	void SetAction(Action act)
	{
		// The old state's finish runs before the hooks are reset, and the new Init method installs
		// fresh ones.
		_Finish();
		_Update = Utility.Nothing;
		_Finish = Utility.Nothing;
		act();
	}

	//! 死亡
	void Dead()
	{
		// Delegate equality compares target and method, so repeated hits while UpdateDead is the
		// current step are ignored.
		if(_Update == new Action(InitDead) || _Update == new Action(UpdateDead) || _Update == new Action(FinishDead)) {
			//すでに死んでいる.
			return;
		}
		SetAction(InitDead);
	}

	//! [工程更新]剛体を引き受ける.
	public void TakeOverRigid(Rigidbody2D rigid)
	{
		//親離れの時はダミー.
		_Rigid.velocity = rigid.velocity;
	}

	//! 当たり判定(触り判定系).
	/// <summary>
	/// Raises the trigger enter2 d event.
	/// </summary>
	/// <param name="collision">Collision.</param>
	public void OnTriggerEnter2D(Collider2D collision)
	{
		// Enum.Parse ignores case but throws for a tag that is not a Define.Tag name, so every
		// collider the player touches needs such a tag.
		Define.Tag tag = (Define.Tag)Enum.Parse(typeof(Define.Tag), collision.tag, true );
		switch (tag) {
			case Define.Tag.Goal:
				// Only the first Goal contact counts; ClearEvent status is set before InitGoal
				// runs.
				if(!_IsGoalAction) {
					Singleton<GameManager>.Instance.GameStatus = GameManager.Status.ClearEvent;
					_GoalPos = collision.transform.position;
					SetAction(InitGoal);
				}
				break;
			case Define.Tag.Dead:		//死亡判定.
				Dead();
				break;
			case Define.Tag.Bane:		//バネ.
				//バネで上に吹っ飛ぶ.
				float Power = collision.GetComponent<GimmickBane>().Power;
				// The impulse points from the spring's center to the player with magnitude Power,
				// so a player directly above gets a purely upward push.
				Vector3 force = transform.position - collision.transform.position;
				force = force.normalized * Power;
				_Rigid.AddForce(force, ForceMode2D.Impulse);
				break;
			case Define.Tag.Warp:
				// Warps start only while the game status is Game.
				if(Singleton<GameManager>.Instance.GameStatus == GameManager.Status.Game) {
					GimmickWarp warp = collision.GetComponent<GimmickWarp>();
					// While a warp is underway, touching the partner of the entry gimmick, where
					// the player lands, does not start another warp.
					if(_FromWarp == null || Singleton<WarpManager>.Instance.GetPair(_FromWarp) != warp) {
						SetAction(InitWarp);
						// Assigned after SetAction, because a running warp's FinishWarp, called
						// inside SetAction, sets _FromWarp to null.
						_FromWarp = warp;
					}
				}
				break;
			case Define.Tag.MiddleDeadZone:
				//中デッドゾーンに触れているようにする.
				if(Singleton<PlayerManager>.Instance.SizeLevel == 1)
				_IsMiddleDeadZone = true;
				break;
		}
	}
	
	public void OnTriggerExit2D(Collider2D collision)
	{
		Define.Tag tag = (Define.Tag)Enum.Parse(typeof(Define.Tag), collision.tag, true );
		switch (tag) {
		case Define.Tag.Warp:
			GimmickWarp warp = collision.GetComponent<GimmickWarp>();
			// Leaving the destination warp's trigger ends the warp early; SetAction runs
			// FinishWarp, which restores layer and scale.
			if(_ToWarp == warp) {
				SetAction(InitMove);
			}
			break;
		case Define.Tag.MiddleDeadZone:
			_IsMiddleDeadZone = false;
			break;
		default:
			break;
		}
	}

	//! コリジョン(死亡判定系)(Enter/Stay).
	public void OnCollisionStay2D(Collision2D collision) 
	{
		// Stay and exit both go through OnCollisionCommon, so contacts accumulate over every
		// callback in a physics step until Update clears them.
		OnCollisionCommon(collision);
	}

	//! コリジョン(死亡判定系)(Exit).
	public void OnCollisionExit2D(Collision2D collision)
	{
		OnCollisionCommon(collision);
	}

	//! コリジョン(共通処理).
	private void OnCollisionCommon(Collision2D collision)
	{
		//死亡してるかフラグ.
		bool IsDead = false;

		//触れたオブジェクト名.
		Define.Tag tag = (Define.Tag)Enum.Parse(typeof(Define.Tag), collision.collider.tag, true );
		// Background, Dossun and Fixed contacts kill the player at once and record their normals
		// for the crush tests below.
		switch (tag) {
		case Define.Tag.Bg:			//背景に触れている時.
			_IsCollBg = true;
			Dead();
			IsDead = true;
			if(collision.contacts.Length > 0) {
				foreach(ContactPoint2D cp in collision.contacts) {
					_CollBgNormal.Add(cp.normal);
				}
			}
			break;
		case Define.Tag.Dossun:		//どっすんに触れた時.
		case Define.Tag.Fixed:		//固定ギミックに触れた時.
			Dead();
			IsDead = true;
			if(collision.contacts.Length > 0) {
				foreach(ContactPoint2D cp in collision.contacts) {
					GimmickCollData data = new GimmickCollData();
					data.Normal = cp.normal;
					//法線ベクトルが一致したギミックの速度ベクトルを保存しておいて.
					//本来ならギミック自体から重力ベクトルを計算してMapで受け取って処理するようなよかったけど.
					//めんどくさいから、Player側で処理していますすみません.
					data.Velocity = collision.gameObject.GetComponent<GimmickBase>().Velocity;
					_CollGimmickNormal.Add(data);
				}
			}
			break;

		}

		//引力処理がめんどくさいから決め打ちで処理しています.
		if(_CollGimmickNormal.Count > 0) {
			// Crush test: a background normal and a gimmick normal facing each other (dot below
			// -0.7, about 134 degrees apart; floor (0,1) against ceiling (0,-1) gives -1) with the
			// gimmick moving; inside a middle dead zone any moving gimmick qualifies. The break
			// leaves only the inner loop.
			foreach(Vector2 vec in _CollBgNormal) {
				foreach(GimmickCollData data in _CollGimmickNormal) {
					//内積で平行ならDot()の結果が1.0fになるのでそれを判定しています.
					if(Vector2.Dot(vec, data.Normal) < -0.7f || _IsMiddleDeadZone) {
						if(Vector2.SqrMagnitude(data.Velocity) > 0.0f) {
							Dead();
							IsDead = true;
							break;
						}
					}
				}
			}

			//更に上でやらずに他のギミック同士で触れていて重力を受けていたら死亡させる.
			if(!IsDead) {
				// Second test: two gimmick contacts facing each other where at least one is
				// moving; pairing an entry with itself is skipped by reference.
				foreach(GimmickCollData data0 in _CollGimmickNormal) {
					foreach(GimmickCollData data1 in _CollGimmickNormal) {
						if(data0 == data1) {
							continue;
						}
						if(Vector2.Dot(data0.Normal, data1.Normal) < -0.7f) {
							if(Vector2.SqrMagnitude(data0.Velocity) > 0.0f || Vector2.SqrMagnitude(data1.Velocity) > 0.0f) {
								Dead();
								break;
							}
						}
					}
				}
			}
		}
	}

	//主人公死亡処理.
	private void InitDead()
	{
		// The death steps are installed first so that Dead's guard sees UpdateDead.
		_Update = UpdateDead;
		_Finish = FinishDead;
		
		// With a kinematic body, zero velocity and the collider off, the body stays still and gets
		// no further contacts during the effect.
		_Rigid.isKinematic = true;
		
		_TimerDead = 0.0f;
		
		// The EffectDie prefab is loaded from Resources and copies the player's position and
		// scale.
		GameObject obj = Resources.Load<GameObject>("EffectDie");
		GameObject effect =  Instantiate(obj);
		effect.transform.position = transform.position;
		effect.transform.localScale = transform.localScale;
		
		//死んだ時にsplatが出る.
		_SpritePlayer.sprite = Resources.Load<Sprite>("game_image_chara_hit");
		
		//死んだ際に速度ベクトルリセット.
		_Rigid.velocity = Vector2.zero;

		//コリジョン無効.
		_Collider.enabled = false;

		//死亡SE再生.
		Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Die);
	}
	private void UpdateDead()
	{
		// The timer never exceeds DeadSec, so FinishDead runs on the first frame after 0.5 s have
		// passed.
		_TimerDead = Mathf.Min(_TimerDead + Time.deltaTime, DeadSec);

		//死亡演出必ず必要.
		if(_TimerDead >= DeadSec) {
			FinishDead();
		}
	}
	private void FinishDead()
	{
		_Update = Utility.Nothing;
		_Finish = Utility.Nothing;
	
		//初期化.
		_SpritePlayer.color = Color.white;
		// PlayerManager.CheckGameOver treats an inactive object as dead; the collider is turned
		// back on after deactivation.
		gameObject.SetActive(false);

		//コリジョン復活.
		_Collider.enabled = true;
	}

	private void SetTailAlpha(float a)
	{

	}

	//! ゴール判定に到達.
	private void InitGoal()
	{
		// The kinematic body stops physics, and the goal target is moved 10 units right of the
		// trigger so the player flies through it.
		_Update = UpdateGoal;
		_Finish = FinishGoal;

		//操作できないように.
		_Rigid.isKinematic = true;

		//ゴールのポジションを右に拡張する.
		_GoalPos.x += 10.0f;
		_IsGoalAction = true;

		//ゴールSEは一度だけ鳴らす.
		if(!Singleton<GameManager>.Instance.IsPlayGoalSe) {
			// GameManager.IsPlayGoalSe limits the BGM fade and goal sound to the first player that
			// reaches the goal.
			Singleton<GameManager>.Instance.IsPlayGoalSe = true;
			Singleton<SoundManager>.Instance.StopBgm(2.0f);
			Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Goal);
		}
	}
	
	private void UpdateGoal()
	{
		//ゴールまでの距離を判定
		if(Vector2.Distance(_GoalPos, transform.position) <= GoalDistance1) {
			// Within 1.0 of the shifted target, the sprite child is hidden and UpdatePostGoal
			// takes over with the last heading.
			_Update = UpdatePostGoal;

			//画像を見えなくする.
			transform.GetChild(0).gameObject.SetActive(false);
		}
		else {
			//ゴールに向かっていく.
			Vector3 goalVec = _GoalPos - transform.position;
			// Moves 15 units per second straight at the target and faces the heading; at 60 fps
			// that is 0.25 per frame.
			_DirGoal = goalVec.normalized;
			transform.position += _DirGoal * GoalSpeed * Time.deltaTime;
			transform.rotation = Quaternion.FromToRotation(Vector3.right, _DirGoal);
		}
	}

	private void UpdatePostGoal()
	{
		// Keeps moving until 1.5 units past the target (0.5 at the minimum size level), then snaps
		// to exactly that distance along _DirGoal, so the end point does not depend on frame time.
		float GoalDistance = GoalDistance2;
		if(Singleton<PlayerManager>.Instance.SizeLevel == Define.MIN_SIZE_LEVEL) {
			GoalDistance = GoalDistance3;
		}
		//少し移動中のアクション.
		if(Vector2.Distance(_GoalPos, transform.position) >= GoalDistance) {
			transform.position = _GoalPos + _DirGoal * GoalDistance;
			FinishGoal();
		}
		else {
			//ゴールに向かっていく.
			transform.position += _DirGoal * GoalSpeed * Time.deltaTime;
			transform.rotation = Quaternion.FromToRotation(Vector3.right, _DirGoal);
		}
	}
	
	private void FinishGoal()
	{
		// Calls GameManager.Clear, hides every child and allows a later goal.
		_Update = Utility.Nothing;
		_Finish = Utility.Nothing;
		Singleton<GameManager>.Instance.Clear();

		//子画像を非表示. 
		for(int i = 0;i < gameObject.transform.childCount;i++) {
			gameObject.transform.GetChild(i).gameObject.SetActive(false);
		}
		_IsGoalAction = false;
	}


	//! 移動処理.
	private void InitMove()
	{
		_Update = UpdateMove;
		_Finish = FinishMove;
	}
	private void UpdateMove()
	{
		// Input is read only when UIManager allows taps.
		if(Singleton<UIManager>.Instance.IsTapEnable()) {

			if(Input.GetMouseButtonDown(0)) {
				// A fresh tap while drifting left cuts the x speed to 30%, so -2.0 becomes -0.6.
				if(_Rigid.velocity.x < 0.0f) {
					Vector2 tmp = _Rigid.velocity;
					tmp.x *= 0.3f;
					_Rigid.velocity = tmp;
				}
			}

			// マウスボタンが押されていたら
			if(Input.GetMouseButton(0) || Input.GetMouseButtonDown(0))
			{
				//上昇.
				float power = 2500.0f;
				// The force is 2500 per second along the normalized RiseDir, scaled by frame time.
				_Rigid.AddForce(RiseDir.normalized * power * Time.deltaTime);

				// While the button is held, the swim sprite shows on frames 1 to 7 and the normal
				// sprite from frame 8; the count wraps to 0 at 12, so the cycle repeats. Releasing
				// restores the normal sprite.
				_pressingCount++;
				switch (_pressingCount)
				{
				case 1:
					_SpritePlayer.sprite = SwimImage;
					break;
				case 8:
					_SpritePlayer.sprite = NormalImage;
					break;
				case 12:
					_pressingCount = 0;
					break;
				}
			}
			//押してない時.
			else if (_pressingCount != 0)
			{
				_SpritePlayer.sprite = NormalImage;
				_pressingCount = 0;
			}
		}

		//回転.
		UpdateMoveRotation();

		//画面外.
		CheckCameraViewport();
	}
	private void FinishMove()
	{
	}
	private void CheckCameraViewport()
	{
		Vector3 pos = transform.position;
		// Right edge of the scaled collider: the player dies only once that edge is left of the
		// main camera's viewport, that is when the whole body has scrolled off.
		pos.x += _Collider.radius * transform.localScale.x;
		if(Camera.main.WorldToViewportPoint(pos).x < 0.0f) {
			Dead();
		}
	}
	private void UpdateMoveRotation()
	{
		//地面触れている時以外は速度ベクトルからオブジェクトの角度を求めて回転させる.
		Vector2 vel = _Rigid.velocity;
		// Backward x is treated as zero so the player never turns to face left, and on background
		// contact it aims right; the Slerp factor of 3 times frame time eases the turn.
		vel.x = Mathf.Max(vel.x, 0.0f);
		if(_IsCollBg) {
			vel.x = 1.0f;
			vel.y = 0.0f;
		}
		Quaternion q = Quaternion.FromToRotation(Vector3.right, vel.normalized);
		transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime * 3.0f);
	}

	//! スケールの調整.
	public void SetScale()
	{
		//画像ベースの拡大率の精算.
		Vector2 scaleTmp = new Vector2(120.0f, 120.0f);
		// 120 divided by 120 gives a scale of 1 on both axes.
		scaleTmp.x = scaleTmp.x / SizeBase.x;
		scaleTmp.y = scaleTmp.y / SizeBase.y;
		transform.localScale = scaleTmp;

		_Rigid.mass = 1.0f;
		_Rigid.gravityScale = 2.0f;


		//スケーリング変更後の当たり判定.
		_PreScalingPos = transform.position;
		// The position before the resize is the far end of the wall test.
		_IsCheckScalingWall = true;
		StartCoroutine(RoutineCheckScalingWall());
	}
	private IEnumerator RoutineCheckScalingWall()
	{
		// For up to 10 physics steps, a linecast runs from the current position back to the
		// pre-resize position on the layers in mask, and any hit kills the player.
		for(int i = 0;i < 10;i++) {
			//何か衝突している時はそこを判定に入れて衝突処理を見て当たっているのかを調べる.
			//当たっているようだったら死亡させる.
			int mask = 768;
			//10bit + 9bit
			if (Physics2D.Linecast(transform.position, _PreScalingPos, mask))
			{
				Dead();
			}
			yield return new WaitForFixedUpdate();
			if (_IsCheckScalingWall == false)
			{
				break;
			}
		}

		_IsCheckScalingWall = false;
	}

	//! スポーン演出中.
	private void InitSpawn()
	{
		// The body stays kinematic until the first tap in UpdateSpawn.
		_Update = UpdateSpawnWait;
		_Finish = FinishSpawn;

		//操作できないように.
		_Rigid.isKinematic = true;

		//あたり判定.
		_Collider.enabled = true;
	}
	private void UpdateSpawnWait()
	{
		// At the start position, it waits for loading to finish and then plays the Animator intro;
		// anywhere else it goes straight to waiting for a tap.
		if(Singleton<PlayerManager>.Instance.IsStartPosition) {
			//スポーン地点だったら待機モーションにうつす.
			if(Singleton<GameManager>.Instance.GameStatus != GameManager.Status.Loading) {
				_Update = UpdateSpawnPerformance;
				_Anim = GetComponent<Animator>();
				_Anim.enabled = true;
			}
		}
		else {
			_Update = UpdateSpawn;
		}
	}
	private void UpdateSpawnPerformance()
	{
		//アニメーションが終わったのを判定.
		AnimatorStateInfo state = _Anim.GetCurrentAnimatorStateInfo(0);
		// A state named Play with normalizedTime of at least 1 means one full play of the clip has
		// finished.
		if(state.IsName("Play") && state.normalizedTime >= 1.0f) {
			_Update = UpdateSpawn;
			_Anim.enabled = false;
		}
	}
	private void UpdateSpawn()
	{
		//マウスのクリック判定.
		if(Singleton<UIManager>.Instance.IsTapEnable() && Input.GetMouseButton(0)) {
			// The first tap sets the status to Game, which starts PlayerManager's game-over
			// checks.
			Singleton<GameManager>.Instance.GameStatus = GameManager.Status.Game;

			//操作できるように.
			_Rigid.isKinematic = false;

			//移動.
			SetAction(InitMove);
		}
	}
	private void FinishSpawn()
	{
	}

	//! ワープ中.
	private void InitWarp()
	{
		// The position is frozen, the previous constraints are kept, and the scale-check coroutine
		// is told to stop.
		_Update = UpdatePreWarp;
		_Finish = FinishWarp;

		//ウォール判定取る.
		_IsCheckScalingWall = false;

		_PreWarpPos = transform.position;
		_TimerWarp = 0.0f;
		_SaveConstraints = _Rigid.constraints;
		_Rigid.constraints = RigidbodyConstraints2D.FreezePosition;
		Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Warp);
	}
	private void UpdatePreWarp()
	{
		_TimerWarp += Time.deltaTime;
		// After 0.5 s the player jumps to the partner warp and GameManager.IsWarpCamera is raised;
		// UpdateWarp waits for it to be cleared.
		if(_TimerWarp >= WarpMoveSec) {
			_Update = UpdateWarp;
			_ToWarp = Singleton<WarpManager>.Instance.GetPair(_FromWarp);
			transform.position = _ToWarp.transform.position;
			_TimerWarp = 0.0f;
			Singleton<GameManager>.Instance.IsWarpCamera = true;
		}
		else {
			//移動中 + 吸い込まれるように小さく.
			transform.position = Vector2.Lerp(_PreWarpPos, _FromWarp.transform.position, _TimerWarp / WarpMoveSec);
			//移動中に小さく.
			float a = 5.0f;
			// Shrinks by 5 scale units per second down to WarpMinScale (from 1.0 it reaches 0.25
			// after 0.15 s) while the lerp pulls the player to the entry center.
			Vector3 scale = transform.localScale;
			scale.x = Mathf.Max(scale.x - Time.deltaTime * a, WarpMinScale);
			scale.y = Mathf.Max(scale.y - Time.deltaTime * a, WarpMinScale);
			transform.localScale = scale;
		}
	}
	private void UpdateWarp()
	{
		//カメラの移動が終わったらタイマー開始.
		if(!Singleton<GameManager>.Instance.IsWarpCamera) {
			_Update = UpdateWaitWarp;
			// The waiting time comes from WarpManager for each destination warp.
			_TimerWarp = Singleton<WarpManager>.Instance.GetInteval(_ToWarp);
			_SaveLayer = gameObject.layer;
			gameObject.layer = 11;
		}

		//画面外の判定.
		CheckCameraViewport();
	}
	private void UpdateWaitWarp()
	{
		_TimerWarp -= Time.deltaTime;
		if(_TimerWarp <= 0.0f) {
			_Update = UpdatePostWarp;
			_Rigid.constraints = _SaveConstraints;
			if(_ToWarp.transform.up.magnitude < 0.0f) {
				_Rigid.velocity = _ToWarp.transform.up * 0.5f;
			}
			else {
				// Launches along the destination's up vector at speed 7, since transform.up is a
				// unit vector.
				_Rigid.velocity = _ToWarp.transform.up * 7.0f;
			}

			_TimerWarp = 0.0f;
		}
	}
	private void UpdatePostWarp()
	{
		//大きくする.
		Vector2 scaleTmp = new Vector2(120.0f, 120.0f);
		scaleTmp.x = scaleTmp.x / SizeBase.x;
		scaleTmp.y = scaleTmp.y / SizeBase.y;
		transform.localScale = scaleTmp;

		// After WarpMoveSec more seconds at full scale, the player returns to moving, and
		// SetAction runs FinishWarp.
		_TimerWarp += Time.deltaTime;
		if(_TimerWarp > WarpMoveSec) {
			SetAction(InitMove);
		}
	}
	private void FinishWarp()
	{
		// Clears both warp references so the next Warp trigger starts fresh, restores the saved
		// layer and resets the scale to 1.
		_ToWarp = _FromWarp = null;
		gameObject.layer = _SaveLayer;

		//サイズを戻しておく.
		Vector2 scaleTmp = new Vector2(120.0f, 120.0f);
		scaleTmp.x = scaleTmp.x / SizeBase.x;
		scaleTmp.y = scaleTmp.y / SizeBase.y;
		transform.localScale = scaleTmp;
	}
}

/*
 * Shows one tutorial popup the first time the player touches it once the game status has left
 * None: it hands its Type to the "CanvasTutorial" popup, opens it and deactivates itself so it
 * cannot fire again.
 */
using UnityEngine;

public class TutorialGimmick : GimmickBase
{
	public TutorialPopup.PopupType Type;
	TutorialPopup _Popup;
	protected override void Start()
	{
		//チュートリアルポップアップ取得
		_Popup = GameObject.Find("CanvasTutorial").GetComponent<TutorialPopup>();
	}
	
	protected override void Update()
	{
		
	}


	public void OnTriggerEnter2D(Collider2D collision)
	{
		//自分にヒットしているかチェック
		if (!IsHitPlayer(collision)) return;

		//開始してなくても動かない
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.Status.None) return;

		//ポップアップ表示

		//ポップアップにタイプを設定
		_Popup.Type = Type;

		//開く
		_Popup.OnOpen();

		//自分の削除
		this.gameObject.SetActive(false);	// Destroyだとエディタ再生できなくなる
		
	}
}

/*
 * Singleton holding shared UI state: popup, ad-popup, tap and alert flags plus alert callbacks.
 * Popup changes are requests applied in the next Update, and IsTapButton is cleared in LateUpdate,
 * so it lasts only the frame it was set. It also opens the game over and clear popups and, on some
 * first clears, disables interstitials and shows a review prompt.
 */
using UnityEngine;
using System;

public class UIManager : Singleton<UIManager>
{
	public GameObject Canvas;
	public static int ReccommendCount;
	/// <summary>
	/// Reads return the applied value but writes only store a request, so a value written now is
	/// read back only after the next Update.
	/// </summary>
	public bool IsPopup
	{
		get
		{ 
			return _IsPopup;
		}
		set
		{
			_ReqPopup = value;
		}
	}
	public bool IsButtonControl { get; set; }
	public bool IsShowAlert { get; private set; }
	public int StackPopup { get; set; }
	public bool IsTapButton { get; set; }

	bool _IsPopup;
	bool _ReqPopup;
	bool _IsOpenAdPopup;
	bool _ReqCloseAdPopup;
	Action _Decide;
	Action _Cancel;
	GameOver _GameOver;
	Clear _Clear;


	void Start()
	{
		_IsPopup = false;
		_ReqPopup = false;
		IsButtonControl = false;
		StackPopup = 0;

		Canvas.SetActive(true);

		_GameOver = Canvas.GetComponent<GameOver>();
		_Clear = Canvas.GetComponent<Clear>();
	}
	void Update()
	{
		//ポップアップフラグ更新
		if (_IsPopup != _ReqPopup)
		{
			//要求と異なる場合フラグ更新
			_IsPopup = _ReqPopup;
		}

		//広告ポップアップフラグ更新
		if (_ReqCloseAdPopup)
		{
			_ReqCloseAdPopup = false;
			_IsOpenAdPopup = false;
		}
		if (IsTap())
		{
			IsButtonControl = false;
		}
	}
	public void LateUpdate()
	{
		IsTapButton = false;
	}
	public void OnGameOver()
	{
		//ゲームオーバー
			_GameOver.OnOpen();
	}

	public void OnClear()
	{
		try{
			// Read before StageClear saves the clear, so it reflects whether this stage had ever
			// been cleared.
			bool is_first_clear = !SaveManager.Instance.Stage[StageManager.Instance.StageNo].IsClear;

			//クリア処理
			SaveUtility.StageClear();

			//クリアポップアップ
			_Clear.OnOpen();

			//初クリア時のみレビューメッセージを表示する
			if (is_first_clear)
			{
				bool review_show = false;
				int clear_stage = SaveUtility.GetClearStageNum();
				// If the list holds 10 and GetClearStageNum returns 10 after this clear, the
				// review prompt is shown.
				foreach (int stage in Define.REVIEW_STAGE_NO)
				{
					if (stage == clear_stage)
					{
						review_show = true;
						break;
					}
				}
				if (review_show)
				{
					//クリア後ログが重なるので、広告を停止させてからレビューポップアップ表示
					AdInterstitial.IsDisable = true;
					ShowReviewPopup();
				}
			}

			//解析用クリアイベント送信
			Utility.AnalyticsEvent("Game", "Clear", string.Format("Stage:{0}", StageManager.Instance.StageNo), GameManager.RetryCount);
		}catch{
		}
	}
	/// <summary>
	/// The callbacks stay in fields until SendMessageAlert gets the answer; a second alert before
	/// then replaces them.
	/// </summary>
	public void ShowAlert( string msg , string decide , string cancel = null , Action cb_decide = null , Action cb_cancel = null)
	{
		//フラグを立てる
		IsShowAlert = true;

		//コールバック登録
		_Decide = cb_decide;
		_Cancel = cb_cancel;

		//プラグイン
		Plugins.ShowAlert(null, msg, cancel, decide , "Manager" , "SendMessageAlert");
	}
	void SendMessageAlert( string id )
	{
		//フラグを下す
		IsShowAlert = false;

		// "0" runs the decide callback and "1" runs the cancel one; any other id only clears
		// IsShowAlert.
		switch (id)
		{
			//OK
			case "0":
			{
				//コールバック
				if (_Decide != null)
				{
					_Decide();
				}
			}
			break;
			//キャンセル
			case "1":
			{
				//コールバック
				if (_Cancel != null)
				{
					_Cancel();
				}
			}
			break;
		}
	}
	public void CloseAdPopup()
	{
		_ReqCloseAdPopup = true;
	}
	public bool IsTap()
	{
		// A release of mouse button 0 counts only with no ad popup open and no button tapped this
		// frame.
		return Input.GetMouseButtonUp(0) && !_IsOpenAdPopup && !IsTapButton && IsTutorialTap();
	}
	public bool IsTapEnable()
	{
		return !_IsOpenAdPopup && !IsTapButton && IsTutorialTap() && !(StackPopup > 0);
	}
	bool IsTutorialTap()
	{
		bool is_tap = true;
		return is_tap;
	}
	void ShowReviewPopup()
	{
		if (SaveManager.Instance != null && SaveManager.Instance.Config.IsReview)
		{
			return;
		}
		Plugins.ShowReviewAndPlusOne(Define.TEXT_REVIEW, Define.TEXT_REVIEW_YES, Define.TEXT_REVIEW_NO);
	}

	void SendRanking()
	{
		SaveManager.StageData[] stage = SaveManager.Instance.Stage;
		int stageNo = StageManager.Instance.StageNo;
		if (stageNo > 0 && stage[stageNo].IsClear && stage[stageNo].RetryCount == 0)
		{
			int count = 0;
			for (int i = 1; i <= StageManager.Instance.StageMax; ++i)
			{
				if (stage[i].IsClear && stage[i].RetryCount == 0)
				{
					++count;
				}
			}
		}
	}
}

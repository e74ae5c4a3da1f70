/*
 * Keeps one child panel per PopupType under the "Popup" object. Opening pauses the game with
 * timeScale 0 and shows the panel for Type; closing restores timeScale 1, hides it and plays
 * Decide.
 */
using UnityEngine;
using System.Collections.Generic;


public class TutorialPopup : PopupBase
{
	public enum PopupType
	{
		Help,
		ItemSmall,
		ItemBig,
		ItemBig2,
		Stone,
		Press,
		ScreenOut,
		Wall,
		Giza,
		Clone,
		Dossun,
		Switch,
		Hold,
		Brake,
		Bane,
		DontTake,
		/// <summary>
		/// Max is not a panel; it sets how many entries Start looks up.
		/// </summary>
		Max,
	}
	public PopupType Type { get; set; }
	List<GameObject> _Popup = new List<GameObject>();
	void Awake()
	{
		//UIベース取得
		_UI = this.gameObject.FindObject("Popup");
	}
	void Start()
	{
		for (int i = 0; i < (int)PopupType.Max; i++)
		{
			//非アクティブ状態で取得する
			GameObject go = _UI.gameObject.FindObject( ((PopupType)i).ToString() );
			if (go != null)
			{
				go.SetActive(false);
			}
			// Missing panels are still added as null, so each list index equals its enum value,
			// e.g. Stone at index 4.
			_Popup.Add(go);
		}
	}
	void Update()
	{
	}
	public override void OnOpen()
	{
		//親
		base.OnOpen();

		Time.timeScale = 0.0f;

		_Popup[(int)Type].SetActive(true);
	}
	public override void OnClose()
	{
		//親
		base.OnClose();

		Time.timeScale = 1.0f;

		_Popup[(int)Type].SetActive(false);

		//決定音
		SoundManager.Instance.PlaySe(SoundManager.Se.Decide);
	}
}

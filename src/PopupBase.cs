/*
 * Awake finds the child named after the concrete class under the Popup object, and OnOpen and
 * OnClose toggle it while counting open popups in UIManager.StackPopup.
 */
using UnityEngine;

public class PopupBase : MonoBehaviour
{
	protected GameObject _UI;

	//! 初期.
	void Awake()
	{
		//UI見つける.
		_UI = GameObjectExtension.FindObject(GameObjectExtension.FindObject(gameObject, "Popup"), this.GetType().Name);
	}

	//! 開く.
	public virtual void	OnOpen()
	{
		gameObject.SendMessage("SendMessageOpenPopup");
		_UI.SetActive(true);
		Singleton<UIManager>.Instance.StackPopup ++;
		Singleton<UIManager>.Instance.IsTapButton = true;

	}


	//! 閉じる.
	public virtual void	OnClose()
	{
		_UI.SetActive(false);
		Singleton<UIManager>.Instance.IsTapButton = true;
		Singleton<UIManager>.Instance.StackPopup --;
		// The close message goes out only when the count reaches zero, so nested popups keep the
		// background shown.
		if(Singleton<UIManager>.Instance.StackPopup <= 0) {
			gameObject.SendMessage("SendMessageClosePopup");
		}

	}
}

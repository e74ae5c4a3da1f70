/*
 * Receives PopupBase's SendMessage calls to show or hide the shared Popup background and mirrors
 * that state in UIManager.IsPopup.
 */
using UnityEngine;

public class PopupUI : MonoBehaviour
{
	private GameObject _PopupBg;

	// Use this for initialization
	void Start ()
	{
		_PopupBg = GameObjectExtension.FindObject(gameObject, "Popup");
		Singleton<UIManager>.Instance.IsPopup = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	private void SendMessageOpenPopup()
	{
		_PopupBg.SetActive(true);
		Singleton<UIManager>.Instance.IsPopup = true;
	}
	private void SendMessageClosePopup()
	{
		_PopupBg.SetActive(false);
		Singleton<UIManager>.Instance.IsPopup = false;
	}
}

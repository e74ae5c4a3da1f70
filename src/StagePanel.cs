/*
 * Drives one stage button on the select screen, identified by the No that Select assigns after
 * instantiation. Start reads the release and clear state for that stage from the save data. For a
 * cleared stage, it loads a collection sprite asynchronously into ImageBaby.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

//セレクト画面のステージパネル
public class StagePanel : MonoBehaviour
{
	#region Instsance
	public Image						ImageBaby;

	public int 				 			No {get;set;}
	#endregion

	#region Private
	private GameObject		 			_Lock;
	private GameObject		 			_Unlock;
	private bool			 			_IsClear;
	private bool			 			_IsReleased;
	private bool			 			_IsCollection;
	#endregion

	void Start()
	{
		_Lock		= transform.Find ("Lock").gameObject;
		_Unlock		= transform.Find ("Unlock").gameObject;

		var data 	= SaveManager.Instance.Stage;
		// Select sets No in the same frame as instantiation, before this Start runs, so the lookup
		// uses the right stage.
		_IsClear 	= data[No].IsClear;
		_IsReleased = data[No].IsReleased;

		if (_IsClear)
		{
			StartCoroutine (LoadTexture (string.Format (Define.PATH_COLLECTION, No)));
		}
	}

	void Update()
	{
        // Reapplies the lock state every frame from the value cached in Start.
        SetButton();
    }

	//クリア状態でボタンの表示状態変更
	private void SetButton()
	{
		if (_IsReleased)
		{
			_Unlock.SetActive (true);
			_Lock.SetActive (false);
		} else {
			_Unlock.SetActive (false);
			_Lock.SetActive (true);
		}
	}


	//コレクション画像のロード
	private IEnumerator LoadTexture (string path)
	{
		//非同期ソースロード
		var req = Resources.LoadAsync<Sprite> (path);
		while (req.isDone == false)
		{
			yield return null;
		}

		// If the path holds no Sprite, asset is null and the image's sprite is cleared.
		ImageBaby.sprite = req.asset as Sprite;
	}

}

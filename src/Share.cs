using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Share : MonoBehaviour {

	#region public variables
	public Sprite	SpriteCollection {get;set;}
	public string	NameCollection
	{
		get {return _NameCollection;}
		set
		{
			_NameCollection 	= value;
			_NameCollection 	= _NameCollection.Replace ("\n", string.Empty);
		}
	}
	#endregion

	#region private variables
	private string _NameCollection;
	private string _SharePath;
	private string _ShareMessage;
	#endregion

	void Start ()
	{
		_SharePath 					= Application.persistentDataPath + "/share.png";
	}
		
	void Update ()
	{
		
	}

	public void Twitter()
	{
		try
		{
			AndroidJavaClass unityClass 	= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity 		= unityClass.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject uriClass 		= new AndroidJavaObject("android.content.Intent");

			uriClass.Call<AndroidJavaObject>("setPackage",new object[]{"com.twitter.android"});
			uriClass.Call<AndroidJavaObject>("setAction",new object[]{"android.intent.action.SEND"});
			uriClass.Call<AndroidJavaObject>("putExtra",new object[]{"android.intent.extra.TEXT",_ShareMessage});
			uriClass.Call<AndroidJavaObject>("setType",new object[]{"text/plain"});

			activity.Call("startActivity",uriClass);

			//メモリリーク防止
			uriClass.Dispose();
			activity.Dispose();
			unityClass.Dispose();

		}
		catch (System.Exception)
		{
		}
	}

	private void SendAnalytics(string share)
	{
	}

	public void OnLink(int number)
	{
		string uri = string.Empty;

		switch (number) {
		case 1: uri = "https://play.google.com/store/apps/details?id=com.example.game1"; break;
		case 2: uri = "https://play.google.com/store/apps/details?id=com.example.game2"; break;
		case 3: uri = "https://play.google.com/store/apps/details?id=com.example.game3"; break;
		case 4: uri = "https://play.google.com/store/apps/details?id=com.example.game4"; break;
		case 6: uri = "https://play.google.com/store/apps/details?id=com.example.game6"; break;
		case 7: uri = "https://play.google.com/store/apps/details?id=com.example.game7"; break;
		}

		#if UNITY_ANDROID
		AndroidJavaClass unityClass 	= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity		= unityClass.GetStatic<AndroidJavaObject>("currentActivity");

		AndroidJavaClass intentClass 	= new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject intentObject	= intentClass.CallStatic<AndroidJavaObject>("parse", uri);

		AndroidJavaObject intent 		= new AndroidJavaObject("android.content.Intent", "android.intent.action.VIEW", intentObject);
		activity.Call("startActivity", intent);

		//メモリリーク防止
		intent.Dispose();
		intentObject.Dispose();
		intentClass.Dispose();
		activity.Dispose();
		unityClass.Dispose();
		#endif
	}

	public void OnShare(int type)
	{
		try {
			SoundManager.Instance.PlaySe (SoundManager.Se.Decide);
		} catch {
		}

		if (type != 3)
		{
			_ShareMessage = Define.SHARE_TWITTER;	
		} else {
			int stageNo = StageManager.Instance.StageNo;
			_ShareMessage = stageNo + Define.SHARE_TWITTER_B;
		}

		StartCoroutine(CopyShareImage(()=> {
			Twitter();
		}));
	}

	private IEnumerator CopyCollectionImage(System.Action act)
	{
		System.IO.File.Delete (_SharePath);

		while (System.IO.File.Exists (_SharePath))
		{
			yield return new WaitForEndOfFrame();
		}

		byte[] bytes = SpriteCollection.texture.EncodeToPNG();
		System.IO.File.WriteAllBytes(_SharePath, bytes);

		while (System.IO.File.Exists(_SharePath) == false)
		{
			yield return new WaitForEndOfFrame();
		}

		if ( act != null ) {
			act();
		}
	}

	private IEnumerator CopyShareImage(System.Action act)
	{
		string path = Application.streamingAssetsPath + "/share.png";

		System.IO.File.Delete (_SharePath);

		while (System.IO.File.Exists (_SharePath))
		{
			yield return new WaitForEndOfFrame();
		}

		WWW www = new WWW(path);
		yield return www;
		System.IO.File.WriteAllBytes(_SharePath, www.bytes);

		while (System.IO.File.Exists(_SharePath) == false)
		{
			yield return new WaitForEndOfFrame();
		}

		if ( act != null ) {
			act();
		}
	}
}

/*
 * Maps a button's integer argument to an AppList entry, plays a decide sound and opens the
 * matching link from Define.
 */
using UnityEngine;

public class AppLink : MonoBehaviour 
{
    public enum AppList
    {
        Oizako1,
        Oizako2,
        Oizako3,
        Oizako4,
    }

    /// <summary>
    /// リンク
    /// </summary>
    public void OnLink( int type )
    {
        // The cast does not check the range. An int outside 0 to 3 matches no case, leaves url
        // empty and returns before opening anything.
        AppList list = (AppList)type;

		// A failure while playing the sound is caught and ignored, so the link still opens.
		try 
		{
		    // 音が再生できないためメンテは考えておく
		    Singleton<SoundManager>.Instance.PlaySe( SoundManager.Se.Decide );
		}catch
		{
		}

		string url = string.Empty;
        switch ( list )
        {
            case AppList.Oizako1:
                url = Define.UrlOizako1;
                break;
            case AppList.Oizako2:
                url = Define.UrlOizako2;
                break;
            case AppList.Oizako3:
                url = Define.UrlOizako3;
                break;
            case AppList.Oizako4:
                url = Define.UrlOizako4;
                break;
        }

        if ( url.Length == 0 )
        {
            return;
        }

        Application.OpenURL(url);
    }
}

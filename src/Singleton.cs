/*
 * Caches the first scene object of type T found on access as the static Instance; Destroy clears
 * that cache, so the next access searches again.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get {
			if ( instance == null ) {
				instance = (T) FindObjectOfType(typeof(T));
			}
			return instance;
		}
	}

    public void Destroy()
    {
        instance = null;
    }
}

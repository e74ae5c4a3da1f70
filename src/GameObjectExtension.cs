using UnityEngine;

public static class GameObjectExtension
{
	/// <summary>
	/// Finds a descendant of any depth by name, inactive ones included, or null.
	/// </summary>
	public static GameObject FindObject(this GameObject self, string name)
	{
		for (int i = 0; i < self.transform.childCount; ++i)
		{
			Transform child = self.transform.GetChild(i);
			if (child.name == name) return child.gameObject;

			//孫以下も探す
			GameObject obj = FindObject(child.gameObject, name);
			if (obj != null) return obj;
		}
		return null;
	}
}

using UnityEngine;

public class ObjectUtil
{
	/// <summary>
	/// Searches all descendants, depth first; null when none has that name.
	/// </summary>
	public static Transform GetChildByName(Transform parent, string name)
	{
		foreach (Transform child in parent)
		{
			if (child.name == name) return child;

			Transform found = GetChildByName(child, name);
			if (found != null) return found;
		}
		return null;
	}
}

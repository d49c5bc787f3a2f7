/*
 * Child destruction and null-tolerant activation; through Unity's bool operator, SetActiveIfExists
 * does nothing for a null or destroyed object.
 */
using UnityEngine;

namespace com.torvinex.pangolin
{
	public static class GameObjectUtils
	{
		public static void DestroyChildren(Transform parent)
		{
			foreach (Transform child in parent)
			{
				Object.Destroy(child.gameObject);
			}
		}

		public static void SetActiveIfExists(GameObject gameObject, bool active)
		{
			if (gameObject)
			{
				gameObject.SetActive(active);
			}
		}
	}
}

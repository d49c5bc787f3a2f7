using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.torvinex.pangolin
{
	/// <summary>
	/// A button whose click runs what code hands it.
	/// </summary>
	public class ButtonSymbol : MonoBehaviour
	{
		public void SetOnClick(UnityAction onClick)
		{
			var button = GetComponent<Button>();
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(onClick);
		}
	}
}

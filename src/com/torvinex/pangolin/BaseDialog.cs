using UnityEngine;

namespace com.torvinex.pangolin
{
	public class BaseDialog : MonoBehaviour
	{
		protected RootUI RootUI { get; private set; }

		/// <summary>Called by RootUI once the dialog is on its layer.</summary>
		public virtual void Init(RootUI rootUI)
		{
			RootUI = rootUI;
		}

		public virtual void Close()
		{
			Destroy(gameObject);
		}
	}
}

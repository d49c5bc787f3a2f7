using UnityEngine;

namespace com.torvinex.pangolin
{
	/// <summary>
	/// Runs the coroutines of code that is no behaviour itself, such as the alliance client's requests.
	/// </summary>
	public class CoroutineRunner : MonoBehaviour
	{
	}
}

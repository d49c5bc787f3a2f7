using Stubs;
using UnityEngine;

namespace com.torvinex.pangolin
{
	/// <summary>
	/// The start of the crew screens. On its first frame it makes the player's profile with the
	/// alliance client, the profile bus, the screen's RootUI and the CoroutineRunner, then opens the
	/// dialog for a player without a crew or the one for the player's own crew.
	/// </summary>
	public class App : MonoBehaviour
	{
		public static App Instance { get; private set; }

		// Set on the scene's App object.
		public string serverClide = "player-1";
		public string playerName = "Player";
		public int highscore;
		public AllianceServer server;

		public Profile Profile { get; private set; }

		public ProfileUtil ProfileUtil { get; private set; }

		public RootUI RootUI { get; private set; }

		public CoroutineRunner CoroutineRunner { get; private set; }

		private void Awake()
		{
			Instance = this;
		}

		private void Start()
		{
			CoroutineRunner = gameObject.AddComponent<CoroutineRunner>();
			ProfileUtil = new ProfileUtil();
			Profile = new Profile(serverClide, playerName, highscore);
			Profile.Alliance = new AllianceClient(server ?? new AllianceServer(), Profile, ProfileUtil.CurrentProfileBus, CoroutineRunner);
			RootUI = new GameObject("RootUI").AddComponent<RootUI>();
			RootUI.transform.SetParent(transform, false);
			RootUI.AddDialogPrefab(ResourceCache.Load<BaseDialog>(Profile.Alliance.MyAlliance == null
				? "UIPrefabs/Alliance/NotInAllianceDialog" : "UIPrefabs/Alliance/InAllianceDialog"));
		}
	}
}

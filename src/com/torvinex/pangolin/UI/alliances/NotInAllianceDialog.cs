/*
 * Entry dialog for a player without an alliance. It requests recommended alliances when
 * initialized and lists them, and it opens the create and find dialogs on request. When the
 * profile bus reports that an alliance was created or joined, it swaps itself for
 * InAllianceDialog.
 */
using com.torvinex.pangolin.model;
using com.torvinex.pangolin.UI.Alliance;
using com.torvinex.pangolin.ui.alliance;
using com.torvinex.pangolin.events;
using UnityEngine;

namespace com.torvinex.pangolin.ui.alliances
{
	public class NotInAllianceDialog : BaseDialog
	{
		[SerializeField]
		private AllianceInfo allianceItemPrefab = null;

		[SerializeField]
		private Transform scrollViewContent = null;

        private void Awake()
        {
			// Both events lead to the same swap, so a creation or a join made from a dialog opened
			// on top of this one also replaces it.
			App.Instance.ProfileUtil.CurrentProfileBus.AddListener<AllianceCreated>(HandleAllianceCreated, gameObject);
			App.Instance.ProfileUtil.CurrentProfileBus.AddListener<AllianceJoined>(HandleAllianceJoined, gameObject);
		}

        public override void Init(RootUI rootUI)
        {
            base.Init(rootUI);
            // Called after base.Init. Errors are only logged, so the recommended list stays empty.
            App.Instance.Profile.Alliance.StartFindRecommendedAlliances(HandleRecommendedAlliances,
                (errorCode, message) =>
                {
                    Logger.ErrorCh("Alliance", errorCode, message);

                    return true;
                });
        }

        protected void HandleRecommendedAlliances(Alliance[] alliances)
        {
	        // Without the item prefab or the content transform, the results are dropped.
	        if (allianceItemPrefab == null || scrollViewContent == null)
	        {
		        return;
	        }

	        for (var index = 0; index < alliances.Length; index++)
	        {
                var alliance = alliances[index];

				// Instantiate followed by SetParent with false keeps the prefab's local layout
				// under the scroll content.
				var allianceItem = Instantiate(allianceItemPrefab);
				allianceItem.transform.SetParent(scrollViewContent, false);
				// Only AllianceInfo.Setup is called, and it also stores the alliance used by its
				// ClickJoinAlliance.
				allianceItem.Setup(alliance);
	        }
        }

        private void HandleAllianceJoined(AllianceJoined obj)
        {
			// Closes before loading InAllianceDialog from resources and adding it.
			Close();
			var inAllianceDialogBoxPrefab = ResourceCache.Load<BaseDialog>("UIPrefabs/Alliance/InAllianceDialog");
			App.Instance.RootUI.AddDialogPrefab(inAllianceDialogBoxPrefab);
		}

        private void HandleAllianceCreated(AllianceCreated obj)
        {
			Close();
			var inAllianceDialogBoxPrefab = ResourceCache.Load<BaseDialog>("UIPrefabs/Alliance/InAllianceDialog");
			App.Instance.RootUI.AddDialogPrefab(inAllianceDialogBoxPrefab);
		}

		public void ClickCreateAlliance()
		{
			// The create dialog opens on top; this dialog stays open until an AllianceCreated
			// event closes it.
			var createAllianceDialogBoxPrefab = ResourceCache.Load<CreateAllianceDialog>("UIPrefabs/Alliance/CreateAllianceDialog");
			App.Instance.RootUI.AddDialogPrefab(createAllianceDialogBoxPrefab);
		}

		public void ClickFindAlliance()
		{
			// The find dialog opens on top; a join from it raises AllianceJoined, which closes
			// both dialogs.
			var findAllianceDialogBoxPrefab = ResourceCache.Load<FindAllianceDialog>("UIPrefabs/Alliance/FindAllianceDialog");
			App.Instance.RootUI.AddDialogPrefab(findAllianceDialogBoxPrefab);
		}

	}
}

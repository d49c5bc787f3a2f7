/*
 * Rebuilds a list of alliance panels by clearing the container, adding one prefab instance per
 * alliance, and handing that alliance to every IAllianceComponent on the instance, such as
 * AllianceInfo and AllianceJoinButton.
 */
using System.Collections.Generic;
using com.torvinex.pangolin.model;
using UnityEngine;

namespace com.torvinex.pangolin.ui.alliance
{
    public class AllianceInfoList : MonoBehaviour
    {

        [SerializeField]
        private AllianceInfo infoPrefab;

        [SerializeField]
        private RectTransform infosContainer;
	
        public void Setup(IList<Alliance> alliances)
        {
            // Without a prefab nothing is cleared, so earlier entries stay visible.
            if (infoPrefab)
            {
                // Removes the previous results before the new ones are added.
                GameObjectUtils.DestroyChildren(infosContainer);
            
                foreach (var alliance in alliances)
                {
                    var info = App.Instance.RootUI.AddPrefabToLayer(infoPrefab, infosContainer);

                    //notify components
                    foreach (var component in info.GetComponents<IAllianceComponent>())
                    {
                        component.SetupAlliance(alliance);
                    }
                }
            }
        }
    }
}

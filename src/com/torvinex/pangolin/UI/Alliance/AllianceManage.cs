/*
 * Shows the owner section or the member section of the management panel for the player's own
 * alliance, once that alliance has been refreshed from the server. An owner sees either the
 * appoint-new-leader button or the leave button. With MemberCount 3 only appoint is shown; with
 * MemberCount 1 only leave is shown.
 */
using com.torvinex.alliances.model;
using com.torvinex.pangolin.model;
using UnityEngine;

namespace com.torvinex.pangolin.ui.alliance
{
    public class AllianceManage : MonoBehaviour
    {
        [SerializeField] private RectTransform allianceOwnerContent = null;

        [SerializeField] private RectTransform allianceMemberContent = null;

        [SerializeField] private RectTransform allianceAppointNewLeaderButton = null;

        [SerializeField] private RectTransform allianceOwnerLeaveButton = null;

        public void LoadAllianceInfo()
        {
            var myAlliance = App.Instance.Profile.Alliance.MyAlliance;
            if (myAlliance != null)
            {
                // Nothing is drawn until the refresh returns. Without an alliance, the panel keeps
                // its prefab state.
                App.Instance.Profile.Alliance.RefreshAlliance(myAlliance, () =>
                {
                    Setup(myAlliance);
                });
            }
        }

        private void Setup(Alliance alliance)
        {
            // The player's role comes from their own member entry, not from the alliance passed
            // in.
            var myAllianceMember = App.Instance.Profile.Alliance.GetMyAllianceMember();
            var amOwner = myAllianceMember.Role == AllianceRole.Owner;
            if (allianceMemberContent)
            {
                allianceMemberContent.gameObject.SetActive(!amOwner);
            }
            if (allianceOwnerContent)
            {
                allianceOwnerContent.gameObject.SetActive(amOwner);
            }

            if (amOwner)
            {
                // True when anyone besides the owner remains, so an owner with other members must
                // hand over leadership rather than leave.
                bool otherMembers = alliance.MemberCount > 1;
                if (allianceAppointNewLeaderButton)
                {
                    allianceAppointNewLeaderButton.gameObject.SetActive(otherMembers);
                }
                if (allianceOwnerLeaveButton)
                {
                    allianceOwnerLeaveButton.gameObject.SetActive(!otherMembers);
                }
            }
        }


    }
}

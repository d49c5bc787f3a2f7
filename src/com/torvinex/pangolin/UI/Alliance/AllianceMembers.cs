/*
 * Lists an alliance's members in the order given, numbering them from 1 and highlighting the
 * current player. It draws the cached members at once, then requests a fresh list and redraws the
 * whole container when that list arrives. A failed request queues an error dialog and leaves the
 * cached rows on screen.
 */
using System.Globalization;
using System.Linq;
using com.torvinex.pangolin.model;
using UnityEngine;

namespace com.torvinex.pangolin.ui.alliance
{
    public class AllianceMembers : MonoBehaviour, IAllianceComponent
    {
        [SerializeField] private AllianceMemberInfo memberInfoPrefab = null;

        [SerializeField] private RectTransform membersContainer = null;

        public void LoadMyCurrentAllianceMembers()
        {
            var myAlliance = App.Instance.Profile.Alliance.MyAlliance;
            if (myAlliance != null)
            {
                SetupAlliance(myAlliance);
            }
        }

        public void SetupAlliance(Alliance alliance)
        {
            // OfType keeps only entries that are AllianceMember, skipping any other member type.
            HandleGotMembers(alliance.Members.OfType<AllianceMember>().ToList());

            App.Instance.Profile.Alliance.StartGetAllianceMembers(alliance, HandleGotMembers, HandleGetMembersError);
        }

        private void HandleGotMembers(System.Collections.Generic.IList<AllianceMember> members)
        {
            // Each call replaces every row, so the second draw after the fetch does not duplicate
            // the cached one.
            GameObjectUtils.DestroyChildren(membersContainer);
            // Ranks follow list order with no sorting here, so index 0 becomes rank 1.
            for (var index = 0; index < members.Count; index++)
            {
                var member = members[index];
                var info = App.Instance.RootUI.AddPrefabToLayer(memberInfoPrefab, membersContainer);
                // The current player is recognised by comparing the profile's ServerClide with
                // each member's Clide.
                info.Setup(member, index + 1, App.Instance.Profile.ServerClide == member.Clide);
            }
        }

        private bool HandleGetMembersError(int errorCode, string errorMessage)
        {
            // Queues the dialog after any already shown rather than showing it immediately.
            BasicDialog.AppendSequence(new BasicDialog.Parameters(
                Lang.Tran("alliance-members-error", "ErrorCode",  errorCode.ToString(CultureInfo.InvariantCulture), "There was a problem getting crew list ([ErrorCode]), please try again later"), true,
                new BasicDialog.Button[] {new BasicDialog.Button {Text = Lang.Tran("button-ok"), IsClose = true}}));

            return true;
        }

    }
}

/*
 * Fills one row of the member list with the member's name, localized role, rank, highscore, and a
 * highlight when the row belongs to the viewing player.
 */
using com.torvinex.pangolin.model;
using UnityEngine;
using UnityEngine.UI;

namespace com.torvinex.pangolin.ui.alliance
{
    public class AllianceMemberInfo : MonoBehaviour
    {
        #region UI References
        [SerializeField] private Text nameText = null;

        [SerializeField] private Text roleText = null;

        [SerializeField] private Text rankText = null;

        [SerializeField] private Image avatarImage = null;

        [SerializeField] private Text reputationText = null;

        [SerializeField] private Image currentUserBackground = null;
        #endregion

        public void Setup(AllianceMember member, int rank, bool isCurrentUser = false)
        {
            if (nameText)
            {
                nameText.text = member.Name;
            }

            if (roleText)
            {
                // The translation key is built from the lowercased role name, for example Owner
                // gives "alliance-role-owner", and the role name itself is the fallback text.
                roleText.text = Lang.Tran("alliance-role-" + member.Role.ToString().ToLower(), member.Role.ToString());
            }

            if (rankText)
            {
                // The rank is whatever number the caller passes; AllianceMembers passes list
                // position plus one.
                rankText.text = rank.ToString();
            }

            // The score needs custom data. Without it the score field is hidden instead of left
            // blank.
            if (reputationText && member.CustomData != null)
            {
                reputationText.text = member.CustomData.highscore.ToString();
            }
            else if (reputationText)
            {
                reputationText.gameObject.SetActive(false);
            }

            if (currentUserBackground)
            {
                currentUserBackground.gameObject.SetActive(isCurrentUser);
            }
        }
    }
}

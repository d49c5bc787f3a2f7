/*
 * Join button for one listed alliance. A click asks for confirmation, then requests the join, and
 * a failure shows a localized dialog with the error code. The alliance comes from SetupAlliance;
 * until it is set, clicks do nothing.
 */
using System.Globalization;
using com.torvinex.pangolin.model;
using UnityEngine;
using UnityEngine.Events;

namespace com.torvinex.pangolin.ui.alliance
{
    public class AllianceJoinButton : MonoBehaviour, IAllianceComponent
    {
        [SerializeField]
        private ButtonSymbol joinButton;

        private Alliance alliance;

        /// <summary>
        /// Falls back to a ButtonSymbol on the same object when none is assigned. The click handler
        /// is wired only here.
        /// </summary>
        private void Awake()
        {
            if (!joinButton)
            {
                joinButton = GetComponent<ButtonSymbol>();
            }

            if (joinButton)
            {
                joinButton.SetOnClick(HandleJoin);
            }
        }

        public void SetupAlliance(Alliance alliance)
        {
            this.alliance = alliance;
        }

        private void HandleJoin()
        {
            if (alliance == null)
            {
                return;
            }

            // Confirmation dialog in which only the "yes" button carries DoJoin; both buttons
            // close it.
            BasicDialog.Show(App.Instance.CoroutineRunner, Lang.Tran("alliance-join-confirm-body", "AllianceName", alliance.Data.name, "Do you want to join crew [AllianceName]?"), true,
                new BasicDialog.Button{Text = Lang.Tran("alliance-join-button-yes", "Yes! Join them!"), Action = DoJoin, IsClose = true},
                new BasicDialog.Button{Text = Lang.Tran("alliance-join-button-no", "No, don't join."), IsClose = true});
        }

        private void DoJoin()
        {
            // The success callback does nothing here; FindAllianceDialog and NotInAllianceDialog
            // respond to an AllianceJoined event instead.
            App.Instance.Profile.Alliance.StartJoinAlliance(alliance, () => {}, HandleJoinError);
        }

        private bool HandleJoinError(int errorCode, string errormessage)
        {
            // The error code is formatted with the invariant culture, so error 503 always appears
            // as "503" in the message.
            BasicDialog.Show(App.Instance.CoroutineRunner,
                Lang.Tran("alliance-join-error", "ErrorCode", errorCode.ToString(CultureInfo.InvariantCulture), "There was a problem joining the crew ([ErrorCode]), please try again later"), true,
                new BasicDialog.Button {Text = Lang.Tran("button-ok"), IsClose = true});

            return true;
        }
    }
}

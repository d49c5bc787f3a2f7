/*
 * Dialog for a player who is already in an alliance. On Start it loads the info panel, the member
 * list and the management panel, and skips any panel that is not assigned. Leaving asks for
 * confirmation, shows a transition during the request, and queues an error dialog on failure. When
 * the profile bus reports AllianceLeft, this dialog closes and opens NotInAllianceDialog from
 * resources.
 */
using com.torvinex.pangolin.events;
using System.Globalization;
using com.torvinex.pangolin.ui.alliances;
using UnityEngine;

namespace com.torvinex.pangolin.ui.alliance
{
    public class InAllianceDialog : BaseDialog
    {

        [SerializeField] private AllianceInfo myCurrentAllianceInfo = null;

        [SerializeField] private AllianceMembers myCurrentAllianceMembers = null;

        [SerializeField] private AllianceManage myCurrentAllianceManage = null;

        private void Awake()
        {
            // Subscribed in Awake, so the listener exists before Start begins loading and before
            // any leave request.
            App.Instance.ProfileUtil.CurrentProfileBus.AddListener<AllianceLeft>(HandleAllianceLeft, gameObject);
        }

        private void Start()
        {
            if (myCurrentAllianceInfo)
            {
                myCurrentAllianceInfo.LoadMyCurrentAllianceInfo();
            }

            if (myCurrentAllianceMembers)
            {
                myCurrentAllianceMembers.LoadMyCurrentAllianceMembers();
            }

            if (myCurrentAllianceManage)
            {
                myCurrentAllianceManage.LoadAllianceInfo();
            }
        }

        private void HandleAllianceLeft(AllianceLeft left)
        {
            // Closes first, then adds the not-in-alliance dialog in its place.
            Close();

            var notInDialogBoxPrefab = ResourceCache.Load<BaseDialog>("UIPrefabs/Alliance/NotInAllianceDialog");
            App.Instance.RootUI.AddDialogPrefab(notInDialogBoxPrefab);
        }

        public void ClickLeaveAlliance()
        {
            // Only the "yes" button runs DoLeaveAlliance; both buttons close the confirmation.
            BasicDialog.AppendSequence(new BasicDialog.Parameters(Lang.Tran("alliance-leave-confirm", "Are you sure you want to leave your crew?"), false,
                new BasicDialog.Button[] {
                new BasicDialog.Button {IsClose = true, Text = Lang.Tran("alliance-leave-confirm-yes", "Yes, leave!"), Action = DoLeaveAlliance},
                new BasicDialog.Button {IsClose = true, Text = Lang.Tran("alliance-leave-confirm-no", "No, stay!")}}));
        }

        /// <summary>
        /// Queues an error dialog with the error code; this dialog stays open.
        /// </summary>
        private void HandleAllianceLeftError(int errorCode, string errorString)
        {
            BasicDialog.AppendSequence(new BasicDialog.Parameters(
                Lang.Tran("alliance-left-error", "ErrorCode", errorCode.ToString(CultureInfo.InvariantCulture), "There was a problem leaving your crew ([ErrorCode]), please try again later"), false,
                new BasicDialog.Button[] {new BasicDialog.Button {Text = Lang.Tran("button-ok"), IsClose = true}}));
        }

        private void DoLeaveAlliance()
        {
            // Covers the screen until the leave request answers; both callbacks release it.
            var transition = App.Instance.RootUI.ShowRandomTransition();
            App.Instance.Profile.Alliance.StartLeaveAlliance(() =>
            {
                // Success only releases the overlay; the switch to the other dialog is done by
                // HandleAllianceLeft.
                transition.Release();
            }, (errorCode, errorString) =>
            {
                HandleAllianceLeftError(errorCode, errorString);
                transition.Release();
                return true;
            });
        }
    }
}

/*
 * Collects a name, a description and the chosen logo, sends a create request, and queues a
 * localized result dialog. A transition overlay covers the screen during the request, and both
 * callbacks release its lock. The dialog closes only on success, so after an error the player can
 * edit the fields and try again.
 */
using System.Globalization;
using com.torvinex.alliances;
using com.torvinex.alliances.model;
using com.torvinex.pangolin.model;
using com.torvinex.pangolin.UI.Alliance;
using UnityEngine;
using UnityEngine.UI;

namespace com.torvinex.pangolin.ui.alliances
{
    public class CreateAllianceDialog : BaseDialog
    {
        #region UI References
        [SerializeField] private InputField nameInput = null;

        [SerializeField] private InputField descriptionInput = null;

        [SerializeField] private AllianceLogoSelector logoSelector = null;
        #endregion

        /// <summary>
        /// Queues the success message, then closes this dialog.
        /// </summary>
        private void HandleAllianceCreated(IAlliance obj)
        {
            BasicDialog.AppendSequence(new BasicDialog.Parameters(Lang.Tran("alliance-created", "Well done! You've created your own crew"), true,
                new BasicDialog.Button[] { new BasicDialog.Button { Text = Lang.Tran("button-ok"), IsClose = true } }));

            Close();
        }

        private void HandleAllianceCreatedError(int errorCode, string errorString)
        {
            BasicDialog.AppendSequence(new BasicDialog.Parameters(
                Lang.Tran("alliance-created-error", "ErrorCode", errorCode.ToString(CultureInfo.InvariantCulture), "There was a problem creating your crew ([ErrorCode]), please try again later"), true,
                new BasicDialog.Button[] {new BasicDialog.Button {Text = Lang.Tran("button-ok"), IsClose = true}}));
        }

        public void ClickCreateAlliance()
        {
            // This lock must be released on both the success path and the error path, or the
            // overlay would stay up.
            var transitionLock = App.Instance.RootUI.ShowRandomTransition();
            // A missing input field sends null for that value instead of an empty string.
            var data = new AllianceDataTO()
            {
                name = nameInput ? nameInput.text : null,
                description = descriptionInput ? descriptionInput.text : null,
                customData = new PangolinAllianceDataTO()
                {
                    logo = logoSelector != null && logoSelector.SelectedLogo != null ? logoSelector.SelectedLogo.id : null,
                }
            };

            App.Instance.Profile.Alliance.StartCreateAlliance(data,
                alliance =>
                {
                    // The result dialog is queued before the overlay is released.
                    HandleAllianceCreated(alliance);
                    transitionLock.Release();
                },
                (errorCode, errorString) =>
                {
                    HandleAllianceCreatedError(errorCode, errorString);
                    transitionLock.Release();
                    // Like the other error handlers in these screens, it returns true after
                    // showing its own dialog.
                    return true;
                });
        }
    }
}

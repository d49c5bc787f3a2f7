/*
 * Search dialog for crews. A search starts when the button is clicked or when editing of the term
 * ends. A loading indicator shows while the request runs, and the results fill AllianceInfoList.
 * The dialog closes itself when the profile bus reports an AllianceJoined event, such as one after
 * a join from a result's join button.
 */
using System.Globalization;
using com.torvinex.pangolin.model;
using com.torvinex.pangolin.ui.alliance;
using UnityEngine;
using UnityEngine.UI;

namespace com.torvinex.pangolin.ui.alliances
{
    public class FindAllianceDialog : BaseDialog
    {

        [SerializeField]
        private InputField searchTerm = null;

        [SerializeField]
        private ButtonSymbol searchButton = null;

        [SerializeField]
        private AllianceInfoList allianceInfoList = null;

        [SerializeField]
        private GameObject loadingIndicator = null;


        private void Awake()
        {
            if (searchButton != null)
            {
                // Both the button and the end of text editing lead to HandleClickSearchButton.
                searchButton.SetOnClick(HandleClickSearchButton);
            }

            if (searchTerm != null)
            {
                // Clears runtime listeners so this handler is the only one added from code.
                searchTerm.onEndEdit.RemoveAllListeners();
                searchTerm.onEndEdit.AddListener(HandleSearchTermChanged);
            }

            //return to standard screen when joined alliance
            App.Instance.ProfileUtil.CurrentProfileBus.AddListener<events.AllianceJoined>(HandleAllianceJoined, gameObject);
        }

        private void HandleAllianceJoined(events.AllianceJoined obj)
        {
            Close();
        }

        /// <summary>
        /// The text argument is ignored; the search reads the field's current text.
        /// </summary>
        private void HandleSearchTermChanged(string text)
        {
            HandleClickSearchButton();
        }

        private void HandleClickSearchButton()
        {
            // An empty term sends no request and leaves earlier results on screen.
            if (searchTerm && !string.IsNullOrEmpty(searchTerm.text))
            {
                // The indicator is hidden again in the result callback or in HandleError, so each
                // path turns it off.
                GameObjectUtils.SetActiveIfExists(loadingIndicator, true);
                App.Instance.Profile.Alliance.StartFindAlliances(searchTerm.text, alliances =>
                {
                    if (allianceInfoList)
                    {
                        allianceInfoList.Setup(alliances);
                    }
                    // Hidden only after the list is rebuilt.
                    GameObjectUtils.SetActiveIfExists(loadingIndicator, false);
                }, HandleError);
            }
        }




        /// <summary>
        /// Hides the indicator and queues an error dialog; earlier results stay in the list.
        /// </summary>
        private bool HandleError(int errorCode, string errormessage)
        {
            GameObjectUtils.SetActiveIfExists(loadingIndicator, false);

            BasicDialog.AppendSequence(new BasicDialog.Parameters(
                Lang.Tran("alliance-search-error", "ErrorCode", errorCode.ToString(CultureInfo.InvariantCulture), "There was a problem finding crews ([ErrorCode]), please try again later"), true,
                new BasicDialog.Button[] {new BasicDialog.Button {Text = Lang.Tran("button-ok"), IsClose = true}}));

            return true;
        }
    }
}

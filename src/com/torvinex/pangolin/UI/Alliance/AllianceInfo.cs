/*
 * Fills a panel with one alliance's name, description, member count and logo, and lets the player
 * join that alliance. The alliance arrives through Setup, through SetupAlliance (called by
 * AllianceInfoList and other IAllianceComponent users), or through LoadMyCurrentAllianceInfo for
 * the player's own alliance. The alliance that ClickJoinAlliance sends is the one stored by the
 * last Setup, so Setup must run before a join click.
 */
using com.torvinex.pangolin.model;
using UnityEngine;
using UnityEngine.UI;

namespace com.torvinex.pangolin.ui.alliance
{

    /// <summary>
    /// Info panel about this alliance
    /// </summary>
    public class AllianceInfo : MonoBehaviour, IAllianceComponent
    {

        #region UI References

        [SerializeField] private Text allianceNameText = null;

        [SerializeField] private Text allianceDescriptionText = null;

        [SerializeField] private Image allianceLogoImage = null;

        [SerializeField] private Text membersLabelText = null;

        #endregion
            
        /// <summary>
        /// Set by Setup; this is the alliance ClickJoinAlliance asks to join.
        /// </summary>
        [SerializeField] private Alliance alliance;

        public void Setup(Alliance alliance)
        {
            this.alliance = alliance;

            if (allianceNameText)
            {
                allianceNameText.text = alliance.Data.name;
            }

            if (allianceDescriptionText)
            {
                allianceDescriptionText.text = alliance.Data.description;
            }

            if (membersLabelText)
            {
                // The member count fills the [count] placeholder, so with 12 members the fallback
                // text reads "12 Members".
                membersLabelText.text = Lang.Tran("alliance-members-count", "count", alliance.MemberCount.ToString(), "[count] Members");
            }

            if (allianceLogoImage && alliance != null && alliance.CustomData != null)
            {
                // The logo id kept in the alliance's custom data is resolved through game config;
                // an unknown id gives null and leaves the current sprite in place.
                var logoConfig = GameConfigHandler.Instance.Data.GetCrewLogoById(alliance.CustomData.logo);
                if (logoConfig != null)
                {
                    allianceLogoImage.sprite = ResourceCache.Load<Sprite>(logoConfig.sprite, ResourceCache.Scope.Scene);
                }
            }
        }

        public void ClickJoinAlliance()
        {
            // The success callback is empty, and the error handler only logs the code and message
            // on the "Alliance" channel.
            App.Instance.Profile.Alliance.StartJoinAlliance(alliance, () => { }, (errorCode, message) =>
            {
                Logger.ErrorCh("Alliance", errorCode, message);
                return true;
            });
        }

        public void LoadMyCurrentAllianceInfo()
        {
            var myAlliance = App.Instance.Profile.Alliance.MyAlliance;
            if (myAlliance != null)
            {
                // Draws the cached data at once so the panel is not empty while the refresh runs.
                SetupAlliance(myAlliance);

                App.Instance.Profile.Alliance.RefreshAlliance(myAlliance, () =>
                {
                    // Redraws from the same myAlliance object, so it shows new values only if
                    // RefreshAlliance updates that object.
                    Setup(myAlliance);
                });
            }
        }

        public void SetupAlliance(Alliance alliance)
        {
            Setup(alliance);
        }
    }
}

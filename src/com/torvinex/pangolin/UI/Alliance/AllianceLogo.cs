/*
 * One selectable logo tile. It shows a crew logo sprite, toggles a selected marker, and passes its
 * config to a callback when clicked. AllianceLogoSelector creates these tiles and keeps one of
 * them marked.
 */
using System;
using com.torvinex.pangolin.config;
using UnityEngine;
using UnityEngine.UI;

namespace com.torvinex.pangolin.ui.alliance
{
    public class AllianceLogo : MonoBehaviour
    {

        /// <summary>
        /// Kept so the selector can find which tile matches the chosen config.
        /// </summary>
        public CrewLogoConfig Config { get; private set; }

        #region UI References
        [SerializeField] private Image logoImage = null;

        [SerializeField] private GameObject isSelectedObject = null;

        [SerializeField] private UnityEngine.UI.Button button = null;
        #endregion

        public void Setup(CrewLogoConfig config, bool isSelected, Action<CrewLogoConfig> logoSelected)
        {
            Config = config;
            if (logoImage)
            {
                logoImage.sprite = ResourceCache.Load<Sprite>(config.sprite, ResourceCache.Scope.Scene);
            }

            SetIsSelected(isSelected);

            if (button)
            {
                // Clears earlier listeners so calling Setup again does not stack callbacks that
                // would each fire on a single click.
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(() => logoSelected(config));
            }
        }

        public void SetIsSelected(bool isSelected)
        {
            if (isSelectedObject)
            {
                isSelectedObject.SetActive(isSelected);
            }
        }
    }
}

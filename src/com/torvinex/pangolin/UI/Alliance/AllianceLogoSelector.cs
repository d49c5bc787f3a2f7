/*
 * Builds a tile for every crew logo in game config and preselects one at random. SelectedLogo and
 * the tile markers stay in step as the player clicks. CreateAllianceDialog reads SelectedLogo when
 * it builds the create request.
 */
using System.Collections.Generic;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.ui.alliance;
using UnityEngine;

namespace com.torvinex.pangolin.UI.Alliance
{
	public class AllianceLogoSelector : MonoBehaviour
	{

		#region UI References

		[SerializeField] private RectTransform crewLogosContainer = null;

		[SerializeField] private AllianceLogo logoPrefab = null;

		#endregion

		public CrewLogoConfig SelectedLogo { get; private set; }

		private readonly List<AllianceLogo> logoUis = new List<AllianceLogo>();

		void Start ()
		{
			var crewLogoConfigs = GameConfigHandler.Instance.Data.CrewLogos;
			// With no logos, a missing prefab or a missing container, SelectedLogo stays null and
			// no tiles are built.
			if (logoPrefab && crewLogosContainer && crewLogoConfigs.Length > 0)
			{
				logoUis.Clear();

				// The int overload of Random.Range excludes its upper bound, so with 5 logos it
				// picks an index from 0 to 4.
				SelectedLogo = crewLogoConfigs[Random.Range(0, crewLogoConfigs.Length)];

				foreach (var crewLogoConfig in crewLogoConfigs)
				{
					var ui = Instantiate(logoPrefab);
					ui.transform.SetParent(crewLogosContainer, false);

					ui.Setup(crewLogoConfig, crewLogoConfig == SelectedLogo, HandleLogoSelected);

					logoUis.Add(ui);
				}
			}
		}

		private void HandleLogoSelected(CrewLogoConfig selectedLogo)
		{
			SelectedLogo = selectedLogo;
			foreach (var logoUI in logoUis)
			{
				// Marks only the tile whose Config is the clicked one and clears every other
				// marker.
				logoUI.SetIsSelected(logoUI.Config == selectedLogo);
			}
		}

	}
}

/*
 * The layouts of the crew screens, as the editor would save them to prefab files: just the views
 * that the scripts look up or bind, buttons wired to the scripts' Click methods, each registered
 * under the resource path that the code loads. Crew logo art is a blank placeholder sprite.
 */
using com.torvinex.pangolin.UI.Alliance;
using com.torvinex.pangolin.ui.alliance;
using com.torvinex.pangolin.ui.alliances;
using UnityEditor;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.torvinex.pangolin
{
	/// <summary>
	/// Builds every crew screen's prefab and registers each root under its resource path; Host
	/// calls Register before creating the App, so App's and the dialogs' later ResourceCache loads
	/// find them.
	/// </summary>
	public static class UIPrefabs
	{
		public static void Register()
		{
			Editor.Build(() =>
			{
				// Logo sprites are registered first, under each config entry's sprite path and
				// named by its id, so the screen dump and LabelOf show a logo by its id.
				foreach (var logo in GameConfigHandler.Instance.Data.CrewLogos)
				{
					Editor.Register(logo.sprite, new Sprite { name = logo.id });
				}

				// The button template is parentless and unwired; BasicDialog.Show clones it once
				// per button and sets its text and click itself.
				var basic = Root<BasicDialog>("UIPrefabs/BasicDialog");
				Editor.Set(basic, "bodyText", Label(basic, "Body", ""));
				Editor.Set(basic, "buttonsContainer", Child(basic, "Buttons").transform);
				Editor.Set(basic, "buttonPrefab", AddButton(null, "", null));

				// The template has no parent, so it stands alone and is reached only through
				// allianceItemPrefab; its Join button is wired here to the item's
				// ClickJoinAlliance.
				var recommended = Info(Add<AllianceInfo>(null, "AllianceItem"));
				AddButton(recommended, "Join", recommended.ClickJoinAlliance);
				var notIn = Root<NotInAllianceDialog>("UIPrefabs/Alliance/NotInAllianceDialog");
				Label(notIn, "Title", "Recommended crews");
				Editor.Set(notIn, "allianceItemPrefab", recommended);
				Editor.Set(notIn, "scrollViewContent", Child(notIn, "Content").transform);
				AddButton(notIn, "Create crew", notIn.ClickCreateAlliance);
				AddButton(notIn, "Find crew", notIn.ClickFindAlliance);

				// This item template is built like the recommended one, but its Join is a
				// ButtonSymbol handed to AllianceJoinButton and left without a handler.
				var found = Info(Add<AllianceInfo>(null, "AllianceItem"));
				Editor.Set(found.gameObject.AddComponent<AllianceJoinButton>(), "joinButton", AddSymbol(found, "Join"));
				var find = Root<FindAllianceDialog>("UIPrefabs/Alliance/FindAllianceDialog");
				// Named SearchTerm so that Host's type and end commands can reach it by that name.
				Editor.Set(find, "searchTerm", Add<InputField>(find, "SearchTerm"));
				Editor.Set(find, "searchButton", AddSymbol(find, "Search"));
				// Starts inactive, and Draw skips inactive objects, so "Searching..." prints only
				// while it is active.
				var loading = Label(find, "Loading", "Searching...").gameObject;
				loading.SetActive(false);
				Editor.Set(find, "loadingIndicator", loading);
				// Results is both the list component and its container, so result items become its
				// own children.
				var results = Add<AllianceInfoList>(find, "Results");
				Editor.Set(results, "infoPrefab", found);
				Editor.Set(results, "infosContainer", results.transform);
				Editor.Set(find, "allianceInfoList", results);
				AddButton(find, "Back", find.Close);

				// Image and Button sit on one object, so once a sprite is set, LabelOf names the
				// tile by that sprite.
				var tile = Add<AllianceLogo>(null, "Logo");
				Editor.Set(tile, "logoImage", tile.gameObject.AddComponent<Image>());
				Editor.Set(tile, "button", tile.gameObject.AddComponent<Button>());
				Editor.Set(tile, "isSelectedObject", Label(tile, "Selected", "(selected)").gameObject);
				var create = Root<CreateAllianceDialog>("UIPrefabs/Alliance/CreateAllianceDialog");
				Editor.Set(create, "nameInput", Add<InputField>(create, "Name"));
				Editor.Set(create, "descriptionInput", Add<InputField>(create, "Description"));
				var logos = Add<AllianceLogoSelector>(create, "Logos");
				Editor.Set(logos, "crewLogosContainer", logos.transform);
				Editor.Set(logos, "logoPrefab", tile);
				Editor.Set(create, "logoSelector", logos);
				AddButton(create, "Create", create.ClickCreateAlliance);
				AddButton(create, "Back", create.Close);

				var row = Add<AllianceMemberInfo>(null, "Member");
				Editor.Set(row, "rankText", Label(row, "Rank", ""));
				Editor.Set(row, "nameText", Label(row, "Name", ""));
				Editor.Set(row, "roleText", Label(row, "Role", ""));
				Editor.Set(row, "reputationText", Label(row, "Score", ""));
				// The CurrentUser Image has no sprite and no Text, so Draw prints no line for it,
				// only its "(you)" child.
				var you = Add<Image>(row, "CurrentUser");
				Label(you, "You", "(you)");
				Editor.Set(row, "currentUserBackground", you);
				var inDialog = Root<InAllianceDialog>("UIPrefabs/Alliance/InAllianceDialog");
				Editor.Set(inDialog, "myCurrentAllianceInfo", Info(Add<AllianceInfo>(inDialog, "Info")));
				var members = Add<AllianceMembers>(inDialog, "Members");
				Editor.Set(members, "memberInfoPrefab", row);
				Editor.Set(members, "membersContainer", members.transform);
				Editor.Set(inDialog, "myCurrentAllianceMembers", members);
				var manage = Add<AllianceManage>(inDialog, "Manage");
				Editor.Set(inDialog, "myCurrentAllianceManage", manage);
				var owner = Child(manage, "Owner");
				// The Owner and Member panels both start inactive, so neither shows until one is
				// activated.
				owner.SetActive(false);
				Editor.Set(manage, "allianceOwnerContent", owner.transform);
				// Built with no click handler; only its transform is handed to AllianceManage.
				Editor.Set(manage, "allianceAppointNewLeaderButton", AddButton(owner.transform, "Appoint new leader", null).transform);
				// The owner's and the member's Leave crew buttons both call the same
				// ClickLeaveAlliance on InAllianceDialog.
				Editor.Set(manage, "allianceOwnerLeaveButton", AddButton(owner.transform, "Leave crew", inDialog.ClickLeaveAlliance).transform);
				var member = Child(manage, "Member");
				member.SetActive(false);
				Editor.Set(manage, "allianceMemberContent", member.transform);
				AddButton(member.transform, "Leave crew", inDialog.ClickLeaveAlliance);
			});
		}

		/// <summary>The name, description, member count and logo views of a crew panel.</summary>
		private static AllianceInfo Info(AllianceInfo info)
		{
			// Fills a crew panel's views with empty child texts and a Logo Image, bound by field
			// name.
			Editor.Set(info, "allianceNameText", Label(info, "Name", ""));
			Editor.Set(info, "allianceDescriptionText", Label(info, "Description", ""));
			Editor.Set(info, "membersLabelText", Label(info, "Members", ""));
			Editor.Set(info, "allianceLogoImage", Add<Image>(info, "Logo"));
			return info;
		}

		/// <summary>
		/// Names the root after the last path segment, so "UIPrefabs/Alliance/InAllianceDialog"
		/// gives "InAllianceDialog", which Draw prints as "== InAllianceDialog", and registers it
		/// under the full path.
		/// </summary>
		private static T Root<T>(string path) where T : Component, new()
		{
			var root = Add<T>(null, path.Substring(path.LastIndexOf('/') + 1));
			Editor.Register(path, root.gameObject);
			return root;
		}

		/// <summary>
		/// A null parent leaves the object unparented, which is how the templates stay standalone.
		/// </summary>
		private static GameObject Child(Component parent, string name)
		{
			var child = new GameObject(name);
			if (parent)
			{
				child.transform.SetParent(parent.transform, false);
			}
			return child;
		}

		private static T Add<T>(Component parent, string name) where T : Component, new() => Child(parent, name).AddComponent<T>();

		private static Text Label(Component parent, string name, string text)
		{
			var label = Add<Text>(parent, name);
			label.text = text;
			return label;
		}

		/// <summary>
		/// The child text is named Label, and Draw skips objects of that name, so a label prints
		/// only once, in the button's brackets.
		/// </summary>
		private static Button AddButton(Component parent, string label, UnityAction onClick)
		{
			var button = Add<Button>(parent, label);
			Label(button, "Label", label);
			if (onClick != null)
			{
				Editor.Wire(button.onClick, onClick);
			}
			return button;
		}

		/// <summary>
		/// These buttons get no handler here; SetOnClick later clears all listeners and adds one.
		/// </summary>
		private static ButtonSymbol AddSymbol(Component parent, string label) => AddButton(parent, label, null).gameObject.AddComponent<ButtonSymbol>();
	}
}

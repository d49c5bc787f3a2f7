using System;
using UnityEngine;
using UnityEngine.UI;

namespace com.torvinex.pangolin
{
	/// <summary>
	/// A message with buttons, on the layer above the dialogs. Show puts one up at once; AppendSequence
	/// waits until the ones shown are closed.
	/// </summary>
	public class BasicDialog : BaseDialog
	{
		public class Button
		{
			public string Text;

			public Action Action;

			public bool IsClose;
		}

		public class Parameters
		{
			public Parameters(string text, bool closable, Button[] buttons)
			{
				Text = text;
				Buttons = buttons;
			}

			public string Text { get; }

			public Button[] Buttons { get; }
		}

		[SerializeField] private Text bodyText = null;

		[SerializeField] private RectTransform buttonsContainer = null;

		[SerializeField] private UnityEngine.UI.Button buttonPrefab = null;

		public static void Show(CoroutineRunner runner, string text, bool closable, params Button[] buttons)
		{
			Show(new Parameters(text, closable, buttons));
		}

		public static void AppendSequence(Parameters parameters)
		{
			var rootUI = App.Instance.RootUI;
			if (rootUI.PopupLayer.childCount > 0)
			{
				rootUI.DialogSequence.Enqueue(parameters);
			}
			else
			{
				Show(parameters);
			}
		}

		private static void Show(Parameters parameters)
		{
			var rootUI = App.Instance.RootUI;
			var dialog = rootUI.AddPrefabToLayer(ResourceCache.Load<BasicDialog>("UIPrefabs/BasicDialog"), rootUI.PopupLayer);
			dialog.Init(rootUI);
			dialog.bodyText.text = parameters.Text;
			foreach (var button in parameters.Buttons)
			{
				var ui = rootUI.AddPrefabToLayer(dialog.buttonPrefab, dialog.buttonsContainer);
				ui.GetComponentInChildren<Text>().text = button.Text;
				ui.onClick.AddListener(() =>
				{
					button.Action?.Invoke();
					if (button.IsClose)
					{
						dialog.Close();
					}
				});
			}
		}

		/// <summary>Closes, then shows the next one in the sequence once none is left up.</summary>
		public override void Close()
		{
			base.Close();
			if (RootUI.PopupLayer.childCount == 0 && RootUI.DialogSequence.Count > 0)
			{
				Show(RootUI.DialogSequence.Dequeue());
			}
		}
	}
}

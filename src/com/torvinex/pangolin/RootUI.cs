using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace com.torvinex.pangolin
{
	/// <summary>
	/// The screen's layers: dialogs, the basic dialogs above them, and the transition overlay on top.
	/// </summary>
	public class RootUI : MonoBehaviour
	{
		private Transform dialogLayer;
		private GameObject transition;
		private int transitionLocks;

		internal Transform PopupLayer { get; private set; }

		/// <summary>The basic dialogs that wait for the one shown to close.</summary>
		internal Queue<BasicDialog.Parameters> DialogSequence { get; } = new Queue<BasicDialog.Parameters>();

		private void Awake()
		{
			dialogLayer = AddLayer("Dialogs");
			PopupLayer = AddLayer("Popups");
			transition = AddLayer("Transition").gameObject;
			transition.AddComponent<Text>().text = "Loading...";
			transition.SetActive(false);
		}

		private Transform AddLayer(string layerName)
		{
			var layer = new GameObject(layerName).transform;
			layer.SetParent(transform, false);
			return layer;
		}

		public T AddPrefabToLayer<T>(T prefab, Transform layer) where T : Component
		{
			var instance = Instantiate(prefab);
			instance.transform.SetParent(layer, false);
			return instance;
		}

		public T AddDialogPrefab<T>(T prefab) where T : BaseDialog
		{
			var dialog = AddPrefabToLayer(prefab, dialogLayer);
			dialog.Init(this);
			return dialog;
		}

		/// <summary>Shows the overlay until every lock it handed out is released.</summary>
		public TransitionLock ShowRandomTransition()
		{
			transitionLocks++;
			transition.SetActive(true);
			return new TransitionLock(() => transition.SetActive(--transitionLocks > 0));
		}

		public class TransitionLock
		{
			private Action release;

			internal TransitionLock(Action release)
			{
				this.release = release;
			}

			public void Release()
			{
				release?.Invoke();
				release = null;
			}
		}
	}
}

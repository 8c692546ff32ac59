// The host's part, what the Unity player does with the app's scene: an inactive root with
// MainRoot and DragTresholdUtil and, below it, one view for each view that MainContext maps, each
// filled by the stand-in's scene loading; then the root wakes and the app starts.
using System;
using UnityEngine;
using calrabex;
using calrabex.utils;
using calrabex.view;
using calrabex.view.ui;
using calrabex.view.ui.menu;
using calrabex.view.ui.screens;
using calrabex.view.ui.screens.main;

namespace example
{
	public static class Scene
	{
		private static readonly Type[] views =
		{
			typeof(MenuView), typeof(TitleView), typeof(SplashScreenView), typeof(HelpScreenView),
			typeof(AboutScreenView), typeof(UpgradeScreenView), typeof(ModelsRenderView), typeof(StartScreenView),
			typeof(SexInputView), typeof(HeightInputView), typeof(WeightInputView), typeof(WaistInputView),
			typeof(NeckInputView), typeof(HipInputView), typeof(MainScreenView), typeof(HumanView),
			typeof(CloseAppPopupView), typeof(OverUIMouseControllerView),
		};

		public static GameObject Load()
		{
			PlayerLoop.Clear();
			var root = new GameObject("Root");
			root.SetActive(false);
			root.AddComponent<MainRoot>();
			root.AddComponent<DragTresholdUtil>();
			foreach (Type view in views)
			{
				var child = new GameObject(view.Name);
				child.transform.SetParent(root.transform);
				SceneLoader.Add(child, view);
			}
			root.SetActive(true);
			return root;
		}
	}
}

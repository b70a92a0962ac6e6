// The start: the prefabs the code loads by path (Resources.Load), registered with the engine stand-in.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ElvaLia;
using Eltanix;
using static Player.Scenes;

namespace Player
{
	public static class Prefabs
	{
		/// <summary>
		/// A prefab asset (not part of any scene) whose root holds a T.
		/// </summary>
		public static T Asset<T>(Func<T> build) where T : Component
		{
			return EngineHost.BuildAsset(() => build().gameObject).GetComponent<T>();
		}

		static void Register<T>(string path, Func<T> build) where T : Component
		{
			EngineHost.RegisterPrefab(path, () => build().gameObject);
		}

		public static void Register()
		{
			Register("UI/Loading/UI_Loading", () =>
			{
				GameObject go = new GameObject("UI_Loading");
				UILoadingScreenController loading = go.AddComponent<UILoadingScreenController>();
				loading.LoadingTextImage = Comp<Image>("LoadingTextImage", go);
				Label("LoadingText", go, "Loading...");
				return loading;
			});
			PopUps.Register();
			World.Register();
			Boss.Register();
			Tutorials.Register();
			Managers.Register();
		}
	}
}

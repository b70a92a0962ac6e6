/*
 * Singleton that reports config loading through three static events. Init loads local data on the
 * first call or when forced; later calls raise OnConfigLoadFinished(true) instead. The base load
 * methods report success at once without reading anything, and subclasses override them. OnEnable
 * and OnDisable call BindEvents and UnBindEvents, which are empty hooks here.
 */
namespace ElvaLia {

	using System;
	using UnityEngine;

	using ElvaLia.MiniJSON;

	public class ConfigManager : Singleton<ConfigManager> {

		public static event Action<bool> OnLocalDataLoaded;
		public static event Action<bool> OnRemoteDataLoaded;
		public static event Action<bool> OnConfigLoadFinished;

		public bool IsInitialized { get; protected set; }

		public ConfigManager() {

		}

		/// <summary>
		/// IsInitialized is set before loading, so an Init call made by a load event handler takes
		/// the finished branch instead of loading again.
		/// </summary>
		public virtual void Init(bool forceInit = false) {
			if (!this.IsInitialized || forceInit) {
				this.IsInitialized = true;
				this.LoadLocalData();
			} else {
				this.RaiseOnConfigLoadFinished(true);
			}
		}

		protected virtual void OnEnable() {
			this.BindEvents();
		}

		protected virtual void OnDisable() {
			this.UnBindEvents();
		}

		protected virtual void BindEvents() {

		}

		protected virtual void UnBindEvents() {

		}

		/// <summary>
		/// Reports success as true and loads nothing; overrides supply the actual loading.
		/// </summary>
		public virtual void LoadLocalData() {
			bool success = true;

			this.RaiseOnLocalDataLoaded(success);
		}

		public virtual void LoadRemoteData() {
			bool success = true;

			this.RaiseOnRemoteDataLoaded(success);
		}

		protected virtual void RaiseOnLocalDataLoaded(bool success) {
			if (ConfigManager.OnLocalDataLoaded != null) {
				ConfigManager.OnLocalDataLoaded(success);
			}
		}

		protected virtual void RaiseOnRemoteDataLoaded(bool success) {
			if (ConfigManager.OnRemoteDataLoaded != null) {
				ConfigManager.OnRemoteDataLoaded(success);
			}
		}

		protected virtual void RaiseOnConfigLoadFinished(bool success) {
			if (ConfigManager.OnConfigLoadFinished != null) {
				ConfigManager.OnConfigLoadFinished(success);
			}
		}


	}
}

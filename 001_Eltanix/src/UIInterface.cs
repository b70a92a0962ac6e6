/*
 * Two contracts for UI controllers: one for setup, event binding and sound playback, the other for
 * an update that takes a time delta.
 */
using UnityEngine;

namespace Eltanix
{
    public interface IUIController
    {
        void Init(bool forceLoad = false);
        void InitControllers(bool forceLoad = false);

        void BindEvents();
        void UnBindEvents();

        void PlaySoundEffect(AudioClip soundClip);
    }

    public interface IUILiveController
    {
        void UpdateAction(float deltaTime);
    }
}

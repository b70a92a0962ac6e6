/*
 * Singleton notification manager whose Init and ScheduleNotifications do nothing here, leaving
 * them for subclasses to override.
 */
using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    public class NotificationManager : Singleton<NotificationManager>
	{
        public virtual void Init(bool forceInit = false)
        {
        }

        public virtual void ScheduleNotifications()
        {
        }
	}
}

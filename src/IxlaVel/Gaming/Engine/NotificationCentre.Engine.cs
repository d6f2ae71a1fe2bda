using System.Collections.Generic;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	public class Notification
	{
		public Component Sender;
		public string Name;

		public Notification(Component sender, string name)
		{
			Sender = sender;
			Name = name;
		}
	}

	/// <summary>
	/// Observers register by notification name; a post is delivered at once, by SendMessage with
	/// the notification, to each observer still alive, so the handler may take it or not.
	/// </summary>
	public class NotificationCentre
	{
		private static NotificationCentre instance;
		private readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

		public static NotificationCentre Instance
		{
			get
			{
				if (instance == null)
					instance = new NotificationCentre();
				return instance;
			}
		}

		public void AddObserver(Component observer, string name)
		{
			if (!observers.ContainsKey(name))
				observers[name] = new List<Component>();
			if (!observers[name].Contains(observer))
				observers[name].Add(observer);
		}

		public void PostNotification(Component sender, string name)
		{
			PostNotification(new Notification(sender, name));
		}

		public void PostNotification(Notification notification)
		{
			List<Component> list;
			if (!observers.TryGetValue(notification.Name, out list))
				return;
			list.RemoveAll(observer => observer == null);
			foreach (Component observer in list.ToArray())
			{
				if (observer != null)
					observer.gameObject.SendMessage(notification.Name, notification, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

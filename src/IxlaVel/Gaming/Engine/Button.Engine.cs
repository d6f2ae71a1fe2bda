using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	public class ButtonEventArgs : Notification
	{
		public string Data;

		public ButtonEventArgs(Component sender, string name, string data) : base(sender, name)
		{
			Data = data;
		}
	}

	/// <summary>
	/// A touch that ends inside the button while its Layer is the current one posts Message with
	/// Data; with no Message the button only gives its rect.
	/// </summary>
	public class Button : MonoBehaviour
	{
		public string Layer = "Base";
		public string Message;
		public string Data;

		/// <summary>
		/// The renderer's bounds on screen through the main camera, origin at the top left.
		/// </summary>
		public Rect rectButton
		{
			get
			{
				Vector3 min = Camera.main.WorldToScreenPoint(renderer.bounds.min);
				Vector3 max = Camera.main.WorldToScreenPoint(renderer.bounds.max);
				return new Rect(min.x, Screen.height - max.y, max.x - min.x, max.y - min.y);
			}
		}

		void Update()
		{
			if (string.IsNullOrEmpty(Message) || GameEngine.CurrentLayer != Layer)
				return;
			foreach (Touch touch in Input.touches)
			{
				if (touch.phase == TouchPhase.Ended && rectButton.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
				{
					NotificationCentre.Instance.PostNotification(new ButtonEventArgs(this, Message, Data));
					return;
				}
			}
		}
	}
}

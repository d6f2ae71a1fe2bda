using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	public static class IxlaVelInput
	{
		public static bool IsTouchPressed
		{
			get { return Input.touches.Length > 0; }
		}

		/// <summary>
		/// The first touch, origin at the top left like the button rects.
		/// </summary>
		public static Vector2 MousePosition
		{
			get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); }
		}
	}
}

/*
 * Forwards each message, unchanged, to Unity's Debug.Log.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	public static class MyDebug
	{
		public static void Log(object message)
		{
			Debug.Log(message);
		}
	}
}

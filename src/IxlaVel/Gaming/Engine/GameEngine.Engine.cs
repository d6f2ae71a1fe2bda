using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// The input layer, profile serialization and storage, and small helpers shared by the scripts.
	/// </summary>
	public static class GameEngine
	{
		/// <summary>
		/// "Base", "Store", "Share", "Pause", "GameOver" or "Wait"; a button answers only on its own.
		/// </summary>
		public static string CurrentLayer = "Base";

		public static string Serialize(Type type, object data, SerializationType serializationType)
		{
			CheckType(serializationType);
			using (StringWriter writer = new StringWriter())
			{
				new XmlSerializer(type).Serialize(writer, data);
				return writer.ToString();
			}
		}

		/// <summary>
		/// Returns null when the text cannot be read as that type.
		/// </summary>
		public static object Deserialize(Type type, string data, SerializationType serializationType)
		{
			CheckType(serializationType);
			try
			{
				using (StringReader reader = new StringReader(data))
				{
					return new XmlSerializer(type).Deserialize(reader);
				}
			}
			catch (InvalidOperationException)
			{
				return null;
			}
		}

		static void CheckType(SerializationType serializationType)
		{
			if (serializationType != SerializationType.XML)
				throw new NotSupportedException(serializationType + " serialization is not supported");
		}

		static string PlayerFile(string player)
		{
			return Path.Combine(Application.persistentDataPath, player + ".dat");
		}

		public static bool SavePlayerData(string player, string data)
		{
			File.WriteAllText(PlayerFile(player), data);
			return true;
		}

		/// <summary>
		/// False, with data unchanged, when the player has no saved file.
		/// </summary>
		public static bool LoadPlayerData(string player, ref string data)
		{
			string file = PlayerFile(player);
			if (!File.Exists(file))
				return false;
			data = File.ReadAllText(file);
			return true;
		}

		public static IEnumerator Wait(float seconds)
		{
			yield return new WaitForSeconds(seconds);
		}

		/// <summary>
		/// Inclusive at both ends.
		/// </summary>
		public static bool Between(float value, float min, float max)
		{
			return value >= min && value <= max;
		}

		public static bool IsInternetConnection()
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}
	}
}

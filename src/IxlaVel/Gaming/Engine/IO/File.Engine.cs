using System;
using System.Collections.Generic;
using UnityEngine;

namespace IxlaVel.Gaming.Engine.IO
{
	public static class File
	{
		/// <summary>
		/// The text resource at path, one list of fields per non-empty line.
		/// </summary>
		public static List<List<string>> GetDataFromResources(string path, char separator)
		{
			List<List<string>> rows = new List<List<string>>();
			TextAsset asset = (TextAsset)Resources.Load(path);
			foreach (string line in asset.text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (line.Trim().Length > 0)
					rows.Add(new List<string>(line.Split(separator)));
			}
			return rows;
		}
	}
}

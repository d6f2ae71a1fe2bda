/*
 * Shared engine enums for setting edits, serialization format, menu triggering, message boxes,
 * search operators, button hit tests and rotation, plus named layer indices and a country
 * name/code pair. Enums without explicit values number from 0 in declaration order, so reordering
 * members changes any stored or serialized integer.
 */
using System;

namespace IxlaVel.Gaming.Engine
{
	#region Custom poperty
	
	#region Game Play Types
	
	public enum SettingOption
	{
		None = 0,
		Position = 1,
		/// <summary>
		/// Values are explicit and 2 is skipped, so casting 2 to SettingOption gives an unnamed
		/// value rather than Position or Scale.
		/// </summary>
		Scale = 3,

	}
	
	public enum SettingMode
	{	
		Addition = 0, 
		Subtraction = 1

	}
	
	public enum AxisToSet
	{
		X,
		Y,
		Z,
		XY,
		XZ,
		YZ,
		XYZ
	}

			
	
	#endregion
	[Serializable]
	public enum SerializationType{
		XML,
		Binary
	}
	
	[Serializable]
	public enum MenuExecutation
	{
		SelectionTap,
		PitPoint,
		Both
	}

	[Serializable]
	public enum MessageBoxType
	{
		Information,
		Warning,
		Error
	}
	[Serializable]
	public enum MessageBoxStyle
	{
		YesNo,
		Ok,
		OkCancel,
		YesOkNo
	}
	[Serializable]
	public enum MessageResult
	{
		Yes,
		No,
		Ok,
		Cancel
	}
	[Serializable]
	public enum SearchOption
	{
		Equal,
		NotEqual,
		StartWith,
		EndWith,
		Contians,
		NotContains,
		NotStartWith,
		NotEndWith,
		Greater,
		Less,
		GreaterOrEqual,
		LessOrEqual,
		IN
	}
	
	[Serializable]
	public enum ButtonType
	{
		Ray,
		Rect
	}
	
	[Serializable]
	public enum RotationDirection
	{
		None,
		Left,
		Right
	}
	
	/// <summary>
	/// Indices match the layer slots, which run from 0 to 31; 0 through 7 follow the built-in order
	/// and the engine's own layers sit at the top, 26 to 31.
	/// </summary>
	[Serializable]
	public static class Layers{
		public const int DEFAULT=0;
		public const int TRANSPARANT_FX=1;
		public const int IGNORE_RAY_CAST=2;
		public const int RESEVERD1=3;
		public const int WATER=4;
		public const int RESEVERD2=5;
		public const int RESEVERD3=6;
		public const int RESEVERD4=7;
		public const int TWO_D_MAP_OBJECT=26;
		public const int THREE_D_OBJECT=27;
		public const int TWO_D_OBJECT=28;
		public const int MESSAGAE_BOX=29;
		public const int SHARING=30;
		public const int PROFILE_UI=31;
	}
	#endregion Custom Properties
}


namespace IxlaVel.Gaming.Engine.Map
{
	/// <summary>
	/// As a struct it is copied on assignment, and both strings are null in a default instance.
	/// </summary>
	public struct CountryInfo
	{
		public string CountryName;
		public string CountryCode;
	}
}

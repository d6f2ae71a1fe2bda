/*
 * File open modes for the engine's IO namespace, where the name FileMode resolves to this enum
 * rather than System.IO's.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace IxlaVel.Gaming.Engine.IO
{
	public enum FileMode
	{
		CreateOverwirte = 0,
		Append = 1,
		Open = 2,
	}
}

namespace IxlaVel.Gaming.Engine.P31
{
	/// <summary>
	/// GS holds a field of this type; nothing calls it.
	/// </summary>
	public class StoreKitP31
	{
	}
}

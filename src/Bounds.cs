/*
 * Stores four float values, X, Y, Z and W. The parameterless constructor and Zero() both leave all
 * four at zero.
 */
using System;
using System.Text;

[Serializable]
public class Bounds
{
	public Bounds()
	{
		W = 0;
		X = 0;
		Y = 0;
		Z = 0;
	}
	
	public Bounds(float x, float y, float z, float w)
	{
		X = x;
		Y = y;
		Z = z;
		W = w;
	}
	
	public static Bounds Zero()
	{
		return new Bounds(0, 0, 0, 0);
	}
	
	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append("(x: ");
		// Each float is appended in the current culture's number format.
		sb.Append(X);
		sb.Append(", y: ");
		sb.Append(Y);
		sb.Append(", z: ");
		sb.Append(Z);
		sb.Append(", w: ");
		sb.Append(W);
		sb.Append(")");
		
		return sb.ToString();
	}
	
	public float X;
	public float Y;
	public float Z;
	public float W;
}

// Stand-in for the ex2D sprite plug-in, not ex2D itself: the two component types the game names.
using UnityEngine;

/// <summary>
/// A bordered sprite whose size is in pixels, times the object's scale; it rises by height from
/// the object's position and is centred on it across.
/// </summary>
public class exSpriteBorder : Renderer
{
	public float width;
	public float height;
	public Color color;

	public override Bounds bounds
	{
		get
		{
			Vector3 p = transform.position, s = transform.localScale;
			return new Bounds(new Vector3(p.x, p.y + height * s.y / 2f, p.z), new Vector3(width * s.x, height * s.y, 0f));
		}
	}
}

public class exSpriteFont : Renderer
{
}

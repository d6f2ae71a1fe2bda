/*
 * Global enums for colour slots, game status and animation mode; GameStatus None is -1, so Playing
 * is 0.
 */
using IxlaVel.Gaming.Engine;

#region MInni Game Enumb

#region Game Play Types

public enum ColorCodeName
{
	Color1,Color2,Color3,Color4
}

public enum GameStatus
{
	None=-1,
	Playing,
	Paused,
	GameOver,
	Open
}

#endregion

#endregion





#region CGK Game

public enum AnimationType
{
    Fixed,
    Regular
}

#endregion

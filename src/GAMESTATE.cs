/// <summary>
/// Game phases, valued zero to three from READYTOSTART through GAMEOVER.
/// </summary>
public enum GAMESTATE
{
	READYTOSTART,
	PLAYING,
	CONTINUE,
	GAMEOVER
}

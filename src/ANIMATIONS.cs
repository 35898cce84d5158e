/// <summary>
/// Animation states, valued zero to six from RUN through DANCE.
/// </summary>
public enum ANIMATIONS
{
	RUN,
	ROLL,
	JUMP,
	STRAFE,
	DIE,
	IDLE,
	DANCE
}

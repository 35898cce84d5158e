/// <summary>
/// Nine obstacle and pickup kinds, valued zero to eight, with NONE last.
/// </summary>
public enum HURDLTYPE
{
	VEHICLE,
	MOVINGVEHICLES,
	BARRIER,
	TUNNEL,
	RAMP,
	BUSSTOP,
	COINS,
	OTHER,
	NONE
}

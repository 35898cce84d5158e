/// <summary>
/// Three power-up kinds, valued zero to two in declaration order.
/// </summary>
public enum POWERUP
{
	MAGNET,
	DOUBLESCORE,
	DOUBLECOINS
}

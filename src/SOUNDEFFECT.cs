/// <summary>
/// Eighteen sound-effect keys, valued zero to seventeen in declaration order.
/// </summary>
public enum SOUNDEFFECT
{
	UITAP,
	CLAIMCOINS,
	STARTENGINE,
	NOCOINS,
	ONUPGRADE,
	CARCRASH,
	TIMETRAVEL,
	COUNTDOWN,
	ADDXP,
	ADDCOIN,
	CARSTARF,
	ITEMUNLOCKED,
	COINPICKUP,
	POWERUPPICKUP,
	JUMP,
	DYING,
	SIDEJUMP,
	SLIDE
}

/// <summary>
/// Achievement ids. The console's real ids are not known here, so each holds its own name.
/// </summary>
public static class GoolePlayID
{
	public const string CH1CLEAR = "CH1CLEAR";
	public const string CH2CLEAR = "CH2CLEAR";
	public const string CH3CLEAR = "CH3CLEAR";
	public const string CH4CLEAR = "CH4CLEAR";
	public const string CH1CLEARALL = "CH1CLEARALL";
	public const string CH2CLEARALL = "CH2CLEARALL";
	public const string CH3CLEARALL = "CH3CLEARALL";
	public const string CH4CLEARALL = "CH4CLEARALL";
	public const string LV2 = "LV2";
	public const string LV3 = "LV3";
	public const string LV4 = "LV4";
	public const string LV5 = "LV5";
	public const string LV6 = "LV6";
	public const string LV7 = "LV7";
	public const string InApp = "InApp";
}

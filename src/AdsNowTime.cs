/// <summary>
/// The clock fields of a saved ad cooldown.
/// </summary>
public class AdsNowTime
{
	public int Year;
	public int Month;
	public int Day;
	public int Hour;
	public int Min;
	public int Sec;
}

/// <summary>
/// Fixed values 0 to 2; an unset saved language, 0, is ENGLISH.
/// </summary>
public enum LANGUAGE
{
	ENGLISH = 0,
	KOREA = 1,
	CHINA = 2,
}

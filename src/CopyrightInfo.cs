/// <summary>
/// The copyright years printed in the licence text and in the helper-class headers.
/// </summary>
public static class CopyrightInfo
{
	private const int FirstYear = 2026;

	public static string CopyrightYearRange(ConverterProduct product)
	{
		int thisYear = System.DateTime.Today.Year;
		return thisYear > FirstYear ? FirstYear + "-" + thisYear : FirstYear.ToString();
	}
}

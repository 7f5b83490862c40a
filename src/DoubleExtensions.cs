using System;
using System.Globalization;

public static class DoubleExtensions
{
	// Short names for powers of 1000 from a million up; past T come aa, ab, ... az, ba, ...
	private static readonly string[] s_NamedSuffixes = { "", "", "M", "B", "T" };

	// Big numbers for display: below a million with thousands separators (1234 -> "1,234"),
	// above with two decimals and a suffix (1.5e6 -> "1.50M", 2.25e9 -> "2.25B").
	public static string SpecialFormat(this double value)
	{
		if (double.IsNaN(value) || double.IsInfinity(value))
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}
		if (value < 0)
		{
			return "-" + SpecialFormat(-value);
		}
		if (value < 1e6)
		{
			return value.ToString("#,##0", CultureInfo.InvariantCulture);
		}

		int thousands = (int) Math.Floor(Math.Log10(value) / 3);
		double mantissa = value / Math.Pow(1000, thousands);
		// 999.999M rounds to 1000.00M: show it as 1.00B instead
		if (Math.Round(mantissa, 2) >= 1000)
		{
			thousands++;
			mantissa = value / Math.Pow(1000, thousands);
		}
		else if (mantissa < 1)
		{
			thousands--;
			mantissa = value / Math.Pow(1000, thousands);
		}
		return mantissa.ToString("0.00", CultureInfo.InvariantCulture) + Suffix(thousands);
	}

	private static string Suffix(int thousands)
	{
		if (thousands < s_NamedSuffixes.Length)
		{
			return s_NamedSuffixes[thousands];
		}
		int index = thousands - s_NamedSuffixes.Length;
		return new string(new[] { (char) ('a' + index / 26), (char) ('a' + index % 26) });
	}
}

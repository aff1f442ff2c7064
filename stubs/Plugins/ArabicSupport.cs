// Stands in for ArabicSupport (the free Arabic text shaper for Unity). The engine stand-in draws no
// glyphs, so there is nothing to reshape: ArabicFixer.Fix returns its text as it is.
namespace ArabicSupport
{
	public static class ArabicFixer
	{
		public static string Fix(string str)
		{
			return str;
		}

		public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
		{
			return str;
		}
	}
}

/*
 * Builds help page URLs from a help id, and makes braced placeholders from it.
 */
namespace Rallatro.Help
{
	public static class HelpPage
	{
		public static string HelpServer => $"https://docs.example/uid/";

		public static string GenerateHelpUrl(string helpId)
		{
			return HelpServer + helpId;
		}

		public static string GenerateHelpUrlPlaceholder(string helpId)
		{
			// The tripled braces in the interpolation produce literal braces, so "abc" becomes
			// "{abc}".
			return $"{{{helpId}}}";
		}
	}
}

/*
 * Input checks for strings. IsValidAN rejects characters not allowed in Windows file names, and
 * anything outside a fixed ASCII set. CheckAN also shows an error dialog on failure. IsValidN
 * accepts digits only.
 */
using System;
using System.Windows.Forms;

namespace eCTDTool
{
	public static class StringExtension
	{
		public static bool IsValidAN(this string str)
		{
			if (str.IndexOfAny(@"\:*?""<>|".ToCharArray()) != -1) return false;
			// The pattern uses *, so an empty string passes; non-ASCII letters fail here.
			if (!System.Text.RegularExpressions.Regex.IsMatch(str, @"^[0-9A-Za-z!#\$%&'\(\)=\-~^`@\{\[\}\]\+;,\./_ ]*$")) return false;

			return true;
		}

		public static bool CheckAN(this string str, IWin32Window parent)
		{
			bool isValidAN = IsValidAN(str);

			if (!isValidAN) ShowANError(parent);

			return isValidAN;
		}

		public static void ShowANError(IWin32Window parent)
		{
            Utilities.MessageBox.Show(parent, "Following characters cannot use : \n\n\\ : * ? \" < > | \nand any other non-alphabetical international characters.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
		}

		public static bool IsValidN(this string str)
		{
			// Also accepts the empty string.
			return System.Text.RegularExpressions.Regex.IsMatch(str, @"^[0-9]*$");
		}
	}
}

/*
 * Translates folder names between the language picked by languageIndex and a standard set of
 * names, using parallel tables of string ids that StringTable.Get resolves. GetLocalizedFolderName
 * first rewrites a localized name to its standard form, then returns that folder's name in the
 * selected language, or an empty string.
 */
using System;
using System.Windows.Forms;

namespace QuadeRio
{
    public partial class Wizard : Form
    {
        private static readonly int[] CanonicalFolderIds = { 39262, 39289, 39300, 39313, 39326, 391, 238, 4385, 1106 };

        /// <summary>
        /// The standard folder at this column also matches the alias id below.
        /// </summary>
        private const int CanonicalFolderAliasIndex = 4;

        private const int CanonicalFolderAliasId = 39375;

        // One row per language; each column matches the folder in CanonicalFolderIds.
        private static readonly int[][] LocalizedFolderIds =
        {
            new[] { 38245, 38280, 38301, 38324, 38343, 38387, 38374, 39347, 39358 },
            new[] { 38418, 38455, 38492, 38519, 39384, 38561, 38540, 39417, 39430 },
            new[] { 39441, 38613, 38636, 38659, 39478, 38693, 38676, 39515, 39532 },
            new[] { 38710, 38751, 38788, 38823, 39547, 38861, 38840, 39584, 39597 },
            new[] { 38880, 38903, 38916, 38929, 39608, 38942, 38676, 39623, 39642 },
            new[] { 38961, 38998, 39013, 39026, 39667, 38942, 38676, 39700, 39717 },
            new[] { 39037, 39052, 39083, 39114, 39732, 39125, 38840, 39759, 39776 },
            new[] { 39142, 39161, 39180, 39197, 39785, 39237, 39218, 39804, 39821 },
        };

		private string GetLocalizedFolderName(ref string folderName)
		{
			string result = string.Empty;
			// languageIndex is 1-based: zero, negative or past the last row returns empty and
			// leaves folderName unchanged.
			if (this.languageIndex < 1 || this.languageIndex > LocalizedFolderIds.Length)
			{
				return result;
			}
			int[] localizedIds = LocalizedFolderIds[this.languageIndex - 1];

			// Turn a localized folder name into its standard name.
			for (int i = 0; i < localizedIds.Length; i++)
			{
				if (folderName.EndsWith(StringTable.Get(localizedIds[i])))
				{
					// Because folderName is passed by ref, the caller keeps this standard name
					// even if the second loop finds nothing.
					folderName = StringTable.Get(CanonicalFolderIds[i]);
					break;
				}
			}

			// Pick the localized name for the standard folder.
			for (int i = 0; i < CanonicalFolderIds.Length; i++)
			{
				// Only folderName is lowercased, so table strings must be stored in lowercase to
				// match.
				if (folderName.ToLower().EndsWith(StringTable.Get(CanonicalFolderIds[i]))
					|| (i == CanonicalFolderAliasIndex && folderName.ToLower().EndsWith(StringTable.Get(CanonicalFolderAliasId))))
				{
					result = StringTable.Get(localizedIds[i]);
					break;
				}
			}
			return result;
		}
	}
}

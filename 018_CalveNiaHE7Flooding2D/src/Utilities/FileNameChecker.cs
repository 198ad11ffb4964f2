/*
 * Finds characters that are unfit for names and paths and returns them as lists instead of a
 * yes/no answer, so callers can report the exact characters. An empty list means the text passed
 * the check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace CalveNia.HE7Flooding2D.Utilities
{
    class FileNameChecker
    {
        public static List<Char> NonStandardAsciiCharacters(string text)
        {
            var characters = text.ToCharArray();
            // Any character above code 127 lies outside 7-bit ASCII. For example, 'ü' (252) is
            // returned and 'a' (97) is not. Repeated characters are kept.
            return characters.Where(character => character > 127).ToList();
        }

        public static List<Char> NotAllowedFilenameCharacters(string fileName)
        {
            var characters = fileName.ToCharArray();
            // The set of invalid characters comes from the platform and is fetched again for each
            // character tested.
            return characters.Where(item => Path.GetInvalidFileNameChars().Contains(item)).ToList();
        }

        public static List<Char> NotAllowedPathCharacters(string path)
        {
            var characters = path.ToCharArray();
            return characters.Where(item => Path.GetInvalidPathChars().Contains(item)).ToList();
        }

        public static List<char> NotAllowed2dNameCharacters(string name)
        {
            var notAllowed = NotAllowedFilenameCharacters(name);

            var nonStandard = NonStandardAsciiCharacters(name);

            // The result lists the invalid file-name characters first, then the non-ASCII ones,
            // each group in text order.
            notAllowed.AddRange(nonStandard);

            return notAllowed;
        }

        public static List<char> NotAllowed2dPathCharacters(string path)
        {
            var notAllowed = NotAllowedPathCharacters(path);

            var nonStandard = NonStandardAsciiCharacters(path);

            notAllowed.AddRange(nonStandard);

            return notAllowed;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace CalveNia.HE7Flooding2D.Utilities
{
    class FileNameChecker
    {
        /// <summary>
        /// Every character above 127 counts as not allowed, so all non-ASCII letters are reported.
        /// </summary>
        public static List<Char> NonStandardAsciiCharacters(string str)
        {
            var tinput = str.ToCharArray();
            return tinput.Where(character => character > 127).ToList();
        }

        public static List<Char> NotAllowedFilenameCharacters(string str)
        {
            var tinput = str.ToCharArray();
            // Duplicates are kept: each occurrence of a bad character is listed once per
            // occurrence.
            return tinput.Where(item => Path.GetInvalidFileNameChars().Contains(item)).ToList();
        }

        public static List<Char> NotAllowedPathCharacters(string str)
        {
            var tinput = str.ToCharArray();
            return tinput.Where(item => Path.GetInvalidPathChars().Contains(item)).ToList();
        }

        /// <summary>
        /// The result can list the same character twice when it is both an invalid file-name
        /// character and non-ASCII.
        /// </summary>
        public static List<char> NotAllowed2dNameCharacters(string str)
        {
            var tlist = NotAllowedFilenameCharacters(str);

            var tlistonnonstandard = NonStandardAsciiCharacters(str);

            tlist.AddRange(tlistonnonstandard);

            return tlist;
        }

        public static List<char> NotAllowed2dPathCharacters(string str)
        {
            var tlist = NotAllowedPathCharacters(str);

            var tlistonnonstandard = NonStandardAsciiCharacters(str);

            tlist.AddRange(tlistonnonstandard);

            return tlist;
        }
    }
}

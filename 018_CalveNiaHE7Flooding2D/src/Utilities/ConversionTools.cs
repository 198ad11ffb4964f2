using System;

namespace CalveNia.HE7Flooding2D.Utilities
{
    static class ConversionTools
    {
        /// <summary>
        /// convert a string to a nullable generict Value
        /// </summary>
        /// <typeparam name="T">the type to convert</typeparam>
        /// <param name="valueAsString">the value as string</param>
        /// <returns>the converted value or null</returns>
        public static T? ConvertStringToNullable<T>(this string valueAsString) where T : struct
        {
            if (String.IsNullOrEmpty(valueAsString))
            {
                return null;
            }
            try
            {
                // Convert.ChangeType parses with the current thread culture, so "1.5" may fail or
                // be read differently on a culture that uses a comma as decimal separator.
                return (T)Convert.ChangeType(valueAsString, typeof(T));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// format a double value with the given exact round after coma 
        /// </summary>
        /// <param name="d">the value to format as string</param>
        /// <param name="n">the number of exact digits of the output string</param>
        /// <returns>the formetted double value as string</returns>
        public static string FormatDouble(double d, uint n)
        {
            string dblFormatSpecifier = "0";
            if(n>0)
            {
                dblFormatSpecifier += ".";
            }
            for (int i = 0; i < n; i++)
            {
                dblFormatSpecifier += "0";
            }
            // The "en" culture keeps the dot separator whatever the user's locale is, which the
            // XML output relies on.
            return d.ToString(dblFormatSpecifier, System.Globalization.CultureInfo.CreateSpecificCulture("en"));
        }
    }
}

/*
 * A validation exception that carries the NET_4_0_FULL_IS_REQUIRED resource message, optionally
 * wrapping the original error.
 */
using System;
using System.IO;
using FOG.Common.Controls;

namespace FOG.Common.Exceptions
{
    public class FogMissingRequiredNetFrameworkException : FogValidationException
    {
        public FogMissingRequiredNetFrameworkException(Exception innerEx)
            : base(Properties.Resources.NET_4_0_FULL_IS_REQUIRED, innerEx)
        {

        }

        public FogMissingRequiredNetFrameworkException()
            :
            base(Properties.Resources.NET_4_0_FULL_IS_REQUIRED)
        {

        }

        public static FogMissingRequiredNetFrameworkException TryConvert(FileNotFoundException ex)
        {
            // Only a FileNotFoundException whose message contains "System.Web, Version=" is
            // converted. For any other, callers get null and must handle the original exception
            // themselves.
            if (ex.Message.Contains("System.Web, Version="))
                return new FogMissingRequiredNetFrameworkException(ex);
            
            return null;
        }
    }
}

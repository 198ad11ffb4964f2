/*
 * Holds fixed installation names and builds the per-version data subfolder that template lookups
 * use.
 */
using System;

namespace ProjectUpdater.Template
{
    public class ApplicationDescription
    {
        public const string APPLICATION_DATA_COMPANY_SUBPATH = @"evdania\FOG\";
        public const string APPLICATION_NAME = "FOG";
        public const string METADATA_FILE_NAME = "metadata.xml";
        public const string STANDARD_ASSEMBLY_FILE = @"bin\CalveNia.dll";
        public const string FOG_EXTENSION_PROG_ID = "FOG.Extension";

        public static string ApplicationDataFolderName
        {
            get
            {
                return APPLICATION_DATA_COMPANY_SUBPATH + ApplicationVersion;
            }
        }

        public static string ApplicationVersion
        {
            get
            {
                var applicationAssemblyVersion = typeof(ApplicationDescription).Assembly.GetName().Version;
                return string.Format("{0}.{1}", applicationAssemblyVersion.Major, applicationAssemblyVersion.Minor);
            }
        }
    }
}

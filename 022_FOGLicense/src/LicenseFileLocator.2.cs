/*
 * Two license file locators. After base initialization, HeLicenseFileLocator looks for a
 * redirection file in the default license directory. If the first line of that file is non-empty,
 * the trimmed text becomes LicenseFilePath; otherwise ChooseAvailableDefaultFile picks the file.
 * MouseLicenseFileLocator only supplies its folder, its file name and a path starting with
 * Software\ to its base class, and never relocates.
 */
namespace FOG.License
{
    // Dateipfadermittlung für die Lizenzverwaltung
    #region Hystem-Extran Locator

    /// <summary>
    /// Locates the license file containing all necessary license information for HE application
    /// </summary>
    internal class HeLicenseFileLocator : DemoCopyBasedLicenseFileLocator
    {
        public const string HE_APPLICATION_VERSION = "7.2";

        private const string DEFAULT_LOCAL_SUBFOLDER = @"Evdania\FOG\" + HE_APPLICATION_VERSION;
        private const string FILE_NAME_HYSTEM_EXTRAN = "fog.lic";
        private const string FILE_DEMO_NAME_HYSTEM_EXTRAN = "fog.lic.demo";
        private const string LICENSE_ASSISTANT_LOCATION = @"LicenseAssistant\EvdaniaLizenzAssistent.exe";
        private const string LICLOCATION_FILE_NAME_1 = "liclocation.dat";
        private const string LICLOCATION_FILE_NAME_2 = "liclocation";

        public override void Initialize()
        {
            base.Initialize();
            // Called once after base initialization; its return value is ignored here.
            UpdateCurrentLicenseLocation();
        }

        protected override string DefaultLocalDataSubLocation
        {
            get { return DEFAULT_LOCAL_SUBFOLDER; }
        }

        public override string LicenseFileName
        {
            get { return FILE_NAME_HYSTEM_EXTRAN; }
        }

        public override string DemoLicenseFileName
        {
            get { return FILE_DEMO_NAME_HYSTEM_EXTRAN; }
        }

        public string LicenseAssistantLocation
        {
            get
            {
                // The assistant executable is resolved relative to a product folder looked up by
                // the versioned path, not relative to the license directory.
                string productDir = LocateReadonlyLicenseFolderPath(@"Software\evdania GmbH\FOG\" + HE_APPLICATION_VERSION);
                return System.IO.Path.Combine(productDir, LICENSE_ASSISTANT_LOCATION);
            }
        }

        /// <summary>
        /// The order matters: the .dat name is tried before the bare name.
        /// </summary>
        private System.Collections.Generic.IEnumerable<string> LicLocationFilePaths
        {
            get
            {
                yield return System.IO.Path.Combine(DefaultLicenseDirectoryPath, LICLOCATION_FILE_NAME_1);
                yield return System.IO.Path.Combine(DefaultLicenseDirectoryPath, LICLOCATION_FILE_NAME_2);
            }
        }

        private string ReadNewLicenseFileLocation()
        {
            foreach (string licLocationFilePath in LicLocationFilePaths)
            {
                // The first existing file ends the search, even if its first line is empty, so the
                // second name is then not tried.
                if (System.IO.File.Exists(licLocationFilePath))
                {
                    using (System.IO.StreamReader reader = new System.IO.StreamReader(licLocationFilePath))
                    {
                        // An empty file makes ReadLine return null, which becomes an empty string
                        // meaning no redirection. Example: a first line of "  C:\Lic\fog.lic "
                        // gives "C:\Lic\fog.lic".
                        string path = reader.ReadLine() ?? string.Empty;
                        return path.Trim();
                    }
                }
            }

            return string.Empty;

        }

        // ggf. Liclocation-Datei vorhanden, falls vorhanden: LicenseFilePath dorthin verlegen
        public override bool UpdateCurrentLicenseLocation()
        {
            string newDllLocation = ReadNewLicenseFileLocation();
            
            // Without a redirection, false is returned whatever ChooseAvailableDefaultFile does.
            if (string.IsNullOrEmpty(newDllLocation))
            {
                ChooseAvailableDefaultFile();
                return false;
            }

            // String == is an ordinal, case-sensitive comparison, so a path that differs only in
            // case counts as a change.
            if (LicenseFilePath == newDllLocation)
            {
                // nothing changed
                return false;
            }

            LicenseFilePath = newDllLocation;

            // true tells the caller that the license file path was moved.
            return true;
        }
    }
    #endregion

    #region Mouse-Epanet Locator

    /// <summary>
    /// Locates the license file containing all necessary license information for MouseEpanet application
    /// </summary>
    internal class MouseLicenseFileLocator : ReadonlyPrototypeBasedLicenseFileLocator
    {
        public const string MOUSE_APPLICATION_VERSION = "10.1";

        private const string DEFAULT_LOCAL_SUBFOLDER = @"GALROVEL\ROSIE\" + MOUSE_APPLICATION_VERSION;
        private const string FILE_NAME_MOUSE_EPANET = "rosie.lic";

        public MouseLicenseFileLocator() : base(@"Software\" + DEFAULT_LOCAL_SUBFOLDER) { }

        protected override string DefaultLocalDataSubLocation
        {
            get { return DEFAULT_LOCAL_SUBFOLDER; }
        }

        public override string LicenseFileName
        {
            get { return FILE_NAME_MOUSE_EPANET; }
        }

        public override bool UpdateCurrentLicenseLocation()
        {
            // No redirection is supported: this always reports no change and leaves
            // LicenseFilePath untouched.
            return false;
        }
    }


    #endregion
}

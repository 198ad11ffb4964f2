using FOG.Interfaces;
using FOG.License;
using System.Collections.Generic;

using System.IO;

namespace Fog.Evdania.Application.License
{
    /// <summary>
    /// Provides logic of location of license file for the application
    /// </summary>
    internal sealed class EvdaniaLicenseFileLocator : DemoCopyBasedLicenseFileLocator, ILicenseAssistantProvider
    {
        #region Associated data

        private const string FILE_NAME_HYSTEM_EXTRAN       = "fog.lic";
        private const string FILE_DEMO_NAME_HYSTEM_EXTRAN  = "fog.lic.demo";

        private const string LICENSE_ASSISTANT_LOCATION = "LicenseAssistant\\EvdaniaLizenzAssistent.exe";

        /// <summary>
        /// The first name is checked before the second, and the first file found wins.
        /// </summary>
        private const string LICLOCATION_FILE_NAME_1      = "liclocation.dat";
        private const string LICLOCATION_FILE_NAME_2      = "liclocation";

        #endregion

        #region Fields
        
        private readonly IFogApplicationDescription m_applicationDescription;

        #endregion

        #region Constructor

        public EvdaniaLicenseFileLocator(IFogApplicationDescription applicationDescription) {
            m_applicationDescription = applicationDescription;
        }

        #endregion

        #region Override ILicenseFileLocator interface

        public override void Initialize()
        {
            base.Initialize();

            // The location file is applied after base initialization, so it can override the
            // default path.
            UpdateCurrentLicenseLocation();
        }

        protected override string DefaultLocalDataSubLocation {
            get { return m_applicationDescription.CommonProgramDataSubpath; }
        }
        public override string LicenseFileName
        {
            get { return FILE_NAME_HYSTEM_EXTRAN; }
        }

        public override string DemoLicenseFileName
        {
            get { return FILE_DEMO_NAME_HYSTEM_EXTRAN; }
        }

        #endregion


        public string LicenseAssistantLocation
        {
            get
            {
                string readonlyLicenseFolderPath =
                    LicenseFileLocator.LocateReadonlyLicenseFolderPath(m_applicationDescription.RegistryKeyPath);
                return Path.Combine(readonlyLicenseFolderPath, LICENSE_ASSISTANT_LOCATION);
            }
        }

        /// <summary>
        /// New license file location that is used to update the Hystem extran license file location
        /// only license location file should be put in default Hystem extran license folder
        /// </summary>
        private IEnumerable<string> LicLocationFilePaths
        {
            get
            {
                yield return Path.Combine(DefaultLicenseDirectoryPath, LICLOCATION_FILE_NAME_1);
                yield return Path.Combine(DefaultLicenseDirectoryPath, LICLOCATION_FILE_NAME_2);
            }
        }

        /// <summary>
        /// reads the liclocation file and returns the location string
        /// </summary>
        /// <returns>the read-in path to the license file from the license location file</returns>
        private string ReadNewLicenseFileLocation()
        {
            foreach (string licLocationFile in LicLocationFilePaths)
            {
                if (File.Exists(licLocationFile))
                {
                    using (var reader = new StreamReader(licLocationFile))
                    {
                        // Only the first line is read. A file with no lines gives an empty string,
                        // which means no override.
                        string newLocation = reader.ReadLine() ?? string.Empty;
                        string trimmedNewLocation = newLocation.Trim();
                        return trimmedNewLocation;
                    }
                }
            }

            return string.Empty; // no location was found
        }


        /// <summary>
        /// try to update the license file location, return true on success
        /// </summary>
        /// <returns>returns true on successful update, false otherwise</returns>
        public override bool UpdateCurrentLicenseLocation()
        {
            // update path
            string newPath = ReadNewLicenseFileLocation();
            // With no override, a default file (regular or demo copy) is chosen instead.
            if (string.IsNullOrEmpty(newPath))
            {
                ChooseAvailableDefaultFile();
                return false; // location is not present -> nothing is read-in
            }

            // An unchanged path returns false, so callers do not reload.
            if (LicenseFilePath == newPath)
                return false; // location is equal -> nothing is read-in

            LicenseFilePath = newPath;
            return true;
        }
    }
}

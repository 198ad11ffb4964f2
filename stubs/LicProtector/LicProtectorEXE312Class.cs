// Plain stand-in for the outside licence library (License Protector). It always refuses: every check
// answers FILE_NOT_FOUND (never DEMO, never success), no key is ever valid, and no value is ever read.
using System;

namespace LicProtector
{
    public class LicProtectorEXE312Class : ILicProtectorEXE312
    {
        private const LPStatusEXE312 REFUSED = LPStatusEXE312.FILE_NOT_FOUND;

        public int SecurityLevel { get; set; }
        public bool CheckSysdateChanged { get; set; }
        public bool TamperDetection { get; set; }
        public bool CheckLicChanged { get; set; }
        /// <summary>
        /// These two always read false, whatever the check flags above are set to. Those flags are
        /// stored but have no effect here, whereas the library reports a detected licence tampering
        /// or system clock change in these properties.
        /// </summary>
        public bool LicenceTampered { get { return false; } }
        public bool SysdateChanged { get { return false; } }

        public LPStatusEXE312 Prepare(string filePath, string readKey) { return REFUSED; }
        public LPStatusEXE312 PrepareAdvanced(string filePath, string readKey) { return REFUSED; }
        public LPStatusEXE312 ValidateEx(string moduleName, string readKey, bool showMessage, ref string result) { return REFUSED; }
        public LPStatusEXE312 ValidatesYes(string moduleName) { return REFUSED; }

        /// <summary>
        /// Only FILE_NOT_FOUND gets a sentence, and any other code gives its number in fixed
        /// English text. SetLanguage below is ignored, so the wording never changes, unlike the
        /// library, which has its own message for each code.
        /// </summary>
        public string GetErrorMessage(LPStatusEXE312 errorCode)
        {
            if (errorCode == REFUSED)
                return "No licence is available (licence file not found).";
            return "Licence error " + (int)errorCode + ".";
        }

        public void StopConcurrentUsage(string moduleName, string userName, bool allSessions) { }
        public void Quit() { }
        public LPStatusEXE312 ShowLicViewer() { return REFUSED; }

        public bool IsKeyValid(string key) { return false; }
        public int GetKeyCopyProtectionType(string key) { return 0; }
        public int GetKeyType(string key) { return 0; }
        public int GetKeyActivation(string key) { return 0; }
        public string GetKeyInstcode(string key) { return string.Empty; }
        public LPStatusEXE312 ApplyInvisibleKey(string key) { return REFUSED; }
        public LPStatusEXE312 ApplyActivationKey(string key) { return REFUSED; }
        public string GetInstCode(LPCopyProtectEXE312 kind) { return string.Empty; }

        public string GetMailActivatorBlock(string serialNumber, string projectName, string userName, string email, string moduleId,
            string p6, string p7, string p8, string p9, string p10, string p11, string p12, string p13, string p14, string p15,
            string p16, string p17, string p18, string p19, string p20, string p21,
            bool b1, bool b2, bool b3, bool b4, string p26, string p27, bool b5)
        {
            return string.Empty;
        }

        public void SetLanguage(string language) { }
        public void SetRegisterHelp(string p1, string p2, string p3, string p4, string p5, string p6, string p7) { }
        public string GetCustomer() { return string.Empty; }
        public string GetVal(string moduleName, string valueName) { return string.Empty; }
        public LPStatusEXE312 SetVal(string moduleName, string valueName, string value) { return REFUSED; }
        public string ModuleName(string moduleName) { return string.Empty; }
        /// <summary>
        /// Every module gives 0 days and DateTime.MinValue as its expiry date, whereas the library
        /// reads both from that module's licence entry.
        /// </summary>
        public int NoOfDays(string moduleName) { return 0; }
        public DateTime ExpiredOn(string moduleName) { return DateTime.MinValue; }
    }
}

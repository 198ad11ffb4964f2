// Plain stand-in for the outside licence library (License Protector): the members the program calls.
// The stand-in always refuses: no licence file opens, no module validates, no key is ever valid.
using System;

namespace LicProtector
{
    public interface ILicProtectorEXE312
    {
        int SecurityLevel { get; set; }
        bool CheckSysdateChanged { get; set; }
        bool TamperDetection { get; set; }
        bool CheckLicChanged { get; set; }
        bool LicenceTampered { get; }
        bool SysdateChanged { get; }

        LPStatusEXE312 Prepare(string filePath, string readKey);
        LPStatusEXE312 PrepareAdvanced(string filePath, string readKey);
        LPStatusEXE312 ValidateEx(string moduleName, string readKey, bool showMessage, ref string result);
        LPStatusEXE312 ValidatesYes(string moduleName);
        string GetErrorMessage(LPStatusEXE312 errorCode);
        void StopConcurrentUsage(string moduleName, string userName, bool allSessions);
        void Quit();
        LPStatusEXE312 ShowLicViewer();

        bool IsKeyValid(string key);
        int GetKeyCopyProtectionType(string key);
        int GetKeyType(string key);
        int GetKeyActivation(string key);
        string GetKeyInstcode(string key);
        LPStatusEXE312 ApplyInvisibleKey(string key);
        LPStatusEXE312 ApplyActivationKey(string key);
        string GetInstCode(LPCopyProtectEXE312 kind);

        string GetMailActivatorBlock(string serialNumber, string projectName, string userName, string email, string moduleId,
            string p6, string p7, string p8, string p9, string p10, string p11, string p12, string p13, string p14, string p15,
            string p16, string p17, string p18, string p19, string p20, string p21,
            bool b1, bool b2, bool b3, bool b4, string p26, string p27, bool b5);

        void SetLanguage(string language);
        void SetRegisterHelp(string p1, string p2, string p3, string p4, string p5, string p6, string p7);
        string GetCustomer();
        string GetVal(string moduleName, string valueName);
        LPStatusEXE312 SetVal(string moduleName, string valueName, string value);
        string ModuleName(string moduleName);
        int NoOfDays(string moduleName);
        DateTime ExpiredOn(string moduleName);
    }
}

// Plain stand-in for the outside licence library (License Protector): the status codes the program reads.
// The stand-in always refuses: its checks answer FILE_NOT_FOUND, never DEMO, never success.
namespace LicProtector
{
    public enum LPStatusEXE312
    {
        SUCCESSFUL = 0,
        LlNoErr = 0,
        DEMO = 1,
        CB_NOT_ACTIVE = 2,
        SKEY_APPLIED = 3,
        EXPIRED = 4,
        USER_DEACTIVATED = 5,
        LlParamAmbiguous = 6,
        FILE_NOT_FOUND = 7,
    }
}

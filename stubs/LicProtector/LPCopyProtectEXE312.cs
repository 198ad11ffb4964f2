// Plain stand-in for the outside licence library (License Protector): the installation-code kind,
// which the program only passes on as a number (1 to 12). The stand-in always refuses.
namespace LicProtector
{
    public enum LPCopyProtectEXE312
    {
    }
}

// Plain stand-in for the keyholder COM library (FOGMainExtensionLib): an object a keyholder hands its key to.
namespace FOGMainExtensionLib
{
    public interface IKeyConcerned
    {
        void ApplyKey(string key);
    }
}

// Plain stand-in for the keyholder COM library (FOGMainExtensionLib): a holder that applies its key to an IKeyConcerned.
namespace FOGMainExtensionLib
{
    public interface IKeyholder
    {
        void ApplyKey(IKeyConcerned keyConcerned);
    }
}

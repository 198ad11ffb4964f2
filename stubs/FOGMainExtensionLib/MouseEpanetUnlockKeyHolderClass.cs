// Plain stand-in for the keyholder COM library (FOGMainExtensionLib): this keyholder holds no key,
// so it applies nothing and the licence file it is meant for stays closed.
namespace FOGMainExtensionLib
{
    public class MouseEpanetUnlockKeyHolderClass : IKeyholder
    {
        public void ApplyKey(IKeyConcerned keyConcerned)
        {
        }
    }
}

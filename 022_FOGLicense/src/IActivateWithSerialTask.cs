/*
 * Licensing task whose input is a settable set of activation parameters.
 */
using System.Security;

namespace FOG.License
{
    public interface IActivateWithSerialTask : ILicensingTask
    {
        IActivationParameters ActivationParameters { get; set; }
    }
}

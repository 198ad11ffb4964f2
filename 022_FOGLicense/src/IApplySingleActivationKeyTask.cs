/*
 * Licensing task whose only input is a single activation key string.
 */
namespace FOG.License
{
    public interface IApplySingleActivationKeyTask : ILicensingTask
    {
        string ActivationKey { get; set; }
    }
}

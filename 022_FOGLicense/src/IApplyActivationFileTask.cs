/*
 * Licensing task whose only input is the path of an activation file.
 */
namespace FOG.License
{
    public interface IApplyActivationFileTask : ILicensingTask
    {
        string ActivationFilePath { get; set; }
    }
}

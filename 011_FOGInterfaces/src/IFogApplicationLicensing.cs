namespace FOG.Interfaces
{
    /// <summary>
    /// Application-level licensing. The licence checker it creates is a FOG.License type, which
    /// builds after this assembly, so it is named through the typed form below.
    /// </summary>
    public interface IFogApplicationLicensing
    {
    }

    /// <summary>
    /// Licensing that creates licence checkers of type TChecker.
    /// </summary>
    public interface IFogApplicationLicensing<out TChecker> : IFogApplicationLicensing
    {
        TChecker CreateLicenseChecker();
    }
}

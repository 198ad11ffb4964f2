namespace FOG.Interfaces
{
    /// <summary>
    /// Application-level licensing. The licence checker it creates is a FOG.License type, which
    /// builds after this assembly, so it cannot be named here.
    /// </summary>
    public interface IFogApplicationLicensing
    {
    }
}

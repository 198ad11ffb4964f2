namespace Evdania.Extran.Database
{
    /// <summary>
    /// A database as the viewer's database manager hands it on (implemented by DirectDatabase).
    /// </summary>
    public interface IDirectDatabase
    {
    }
}

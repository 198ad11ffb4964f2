/*
 * Adds an existing feature's object ID and string ID to a manhole-to-create.
 */
namespace FOG.Interfaces
{
    public interface IExistingManholeReference : IManholeToCreate
    {
        int FeatureOid { get; set; }
        string FeatureId { get; set; }

    }
}

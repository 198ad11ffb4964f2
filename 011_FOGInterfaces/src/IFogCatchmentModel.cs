/*
 * Classifies elements as runoff sources or catchments and builds a runoff-source dataset for a
 * site element.
 */
namespace FOG.Interfaces
{
    public interface IFogCatchmentModel
    {
        bool IsRunoffSource(IFogElement fogElement);
        bool IsCatchment(IFogElement fogElement);
        IFogAssignableDataset CreateRunoffSourceDataset(IFogElement siteElement);
    }
}

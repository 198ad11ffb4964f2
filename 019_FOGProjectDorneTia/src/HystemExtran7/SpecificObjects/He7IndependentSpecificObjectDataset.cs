using FOG.Interfaces;
using FOG.Project.Objects.RowDataset;
using CommonResources = FOG.Common.Properties.Resources;

namespace FOG.Project.HystemExtran7.SpecificObjects
{
    /// <summary>
    /// The rows of one parameter element, each an item with a unique ID, loaded and saved as a
    /// whole. Subclasses name the element and create the items.
    /// </summary>
    public abstract class He7IndependentSpecificObjectDataset<T> : FogUniqueIdRowProviderDataset<T>
        where T : IFogParameter
    {
        protected He7IndependentSpecificObjectDataset(IFogStructure structure)
            : base(structure)
        {
            OperationName = CommonResources.UNDO_REDO_PARAMETERS_DIALOG_FORM;
        }
    }
}

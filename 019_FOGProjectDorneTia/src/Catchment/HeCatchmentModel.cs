/*
 * Turns a site element into an assignable runoff dataset. Catchment elements go to the catchment
 * assignment factory, and every other element goes to the runoff source factory along with a layer
 * type that the subclass chooses. Both factory properties have protected setters, so a subclass
 * must assign them before either create method runs.
 */
using FOG.Interfaces;
using FOG.Project.Catchment;

namespace FOG.Project.DorneTia.Catchment
{
    public abstract class HeCatchmentModel:FogCatchmentModel,IHeCatchmentModel
    {
        public IHeCatchmentAssignmentDatasetFactory CatchmentAssignmentDatasetFactory { get; protected set; }

        public IHeRunoffSourceAssignmentDatasetFactory RunoffSourceAssignmentDatasetFactory { get; protected set; }

        protected abstract SiteLayerType GetPredefinedSiteLayerType(IFogElement fogElement);

        public override IFogAssignableDataset CreateRunoffSourceDataset(IFogElement siteElement)
        {
            // Casting to the interface makes the base-typed override share the single HE
            // implementation.
            return ((IHeCatchmentModel)this).CreateRunoffSourceDataset(siteElement);
        }

        IHeAssignableDataset IHeCatchmentModel.CreateRunoffSourceDataset(IFogElement siteElement)
        {
            if (IsCatchment(siteElement))
            {
                return CatchmentAssignmentDatasetFactory.CreateDataset(siteElement);
            }

            var sourceType = GetPredefinedSiteLayerType(siteElement);
            return RunoffSourceAssignmentDatasetFactory.CreateDataset(siteElement, sourceType);
        }
    }
}

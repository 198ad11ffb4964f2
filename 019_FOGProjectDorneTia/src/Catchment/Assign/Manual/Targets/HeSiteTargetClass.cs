/*
 * Base for site targets. The constructor resolves the site element and its id field, and also the
 * related catchment element. It then builds a runoff source dataset for the site element from the
 * structure's catchment model. The collector that picks assignable items is the one the subclass
 * builds in CreateSiteAreaCollector.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.Catchment.Assignment.Manual;
using FOG.Project.DorneTia.Catchment.Assign.Manual.Collectors;

namespace FOG.Project.DorneTia.Catchment.Assign.Manual.Targets
{
	/// <summary>
	/// Provides the assignment functionality for sites.
	/// </summary>
	public abstract class HeSiteTargetClass : HeRunoffSourceTargetClass
	{
		protected abstract HeSiteRunoffSourceCollector CreateSiteAreaCollector();

		protected HeSiteTargetClass(IFogStructure structure, string elementName, string catchmentElementName)
		{
			Structure = structure;
			Element = structure[elementName];
			IdField = Element.Fields.IDField;

			CatchmentElement = structure[catchmentElementName];
			// The cast throws if the catchment model returns a dataset that is not an
			// IHeRunoffSourceAssignmentDataset.
			RunoffDataset = (IHeRunoffSourceAssignmentDataset)structure.Catchment.CatchmentModel.CreateRunoffSourceDataset(Element);
		}

		protected IFogStructure Structure { get; private set; }

		protected IHeRunoffSourceAssignmentDataset RunoffDataset { get; private set; }

		public IFogElement CatchmentElement { get; private set; }

		/// <summary>
		/// This method is sealed, so subclasses can change the collector only through
		/// CreateSiteAreaCollector.
		/// </summary>
		protected sealed override FogAssignEntityCollector CreateAssignableItemsCollector()
		{
			return CreateSiteAreaCollector();
		}
	}
}

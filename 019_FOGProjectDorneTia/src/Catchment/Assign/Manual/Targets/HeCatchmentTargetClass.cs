/*
 * Base for catchment targets. The constructor resolves the named element from the structure and
 * takes its id field as the id. The collector that picks assignable items is the one the subclass
 * builds in CreateCatchmentCollector.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using FOG.Project.Catchment.Assignment.Manual;
using FOG.Project.DorneTia.Catchment.Assign.Manual.Collectors;

namespace FOG.Project.DorneTia.Catchment.Assign.Manual.Targets
{
	/// <summary>
	/// Provides the assignment functionality for Hystem-Extran catchments.
	/// </summary>
	public abstract class HeCatchmentTargetClass : HeRunoffSourceTargetClass
	{
		protected abstract HeCatchmentCollector CreateCatchmentCollector();

		protected abstract IQueryFilter CreateQueryFilter(IGeometry queryGeometry);

		protected HeCatchmentTargetClass(IFogStructure structure, string elementName)
		{
			Structure = structure;
			Element = structure[elementName];
			IdField = Element.Fields.IDField;
		}

		protected IFogStructure Structure { get; private set; }

		/// <summary>
		/// This method is sealed, so subclasses can change the collector only through
		/// CreateCatchmentCollector.
		/// </summary>
		protected sealed override FogAssignEntityCollector CreateAssignableItemsCollector()
		{
			return CreateCatchmentCollector();
		}
	}
}

/*
 * Merges demand-zone areas through the base merger, selecting area rows without any where clause
 * and building the merged result with the shared area creator.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Catchment.Construction.Merge;

namespace FOG.Project.FOG4Epanet.Catchment.Construction
{
	internal class EpanetDemandZoneMerger : FogAreaMerger
	{
		protected override IQueryFilter CreateRunoffAreaSelectionFilter(IFogRunoffSourceAreaType areaType)
		{
			IQueryFilter selectionFilter = GdbUtils.CreateQueryFilter(string.Empty, string.Empty);
			UpdateRunoffAreaSelectionFilter(selectionFilter, areaType);
			return selectionFilter;
		}

		private void UpdateRunoffAreaSelectionFilter(IQueryFilter selectionFilter, IFogRunoffSourceAreaType areaType)
		{
			var element = areaType.Element;
			// only the ID field is used
			selectionFilter.SubFields = FOGCursor.MakeFieldsList(element, true, false, element.Fields.IDField.InternalName);
			// The where clause is empty, so every row of the area type's element is selected, with
			// only its ID field fetched.
			selectionFilter.WhereClause = string.Empty;
		}

		protected override void CreateArea(FogAreaMergeTaskDefinition mergeTaskDescription)
		{
			// The merged geometry becomes one new catchment carrying the parameters of the
			// component chosen to be kept.
			AreaCreator.CreateCatchment(mergeTaskDescription.CommonGeometry, mergeTaskDescription.ComponentToKeep.Parameters);
		}
	}
}

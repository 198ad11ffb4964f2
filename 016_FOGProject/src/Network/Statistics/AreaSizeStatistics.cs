using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Network.Statistics
{
	/// <summary>
	/// Network statistics AreaSizeStatistics
	/// </summary>
	public abstract class AreaSizeStatistics : NetworkStatisticsItem
	{
		/// <summary>
		/// Create instance of <see cref="AreaSizeStatistics"/>
		/// </summary>
		protected AreaSizeStatistics()
			: base(Resources.AREA_SIZES)
		{
			ResultName = Resources.AREAS_SIZE_GROUP;
		}

		/// <summary>
		/// Collect statistics data
		/// </summary>
		/// <param name="structure">Network structure</param>
		/// <returns>Results of collect</returns>
		public override IDictionary<string, object> CollectStatisticsData(
			IFogStructure structure)
		{
			var data = new Dictionary<string, object>();

			if (NeedRecalculate)
			{
				// The catchment engine is started only when a recalculation is requested, and the
				// dictionary returned is always empty.
				ForceEditingToBeReversibleLaterIfPossible(structure);
				IFogSourceOrConsumerAreasEngine calcCatchmentEngine = structure.Catchment;
				var catchmentParams = new SimpleParametersDictionary();
				// The engine reads the selection flag under the key "UseSelection".
				catchmentParams.Add("UseSelection", CalculateForSelectionOnly);
				
				calcCatchmentEngine.Calculate(catchmentParams);
			}

			return data;
		}

		/// <summary>
		/// Under some circumstances makes possible edit operations being reversible later after a call to StartEditing
		/// </summary>
		/// <param name="structure">FOG web structure</param>
		private static void ForceEditingToBeReversibleLaterIfPossible(IFogStructure structure)
		{
			IWorkspace workspace = structure.Workspace;
			FogWorkspaceEditingOperation editingOperation = FogWorkspaceEditingOperation.Create(workspace);
			
			editingOperation.StartEditing(true);
			// Editing is kept open only when it started inside the editor session; otherwise it is
			// aborted at once, so it opens no separate edit session.
			if (!editingOperation.StartedInEditor)
			{
				editingOperation.AbortEditing();
			}
		}
	}
}

/*
 * Fills the pipe cache from the pipes element of Structure. Every pipe feature whose pipe ID field
 * is not null is turned into pipe info by a factory that the subclass supplies. Each result is
 * then stored under its ID.
 */
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
namespace FOG.Project.DataTransfer
{
	public abstract class PipeSmartImporterCache : SmartElementImporterCache<ImportPipeInfo>
	{

		// ---------------------
		// PUBLICS
		// ---------------------
		#region publics
		#region methods
		public override void Cache()
		{
			IFogElement pipes = Structure[FOG.Interfaces.StructureConstants.Pipes.ELEMENT_NAME];
			ImportPipeInfoFactory factory = CreatePipeInfoFactory();
			ESRI.ArcGIS.Geodatabase.IQueryFilter queryFilter = FOG.Common.GdbUtils.CreateQueryFilter(string.Empty, FogQueryConstructor.FieldIsNotNull(pipes, FOG.Interfaces.StructureConstants.Pipes.PIPE_ID));
			using (FOG.Common.FOGCursor cursor = FOG.Common.FOGCursor.MakeSearchCursor(((IFogDataLayerSet)pipes).ESRIFeatureClass, queryFilter, true))
			{
				foreach (ESRI.ArcGIS.Geodatabase.IFeature feature in cursor.Features)
				{
					var pipeInfo = factory.Create(pipes, (ESRI.ArcGIS.Geodatabase.IFeatureBuffer)feature);
					// Null results are skipped, and only the first pipe read for a repeated ID is
					// kept.
					if (pipeInfo != null && !m_items.ContainsKey(pipeInfo.ID))
					{
						Add(pipeInfo.ID, pipeInfo);
					}
				}
			}
			FOG.Common.CommonUtils.ReleaseComObject(queryFilter);
		}
		#endregion
		#endregion


		// ---------------------
		// PROTECTED
		// ---------------------
		#region protected		
		#region methods
		protected PipeSmartImporterCache()
			: base()
		{
		}
		protected abstract ImportPipeInfoFactory CreatePipeInfoFactory();
		#endregion
		#endregion
	}
}

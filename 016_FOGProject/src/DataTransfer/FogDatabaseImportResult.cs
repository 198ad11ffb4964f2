/*
 * Gathers import warnings and a running extent: the first element's feature class envelope is
 * copied, and each later envelope is unioned into that copy.
 */
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using System.Collections.Generic;
namespace FOG.Project.DataTransfer
{
	public class FogDatabaseImportResult
	{
		public FogDatabaseImportResult()
		{
			Warnings = new List<string>();
		}
		public List<string> Warnings
		{
			get;
			private set;
		}

		public IEnvelope ImportExtent
		{
			get;
			set;
		}

		public void AppendElementExtentToTotalImport(IFogElement fogElement)
		{
			if(fogElement.ESRIFeatureClass == null)
			{
				return;
			}
			var extent = GdbUtils.GetCommonEnvelope(fogElement.ESRIFeatureClass);
			if(extent != null)
			{
				if (ImportExtent == null)
				{
					ImportExtent = GeometryUtils.CreateCopy(extent);
				}
				else
				{
					// Each later envelope is projected into the first extent's spatial reference
					// before the union, so the total stays in one coordinate system.
					GeometryUtils.Project(extent, ImportExtent.SpatialReference);
					ImportExtent.Union(extent);
				}
				CommonUtils.ReleaseComObject(extent);
			}
		}
	}
}

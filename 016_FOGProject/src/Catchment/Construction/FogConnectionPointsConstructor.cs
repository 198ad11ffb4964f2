using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Construction
{
	/// <summary>
	/// Represents a code that creates connection points and new catchment features that 
	/// sutisfies both old and new features to connection point relations
	/// </summary>
	public abstract class FogConnectionPointsConstructor
	{
		public IFogStructure Structure { get; set; }

		/// <summary>
		/// Gets or sets batch constructor
		/// </summary>
		protected FogBatchConnectionPointConstructor BatchConstructor { get; set; }

		/// <summary>
		/// Gets or sets single connection point constructor that constructs individual connection points
		/// </summary>
		protected FogSingleConnectionPointConstructor SingleConstructor { get; set; }

		/// <summary>
		/// Tries for create any connction points for selected drawn features on map that has no loecked connection point.
		/// </summary>
		public bool CreateConnectionPointsBySelection(IFogConnectionPointConstructionParameters parameters)
		{
			BatchConstructor.Structure = Structure;
			return BatchConstructor.CreateConnectionPointsBySelection(parameters);
		}

		public void CreateConnectionPoint(IGeometry geometry, string connectionPointID, IFogConnectionPointConstructionParameters parameters)
		{
			SingleConstructor.Structure = Structure;
			SingleConstructor.CreateConnectionPoint(geometry, connectionPointID, parameters);
		}

		public virtual IFogConnectionPointConstructionParameters CreateDefaultParameters()
		{
			return new FogConnectionPointConstructionParameters();
		}
	}
}

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;

namespace FOG.Project.Catchment
{
	public class FogCatchmentCalculationParameters
	{
		public bool IsCatchmentSelection { get; set; }
		
		public bool UseCatchmentSelection { get; set; }

		public bool CreateGraphics { get; set; }

		public bool DeletePreviousGraphics { get; set; }

	}

	public class FogCatchmentDescription : RunoffAreaDescription
	{
		/// <summary>
		/// The base constructor already sets these values; they are assigned again here.
		/// </summary>
		public FogCatchmentDescription(int oid, string id, IGeometry geometryForConnectionPoint)
			: base(oid, id, geometryForConnectionPoint)
		{
			OID = oid;
			ID = id;
			GeometryForConnectionPoint = geometryForConnectionPoint;
		}

		/// <summary>
		/// Hides the base property to return the typed parent; a parent of another description type
		/// reads back as null.
		/// </summary>
		public new FogCatchmentDescription ParentArea
		{
			get
			{
				return base.ParentArea as FogCatchmentDescription;
			}
			set
			{
				base.ParentArea = value;
			}
		}
	}

	public abstract class RunoffAreaDescription : IRunoffAreaDescription
	{
		/// <summary>
		/// Gets Catchment ID
		/// </summary>
		public string ID
		{
			get;
			protected set;
		}

		/// <summary>
		/// Gets and sets OID for drawn feature
		/// </summary>
		public int OID { get; set; }

		/// <summary>
		/// Gets and sets geometry for future connection to any point
		/// </summary>
		public IGeometry GeometryForConnectionPoint { get; set; }

		/// <summary>
		/// Gets shows drawn feature "selected" status
		/// </summary>
		public bool Selected { get; set; }

		/// <summary>
		/// Gets and sets element name
		/// </summary>
		public string ElementName { get; set; }

		/// <summary>
		/// Gets additional values about runoff area assignment to a site 
		/// </summary>
		public IFogRunoffAreaAssignment Assignment { get; set; }

		public IFogRow Row { get; private set; }

		/// <summary>
		/// Gets catchment area type row from database
		/// </summary>
		/// <param name="rowBuffer">Represent sql server row representation</param>
		/// <param name="areaElement"></param>
		public virtual void GetAdditionalValuesFromRowBuffer(IRowBuffer rowBuffer, IFogElement areaElement)
		{
			// A new row is created on every call, replacing any earlier one.
			Row = areaElement.CreateNewRow();
			Row.FromRowBuffer(rowBuffer);
		}

protected RunoffAreaDescription(int oid, string id, IGeometry geometryForConnectionPoint)
{
	OID = oid;
	ID = id;
	GeometryForConnectionPoint = geometryForConnectionPoint;
}

/// <summary>
/// Gets parent catchment. null - by default;
/// </summary>
public IRunoffAreaDescription ParentArea { get; set; }
	}
}

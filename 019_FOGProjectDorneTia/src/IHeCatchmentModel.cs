/*
 * Extends the catchment model with runoff source dataset creation and two assignment dataset
 * factories, and numbers tabular data kinds.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using FOG.Common;

namespace FOG.Project.DorneTia
{
  public interface IHeCatchmentModel: IFogCatchmentModel
  {
    IHeAssignableDataset CreateRunoffSourceDataset(IFogElement siteElement);
    IHeCatchmentAssignmentDatasetFactory CatchmentAssignmentDatasetFactory { get; }
    IHeRunoffSourceAssignmentDatasetFactory RunoffSourceAssignmentDatasetFactory { get; }
  }

	/// <summary>
	/// Short-backed codes with gaps. No member is 0, so a default value matches none, and 99 marks
	/// Undefined.
	/// </summary>
	public enum TypeHystemExtranTabularData: short
	{
		CapacityCurveQH = 1,
		CapacityCurveQdH = 2,
		PumpAccelerationCurve = 3,
		RegulationQmaxH = 4,
		RegulationQmaxdH = 5,
		QHRelation = 6,
		ValueRatingCurve = 10,
		TimeAreaCurve = 11,
		RemovalEfficiency = 12,
		BasinGeometry = 31,
		Undefined = 99
	}
}

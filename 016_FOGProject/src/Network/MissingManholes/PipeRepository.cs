using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;

namespace FOG.Project.Network.MissingManholes
{
	/// <summary>
	/// Reads the pipes of the network (or of the pipe selection) and keeps one
	/// <see cref="PipeWithMissingManholes"/> per pipe, so the manholes assigned to its ends while
	/// the joints are solved stay with it.
	/// </summary>
	internal class PipeRepository
	{
		private readonly Dictionary<int, PipeWithMissingManholes> m_pipesByOid = new Dictionary<int, PipeWithMissingManholes>();
		private string m_subFields;

		public double ManholeTolerance { get; set; }
		public ISpatialReference ComputationSpatialReference { get; set; }
		public IFogElement PipeElement { get; set; }
		public bool UseSelectedPipesOnly { get; set; }
		public ExistingManholesRepository ExistingManholes { get; set; }

		public void Initialize()
		{
			m_pipesByOid.Clear();
			m_subFields = FogQueryConstructor.MakeFieldsList(PipeElement, true, true,
				StructureConstants.Pipes.PIPE_ID, StructureConstants.Pipes.FROM_MANHOLE_ID, StructureConstants.Pipes.TO_MANHOLE_ID,
				StructureConstants.Pipes.FROM_LEVEL, StructureConstants.Pipes.TO_LEVEL);
		}

		public FOGCursor GetAllPipes()
		{
			return MakeCursor(GdbUtils.CreateQueryFilter(m_subFields, string.Empty));
		}

		/// <summary>
		/// Pipes whose geometry passes within the manhole tolerance of the point (given in the
		/// computation spatial reference).
		/// </summary>
		public FOGCursor GetPipesNearEndPoint(IPoint point)
		{
			IGeometry searchArea = ((ITopologicalOperator)point).Buffer(ManholeTolerance);
			searchArea = GeometryUtils.CopyAndProject(searchArea, PipeElement.ESRIFeatureClass);
			ISpatialFilter filter = GdbUtils.CreateSpatialFilter(m_subFields, string.Empty, searchArea,
				PipeElement.ESRIFeatureClass.ShapeFieldName, esriSpatialRelEnum.esriSpatialRelIntersects);
			return MakeCursor(filter);
		}

		/// <summary>
		/// The pipe read from the feature; the same object is returned for the same pipe every time.
		/// Pipes without geometry give null.
		/// </summary>
		public PipeWithMissingManholes FeatureAsPipeToRepair(IFeature pipeFeature)
		{
			PipeWithMissingManholes pipe;
			if (m_pipesByOid.TryGetValue(pipeFeature.OID, out pipe))
			{
				return pipe;
			}

			var line = pipeFeature.Shape as IPolyline;
			if (line == null || GeometryUtils.IsNullOrEmpty(line))
			{
				return null;
			}

			pipe = new PipeWithMissingManholes(PipeElement.GetRowValue<string>(pipeFeature, StructureConstants.Pipes.PIPE_ID), pipeFeature.OID)
			{
				FromManholeID = PipeElement.GetRowValue<string>(pipeFeature, StructureConstants.Pipes.FROM_MANHOLE_ID),
				ToManholeID = PipeElement.GetRowValue<string>(pipeFeature, StructureConstants.Pipes.TO_MANHOLE_ID),
				FromLevel = PipeElement.GetNullableRowValue<double>(pipeFeature, StructureConstants.Pipes.FROM_LEVEL),
				ToLevel = PipeElement.GetNullableRowValue<double>(pipeFeature, StructureConstants.Pipes.TO_LEVEL),
				Line = GeometryUtils.CreateCopy(line),
				LineForCalculations = GeometryUtils.CopyAndProject(line, ComputationSpatialReference)
			};

			LocalizedManhole fromManhole = FindExistingManhole(pipe.FromManholeID);
			LocalizedManhole toManhole = FindExistingManhole(pipe.ToManholeID);
			pipe.IsMissingFromManhole = fromManhole == null;
			pipe.IsMissingToManhole = toManhole == null;
			pipe.IsPipeDigitizedAgainstLogicalDirection = IsDigitizedAgainstLogicalDirection(pipe.LineForCalculations, fromManhole, toManhole);

			m_pipesByOid.Add(pipe.OID, pipe);
			return pipe;
		}

		/// <summary>
		/// The pipes read so far that had a missing manhole and got a manhole at one of those ends.
		/// </summary>
		public IEnumerable<PipeWithMissingManholes> GetPipesWithRepairedManholes()
		{
			return m_pipesByOid.Values
				.Where(pipe => pipe.HadMissingManholesOriginally && (pipe.MissingFromManhole != null || pipe.MissingToManhole != null))
				.ToList();
		}

		private LocalizedManhole FindExistingManhole(string manholeId)
		{
			LocalizedManhole manhole;
			if (string.IsNullOrEmpty(manholeId) || ExistingManholes == null || !ExistingManholes.TryGetValue(manholeId, out manhole))
			{
				return null;
			}
			return manhole;
		}

		/// <summary>
		/// A pipe is digitized against its logical direction when its referenced from manhole lies
		/// nearer the end of the line than its start (or, without a from manhole, its to manhole
		/// nearer the start).
		/// </summary>
		private static bool IsDigitizedAgainstLogicalDirection(IPolyline line, LocalizedManhole fromManhole, LocalizedManhole toManhole)
		{
			if (fromManhole != null && fromManhole.Location != null)
			{
				return GeometryUtils.GetDistanceBetweenTwoPoints(fromManhole.Location, line.ToPoint) <
					   GeometryUtils.GetDistanceBetweenTwoPoints(fromManhole.Location, line.FromPoint);
			}
			if (toManhole != null && toManhole.Location != null)
			{
				return GeometryUtils.GetDistanceBetweenTwoPoints(toManhole.Location, line.FromPoint) <
					   GeometryUtils.GetDistanceBetweenTwoPoints(toManhole.Location, line.ToPoint);
			}
			return false;
		}

		private FOGCursor MakeCursor(IQueryFilter filter)
		{
			if (UseSelectedPipesOnly && PipeElement.ESRIFeatureLayer != null)
			{
				return FOGCursor.MakeSearchCursor(PipeElement.ESRIFeatureLayer, filter, true, CursorOptions.Selected);
			}
			return FOGCursor.MakeSearchCursor(PipeElement.ESRIFeatureClass, filter, true);
		}
	}
}

using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;

namespace Fog.Extension.Selection
{
  public sealed partial class RouteFunctionality
  {
    /// <summary>
    /// The ways the route can go on from the last manhole: every pipe with the manhole at one of its
    /// ends, with the manhole at its other end and the turn angle between the direction to the click
    /// and the pipe's direction away from the last manhole (radians, -PI..PI, 0 = straight towards
    /// the click). Shapes are in the spatial reference of the click center. Pipes whose other end is
    /// no manhole of the layer are left out.
    /// </summary>
    private IEnumerable<NewSelectionOption> CollectStepSelectionCandidates(IPoint center, string manholeId, IPoint lastManholeShape)
    {
      var result = new List<NewSelectionOption>();
      if (string.IsNullOrEmpty(manholeId))
        return result;

      ISpatialReference spatialReference = center.SpatialReference;
      double clickAngle = Math.Atan2(center.Y - lastManholeShape.Y, center.X - lastManholeShape.X);

      IQueryFilter pipeFilter = GdbUtils.CreateQueryFilter(
        FogQueryConstructor.MakeFieldsList(m_pipeElement, true, true, StructureConstants.Pipes.FROM_MANHOLE_ID, StructureConstants.Pipes.TO_MANHOLE_ID),
        FogQueryConstructor.Or(
          FogQueryConstructor.FieldEquals(m_pipeElement, StructureConstants.Pipes.FROM_MANHOLE_ID, manholeId),
          FogQueryConstructor.FieldEquals(m_pipeElement, StructureConstants.Pipes.TO_MANHOLE_ID, manholeId)));

      using (var cursor = FOGCursor.MakeSearchCursor(m_pipeFeatureClass, pipeFilter, false))
      {
        while (cursor.GetNext())
        {
          IFeature pipe = cursor.CurrentFeature;
          if (GeometryUtils.IsNullOrEmpty(pipe.Shape))
            continue;

          string fromManholeId = m_pipeElement.GetRowValue<string>(pipe, StructureConstants.Pipes.FROM_MANHOLE_ID);
          string toManholeId = m_pipeElement.GetRowValue<string>(pipe, StructureConstants.Pipes.TO_MANHOLE_ID);
          // A pipe leaving the last manhole goes on to its to-manhole; one entering it goes back
          // to its from-manhole.
          bool startsAtLastManhole = fromManholeId == manholeId;
          string otherManholeId = startsAtLastManhole ? toManholeId : fromManholeId;

          int otherManholeOid;
          IGeometry otherManholeShape = FindManhole(otherManholeId, out otherManholeOid);
          if (GeometryUtils.IsNullOrEmpty(otherManholeShape))
            continue;

          var pipeShape = (IPolyline)GeometryUtils.Project(pipe.ShapeCopy, spatialReference);
          IPoint directionPoint = startsAtLastManhole
                                    ? GetIntermediatePointFromLineStart(pipeShape)
                                    : GetIntermediatePointFromLineEnd(pipeShape);
          double pipeAngle = Math.Atan2(directionPoint.Y - lastManholeShape.Y, directionPoint.X - lastManholeShape.X);

          result.Add(new NewSelectionOption
                       {
                         Angle = NormalizeAngle(pipeAngle - clickAngle),
                         ManholeOid = otherManholeOid,
                         ManholeShape = (IPoint)GeometryUtils.Project(otherManholeShape, spatialReference),
                         PipeOid = pipe.OID,
                         PipeShape = pipeShape
                       });
        }
      }
      CommonUtils.ReleaseComObject(pipeFilter);

      return result;
    }

    /// <summary>
    /// A copy of the shape of the manhole with the given ID, and its OID; null (and -1) when the
    /// layer has no such manhole.
    /// </summary>
    private IGeometry FindManhole(string manholeId, out int oid)
    {
      oid = -1;
      if (string.IsNullOrEmpty(manholeId))
        return null;

      IQueryFilter filter = GdbUtils.CreateQueryFilter(
        FogQueryConstructor.MakeFieldsList(m_manholeElement, true, true, m_manholeElement.Fields.IDFieldName),
        FogQueryConstructor.FieldEquals(m_manholeElement, m_manholeElement.Fields.IDFieldName, manholeId));
      try
      {
        using (var cursor = FOGCursor.MakeSearchCursor(m_manholeFeatureClass, filter, false))
        {
          if (!cursor.GetNext())
            return null;
          oid = cursor.CurrentFeature.OID;
          return cursor.CurrentFeature.ShapeCopy;
        }
      }
      finally
      {
        CommonUtils.ReleaseComObject(filter);
      }
    }

    /// <summary>
    /// Brings an angle into -PI..PI, e.g. 3/2 PI becomes -PI/2.
    /// </summary>
    private static double NormalizeAngle(double angle)
    {
      while (angle > Math.PI)
        angle -= 2 * Math.PI;
      while (angle < -Math.PI)
        angle += 2 * Math.PI;
      return angle;
    }
  }
}

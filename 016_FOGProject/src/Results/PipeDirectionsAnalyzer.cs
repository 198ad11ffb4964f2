/*
 * Works out, for each pipe, whether its drawn geometry runs from its from-manhole to its
 * to-manhole. It first reads every manhole that has an ID and a shape into a lookup. It then reads
 * the pipes whose pipe, from and to IDs are set and compares the first vertex of each pipe with
 * both manhole points. Pipes with an empty shape, or with manholes missing from the lookup, are
 * left out of the result. Errors in either stage are swallowed, so a missing or unreadable layer
 * gives a partial or empty result rather than an exception.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Common.ArcGisSystem;

namespace FOG.Project.Results {
  /// <summary>
  /// Analyzes if pipe geometry is oriented as flow direction 
  /// </summary>
  internal class PipeDirectionsAnalyzer {
    public IFogStructure Structure {
      get;
      set;
    }
    public IFogPipeDirections AnalyzePipeDirections() {
      FogPipeDirections pipeDirections = new FogPipeDirections();
      // Manhole IDs are matched without regard to case under the current culture, so "MH1" and
      // "mh1" name the same manhole; a repeated ID keeps the last point read.
      Dictionary<string, IPoint> manholeGeometry = new Dictionary<string, IPoint>(StringComparer.CurrentCultureIgnoreCase);

      IQueryFilter queryFilter = null;
      try {
        IFogElement fogElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
        IFogField manholeIdField = fogElement.Fields[StructureConstants.Manholes.MANHOLE_ID];
        queryFilter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(fogElement, true, true, manholeIdField.InternalName), 
                                                 string.Format("{0} IS NOT NULL", manholeIdField.ESRIName));

        using (FOGCursor cursor = FOGCursor.MakeSearchCursor(fogElement.ESRIFeatureClass, queryFilter)) {
          foreach (IFeature feature in cursor.Features) {
            string manholeId = (string)GdbUtils.GetRowValue(feature, manholeIdField.ESRIIndex);
            if (!GeometryUtils.IsNullOrEmpty(feature.Shape)) {
              // ShapeCopy gives a separate geometry, so projecting it later leaves the stored
              // feature unchanged.
              manholeGeometry[manholeId] = (IPoint)feature.ShapeCopy;
            }
          }
        }
      }
      catch (Exception) {
        // manholes layer does not exist, empty layer or we lack permissions to use that layer, safe to leave
      }
      finally {
        CommonUtils.ReleaseComObject(queryFilter);
        // The variable is cleared so that, if building the pipe filter fails, the pipe stage's
        // finally does not release this filter a second time.
        queryFilter = null;
      }

      {
        {
          try {
            IFogElement fogElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            string outputFieldList = FogQueryConstructor.MakeFieldsList(fogElement, true, true, 
                                                                        StructureConstants.Pipes.PIPE_ID,
                                                                        StructureConstants.Pipes.FROM_MANHOLE_ID,
                                                                        StructureConstants.Pipes.TO_MANHOLE_ID);
            queryFilter = GdbUtils.CreateQueryFilter(outputFieldList,
                   FogQueryConstructor.And(FogQueryConstructor.FieldIsNotNull(fogElement, StructureConstants.Pipes.PIPE_ID),
                                           FogQueryConstructor.FieldIsNotNull(fogElement, StructureConstants.Pipes.FROM_MANHOLE_ID),
                                           FogQueryConstructor.FieldIsNotNull(fogElement, StructureConstants.Pipes.TO_MANHOLE_ID)));

            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(fogElement.ESRIFeatureClass, queryFilter)) {
              foreach (IFeature feature in cursor.Features) {
                string pipeId = fogElement.GetRowValue<string>(feature, StructureConstants.Pipes.PIPE_ID);
                string fromManholeId = fogElement.GetRowValue<string>(feature, StructureConstants.Pipes.FROM_MANHOLE_ID);
                string toManholeId = fogElement.GetRowValue<string>(feature, StructureConstants.Pipes.TO_MANHOLE_ID);

                if (!GeometryUtils.IsNullOrEmpty(feature.Shape) &&
                    manholeGeometry.TryGetValue(fromManholeId, out IPoint fromManhole) &&
                    manholeGeometry.TryGetValue(toManholeId, out IPoint toManhole)) {

                  // Both manhole points are projected into the pipe layer's spatial reference, so
                  // all distances are measured in one coordinate system.
                  GeometryUtils.Project(fromManhole, fogElement.ESRISpatialReference);
                  GeometryUtils.Project(toManhole, fogElement.ESRISpatialReference);

                  IPointCollection pipeGeometry = (IPointCollection)feature.Shape;
                  double startNodeCloseness = GeometryUtils.GetDistanceBetweenTwoPoints(pipeGeometry.get_Point(0), fromManhole);
                  double endNodeCloseness = GeometryUtils.GetDistanceBetweenTwoPoints(pipeGeometry.get_Point(0), toManhole);

                  // Example: a first vertex at (0,0), a from-manhole at (1,0) and a to-manhole at
                  // (10,0) give 1 < 10, so the pipe runs along its geometry; equal distances count
                  // as against it.
                  if (startNodeCloseness < endNodeCloseness) {
                    pipeDirections.AddPipeAsOrientedAlongGeometry(pipeId);
                  }
                  else {
                    pipeDirections.AddPipeAsOrientedAgainstGeometry(pipeId);
                  }
                }
              }
            }
          }
          catch (Exception) {
            // pipes layer does not exist, empty layer or we lack permissions to use that layer, safe to leave
          }
          finally {
            CommonUtils.ReleaseComObject(queryFilter);
          }
        }
      }
      manholeGeometry.Clear();
      return pipeDirections;
    }    
  }
}

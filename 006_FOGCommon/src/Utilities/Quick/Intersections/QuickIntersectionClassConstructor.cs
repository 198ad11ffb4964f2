/*
 * Intersects the features of two feature classes, or of one class with itself, using the ArcGIS
 * Intersect geoprocessing tool. Each input first becomes a named feature layer. An optional query
 * filter sets that layer's selection, so the tool processes only the selected features. The tool's
 * keywords come from the base's attribute and geometry policies, and the output goes into a
 * scratch workspace under a name built from an input class. The temporary layers are removed
 * before the new feature class is opened and returned.
 */
using ESRI.ArcGIS.AnalysisTools;
using ESRI.ArcGIS.DataManagementTools;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geoprocessing;
using FOG.Common.Utilities.Quick.Geoprocessing;
using FOG.Interfaces;
using System.IO;

namespace FOG.Common.Utilities.Quick.Intersections
{

  public class QuickIntersectionClassConstructor : BaseQuickIntersectionClassConstructor, IQuickIntersectionClassConstructor
  {
    public QuickIntersectionClassConstructor()
    {
      // -1 means no tolerance is passed, so the tool keeps its own default; any value of zero or
      // more, for example 0, is passed as it is.
      ClusterTolerance = -1;
    }

    public double ClusterTolerance { get; set; }

    #region IQuickIntersectionClassConstructor Members

    public override IFeatureClass CreateIntersection(IQueryFilter containerQueryFilter, IQueryFilter innerQueryFilter)
    {
      IFeatureWorkspace tempWorkspace;
      // Only the provider is disposed at the end of this statement; the workspace it created is
      // still used below for the output path.
      using (ScratchWorkspaceProvider tempWorkspaceProvider = new FileScratchWorkspaceProvider())
        tempWorkspace = tempWorkspaceProvider.CreateWorkspace();

      using (MainThreadGeoprocessor geoprocessor = new MainThreadGeoprocessor())
      {
        ConvertToInternalFeatureLayer(geoprocessor, ContainerClass, "container_layer", containerQueryFilter);
        ConvertToInternalFeatureLayer(geoprocessor, InnerClass, "inner_Layer", innerQueryFilter);
        string tempWorkspacePath = ((IWorkspace)tempWorkspace).PathName;
        // Example: with an inner class named Roads, the output is RESULT_FEATURE_CLASS_NAME
        // followed by Roads in the scratch workspace folder; the inner class gives the name, not
        // the container.
        string resultFeatureClassPath = Path.Combine(tempWorkspacePath, (RESULT_FEATURE_CLASS_NAME + ((IDataset)InnerClass).Name));

        // The two layer names are joined with a semicolon into the tool's multi-input list, so
        // both filtered layers take part.
        var intersect = new Intersect()
                          {
                            join_attributes = GetJoinAttributesValue(),
                            in_features = string.Format("{0} ; {1}", "container_layer", "inner_Layer"),
                            out_feature_class = resultFeatureClassPath,
                            output_type = GetOutputGeometryType(),
                          };
        if (ClusterTolerance >= 0)
          intersect.cluster_tolerance = ClusterTolerance;

        geoprocessor.Execute(intersect, ProgressBar);
        IGPUtilities2 utilities = new GPUtilitiesClass();
        // Removing the two named layers after the tool runs frees their fixed names for the next
        // call.
        utilities.RemoveInternalLayer("container_layer");
        utilities.RemoveInternalLayer("inner_Layer");
        return (IFeatureClass)utilities.OpenFromString(resultFeatureClassPath);
      }
    }

    private string GetJoinAttributesValue()
    {
      switch (AttributeJoiningPolicy)
      {
        case QuickIntersectionAttributes.All:
          return "ALL";
        case QuickIntersectionAttributes.OnlyFeatureIds:
          return "ONLY_FID";
      }
      // Any other policy value throws, so a new enum member needs a keyword added here.
      throw new System.Exception("Invalid attribute joining policy");
    }

    private string GetOutputGeometryType()
    {
      switch (OutputGeometryType)
      {
        case QuickIntersectionOutputGeometry.Input:
          return "INPUT";
        case QuickIntersectionOutputGeometry.Line:
          return "LINE";
        case QuickIntersectionOutputGeometry.Point:
          return "POINT";
      }
      // Any value not mapped to an Intersect output_type keyword throws.
      throw new System.Exception("Invalid output geometry type");
    }

    public override IFeatureClass CreateSelfIntersections(IQueryFilter containerQueryFilter)
    {
      IFeatureWorkspace tempWorkspace;
      using (ScratchWorkspaceProvider tempWorkspaceProvider = new FileScratchWorkspaceProvider())
        tempWorkspace = tempWorkspaceProvider.CreateWorkspace();

      using (MainThreadGeoprocessor geoprocessor = new MainThreadGeoprocessor())
      {
        ConvertToInternalFeatureLayer(geoprocessor, ContainerClass, "container_layer", containerQueryFilter);
        string tempWorkspacePath = ((IWorkspace)tempWorkspace).PathName;
        // Here the container class gives the output its name, since it is the only input.
        string resultFeatureClassPath = Path.Combine(tempWorkspacePath, (RESULT_FEATURE_CLASS_NAME + ((IDataset)ContainerClass).Name));

        var intersect = new Intersect()
        {
          join_attributes = GetJoinAttributesValue(),
          in_features = "container_layer",
          out_feature_class = resultFeatureClassPath,
          output_type = GetOutputGeometryType(),
        };
        if (ClusterTolerance >= 0)
          intersect.cluster_tolerance = ClusterTolerance;

        geoprocessor.Execute(intersect, ProgressBar);
        IGPUtilities2 utilities = new GPUtilitiesClass();
        utilities.RemoveInternalLayer("container_layer");
        return (IFeatureClass)utilities.OpenFromString(resultFeatureClassPath);
      }
    }

    private void ConvertToInternalFeatureLayer(FogQuickGeoprocessor geoprocessor, IFeatureClass featureClass, string newName, IQueryFilter queryFilter)
    {
      var makeFeatureLayerTool = new MakeFeatureLayer()
                                    {
                                      in_features = featureClass,
                                      out_layer = newName
                                    };
      geoprocessor.Execute(makeFeatureLayerTool, null);
      IGPUtilities2 utilities = new GPUtilitiesClass();
      var featureLayer = (ESRI.ArcGIS.Carto.IFeatureLayer)utilities.OpenFromString(newName);
      // esriSelectionResultNew replaces any existing selection with the filter's features; a null
      // filter leaves no selection, so the tool uses every feature.
      if (queryFilter != null)
        ((ESRI.ArcGIS.Carto.IFeatureSelection)featureLayer).SelectFeatures(queryFilter, ESRI.ArcGIS.Carto.esriSelectionResultEnum.esriSelectionResultNew, false);
    }
    #endregion
  }
}

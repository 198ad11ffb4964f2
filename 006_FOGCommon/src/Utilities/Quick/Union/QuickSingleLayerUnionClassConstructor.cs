/*
 * Runs the ArcGIS Union tool on a single feature class, optionally limited by a query filter, and
 * returns the output opened from a scratch workspace. FeatureClass must be set first. It becomes a
 * named layer whose selection comes from the filter. The tool writes to a path named after that
 * class, and the layer is removed before the result is opened.
 */
using ESRI.ArcGIS.AnalysisTools;
using ESRI.ArcGIS.DataManagementTools;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geoprocessing;
using FOG.Common.Utilities.Quick.Geoprocessing;
using System.IO;

namespace FOG.Common.Utilities.Quick.Union
{

  public class QuickSingleLayerUnionClassConstructor : QuickUnionClassConstructorBase
  {
    public IFeatureClass FeatureClass { get; set; }
    #region IQuickUnionClassConstructor Members
    public IFeatureClass CreateUnion(IQueryFilter queryFilter)
    {
      IFeatureWorkspace tempWorkspace;
      using (ScratchWorkspaceProvider tempWorkspaceProvider = new FileScratchWorkspaceProvider())
        tempWorkspace = tempWorkspaceProvider.CreateWorkspace();

      using (MainThreadGeoprocessor geoprocessor = new MainThreadGeoprocessor())
      {
        ConvertToInternalFeatureLayer(geoprocessor, FeatureClass, "target_layer", queryFilter);
        string tempWorkspacePath = ((IWorkspace)tempWorkspace).PathName;
        // Example: for a class named Parcels, the output is RESULT_FEATURE_CLASS_NAME followed by
        // Parcels in the scratch workspace folder.
        string resultFeatureClassPath = Path.Combine(tempWorkspacePath, (RESULT_FEATURE_CLASS_NAME + ((IDataset)FeatureClass).Name));

        // With one input, in_features is just the layer name; the format call adds nothing to it.
        var union = new ESRI.ArcGIS.AnalysisTools.Union()
        {
          join_attributes = GetJoinAttributesValue(),
          in_features = string.Format("{0}", "target_layer"),
          out_feature_class = resultFeatureClassPath,
        };

        geoprocessor.Execute(union, ProgressBar);
        IGPUtilities2 utilities = new GPUtilitiesClass();
        // Removing the layer frees its fixed name for the next call.
        utilities.RemoveInternalLayer("target_layer");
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
      // A null filter leaves no selection, so the tool processes all features.
      if (queryFilter != null)
        ((ESRI.ArcGIS.Carto.IFeatureSelection)featureLayer).SelectFeatures(queryFilter, ESRI.ArcGIS.Carto.esriSelectionResultEnum.esriSelectionResultNew, false);
    }
    #endregion

  }
}

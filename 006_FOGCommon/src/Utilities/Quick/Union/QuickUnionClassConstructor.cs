/*
 * Unions two feature classes with the ArcGIS Union tool and returns the output opened from a
 * scratch workspace. FeatureClass1 and FeatureClass2 must be set first. Each becomes a named layer
 * whose selection comes from its own filter, and both layers form the tool's input list. The
 * layers are removed again before the result is opened.
 */
using ESRI.ArcGIS.AnalysisTools;
using ESRI.ArcGIS.DataManagementTools;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geoprocessing;
using FOG.Common.Utilities.Quick.Geoprocessing;
using System.IO;

namespace FOG.Common.Utilities.Quick.Union
{

  public class QuickUnionClassConstructor : QuickUnionClassConstructorBase
  {
    public IFeatureClass FeatureClass1 { get; set; }
    public IFeatureClass FeatureClass2 { get; set; }
    #region IQuickUnionClassConstructor Members
    public IFeatureClass CreateUnion(IQueryFilter classFilter1, IQueryFilter classFilter2)
    {
      IFeatureWorkspace tempWorkspace;
      using (ScratchWorkspaceProvider tempWorkspaceProvider = new FileScratchWorkspaceProvider())
        tempWorkspace = tempWorkspaceProvider.CreateWorkspace();

      using (MainThreadGeoprocessor geoprocessor = new MainThreadGeoprocessor())
      {
        ConvertToInternalFeatureLayer(geoprocessor, FeatureClass1, "source_layer1", classFilter1);
        ConvertToInternalFeatureLayer(geoprocessor, FeatureClass2, "source_layer2", classFilter2);
        string tempWorkspacePath = ((IWorkspace)tempWorkspace).PathName;
        // The output is named after FeatureClass2 alone: with classes A and B, the result is
        // RESULT_FEATURE_CLASS_NAME followed by B.
        string resultFeatureClassPath = Path.Combine(tempWorkspacePath, (RESULT_FEATURE_CLASS_NAME + ((IDataset)FeatureClass2).Name));

        // The semicolon-separated string lists both layers as the tool's inputs.
        var intersect = new ESRI.ArcGIS.AnalysisTools.Union()
        {
          join_attributes = GetJoinAttributesValue(),
          in_features = string.Format("{0} ; {1}", "source_layer1", "source_layer2"),
          out_feature_class = resultFeatureClassPath,
        };

        geoprocessor.Execute(intersect, ProgressBar);
        IGPUtilities2 utilities = new GPUtilitiesClass();
        // Removing both layers frees their fixed names for the next call.
        utilities.RemoveInternalLayer("source_layer1");
        utilities.RemoveInternalLayer("source_layer2");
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
      // A null filter for either class leaves that layer with no selection, so all of its features
      // take part.
      if (queryFilter != null)
        ((ESRI.ArcGIS.Carto.IFeatureSelection)featureLayer).SelectFeatures(queryFilter, ESRI.ArcGIS.Carto.esriSelectionResultEnum.esriSelectionResultNew, false);
    }
    #endregion
  }
}

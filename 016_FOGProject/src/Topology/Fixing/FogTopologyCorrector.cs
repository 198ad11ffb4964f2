/*
 * Corrects topology errors in two phases that share one progress dialog. First, each error not
 * marked as an exception is handed, grouped by rule type, to a corrector built from the topology's
 * active correction strategy. Then every feature named by the successfully corrected errors is
 * reread, and each multipart polygon is replaced by its single-part pieces through a batch
 * delete-and-insert operation per feature class. The errors that were corrected are returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.ProgressBars;
using FOG.Common.Utilities;
using FOG.Interfaces;
using FOG.Project.Catchment.Split;

namespace FOG.Project.Topology.Fixing
{
  public class FogTopologyCorrector
  {
    public FogTopologyCorrector(FogTopology topology, IFogStructure structure)
    {
      Topology = topology;
      Structure = structure;
    }

    /// <summary>
    /// Correct replaces a null value with a DummyProgressBar; cancellation is checked on it during
    /// the explode phase.
    /// </summary>
    public IFogProgressBar ProgressDialog { get; set; }

    protected FogTopology Topology { get; private set; }

    protected IFogStructure Structure { get; private set; }

    public IList<IFogTopologyError> Correct(IList<IFogTopologyError> errorsToFix)
    {
      if (ProgressDialog == null) ProgressDialog = new DummyProgressBar();
      // The work is split into two shares, one per phase. The two CreateShareCoverer blocks below
      // cover them in that order.
      ProgressDialog.PrepareSimpleTaskSharing(2);
      IList<IFogTopologyError> correctedErrors;

      using (var progressBar = ProgressDialog.CreateShareCoverer())
      {
        correctedErrors = CorrectKeepingMultipartGeometries(errorsToFix, progressBar);
      }

      using (var progressBar = ProgressDialog.CreateShareCoverer())
      {
        // Collects the feature OIDs of corrected errors per topology feature class, so that each
        // class is processed in one pass.
        var featuresToCheck = new FogGroupedHashsets<IFogTopologyFeatureClass, int>();

        foreach (var correctedError in correctedErrors)
        {
          foreach (var oidOfTopoClass in correctedError.OidsGroupedByTopologyClass)
          {
            featuresToCheck.AddItems(oidOfTopoClass.Key, oidOfTopoClass);
          }
        }

        // Only features from errors whose correction succeeded are checked for multipart shapes.
        ExplodeMultipartGeometriesInvolved(featuresToCheck, progressBar);
      }

      return correctedErrors;
    }

    private IList<IFogTopologyError> CorrectKeepingMultipartGeometries(IList<IFogTopologyError> errorsToFix, IFogProgressBar progressBar)
    {
      var correctedErrors = new List<IFogTopologyError>(errorsToFix.Count);
      // The step count includes only non-exception errors, matching the filter below, so each Step
      // in the loop advances by one unit.
      progressBar.Initialize(
        FOG.Common.Properties.Resources.TOPOLOGY_ERROR_FIXING +
        Environment.NewLine +
        FOG.Common.Properties.Resources.MESSAGE_PREPARING, errorsToFix.Count(error => !error.IsException));

      try
      {
        var errorsByRuleType = errorsToFix.Where(error => !error.IsException)
          .GroupBy(error => error.Rule.Type)
          .Select(ruleTypeGroup => ruleTypeGroup);

        foreach (var errorsOfRuleType in errorsByRuleType)
        {
          IEnumerable<IFogTopologyError> errors;

          if (errorsOfRuleType.Key == FogTopologyRuleType.ZeroAreaOverlay)
          {
            // sort zero-areas ascending by the number of involved geoms
            // important for correcting more complex cases first
            errors = errorsOfRuleType.OrderBy(error => error.OidsGroupedByTopologyClass.Count);
          }
          else
          {
            // Errors of the other rule types keep their input order within the group.
            errors = errorsOfRuleType;
          }

          // A new corrector is created for each rule-type group and is given the shared progress
          // bar and structure.
          var corrector = Topology.ActiveErrorCorrectionStrategy.CreateErrorCorrector();
          corrector.ProgressDialog = progressBar;
          corrector.Structure = Structure;

          foreach (var error in errors)
          {
            // The message goes to the outer dialog, not to the share's bar.
            ProgressDialog.Message = string.Format(FOG.Common.Properties.Resources.MESSAGE_ELEMENT_WITH_NAME_PROCESSING_TEMPLATE, error.Rule.Name);

            if (CorrectSingleError(error, corrector))
            {
              correctedErrors.Add(error);
            }

            // The bar steps whether or not the correction succeeded.
            progressBar.Step();
          }
        }
      }
      catch
      {
        // A failure on any error discards the whole result list and rethrows.
        correctedErrors.Clear();
        throw;
      }

      return correctedErrors;
    }

    private bool CorrectSingleError(IFogTopologyError error, IFogTopologyErrorCorrector topologyErrorCorrector)
    {
      if (error == null) throw new ArgumentNullException("error");
      if (topologyErrorCorrector == null) throw new ArgumentNullException("topologyErrorCorrector");

      return topologyErrorCorrector.FixTopologyError(error);
    }

    private void ExplodeMultipartGeometriesInvolved(FogGroupedHashsets<IFogTopologyFeatureClass, int> featuresToCheck, IFogProgressBar progressBar)
    {
      progressBar.Initialize(
        FOG.Common.Properties.Resources.TOPOLOGY_ERROR_FIXING +
        Environment.NewLine +
        FOG.Common.Properties.Resources.MESSAGE_PREPARING, 
        featuresToCheck.Names.Aggregate(0, (sum, name) => sum + featuresToCheck[name].Count()));

      // One naming collection, built from an isolated naming factory, serves all feature classes.
      var namingStrategyCollection = new FogSplitNamingStrategyCollection(Structure.NamingPolitics.CreateIsolatedNamingFactory());

      foreach (IFogTopologyFeatureClass featureClass in featuresToCheck.Names)
      {
        if (featureClass.IsEditable)
        {
          int[] oidsToExplode = featuresToCheck[featureClass].ToArray();

          if (oidsToExplode.Any())
          {
            IFogElement element = Structure.GetElementByDatabaseName(featureClass.FeatureClass.GetFeatureClassName());

            // The strategy is lazy, so it is created only when a multipart feature whose ID field
            // is not the OID needs new IDs.
            var namingStrategy = new FogLazy<IFogSplitNamingStrategy>(() => namingStrategyCollection.GetOrCreateForElement(element));
            // Deletes and inserts are only registered while the cursor runs. They are applied
            // after it is disposed.
            BatchRunoffAreaUpdateOperation editOperation = new BatchRunoffAreaUpdateOperation(Structure);
            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(FogQueryConstructor.MakeFieldsList((IFogDataLayerSet)element, true, true), FogQueryConstructor.OidInList(element, oidsToExplode));

            using (var cursor = FOGCursor.MakeUpdateCursor(featureClass.FeatureClass, queryFilter))
            {
              foreach (var feature in cursor.Features)
              {
                progressBar.Step();

                if (!feature.Shape.IsNullOrEmpty())
                {
                  if (feature.Shape is IPolygon4 && feature.Shape.IsMultipart())
                  {
                    // For example, a polygon with 3 parts yields 3 single-part polygons. The
                    // original OID is registered for deletion, followed by 3 inserts.
                    var newParts = ((IPolygon4)feature.Shape).ExplodePolygonToSinglePartPolygons().ToArray();
                    editOperation.RegisterForDelete(feature.OID);
                    // When the ID field is the OID field, inserts get a null ID. Otherwise the
                    // generator is reset to the original feature's ID, and new IDs for the parts
                    // are derived from it.
                    bool IDIsOID = element.Fields.IDField.ESRIName == element.Fields.OIDFieldName;

                    if (!IDIsOID) 
                    {
                      string baseId = element.GetRowValue<string>(cursor.CurrentRow, element.Fields.IDField.InternalName);
                      namingStrategy.Item.ResetGenerator(baseId);
                    }

                    foreach (IPolygon newPart in newParts)
                    {
                      // Each part carries the catchment parameters read from the original feature.
                      editOperation.RegisterForInsert(IDIsOID ? null : namingStrategy.Item.GetAndRegisterNewIdForSplittingResult(), newPart, Structure.Catchment.GetCatchmentParameters(feature));
                    }
                  }

                  // Cancellation is checked once for each feature with a non-empty shape.
                  ProgressDialog.ValidateCanceledOnce();
                }
              }
            }

            // Changes are applied once per feature class, after all of its features have been
            // read.
            editOperation.ApplyChanges(Structure.GetElementByDatabaseName(featureClass.FeatureClass.GetFeatureClassName()));
          }
        }
      }
    }
  }
}

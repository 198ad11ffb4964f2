/*
 * Counts repeated ID values within each element's table and ID values shared between elements. For
 * each element in list order it scans the ID field once and records every occurrence, after which
 * RemoveNotDuplicatedLocalIds prunes the local counts. It then queries each earlier element for
 * rows whose ID is among this element's distinct IDs, so every pair is compared once. Results
 * accumulate in m_collectDuplicates, which each CollectDuplicates call replaces, so calls on one
 * instance must not overlap.
 */
using System.Collections.Generic;
using System.Linq;

using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;

namespace FOG.Project.Validation.Layers
{
  public class FogGlobalDuplicatesCollector
  {
    private FogModelDuplicatedIds m_collectDuplicates;

    public IFogModelDuplicatedIds CollectDuplicates(List<IFogElement> elements, IFogProgressBar trackCancel)
    {
      // A null tracker is replaced by a dummy so the rest of the code can call it without checks.
      if (trackCancel == null)
        trackCancel = new FOG.Common.ProgressBars.DummyProgressBar();

      // Each element's RowCount is passed, in list order, as its share weight.
      trackCancel.PrepareWeightedTaskSharing(elements.Select(e => e.RowCount).ToArray());

      m_collectDuplicates = new FogModelDuplicatedIds();

      for (int i = 0; i < elements.Count; i++)
      {
        var element = elements[i];
        using (IFogProgressBar shareCoverer = trackCancel.CreateShareCoverer())
        {
          // Element i gets i + 1 sub-shares: one for its local scan and one per earlier element.
          // For example, the third element (i = 2) gets 3.
          shareCoverer.PrepareSimpleTaskSharing(i + 1);
          string elementName = !string.IsNullOrEmpty(element.LayerName) ? element.LayerName : element.DBName;
          shareCoverer.Message = string.Format(FOG.Common.Properties.Resources.MESSAGE_ELEMENT_WITH_NAME_PROCESSING_TEMPLATE, elementName);
          // Do in increased order of an element to get order-independent (as we hope to do) local duplicates processing.
          CollectDuplicatesForElement(elements, i, shareCoverer);
        }
      }

      return m_collectDuplicates;
    }

    private void CollectDuplicatesForElement(List<IFogElement> elements, int i, IFogProgressBar progressBar)
    {
      IFogElement element = elements[i];

      HashSet<string> localExistingIds;
      using (IFogProgressBar shareCoverer = progressBar.CreateShareCoverer())
      {
        localExistingIds = CheckForLocalDuplicates(element, shareCoverer);
      }

      // Only earlier elements are checked, so the first element has no cross checks and each pair
      // is visited once.
      for (int j = 0; j < i; j++)
      {
        using (IFogProgressBar shareCoverer = progressBar.CreateShareCoverer())
        {
          CheckForCrossDuplicates(element, localExistingIds, elements[j], shareCoverer);
        }
      }
    }

    private HashSet<string> CheckForLocalDuplicates(IFogElement element, IFogProgressBar progressBar)
    {
      HashSet<string> newValues = new HashSet<string>();

      IFogField idField = element.Fields.IDField;

      // For structured loop.
      ESRI.ArcGIS.Geodatabase.IQueryFilter ipQFilt = null;
      ESRI.ArcGIS.Geodatabase.ITable ipTable = element.ESRITable;

      try
      {
        // Only the OID and ID columns are fetched, and rows with a null ID are excluded by the
        // filter.
        ipQFilt = GdbUtils.CreateQueryFilter(FogQueryConstructor.MakeFieldsList(ipTable.OIDFieldName, idField.ESRIName), FogQueryConstructor.FieldIsNotNull(idField.ESRIName));

        progressBar.Initialize(null, ipTable.RowCount(ipQFilt));

        using (FOGCursor cursor = FOGCursor.MakeSearchCursor(ipTable, ipQFilt, true))
        {
          foreach (ESRI.ArcGIS.Geodatabase.IRow ipRow in cursor.Rows)
          {
            progressBar.Step();
            // NULL value check is performed in WHERE clause.
            string curValue = (string)GdbUtils.GetRowValue(ipRow, idField.ESRIIndex);
            // Empty strings are skipped as well, since the filter only removes nulls.
            if (!string.IsNullOrEmpty(curValue))
            {
              m_collectDuplicates.IncrementLocalOccurances(element.DBName, curValue);
              if (!newValues.Contains(curValue))
                newValues.Add(curValue);
            }
          }
        }
      }
      finally
      {
        // The query filter is released even if the scan throws; the cursor is disposed by its
        // using block.
        CommonUtils.ReleaseComObject(ipQFilt);
      }

      // Pruning runs after the full scan, but newValues keeps every distinct ID, so IDs seen once
      // locally still take part in cross checks.
      m_collectDuplicates.RemoveNotDuplicatedLocalIds(element.DBName);

      return newValues;
    }

    private void CheckForCrossDuplicates(IFogElement element, HashSet<string> existingIds, IFogElement otherElement, IFogProgressBar progressBar)
    {
      if (!existingIds.Any())
        return;

      IFogField idField = otherElement.Fields.IDField;

      // For structured loop.
      ESRI.ArcGIS.Geodatabase.IQueryFilter ipQFilt = null;
      ESRI.ArcGIS.Geodatabase.ITable ipTable = otherElement.ESRITable;

      try
      {
        // The filter uses the other element's ID field and selects rows whose ID is in
        // existingIds.
        ipQFilt = GdbUtils.CreateQueryFilter(FogQueryConstructor.MakeFieldsList(ipTable.OIDFieldName, idField.ESRIName), FogQueryConstructor.IdFieldInList(idField.ESRIName, existingIds));

        progressBar.Initialize(null, ipTable.RowCount(ipQFilt));

        using (FOGCursor cursor = FOGCursor.MakeSearchCursor(ipTable, ipQFilt, true))
        {
          foreach (ESRI.ArcGIS.Geodatabase.IRow ipRow in cursor.Rows)
          {
            progressBar.Step();
            string curValue = (string)GdbUtils.GetRowValue(ipRow, idField.ESRIIndex);
            // Each match is counted under the pair of the later element and the earlier one.
            m_collectDuplicates.IncrementSharedOccurences(element.DBName, otherElement.DBName, curValue);
          }
        }
      }
      finally
      {
        CommonUtils.ReleaseComObject(ipQFilt);
      }
    }
  }
}

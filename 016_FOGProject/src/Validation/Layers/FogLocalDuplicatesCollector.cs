/*
 * Counts how often each non-empty ID value appears in each element's rows and keeps only the
 * counts of two or more, all in one shared FogModelDuplicatedIds. CollectDuplicates weights the
 * progress bar by row counts and gives each element its own share. CollectLocalDuplicates reads
 * just the OID and ID columns of rows with a non-null ID, counts them, then prunes that element's
 * single occurrences.
 */
using System.Collections.Generic;
using System.Linq;

using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;

namespace FOG.Project.Validation.Layers
{
  /// <summary>
  /// Finds IDs repeated within each element (layer); IDs shared between elements are not looked at.
  /// </summary>
  public class FogLocalDuplicatesCollector : IFogLocalDuplicatesCollector
  {
    public IFogModelDuplicatedIds CollectDuplicates(IEnumerable<IFogElement> elements, IFogProgressBar trackCancel)
    {
      // Callers may pass no progress bar; a dummy one takes its place.
      if (trackCancel == null)
        trackCancel = new FOG.Common.ProgressBars.DummyProgressBar();

      // The elements are read twice (weights, then the loop), so they are materialised once.
      List<IFogElement> elementList = elements.ToList();
      // Shares follow row counts: elements of 100 and 300 rows get a quarter and three quarters.
      trackCancel.PrepareWeightedTaskSharing(elementList.Select(e => e.RowCount).ToArray());

      var duplicates = new FogModelDuplicatedIds();
      foreach (IFogElement element in elementList)
      {
        using (IFogProgressBar shareCoverer = trackCancel.CreateShareCoverer())
        {
          CollectLocalDuplicates(element, duplicates, shareCoverer);
        }
      }
      return duplicates;
    }

    private static void CollectLocalDuplicates(IFogElement element, FogModelDuplicatedIds duplicates, IFogProgressBar progressBar)
    {
      IFogField idField = element.Fields.IDField;
      ESRI.ArcGIS.Geodatabase.ITable table = element.ESRITable;
      ESRI.ArcGIS.Geodatabase.IQueryFilter filter = null;
      try
      {
        filter = GdbUtils.CreateQueryFilter(FogQueryConstructor.MakeFieldsList(table.OIDFieldName, idField.ESRIName), FogQueryConstructor.FieldIsNotNull(idField.ESRIName));
        // The total counts only rows passing the filter, so one Step per row read fills the share.
        progressBar.Initialize(null, table.RowCount(filter));

        using (FOGCursor cursor = FOGCursor.MakeSearchCursor(table, filter, true))
        {
          foreach (ESRI.ArcGIS.Geodatabase.IRow row in cursor.Rows)
          {
            progressBar.Step();
            // The value is cast straight to string, so the ID field must hold text.
            string id = (string)GdbUtils.GetRowValue(row, idField.ESRIIndex);
            // The filter drops nulls only; empty strings are skipped here.
            if (!string.IsNullOrEmpty(id))
              duplicates.IncrementLocalOccurances(element.DBName, id);
          }
        }
      }
      finally
      {
        // Released even when reading fails.
        CommonUtils.ReleaseComObject(filter);
      }

      // Runs only after every row is counted, since a count is final only then; only this
      // element's local counts are pruned.
      duplicates.RemoveNotDuplicatedLocalIds(element.DBName);
    }
  }
}

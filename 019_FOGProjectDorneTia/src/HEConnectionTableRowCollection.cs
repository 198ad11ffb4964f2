/*
 * Connection table row collection whose query results keep this HE-specific type, so callers can
 * cast them back. Its lookups by dataset name, and by dataset name plus area ID, keep only
 * assigned HeConnectionVisualizationRow entries and drop every other row type.
 */
using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;
using FOG.Common;
using FOG.Project.Catchment.Connection;

namespace FOG.Project.DorneTia
{
	public sealed class HEConnectionTableRowCollection : FogConnectionTableRowCollection
	{
		/// <summary>
		/// The lookups below use this to wrap the filtered rows in a new collection, leaving this
		/// collection unchanged.
		/// </summary>
		protected override IFogConnectionTableRowCollection CreateInstance(IEnumerable<IFogConnectionTableRow> rows)
		{
			var hecollection = new HEConnectionTableRowCollection();
			hecollection.m_connectionTableRows.AddRange(rows);
			return hecollection;
		}

		public HEConnectionTableRowCollection FindItemsByDatasetName(string datasetName)
		{
			var myDatasets = m_connectionTableRows.OfType<HeConnectionVisualizationRow>()
				.Where(row => row.Assigned && row.AreaDatasetName == datasetName)
				.Select(row => (IFogConnectionTableRow)row);
			var items = CreateInstance(myDatasets);
			return (HEConnectionTableRowCollection)items;
		}

		/// <summary>
		/// The cast throws if the base lookup returns any collection type other than this one.
		/// </summary>
		public HEConnectionTableRowCollection FindItemsByAreaID(string areaID)
		{
			return (HEConnectionTableRowCollection)FindItemsByRunoffAreaID(areaID);
		}

		public HEConnectionTableRowCollection FindItemsByAreaID(string datasetName, string areaID)
		{
			var myRows = m_connectionTableRows
				.OfType<HeConnectionVisualizationRow>()
				.Where(row => row.Assigned && row.AreaDatasetName == datasetName && row.CatchmentID == areaID)
				.Select(row => (IFogConnectionTableRow)row);
			var items = CreateInstance(myRows);
			return (HEConnectionTableRowCollection)items;
		}
	}
}

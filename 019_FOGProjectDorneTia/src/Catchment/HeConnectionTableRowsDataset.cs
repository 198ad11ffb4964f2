/*
 * Maps connection table rows to and from HeConnectionTableRow objects, which add an area dataset
 * name to the point and area IDs. Reading builds rows from table fields. Writing goes through
 * HeRowsWritingTask, which accepts only HE rows and fills in the IDs, the lock flag and the shape.
 * Separate queries list the area IDs stored for one dataset and delete rows matching a point,
 * dataset and area key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.Catchment.Connection;

namespace FOG.Project.DorneTia.Catchment
{
	public class HeConnectionTableRowsDataset : FogConnectionTableRowsDataset
	{
		protected override IFogConnectionTableRow ToConnectionRowObject(IRow connectionTableRow)
		{
			string areaDatasetName =
				m_connectionTableElement.GetRowValue<string>(connectionTableRow, HeStructureConstants.ConnectionTable.AREA_DATASET_NAME);

			string areaId =
				m_connectionTableElement.GetRowValue<string>(connectionTableRow, StructureConstants.ConnectionTable.CATCHMENT_ID);

			string connectionPointId =
				m_connectionTableElement.GetRowValue<string>(connectionTableRow, StructureConstants.ConnectionTable.CONNECTION_POINT_ID);

			// A null LOCKED value reads as unlocked.
			bool locked = m_connectionTableElement.GetNullableRowValue<bool>(connectionTableRow, 
				StructureConstants.ConnectionTable.LOCKED).GetValueOrDefault();

			// Rows read from the table are marked as not created.
			return new HeConnectionTableRow(connectionTableRow.OID, connectionPointId, areaDatasetName, areaId, locked, false);
		}

		/// <summary>
		/// Returns the distinct area IDs of rows whose area dataset name equals datasetName, in no
		/// defined order, and an empty set when none match.
		/// </summary>
		public IEnumerable<string> GetRunoffSourceIdsForDataset(string datasetName)
		{
			var result = new HashSet<string>();

			// Runs before m_connectionTable and m_connectionTableElement are used below.
			InitDatabaseMembers();

			using (var filterProvider = ConstructFilterForUserQuery(
				new[]
					{
						HeStructureConstants.ConnectionTable.AREA_DATASET_NAME,
						StructureConstants.ConnectionTable.CATCHMENT_ID
					},
				FogQueryConstructor.FieldEquals(m_connectionTableElement,
				                                HeStructureConstants.ConnectionTable.AREA_DATASET_NAME,
				                                datasetName)))
			{
				IQueryFilter filter = filterProvider.Filter;

				using (FOGCursor cursor = FOGCursor.MakeSearchCursor(m_connectionTable, filter, true))
				{
					foreach (IRow row in cursor.Rows)
					{
						string areaId = m_connectionTableElement.GetRowValue<string>(
							row, StructureConstants.ConnectionTable.CATCHMENT_ID);

						if (result.Contains(areaId))
							continue;

						result.Add(areaId);
					}
				}
			}

			return result;
		}

		protected override RowsWritingTask InstantiateRowWriting(IFogConnectionTableRowCollection rows, string query)
		{
			return new HeRowsWritingTask(this) {Query = query, Rows = rows};
		}

		private class HeRowsWritingTask : RowsWritingTask
		{
			public HeRowsWritingTask(HeConnectionTableRowsDataset parent) : base(parent)
			{
			}

			/// <summary>
			/// A row the base task accepts is still rejected unless it is an HeConnectionTableRow.
			/// </summary>
			protected override bool IsConnectionRowValid(IFogConnectionTableRow connectionRow)
			{
				return base.IsConnectionRowValid(connectionRow) &&
				       connectionRow is HeConnectionTableRow;
			}

			protected override void ToConnectionRowBuffer(IFogConnectionTableRow connectionRowObject,
			                                              IRowBuffer connectionTableRowBuffer)
			{
				ISpatialReference projSpatialReference = ConnectionElement.ESRISpatialReference;
				var theRow = (HeConnectionTableRow) connectionRowObject;
				// The buffer is treated as a feature buffer, so the connection table must be a
				// feature class with a shape.
				var featureBuffer = (IFeatureBuffer) connectionTableRowBuffer;

				ConnectionElement.SetRowValue(connectionTableRowBuffer,
				                              StructureConstants.ConnectionTable.CONNECTION_POINT_ID,
				                              connectionRowObject.ConnectionPointID);

				ConnectionElement.SetRowValue(connectionTableRowBuffer,
				                              StructureConstants.ConnectionTable.CATCHMENT_ID,
				                              connectionRowObject.CatchmentID);

				ConnectionElement.SetRowValue(connectionTableRowBuffer,
				                              HeStructureConstants.ConnectionTable.AREA_DATASET_NAME,
				                              theRow.AreaDatasetName);

				ConnectionElement.SetRowValue(connectionTableRowBuffer,
				                              StructureConstants.ConnectionTable.LOCKED, connectionRowObject.Locked);

				// An explicit Geometry wins. Otherwise a geometry is built when both the point and
				// area geometries exist. Otherwise a placeholder from null inputs is used only if
				// the buffer has no shape yet, so an existing shape is kept. Every input is
				// projected into the table's spatial reference first.
				if (!GeometryUtils.IsNullOrEmpty(theRow.Geometry))
				{
					featureBuffer.Shape = GeometryUtils.Project(theRow.Geometry, projSpatialReference);
				}
				else if (!GeometryUtils.IsNullOrEmpty(theRow.ConnectionPointGeometry) &&
				         !GeometryUtils.IsNullOrEmpty(theRow.AreaGeometry))
				{
					featureBuffer.Shape = ((HeCoreCatchmentEngine) Structure.Catchment).CreateConnectionGeometry(
						GeometryUtils.Project(theRow.ConnectionPointGeometry, projSpatialReference),
						GeometryUtils.Project(theRow.AreaGeometry, projSpatialReference));
				}
				else if (featureBuffer.Shape == null)
				{
					featureBuffer.Shape = ((HeCoreCatchmentEngine) Structure.Catchment).CreateConnectionGeometry(null, null);
				}
			}
		}

		public override IFogConnectionTableRowCollection CreateNewRowCollection()
		{
			return new HeConnectionTableRowCollection();
		}

		/// <summary>
		/// Deletes stored rows matching each row's point ID, dataset name and area ID; rows with
		/// any empty key are skipped.
		/// </summary>
		public void DeleteConnections(IFogConnectionTableRowCollection rows)
		{
			InitDatabaseMembers();

			ITable deleteTable = m_connectionTableElement.ESRITable;

			// Template with {0}, {1} and {2} placeholders, filled per row by String.Format below.
			string baseQuery =
				FogQueryConstructor.And(
					FogQueryConstructor.FieldEquals(
						m_connectionTableElement, StructureConstants.ConnectionTable.CONNECTION_POINT_ID, "{0}"),
					FogQueryConstructor.FieldEquals(m_connectionTableElement, HeStructureConstants.ConnectionTable.AREA_DATASET_NAME, "{1}"),
					FogQueryConstructor.FieldEquals(m_connectionTableElement, StructureConstants.ConnectionTable.CATCHMENT_ID, "{2}"));

			// Checked before any deletion, so a collection with a null or non-HE row removes
			// nothing.
			if (rows.Any(r => r == null || !(r is HeConnectionTableRow)))
			{
				throw new InvalidOperationException("All rows are supposed to be HE rows");
			}

			foreach (HeConnectionTableRow row in rows)
			{
				// Not going to delete a new line - just won't add it at all
				if (!string.IsNullOrEmpty(row.ConnectionPointID) &&
				    !string.IsNullOrEmpty(row.AreaDatasetName) &&
				    !string.IsNullOrEmpty(row.CatchmentID) &&
				     !row.Created)
				{
					string query = String.Format(baseQuery, EscapeQueryValue(row.ConnectionPointID),
					                             EscapeQueryValue(row.AreaDatasetName), EscapeQueryValue(row.CatchmentID));

					IQueryFilter filter = GdbUtils.CreateQueryFilter(string.Empty, query);
					GdbUtils.ClearTable(deleteTable, filter);
					// Released on each pass because a new filter is made for every row.
					CommonUtils.ReleaseComObject(filter);
				}
			}
		}

		/// <summary>
		/// Doubles single quotes for SQL string literals, so a'b becomes a''b.
		/// </summary>
		private static string EscapeQueryValue(string value)
		{
			return value.Replace("'", "''");
		}
	}
}

/*
 * After a batch of connection points is created, marks the manholes that received them as
 * demand-allowed, and then the pipes of type 1 that start or end at those manholes. Each update
 * selects its rows with a query filter, sets the flag through an update cursor, and defers rows
 * whose object has already been requested from the object group; those objects are changed with
 * SetValue and Store after the cursor is closed. Creating a single batch point delegates to
 * CreateConnectionPointFeature.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Catchment.Construction;
using System.Diagnostics.CodeAnalysis;

namespace FOG.Project.FOG4Epanet.Catchment
{
	internal class EpanetBatchConnectionPointConstructor : FogBatchConnectionPointConstructor
	{
		/// <summary>
		/// Does nothing for Epanet batch points.
		/// </summary>
		protected override void CreateConnectionPointBatch( IFeatureBuffer featureBuffer, IFogConnectionPointConstructionParameters parameters ) { }

		protected override void PostBatchConnectionPointCreation( HashSet<string> parentIdsWithNewConnectionPoints )
		{
			// Manholes are updated before pipes; both receive the same set of parent ids, which
			// are used as manhole ids.
			UpdateDemandAllowedManholeStatuses( parentIdsWithNewConnectionPoints );
			UpdateDemandAllowedPipeStatuses( parentIdsWithNewConnectionPoints );
		}

		private void UpdateDemandAllowedManholeStatuses( IEnumerable<string> manholeIds )
		{
			var newlyAssignedManholes = new List<IFogObject>();

			string manholeIdsString = FOGCursor.CreateCommaSeparatedList( manholeIds, true );
			IFogElement manholes = Structure[StructureConstants.Manholes.ELEMENT_NAME];

			IFogField identifierField = manholes.Fields[StructureConstants.Manholes.MANHOLE_ID];
			IFogField demandAllowedField = manholes.Fields[EpanetStructureConstants.Manholes.DEMAND_ALLOWED];

			// Selects only listed manholes whose flag is still null or 0: for ids M1 and M2 with
			// M2 already true, only M1's row is returned.
			IQueryFilter qf = GdbUtils.CreateQueryFilter(
				FOGCursor.MakeFieldsList(
					manholes.Fields.OIDFieldName,
					identifierField.ESRIName,
					demandAllowedField.ESRIName
					),
				String.Format( "({0} IN ({1})) AND (({2} IS NULL) OR ({2}=0))",
					identifierField.ESRIName,
					manholeIdsString,
					demandAllowedField.ESRIName
					)
				);

			using ( FOGCursor cursor = FOGCursor.MakeUpdateCursor( manholes.ESRIFeatureClass, qf ) )
				foreach ( IRow row in cursor.Rows )
				{
					// A row whose object is already loaded is not written through the cursor; its
					// object is collected and updated after the cursor closes.
					IFogObject requestedManhole = manholes.FogObjectGroup.FindObjectAmongAlreadyRequested( row.OID );

					if ( requestedManhole != null )
					{
						newlyAssignedManholes.Add( requestedManhole );
						continue;
					}

					GdbUtils.SetRowValue( row, demandAllowedField.ESRIIndex, true );

					cursor.UpdateCurrent();
				}

			CommonUtils.ReleaseComObject( qf );

			foreach ( IFogObject manhole in newlyAssignedManholes )
			{
				manhole.SetValue( EpanetStructureConstants.Manholes.DEMAND_ALLOWED, true );
				manhole.Store();
			}
		}

		private void UpdateDemandAllowedPipeStatuses( IEnumerable<string> manholeIds )
		{
			var newlyAssignedPipes = new List<IFogObject>();

			string manholeIdsString = FOGCursor.CreateCommaSeparatedList( manholeIds, true );
			IFogElement pipes = Structure[StructureConstants.Pipes.ELEMENT_NAME];

			IFogField typeField = pipes.Fields[StructureConstants.Pipes.TYPE];
			IFogField startField = pipes.Fields[StructureConstants.Pipes.FROM_MANHOLE_ID];
			IFogField endField = pipes.Fields[StructureConstants.Pipes.TO_MANHOLE_ID];
			IFogField demandAllowedField = pipes.Fields[EpanetStructureConstants.Pipes.DEMAND_ALLOWED];

			string fieldsList = FOGCursor.MakeFieldsList(
				pipes.Fields.OIDFieldName,
				typeField.ESRIName,
				startField.ESRIName,
				endField.ESRIName,
				demandAllowedField.ESRIName
				);
			// Matches type-1 pipes whose from or to manhole is in the list, so a pipe from M1 to
			// M9 qualifies when only M1 is listed. Unlike the manhole query, pipes already flagged
			// are selected again.
			IQueryFilter qf = GdbUtils.CreateQueryFilter( fieldsList,
				String.Format( "({0}=1) AND (({1} IN ({2})) OR ({3} IN ({2})))",
					typeField.ESRIName,
					startField.ESRIName,
					manholeIdsString,
					endField.ESRIName
					)
				);

			using ( FOGCursor cursor = FOGCursor.MakeUpdateCursor( pipes.ESRIFeatureClass, qf ) )
				foreach ( IRow row in cursor.Rows )
				{
					IFogObject requestedPipe = pipes.FogObjectGroup.FindObjectAmongAlreadyRequested( row.OID );

					if ( requestedPipe != null )
					{
						newlyAssignedPipes.Add( requestedPipe );
						continue;
					}

					GdbUtils.SetRowValue( row, demandAllowedField.ESRIIndex, true );

					cursor.UpdateCurrent();
				}

			CommonUtils.ReleaseComObject( qf );

			foreach ( IFogObject pipe in newlyAssignedPipes )
			{
				pipe.SetValue( demandAllowedField.InternalName, true );
				pipe.Store();
			}
		}

		protected override void CreateBatchConnectionPoint( IGeometry geometry, string connectionPointID, IFogConnectionPointConstructionParameters parameters ) { CreateConnectionPointFeature( geometry, connectionPointID, parameters ); }

	}
}

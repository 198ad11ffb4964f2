/*
 * Inserts a new catchment feature from a drawn geometry and then attaches demand data carried in
 * the construction parameters. CreateCatchment simplifies and projects the shape, fills a feature
 * buffer (parent-area values, a new unique id, then custom and Epanet values through
 * CopyValuesToNewCatchment) and inserts it. OnCatchmentCreated then reads the stored feature back,
 * re-tags demand node rows for connection points lying inside it, recalculates the affected zones
 * and may open the catchment dialog. Demand zone rows are saved and the geometry is assigned while
 * the buffer is filled, before the insert, using the id present on the buffer at that moment.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Catchment.Construction;
using FOG.Project.Structure;
using FOG.Project.FOG4Epanet.Catchment.DemandReference;
using System.Diagnostics.CodeAnalysis;

namespace FOG.Project.FOG4Epanet.Catchment.Construction
{
	/// <summary>
	/// Creates catchments for FOG Epanet projects. Demand rows passed with the construction parameters
	/// are stored for the new catchment and for the connection points inside it.
	/// </summary>
	internal sealed class EpanetCatchmentCreator : FogSourceOrConsumerAreaCreator
	{
		/// <summary>
		/// Casts the base engine, so every use of this property throws InvalidCastException when
		/// CatchmentEngine is not an EpanetCatchmentEngine.
		/// </summary>
		private EpanetCatchmentEngine Catchment
		{
			get { return ( EpanetCatchmentEngine ) CatchmentEngine; }
		}

		/// <summary>
		/// Inserts the demand zone with a new id (or the one given in the custom values), the values of
		/// its parent area and the construction parameters, then updates the zone demands.
		/// </summary>
		public override int CreateCatchment( IGeometry geometry, IFogAreaConstructionParameters parameters )
		{
			InitDatabaseMembers();

			// Simplify and project in place, so the copy stored on the buffer and the later steps
			// use the catchment class's spatial reference.
			geometry.Simplify( true );
			GeometryUtils.Project( geometry, m_catchmentElement.ESRISpatialReference );

			int oid;
			using ( FOGCursor cursor = FOGCursor.MakeInsertCursor( m_catchmentFeatureClass ) )
			{
				IFeatureBuffer featureBuffer = GdbUtils.CreateFeatureBuffer( m_catchmentFeatureClass );
				featureBuffer.Shape = GeometryUtils.CreateCopy( geometry );
				Structure.ObjectGroupFactory.OnCreatingFeature( featureBuffer, m_catchmentFeatureClass );
				CopyNonStandardFieldValuesToCatchmentIfParentAreaExists( featureBuffer, parameters );
				// The new unique id is written before CopyValuesToNewCatchment applies the custom
				// values, so an id supplied there replaces it; that method then reads whichever id
				// is on the buffer.
				m_catchmentElement.SetRowValue( featureBuffer, m_catchmentElement.Fields.IDFieldName, m_catchmentElement.GetNewUniqueId() );

				// parameters must not be null at this point, because CopyValuesToNewCatchment
				// throws ArgumentNullException for null.
				CopyValuesToNewCatchment( featureBuffer, parameters );

				oid = cursor.InsertFeature( featureBuffer );
				// The buffer is released inside the using block, once the insert has returned the
				// new object id.
				CommonUtils.ReleaseComObject( featureBuffer );
			}

			OnCatchmentCreated( oid, parameters );
			return oid;
		}

		protected override void OnCatchmentCreated( int oid, IFogAreaConstructionParameters parameters )
		{
			// A negative oid means there is no stored feature to work on, so nothing else runs.
			if ( oid <= -1 )
				return;

			UpdateZoneDemands( oid, parameters );

			try
			{
				// Any exception from this recalculation is ignored, so the dialog step below still
				// runs.
				Catchment.CalculateCatchment( "MainD" );
			}
			catch
			{
			}

			// A null parameters object is handled like ShowDialog being true.
			if ( parameters == null || parameters.ShowDialog )
				Catchment.ShowCatchment( m_catchmentElement.InternalName, oid, false );
		}

		private void UpdateZoneDemands( int oid, IFogAreaConstructionParameters parameters )
		{
			string demandZoneID = UpdateDemandNodeConnections( oid, parameters );
			// A null id means the stored feature had no catchment id or no shape, so no zone is
			// recalculated.
			if ( demandZoneID != null )
				Catchment.CalculateCatchment( demandZoneID );
		}

		private string UpdateDemandNodeConnections( int oid, IFogAreaConstructionParameters parameters )
		{
			// Reads the inserted feature back, so the id and shape used are the ones actually
			// stored rather than the buffer's.
			IFeature feature = GdbUtils.GetFeature( m_catchmentFeatureClass, oid );
			string demandZoneID = null;
			IGeometry shapeCopy = null;

			if ( feature != null )
			{
				demandZoneID = m_catchmentElement.GetRowValue<string>( feature, StructureConstants.Catchments.CATCHMENT_ID );
				shapeCopy = feature.ShapeCopy;
			}

			try
			{
				// Returning from inside the try still runs the finally, so the shape copy and the
				// feature are released on every path.
				if ( string.IsNullOrEmpty( demandZoneID ) || GeometryUtils.IsNullOrEmpty( shapeCopy ) )
					return null; // no demand zone to update

				// Without demand node rows the zone id is still returned, so UpdateZoneDemands
				// recalculates the zone anyway.
				if ( parameters == null || !parameters.OtherParameters.ContainsKey( "DemandNodeTableRows" ) )
					return demandZoneID; // no key, do nothing more for parameters

				// Convert to dictionary and check that it has some data
				IDictionary<string, IList<EpanetDemandNodeTableRow>> demandNodeRowsFromSourceAreas = parameters.OtherParameters["DemandNodeTableRows"] as IDictionary<string, IList<EpanetDemandNodeTableRow>>;
				if ( demandNodeRowsFromSourceAreas == null || demandNodeRowsFromSourceAreas.Count <= 0 )
					return demandZoneID; // no demand management rows.

				IFogElement connPointElement = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
				// The catchment shape is projected into the connection point class's spatial
				// reference before it becomes the spatial filter; only points matching that filter
				// are visited.
				IQueryFilter qf = GdbUtils.CreateSpatialFilter( GeometryUtils.Project( shapeCopy, connPointElement.ESRISpatialReference ), connPointElement.ESRIFeatureClass );
				using ( FOGCursor connPointsCursor = FOGCursor.MakeSearchCursor( connPointElement.ESRIFeatureClass, qf, true ) )
					foreach ( IFeature connPointFeature in connPointsCursor.Features )
					{
						// Each connection point's FaceID value is the key into the dictionary: a
						// point with id "CP7" takes the list stored under "CP7", and points with
						// no id or no non-empty list are skipped.
						string connPointId = GdbUtils.GetRowValue( connPointFeature, connPointElement.Fields.FaceIDField.ESRIIndex ) as string;
						IList<EpanetDemandNodeTableRow> rows;
						if ( string.IsNullOrEmpty( connPointId ) ||
							!demandNodeRowsFromSourceAreas.TryGetValue( connPointId, out rows ) ||
							rows == null ||
							rows.Count == 0 )
							continue;

						foreach ( EpanetDemandNodeTableRow demandRow in rows )
						{
							// OID -1 marks each row as new, and each row is re-pointed at this
							// catchment's zone before it is saved.
							demandRow.OID = -1;
							demandRow.DemandZoneID = demandZoneID;
						}

						Catchment.SaveDemandNodeTableRows( connPointId, rows );
					}
			}
			finally
			{
				CommonUtils.ReleaseComObjects( shapeCopy, feature );
			}

			return demandZoneID;
		}

		protected override void CopyValuesToNewCatchment( IFeatureBuffer featureBuffer, IFogAreaConstructionParameters parameters )
		{
			#region Argument checking
			if ( parameters == null ) throw new ArgumentNullException( "parameters" );
			#endregion

			// Without a buffer or a shape nothing is copied, not even the custom values.
			if ( featureBuffer == null || GeometryUtils.IsNullOrEmpty( featureBuffer.Shape ) )
				return;
			if ( parameters.CustomValues != null )
				parameters.CustomValues.ToRowBuffer( featureBuffer );

			IGeometry geometry = GeometryUtils.CreateCopy( featureBuffer.Shape );

			IFogElement catchmentElement = Structure[StructureConstants.Catchments.ELEMENT_NAME];
			// The id is read after the custom values are written, so it reflects any id they set.
			string catchmentId = ( string ) GdbUtils.GetRowValue( featureBuffer, catchmentElement.Fields.IDField.ESRIIndex );
			bool overrideLockedRelationships = false;

			object value;
			if ( parameters.OtherParameters.TryGetValue( "OverrideLockedRelationships", out value ) )
			{
				// Direct cast: a value under this key that is not a bool throws
				// InvalidCastException.
				overrideLockedRelationships = (bool)value;
			}

			if ( parameters.OtherParameters.TryGetValue( "PatternZoneID", out value ) )
			{
				GdbUtils.SetRowValue( featureBuffer, catchmentElement.Fields.FindESRIIndex( EpanetStructureConstants.Catchments.PATTERN_ZONE_ID ), value );
			}
			if ( parameters.OtherParameters.TryGetValue( "DemandZoneTableRows", out value ) )
			{
				var demandZoneTableRows = value as IList<EpanetDemandZoneTableRow>;
				if ( demandZoneTableRows != null && demandZoneTableRows.Count > 0 )
				{
					foreach ( EpanetDemandZoneTableRow row in demandZoneTableRows )
					{
						// Same re-tagging as for demand node rows: each row is marked new with OID
						// -1 and attached to this catchment's id.
						row.OID = -1;
						row.DemandZoneID = catchmentId;
					}
					Catchment.SaveDemandZoneTableRows( catchmentId, demandZoneTableRows, false );
				}
			}

			// The geometry copy is passed to the engine with the id and the override flag, then
			// released here.
			Catchment.AssignToCatchment( geometry, catchmentId, overrideLockedRelationships );
			CommonUtils.ReleaseComObject( geometry );
		}
	}
}

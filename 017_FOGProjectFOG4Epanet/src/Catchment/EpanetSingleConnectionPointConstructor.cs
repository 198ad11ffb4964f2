/*
 * Marks as allowing demand both the manhole a new connection point attaches to and every pipe
 * whose type field is 1 and that starts or ends at that manhole. The feature-buffer overload reads
 * the connection point ID from the buffer and uses it as a manhole ID. It updates the manhole
 * first, then passes the returned ID on to the pipe update. Objects already loaded in an object
 * group are changed through SetValue and Store, and all other rows are written directly through an
 * update cursor. The geometry overload only creates the feature and changes no demand flags.
 */
using System;
using System.Collections.Generic;
using FOG.Common;
using FOG.Project.Catchment.Construction;
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;
using IWorkspace = ESRI.ArcGIS.Geodatabase.IWorkspace;
using IGeometry = ESRI.ArcGIS.Geometry.IGeometry;

namespace FOG.Project.FOG4Epanet.Catchment
{
	internal class EpanetSingleConnectionPointConstructor : FogSingleConnectionPointConstructor
	{
		public override void CreateConnectionPoint (IFeatureBuffer featureBuffer, 
			IFogConnectionPointConstructionParameters parameters)
		{
			IFogElement element = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
			// The connection point ID is taken as the manhole ID, and the pipe update depends on
			// the ID returned here, so the manhole step has to run first.
			string manholeID = UpdateDemandAllowedManholeStatus (featureBuffer, element);
			UpdateDemandAllowedPipeStatus (manholeID);
		}
		
		/// <summary>
		/// Doubles each single quote so the ID can sit inside a quoted SQL literal without ending
		/// it early, e.g. A'1 becomes A''1; null passes through unchanged.
		/// </summary>
		private static string EscapeSqlValue (string value)
		{
			return value == null ? null : value.Replace ("'", "''");
		}
		
		private void UpdateDemandAllowedPipeStatus (string manholeID)
		{
			IFogElement element = this.Structure [StructureConstants.Pipes.ELEMENT_NAME];
			IFogField typeField = element.Fields [StructureConstants.Pipes.TYPE];
			IFogField fromManholeIDField = element.Fields [StructureConstants.Pipes.FROM_MANHOLE_ID];
			IFogField toManholeIDField = element.Fields [StructureConstants.Pipes.TO_MANHOLE_ID];
			IFogField demandAllowedField = element.Fields [EpanetStructureConstants.Pipes.DEMAND_ALLOWED];
			
			// The OID is fetched so each row can be matched to an object already loaded in the
			// pipe group.
			string fieldsToFetch = FOGCursor.MakeFieldsList 
            (
                element.Fields.OIDFieldName,
			                     		typeField.ESRIName,
			                     		fromManholeIDField.ESRIName,
			                     		toManholeIDField.ESRIName,
			                     		demandAllowedField.ESRIName
            );
			// Matches pipes whose type field equals 1 and whose from or to manhole equals the ID;
			// placeholder {2} is used for both ends.
			IQueryFilter qf = GdbUtils.CreateQueryFilter 
			            (
			             	fieldsToFetch,
			             	String.Format ("({0}=1) AND (({1}='{2}') OR ({3}='{2}'))",
			             	               typeField.ESRIName, fromManholeIDField.ESRIName, EscapeSqlValue (manholeID), toManholeIDField.ESRIName)
			             );
			List<IFogObject> modifiedObjects = new List<IFogObject> ();
			using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(element.ESRIFeatureClass, qf))
				foreach (IRow row in cursor.Rows)
				{
					// Rows whose object is already loaded are not written by the cursor. They are
					// collected and updated through the loaded object after the cursor is
					// disposed, so the in-memory value changes too.
					IFogObject obj = element.FogObjectGroup.FindObjectAmongAlreadyRequested (row.OID);
					if (obj != null)
					{
						modifiedObjects.Add (obj);
						continue;
					}
					GdbUtils.SetRowValue (row, demandAllowedField.ESRIIndex, true);
					cursor.UpdateCurrent();
				}
			// The query filter is released after the using block has disposed the cursor that was
			// built from it.
			CommonUtils.ReleaseComObject (qf);
			foreach	(IFogObject modifiedObject in modifiedObjects)
			{
				modifiedObject.SetValue (demandAllowedField.InternalName, true);
				modifiedObject.Store();
			}
		}
		
		/// <summary>
		/// Returns the manhole ID read from the buffer, whether or not any manhole was found or
		/// changed.
		/// </summary>
		private string UpdateDemandAllowedManholeStatus (IFeatureBuffer featureBuffer, IFogElement connectionPointElement)
		{
			
			int connIDIdx = connectionPointElement.Fields.FindESRIIndex (StructureConstants.ConnectionPoints.CONNECTION_POINT_ID);
			string manholeID = (string) GdbUtils.GetRowValue(featureBuffer, connIDIdx);
			
			IFogObjectGroup manholeGroup = Structure.ObjectGroupFactory.GetGroup (StructureConstants.Manholes.ELEMENT_NAME);
			IFogObject manholeObj = manholeGroup.FindObjectAmongAlreadyRequested (manholeID);
			
			if (manholeObj != null)
			{
				// Convert.ToBoolean turns a null value into false, so a null flag counts as not
				// allowed; Store is called only when the flag actually changes.
				bool demandAllowed = Convert.ToBoolean (manholeObj.GetValue (EpanetStructureConstants.Manholes.DEMAND_ALLOWED));
				if (!demandAllowed)
				{
					manholeObj.SetValue (EpanetStructureConstants.Manholes.DEMAND_ALLOWED, true);
					manholeObj.Store();
				}
				return manholeID;
			}
			
			// otherwise, we have to update the manhole feature directly
			IFogElement element = this.Structure [StructureConstants.Manholes.ELEMENT_NAME];
			IFogField idField = element.Fields [StructureConstants.Manholes.MANHOLE_ID];
			IFogField demAllowField = element.Fields [EpanetStructureConstants.Manholes.DEMAND_ALLOWED];
			string fieldsToFetch = FOGCursor.MakeFieldsList 
            (
                element.Fields.OIDFieldName,
			                     		idField.ESRIName,
			                     		demAllowField.ESRIName
            );
			// Selects only rows with this ID whose flag is NULL or 0, so rows already set are not
			// rewritten; if no manhole has the ID, nothing is changed.
			IQueryFilter qf = GdbUtils.CreateQueryFilter 
			            (
			             	fieldsToFetch,
			             	String.Format ("({0}='{1}') AND (({2} IS NULL) OR ({2}=0))",
			             	               idField.ESRIName, EscapeSqlValue (manholeID), demAllowField.ESRIName)
			             );
			using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(element.ESRIFeatureClass, qf))
				foreach (IRow row in cursor.Rows)
				{
					GdbUtils.SetRowValue (row, demAllowField.ESRIIndex, true);
					cursor.UpdateCurrent();
				}
			CommonUtils.ReleaseComObject (qf);
			return manholeID;
		}
		
		/// <summary>
		/// Only creates the feature; unlike the feature-buffer overload, it does not update the
		/// manhole or pipe flags.
		/// </summary>
		public override void CreateConnectionPoint (IGeometry geometry, string connectionPointID, IFogConnectionPointConstructionParameters parameters)
		{
			CreateConnectionPointFeature (geometry, connectionPointID, parameters);
		}

		/// <summary>
		/// Supplies the origin-area connection constructor that the base class uses to build
		/// connections.
		/// </summary>
		protected override FogGeneralConnectionPointConstructor.IConnectionConstructor InstantiateConnectionConstructor ()
		{
			return new FogGeneralConnectionPointConstructor.OriginAreaConnectionConstructor();
		}
	}
}

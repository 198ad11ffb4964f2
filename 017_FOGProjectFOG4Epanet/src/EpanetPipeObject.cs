/*
 * Models one EPANET water pipe and keeps it consistent with its end manholes and its valve. The
 * constructor registers the pipe's properties, and some of them are read from the valve group.
 * SetValueNoValidation is the central write path. It raises change flags, copies levels and
 * statuses to the from/to manholes, and keeps DIAMETER and INNER_DIAMETER in step by a factor of
 * 1000. Reset and Store read those flags to cascade to manholes, handle associated valves, call
 * the base, and clear the flags. One shared m_saving guard stops either of them from re-entering.
 */
using System;
using System.Collections.Generic;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Objects.Pipe;
using FOG.Project.Objects;

namespace FOG.Project.FOG4Epanet
{
	/// <summary>
	/// Pipe feature with manhole-end, valve and calibration data, plus a control, conversion and
	/// valve creation.
	/// </summary>
	internal sealed class EpanetPipeObject : FogObject, IEpanetPipeObject
	{
		/// <summary>
		/// Registered as a calculated property, so it has no stored column of its own.
		/// </summary>
		private const string MEASURE_FLOW = "MeasureFlow";

		/// <summary>
		/// Names of pipe properties whose values come from the associated valve's COMMENT, STATUS
		/// and DATA_ORIGIN_SOURCE fields.
		/// </summary>
		public const string VALVE_COMMENT = "ValveComment";
		public const string VALVE_STATUS = "ValveStatus";
		public const string VALVE_DATA_ORIGIN_SOURCE = "ValveDataOriginSource";

		/// <summary>
		/// Every property must be registered before InitReplacingNulls runs at the end, so that it
		/// covers all of them.
		/// </summary>
		public EpanetPipeObject(string parentGroupName, ESRI.ArcGIS.Geodatabase.IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
			: base(parentGroupName, feature, objectGroup, project)
		{
			AddProperty(new InternalProperty(StructureConstants.Pipes.PIPE_ID, FogObjectPropertyType.String));

            // From and to manhole IDs are secondary keys into the manhole group.
            // SetValueNoValidation and the group's node association use them to find the end
            // manholes.
            AddProperty(new SecondaryKeyProperty(StructureConstants.Pipes.FROM_MANHOLE_ID, FogObjectPropertyType.String,
                StructureConstants.Manholes.ELEMENT_NAME, StructureConstants.Manholes.MANHOLE_ID));

            AddProperty(new SecondaryKeyProperty(StructureConstants.Pipes.TO_MANHOLE_ID, FogObjectPropertyType.String,
                StructureConstants.Manholes.ELEMENT_NAME, StructureConstants.Manholes.MANHOLE_ID));

			AddProperty(new InternalProperty(StructureConstants.Pipes.FROM_LEVEL, FogObjectPropertyType.Double));
			AddProperty(new InternalProperty(StructureConstants.Pipes.TO_LEVEL, FogObjectPropertyType.Double));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pipes.CLIENT_FROM_LEVEL, FogObjectPropertyType.Double));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pipes.CLIENT_TO_LEVEL, FogObjectPropertyType.Double));
            AddProperty(new InternalProperty(StructureConstants.Pipes.FROM_STATUS, FogObjectPropertyType.UShort));
            AddProperty(new InternalProperty(StructureConstants.Pipes.TO_STATUS, FogObjectPropertyType.UShort));
            AddProperty(new InternalProperty(StructureConstants.Pipes.LENGTH, FogObjectPropertyType.Double));
			AddProperty(new InternalProperty(EpanetStructureConstants.Pipes.MANUAL_LENGTH, FogObjectPropertyType.Double));
            AddProperty(new InternalProperty(StructureConstants.Pipes.DIAMETER, FogObjectPropertyType.Double));
			AddProperty(new InternalProperty(StructureConstants.Pipes.TYPE, FogObjectPropertyType.UShort));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pipes.COMMENT, FogObjectPropertyType.String));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pipes.NOMINAL_DIAMETER, FogObjectPropertyType.Double));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pipes.INNER_DIAMETER, FogObjectPropertyType.Double));
			AddProperty(new InternalProperty(EpanetStructureConstants.Pipes.CALIBRATED_DIAMETER, FogObjectPropertyType.Double));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pipes.ROUGHNESS_COEFF, FogObjectPropertyType.Double));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pipes.CALIBRATED_ROUGHNESS_COEFF, FogObjectPropertyType.Double));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pipes.LOSS_COEFF, FogObjectPropertyType.Double));
            AddProperty(new InternalProperty(StructureConstants.Pipes.SLOPE, FogObjectPropertyType.Double));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pipes.MATERIAL, FogObjectPropertyType.String));
            // TYPE_ID values are resolved against the "PipeCatalog" table by its "GUID" column.
            // The variable p is reused below for the demand zone lookup.
            InternalProperty p = new InternalProperty(EpanetStructureConstants.Pipes.TYPE_ID, FogObjectPropertyType.LookupTable);   
            p.LookupTable = new PropertyLookupTable("PipeCatalog", "GUID");
            AddProperty(p);
			AddProperty(new InternalProperty(EpanetStructureConstants.Pipes.YEAR, FogObjectPropertyType.Int));
			AddProperty(new InternalProperty(EpanetStructureConstants.Pipes.DEMAND_ALLOWED, FogObjectPropertyType.Bool));
            // The demand zone is chosen from the catchment group by catchment ID.
            p = new InternalProperty(EpanetStructureConstants.Pipes.DEMAND_ZONE, FogObjectPropertyType.LookupTable);
            p.LookupTable = new PropertyLookupTable(StructureConstants.Catchments.ELEMENT_NAME,
				StructureConstants.Catchments.CATCHMENT_ID);
            AddProperty(p);
            AddProperty(new InternalProperty(EpanetStructureConstants.Pipes.DEMAND_ZONE_LOCK, FogObjectPropertyType.Bool));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pipes.PRESSURE_ZONE, FogObjectPropertyType.String));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pipes.PRESSURE_ZONE_LOCK, FogObjectPropertyType.Bool));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pipes.TAG, FogObjectPropertyType.String));
			AddProperty(new InternalProperty(EpanetStructureConstants.Pipes.BULK_COEFF, FogObjectPropertyType.Double));
			AddProperty(new InternalProperty(EpanetStructureConstants.Pipes.WALL_COEFF, FogObjectPropertyType.Double));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pipes.DATA_ORIGIN_SOURCE, FogObjectPropertyType.UShort));

			AddProperty(new CalculatedProperty(MEASURE_FLOW, FogObjectPropertyType.Double));
			
			// Extra pipe info for network calibration
			AddProperty(new InternalProperty(EpanetStructureConstants.Pipes.CALIBRATION_PRESSURE_CG, FogObjectPropertyType.String));
			AddProperty(new InternalProperty(EpanetStructureConstants.Pipes.CALIBRATION_FLOW, FogObjectPropertyType.String));
			AddProperty(new InternalProperty(EpanetStructureConstants.Pipes.CALIBRATION_VELOCITY, FogObjectPropertyType.String));
			AddProperty(new InternalProperty(EpanetStructureConstants.Pipes.CALIBRATION_QUALITY, FogObjectPropertyType.String));

			// External properties are the comment, status, and the data origin source of the Associated Valve
            AddProperty(new ExternalProperty(VALVE_COMMENT, FogObjectPropertyType.String, 
				EpanetStructureConstants.Valves.ELEMENT_NAME, EpanetStructureConstants.Valves.COMMENT));
			AddProperty(new ExternalProperty(VALVE_STATUS, FogObjectPropertyType.UShort,
				EpanetStructureConstants.Valves.ELEMENT_NAME, EpanetStructureConstants.Valves.STATUS));
			AddProperty(new ExternalProperty(VALVE_DATA_ORIGIN_SOURCE, FogObjectPropertyType.UShort,
				EpanetStructureConstants.Valves.ELEMENT_NAME, EpanetStructureConstants.Valves.DATA_ORIGIN_SOURCE));
			
			InitReplacingNulls();
		}

		/// <summary>
		/// Finds the valve whose ID equals this pipe's ID, since valves are keyed by PIPE_ID. For
		/// each external property sourced from the valve group, it feeds the valve's current value
		/// through OnObjectValueChanged. If no such valve exists, nothing changes.
		/// </summary>
		public void LocateValveLinks()
		{
			IFogObjectGroup valveGroup = Group.GroupFactory.GetGroup(EpanetStructureConstants.Valves.ELEMENT_NAME);

			IFogObject valveObject = valveGroup.GetObject(ID);
			if (valveObject != null)
			{
				foreach (IObjectProperty property in ExternallyInitializedProperties)
				{
					IExternalPropertyValueSource valueSource = (IExternalPropertyValueSource)property.ValueSource;
					if (valveObject.Group.GroupName == valueSource.GroupName)
					{
						OnObjectValueChanged(property.Name, valveObject.GetValue(valueSource.PropertyName));
					}
				}
			}
		}

		/// <summary>
		/// Writes the pipe's own FROM_LEVEL. The manhole copy happens in SetValueNoValidation when
		/// the FROM_LEVEL branch runs.
		/// </summary>
		public void UpdateFromElevation(double? value)
		{
			SetValue(StructureConstants.Pipes.FROM_LEVEL, value);
		}

		public void UpdateToElevation(double? value)
		{
			SetValue(StructureConstants.Pipes.TO_LEVEL, value);
		}

		protected override IFogObjectControl InstantiateControl()
		{
			return new EpanetPipeControl(this, Group.GroupName, Group.GroupFactory);
		}

		#region IFogObject Implementation
		/// <summary>
		/// FROM_MANHOLE_ELEVATION and TO_MANHOLE_ELEVATION are not stored separately. They read the
		/// pipe's FROM_LEVEL and TO_LEVEL.
		/// </summary>
		public override object GetValue(string sName)
		{
			if (sName == EpanetStructureConstants.Pipes.FROM_MANHOLE_ELEVATION)
			{
				return GetValue(StructureConstants.Pipes.FROM_LEVEL);
			}
			if (sName == EpanetStructureConstants.Pipes.TO_MANHOLE_ELEVATION)
			{
				return GetValue(StructureConstants.Pipes.TO_LEVEL);
			}

			return base.GetValue(sName);
		}

		/// <summary>
		/// Set by SetValueNoValidation when a tracked value really changes. Reset and Store read
		/// them to decide whether to cascade to the manholes, then clear them.
		/// </summary>
		bool IsInnerDiameterChanged { get; set; }
		bool IsFromLevelChanged { get; set; }
		bool IsToLevelChanged { get; set; }
		bool IsFromStatusChanged { get; set; }
		bool IsToStatusChanged { get; set; }

		/// <summary>
		/// Does nothing when the new value equals the current one, and this check also ends the
		/// DIAMETER/INNER_DIAMETER round trip. The flags are computed before
		/// base.SetValueNoValidation because they compare against the old value still held.
		/// </summary>
		public override void SetValueNoValidation(string sName, object value)
		{
			if (!CommonUtils.AreObjectsEqual(GetValue(sName), value))
			{
				if (sName == EpanetStructureConstants.Pipes.FROM_MANHOLE_ELEVATION)
				{
					SetValue(StructureConstants.Pipes.FROM_LEVEL, value);
				}
				if (sName == EpanetStructureConstants.Pipes.TO_MANHOLE_ELEVATION)
				{
					SetValue(StructureConstants.Pipes.TO_LEVEL, value);
				}
				if (sName == EpanetStructureConstants.Pipes.INNER_DIAMETER)
				{
					if (Convert.ToDouble(value) != Convert.ToDouble(GetValue(sName)))
						IsInnerDiameterChanged = true;
				}
				// This else-if chain is separate from the INNER_DIAMETER check above, so at most
				// one of the level and status flags is set per call.
				if (sName == StructureConstants.Pipes.FROM_LEVEL)
				{
					if (Convert.ToDouble(value) != Convert.ToDouble(GetValue(sName)))
						IsFromLevelChanged = true;
				}
				else if (sName == StructureConstants.Pipes.FROM_STATUS)
				{
					if (Convert.ToInt16(value) != Convert.ToInt16(GetValue(sName)))
						IsFromStatusChanged = true;
				}
				else if (sName == StructureConstants.Pipes.TO_LEVEL)
				{
					if (Convert.ToDouble(value) != Convert.ToDouble(GetValue(sName)))
						IsToLevelChanged = true;
				}
				else if (sName == StructureConstants.Pipes.TO_STATUS)
				{
					if (Convert.ToInt16(value) != Convert.ToInt16(GetValue(sName)))
						IsToStatusChanged = true;
				}
				// The stored write comes after the flag checks and before the propagation below,
				// so linked writes see the new value.
				base.SetValueNoValidation(sName, value);

				IFogObjectGroup manholeGroup = Structure[StructureConstants.Manholes.ELEMENT_NAME].FogObjectGroup;
				if (sName == StructureConstants.Pipes.FROM_LEVEL)
				{
					// The end manhole is located through FROM_MANHOLE_ID. If it is missing, the
					// level stays only on the pipe.
					IFogObject fromManhole = manholeGroup.GetObject((string)GetValue(StructureConstants.Pipes.FROM_MANHOLE_ID));
					if (fromManhole != null)
						fromManhole.SetValue(EpanetStructureConstants.Manholes.ELEVATION, value);
				}
				else if (sName == StructureConstants.Pipes.FROM_STATUS)
				{
					IFogObject fromManhole = manholeGroup.GetObject((string)GetValue(StructureConstants.Pipes.FROM_MANHOLE_ID));
					if (fromManhole != null)
						fromManhole.SetValue(EpanetStructureConstants.Manholes.ELEVATION_STATUS, value);
				}
				// A second chain, so that a TO_ or diameter name is handled even after the FROM_
				// chain above.
				if (sName == StructureConstants.Pipes.TO_LEVEL)
				{
					IFogObject toManhole = manholeGroup.GetObject((string)GetValue(StructureConstants.Pipes.TO_MANHOLE_ID));
					if (toManhole != null)
						toManhole.SetValue(EpanetStructureConstants.Manholes.ELEVATION, value);
				}
				else if (sName == StructureConstants.Pipes.TO_STATUS)
				{
					IFogObject toManhole = manholeGroup.GetObject((string)GetValue(StructureConstants.Pipes.TO_MANHOLE_ID));
					if (toManhole != null)
						toManhole.SetValue(EpanetStructureConstants.Manholes.ELEVATION_STATUS, value);
				}
				else if (sName == StructureConstants.Pipes.DIAMETER)
                {
                    // INNER_DIAMETER is DIAMETER times 1000, for example 0.15 becomes 150. That
                    // write calls back here with DIAMETER = 150 / 1000 = 0.15, which is equal to
                    // the stored value and stops. A null value is passed through unchanged.
                    SetValue(EpanetStructureConstants.Pipes.INNER_DIAMETER, CommonUtils.IsNull(value) ? value : ((double)value * 1000.0));
				}
				else if (sName == EpanetStructureConstants.Pipes.INNER_DIAMETER)
				{
					// The reverse conversion: an INNER_DIAMETER of 200 sets DIAMETER to 0.2.
					SetValue(StructureConstants.Pipes.DIAMETER, CommonUtils.IsNull(value) ? value : ((double)value / 1000.0));

					// Update both elevations to get the cut linked to the new inner diameter
					IList<IFogObject> assocManholes = GetAssociatedObjects(StructureConstants.Manholes.ELEMENT_NAME);
					foreach (IFogObject obj in assocManholes)
					{
						// The first write always differs from the original value (0.0 when it was
						// null, otherwise null). Because of that, restoring the original counts as
						// a real change instead of being skipped as equal.
						object originalValue = obj.GetValue(EpanetStructureConstants.Manholes.ELEVATION);
						obj.SetValue(EpanetStructureConstants.Manholes.ELEVATION, originalValue == null ? (object)0.0 : null);
						obj.SetValue(EpanetStructureConstants.Manholes.ELEVATION, originalValue);
					}
				}
			}
		}

		/// <summary>
		/// For the pipe group, adds every other pipe that shares an end manhole with this one,
		/// skipping this pipe and duplicates. For example, pipe A runs M1 to M2, M1 holds A and B,
		/// and M2 holds A and C, so B and C are added to the base list.
		/// </summary>
		public override IList<IFogObject> GetGeometricallyLinkedObjects(string sGroupName)
		{
			IList<IFogObject> list = base.GetGeometricallyLinkedObjects(sGroupName);
			if (sGroupName == StructureConstants.Pipes.ELEMENT_NAME)
			{
				IList<IFogObject> assoc = GetAssociatedObjects(StructureConstants.Manholes.ELEMENT_NAME);
				foreach (IFogObject o in assoc)
				{
					IList<IFogObject> oo = o.GetAssociatedObjects(StructureConstants.Pipes.ELEMENT_NAME);
					if (oo.Contains(this))
					{
						oo.Remove(this);
					}
					foreach (IFogObject ob in oo)
					{
						if (!list.Contains(ob))
						{
							list.Add(ob);
						}
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Shared by Reset and Store. A nested call to either one while one is running returns at
		/// once, for example when a manhole or valve being reset or stored reaches back to this
		/// pipe.
		/// </summary>
		private bool m_saving = false;
		public override void Reset()
		{
			if (m_saving)
				return;
			m_saving = true;
			try
			{

				try
				{
			
					// Manholes are reset only when a tracked field changed. Any exception here is
					// swallowed, so the valve handling below still runs.
					if (IsInnerDiameterChanged || IsFromLevelChanged || IsToLevelChanged || IsFromStatusChanged || IsToStatusChanged)
					{
						IList<IFogObject> assocManholes = GetAssociatedObjects(StructureConstants.Manholes.ELEMENT_NAME);
						foreach (IFogObject obj in assocManholes)
						{
							obj.Group.ResetObject(obj);
						}
					}
				}
				catch (System.Exception)
				{
				}

				// Valves that are Modified or New are not reset. The last one found is passed to
				// UpdateExternalPropertiesByObject, and every other valve is reset. If none
				// qualifies, null is passed.
				IList<IFogObject> assoc = GetAllAssociatedValves(this);
				IFogObject agreOneModified = null;
				foreach (IFogObject obj in assoc)
				{
					if (obj.Status == FogObjectStatus.Modified || obj.Status == FogObjectStatus.New)
						agreOneModified = obj;
					else
						obj.Group.ResetObject(obj);
				}

				UpdateExternalPropertiesByObject(agreOneModified);
			
				// The flags are cleared only after base.Reset. The reentry guard is always cleared.
				base.Reset();

				IsInnerDiameterChanged = false;
				IsFromLevelChanged = false; IsToLevelChanged = false;
	            IsFromStatusChanged = false; IsToStatusChanged = false;
			}
			finally
			{
				m_saving = false;
			}
		}

		/// <summary>
		/// A re-entrant call returns true without storing anything.
		/// </summary>
		public override bool Store()
		{
			if (m_saving)
				return m_saving;
			m_saving = true;
			try
			{

				try
				{
					if (IsInnerDiameterChanged || IsFromLevelChanged || IsToLevelChanged || IsFromStatusChanged || IsToStatusChanged)
					{
						IList<IFogObject> assocManholes = GetAssociatedObjects(StructureConstants.Manholes.ELEMENT_NAME);
						foreach (IFogObject obj in assocManholes)
						{
							obj.Group.StoreObject(obj);
						}
					}
				}
				catch (System.Exception)
				{
				}

				IList<IFogObject> assoc = GetAllAssociatedValves(this);
				IFogObject agreOneModified = null;
				foreach (IFogObject obj in assoc)
				{
					if (obj.Status == FogObjectStatus.Modified || obj.Status == FogObjectStatus.New)
						agreOneModified = obj;
					else
						obj.Group.StoreObject(obj);
				}
				// Before storing the chosen Modified or New valve, the pipe's valve-sourced
				// property values are written back into it, so edits made on the pipe reach the
				// valve.
				if (agreOneModified != null)
				{
	                foreach (IObjectProperty property in ExternallyInitializedProperties)
					{
						IExternalPropertyValueSource valueSource = (IExternalPropertyValueSource)property.ValueSource;
						if (valueSource.GroupName == EpanetStructureConstants.Valves.ELEMENT_NAME)
						{
							agreOneModified.SetValue(valueSource.PropertyName, property.Value);
						}
					}
					agreOneModified.Group.StoreObject(agreOneModified);
				}

				// The base Store result is returned once this method gets this far.
				bool stored = base.Store();

				IsInnerDiameterChanged = false;
				IsFromLevelChanged = false; IsToLevelChanged = false;
	            IsFromStatusChanged = false; IsToStatusChanged = false;
	            return stored;
			}
			finally
			{
				m_saving = false;
			}
		}

		/// <summary>
		/// Merges the associated valves with New valves whose non-null ID equals the pipe's ID,
		/// because those may not be associated yet. It then keeps only the Modified or New valves
		/// in a new list.
		/// </summary>
		public static IList<IFogObject> GetAssociatedValves(IFogObject pipe)
		{
			IList<IFogObject> validAssociatedValveObjects = pipe.GetAssociatedObjects(EpanetStructureConstants.Valves.ELEMENT_NAME);

			IFogObjectGroup valveGroup = pipe.Group.GroupFactory.GetGroup(EpanetStructureConstants.Valves.ELEMENT_NAME);

			IEnumerable<IFogObject> allValveObjects = valveGroup.GetObjects(FogObjectStatus.New);
			foreach (IFogObject obj in allValveObjects)
			{
				if (obj.ID != null && obj.ID == pipe.ID && !validAssociatedValveObjects.Contains(obj))
				{
					validAssociatedValveObjects.Add(obj);
				}
			}

			List<IFogObject> validValveObjectsToEdit = new List<IFogObject>();
			foreach (IFogObject obj in validAssociatedValveObjects)
			{
				if (obj.Status == FogObjectStatus.Modified || obj.Status == FogObjectStatus.New)
				{
					validValveObjectsToEdit.Add(obj);
				}
			}
			return validValveObjectsToEdit;
		}

		/// <summary>
		/// Same merge as GetAssociatedValves, but with no status filter and no null-ID check. The
		/// New matches are appended to the list that GetAssociatedObjects returned.
		/// </summary>
		public static IList<IFogObject> GetAllAssociatedValves(IFogObject pipeObject)
		{
			IList<IFogObject> validAssociatedValveObjects = pipeObject.GetAssociatedObjects(EpanetStructureConstants.Valves.ELEMENT_NAME);

			IFogObjectGroup valveGroup = pipeObject.Group.GroupFactory.GetGroup(EpanetStructureConstants.Valves.ELEMENT_NAME);

			IEnumerable<IFogObject> allValveObjects = valveGroup.GetObjects(FogObjectStatus.New);
			foreach (IFogObject obj in allValveObjects)
			{
				if (obj.ID == pipeObject.ID && !validAssociatedValveObjects.Contains(obj))
				{
					validAssociatedValveObjects.Add(obj);
				}
			}
			return validAssociatedValveObjects;
		}

		/// <summary>
		/// Creates a dependent valve only when no Modified or New valve is found. The pipe's
		/// valve-sourced properties are then filled from the new valve, or from their defaults if
		/// creation returned null.
		/// </summary>
		public void CreateValve()
		{
			if (GetAssociatedValves(this).Count == 0)
			{
				IFogObjectGroup valveGroup = Group.GroupFactory.GetGroup(EpanetStructureConstants.Valves.ELEMENT_NAME);

				IFogObject newValve = valveGroup.CreateNewDependentObject(this);

				foreach (IObjectProperty property in ExternallyInitializedProperties)
				{
					IExternalPropertyValueSource valueSource = (IExternalPropertyValueSource)property.ValueSource;
					if (valueSource.GroupName == EpanetStructureConstants.Valves.ELEMENT_NAME)
					{
						SetValue(property.Name, newValve == null ? property.DefaultValue : newValve.GetValue(valueSource.PropertyName));
					}
				}
			}
		}
		#endregion

        /// <summary>
        /// The pre-conversion state is saved before dialogs owning this pipe are closed and the
        /// conversion runs. An info dialog is then shown for the returned target.
        /// </summary>
        public void ConvertTo(string groupName)
        {
            EpanetPipeConversionStrategy strategy = new EpanetPipeConversionStrategy() { Source = this, TargetGroupName = groupName };
            strategy.SavePreConversionState();
            CloseAllDialogsOwningObject();
            IFogObject target = strategy.Convert();
            target.ShowNotModalInfoDialog();
        }
	}
}

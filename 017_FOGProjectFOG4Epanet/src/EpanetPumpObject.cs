/*
 * Models an EPANET pump that lives as a dependent object of a pipe, and keeps two related stores
 * in step with its attributes. Initialize registers the pump's own attributes, curve and pattern
 * references resolved through lookup tables, and pipe attributes read through the pipe element. It
 * then creates the system curve dataset that the curve methods share. Store writes or removes the
 * pair of tank control statements that a single-tank control rule implies before the base store
 * runs, and it can refuse to store. The temporary system curve methods keep a curve that matches a
 * constant pressure lift, passing its id through m_temporaryCurveId, and m_isReset blocks updates
 * while Reset runs.
 */
using System.Collections.Generic;
using FOG.Common;
using FOG.Interfaces;

using FOG.Project.Objects;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Pump object whose parent is a pipe; the pump ID is tied to the pipe ID, and several pipe
    /// attributes are exposed as pump properties.
    /// </summary>
    internal sealed class EpanetPumpObject : FogObject, IEpanetPumpObject
    {
        #region Properties

        /// <summary>
        /// Property name under which the parent pipe's comment is exposed on the pump, so it stays
        /// apart from the pump's own comment property.
        /// </summary>
        public const string PIPE_COMMENT = "PipeComment";
        /// <summary>
        /// Name of the calculated property registered in Initialize.
        /// </summary>
        public const string TAG = "Tag";

        /// <summary>
        /// Dataset that inserts, reshapes and deletes system curves; it is created in Initialize
        /// from the project and used by every curve method below.
        /// </summary>
        FOG.Project.FOG4Epanet.Objects.Pump.EpanetSystemCurveDataset m_systemCurveDataset;
        /// <summary>
        /// Id of the system curve kept for a constant pressure lift pump, or null when none is
        /// tracked; DeleteTemporarySystemCurve deletes by this id but does not clear it.
        /// </summary>
        string m_temporaryCurveId;
        /// <summary>
        /// True only while Reset runs base.Reset; UpdateTemporarySystemCurve returns at once while
        /// it is set.
        /// </summary>
        bool m_isReset;
        #endregion Properties
        #region Constructor

        /// <summary>
        /// New object is an existing in the datasource
        /// </summary>
        /// <param name="parentGroup">Parent group name of object group</param>
        /// <param name="feature">Associated IFeature for the object, get object attributes from database</param>
        /// <param name="objectGroup">Object group containing the object, contains the object on operation completes</param>
        /// <param name="project">CalveNia of object, the project links object properties to structure elements</param>
        public EpanetPumpObject(string parentGroup, ESRI.ArcGIS.Geodatabase.IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
            : base(parentGroup, feature, objectGroup, project)
        {
            // Properties and the curve dataset must exist before the object is used, so both
            // constructors end here.
            this.Initialize();
        }

        /// <summary>
        /// New object has been added, optionally connected to a parent object
        /// </summary>
        /// <param name="parentObject">Parent object of the new object, if used</param>
        /// <param name="objectGroup">Object group containing the object, contains the object on operation completes</param>
        /// <param name="project">CalveNia of object, the project links object properties to structure elements</param>
        public EpanetPumpObject(IFogObject parentObject, IFogObjectGroup objectGroup, ICalveNia project)
            : base(parentObject, objectGroup, project)
        {
            this.Initialize();
        }

        /// <summary>
        /// Registers every property the pump exposes, builds the system curve dataset, then lets
        /// InitReplacingNulls run once all properties exist.
        /// </summary>
        private void Initialize()
        {
            #region Desired Properties
            // The pump ID is a secondary key linked to the pipe's ID; SetValueNoValidation copies
            // changes to it onto the parent pipe.
            AddProperty(new SecondaryKeyProperty(StructureConstants.Pumps.PUMP_ID, FogObjectPropertyType.ID,
                new ExternalPropertyLink(StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pipes.PIPE_ID)));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pumps.COMMENT, FogObjectPropertyType.Primitive));
            AddProperty(new CalculatedProperty(TAG, FogObjectPropertyType.Primitive));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pumps.INITIAL_STATUS, FogObjectPropertyType.DomainPrimitive));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pumps.TYPE, FogObjectPropertyType.DomainPrimitive));
            // Reference properties carry a lookup table, so their value is a curve ID taken from
            // the tabular data element; the efficiency and pressure lift curves below use the same
            // table.
            var pumpCurve = new InternalProperty(EpanetStructureConstants.Pumps.PUMP_CURVE, FogObjectPropertyType.ReferencePrimitive);
            pumpCurve.LookupTable = new PropertyLookupTable(StructureConstants.TabularData.ELEMENT_NAME, StructureConstants.TabularData.CURVE_ID);
            AddProperty(pumpCurve);
            var effCurve = new InternalProperty(EpanetStructureConstants.Pumps.EFFICIENCY_CURVE, FogObjectPropertyType.ReferencePrimitive);
            effCurve.LookupTable = new PropertyLookupTable(StructureConstants.TabularData.ELEMENT_NAME, StructureConstants.TabularData.CURVE_ID);
            AddProperty(effCurve);
            AddProperty(new InternalProperty(EpanetStructureConstants.Pumps.ENERGY_PRICE, FogObjectPropertyType.Int16));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pumps.POWER, FogObjectPropertyType.Int16));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pumps.PRESSURE_LIFT, FogObjectPropertyType.Int16));
            var pressCurve = new InternalProperty(EpanetStructureConstants.Pumps.PRESSURE_LIFT_CURVE, FogObjectPropertyType.ReferencePrimitive);
            pressCurve.LookupTable = new PropertyLookupTable(StructureConstants.TabularData.ELEMENT_NAME, StructureConstants.TabularData.CURVE_ID);
            AddProperty(pressCurve);
            AddProperty(new InternalProperty(EpanetStructureConstants.Pumps.PUMP_SPEED, FogObjectPropertyType.Int16));
            // Patterns resolve against the time series element, not the curve table; the price
            // pattern below does the same.
            var pattern = new InternalProperty(EpanetStructureConstants.Pumps.PUMP_PATTERN, FogObjectPropertyType.ReferencePrimitive);
            pattern.LookupTable = new PropertyLookupTable(StructureConstants.TimeSeries.ELEMENT_NAME, StructureConstants.TimeSeries.TIME_SERIES_ID);
            AddProperty(pattern);
            AddProperty(new InternalProperty(EpanetStructureConstants.Pumps.CONTROL_RULE, FogObjectPropertyType.DomainPrimitive));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pumps.TANK_ID, FogObjectPropertyType.ID));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pumps.START_LEVEL, FogObjectPropertyType.Int16));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pumps.STOP_LEVEL, FogObjectPropertyType.Int16));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pumps.CONTROL_EDITOR, FogObjectPropertyType.ID));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pumps.DATA_ORIGIN_SOURCE, FogObjectPropertyType.DomainPrimitive));
            var priceCurve = new InternalProperty(EpanetStructureConstants.Pumps.PRICE_PATTERN, FogObjectPropertyType.ReferencePrimitive);
            priceCurve.LookupTable = new PropertyLookupTable(StructureConstants.TimeSeries.ELEMENT_NAME, StructureConstants.TimeSeries.TIME_SERIES_ID);
            AddProperty(priceCurve);
            AddProperty(new InternalProperty(EpanetStructureConstants.Pumps.CALIBRATION_FLOW, FogObjectPropertyType.ID));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pumps.CALIBRATION_HEAD_GAIN, FogObjectPropertyType.ID));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pumps.CALIBRATION_SPEED, FogObjectPropertyType.ID));
            AddProperty(new InternalProperty(EpanetStructureConstants.Pumps.CALIBRATION_QUALITY, FogObjectPropertyType.ID));

            // External properties name the pipe element and the pipe column, so these values come
            // from the parent pipe rather than from pump columns.
            AddProperty(new ExternalProperty(PIPE_COMMENT, FogObjectPropertyType.Primitive, StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.COMMENT));
            AddProperty(new ExternalProperty(StructureConstants.Pipes.FROM_MANHOLE_ID, FogObjectPropertyType.ID, StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pipes.FROM_MANHOLE_ID));
            AddProperty(new ExternalProperty(StructureConstants.Pipes.TO_MANHOLE_ID, FogObjectPropertyType.ID, StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pipes.TO_MANHOLE_ID));
            AddProperty(new ExternalProperty(StructureConstants.Pipes.FROM_LEVEL, FogObjectPropertyType.Int16, StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pipes.FROM_LEVEL));
            AddProperty(new ExternalProperty(StructureConstants.Pipes.TO_LEVEL, FogObjectPropertyType.Int16, StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pipes.TO_LEVEL));
            AddProperty(new ExternalProperty(EpanetStructureConstants.Pipes.CLIENT_FROM_LEVEL, FogObjectPropertyType.Int16, StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.CLIENT_FROM_LEVEL));
            AddProperty(new ExternalProperty(EpanetStructureConstants.Pipes.CLIENT_TO_LEVEL, FogObjectPropertyType.Int16, StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.CLIENT_TO_LEVEL));
            AddProperty(new ExternalProperty(StructureConstants.Pipes.FROM_STATUS, FogObjectPropertyType.DomainPrimitive, StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pipes.FROM_STATUS));
            AddProperty(new ExternalProperty(StructureConstants.Pipes.TO_STATUS, FogObjectPropertyType.DomainPrimitive, StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pipes.TO_STATUS));
            AddProperty(new ExternalProperty(EpanetStructureConstants.Pipes.FROM_MANHOLE_ELEVATION, FogObjectPropertyType.Primitive, StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.FROM_MANHOLE_ELEVATION));
            AddProperty(new ExternalProperty(EpanetStructureConstants.Pipes.TO_MANHOLE_ELEVATION, FogObjectPropertyType.Primitive, StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.TO_MANHOLE_ELEVATION));
            AddProperty(new ExternalProperty(StructureConstants.Pipes.LENGTH, FogObjectPropertyType.Primitive, StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pipes.LENGTH));
            AddProperty(new ExternalProperty(EpanetStructureConstants.Pipes.MANUAL_LENGTH, FogObjectPropertyType.Primitive, StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.MANUAL_LENGTH));
            AddProperty(new ExternalProperty(EpanetStructureConstants.Pipes.DEMAND_ZONE_LOCK, FogObjectPropertyType.Boolean, StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.DEMAND_ZONE_LOCK));
            AddProperty(new ExternalProperty(EpanetStructureConstants.Pipes.PRESSURE_ZONE_LOCK, FogObjectPropertyType.Boolean, StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.PRESSURE_ZONE_LOCK));
            AddProperty(new ExternalProperty(EpanetStructureConstants.Pipes.YEAR, FogObjectPropertyType.Int32, StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.YEAR));
            #endregion Desired Properties
            #region Internal Objects
            // Created after the properties are registered, because the curve methods read pump
            // properties alongside this dataset.
            m_systemCurveDataset = new Objects.Pump.EpanetSystemCurveDataset(this.Project);
            #endregion Internal Objects

            // Runs last so that it covers every property added above.
            this.InitReplacingNulls();
        }

        #endregion Constructor
        #region Fog4ArcGIS Methods
        protected override IFogObjectControl InstantiateControl()
        {
            // The control gets the group's name and factory, so it works in the same group context
            // as the object.
            return new EpanetPumpControl(this, this.Group.GroupName, this.Group.GroupFactory);
        }
        #endregion Fog4ArcGIS Methods
        #region IEpanetPumpObject Members
        /// <summary>
        /// Converts this pump's pipe into the object group named by groupName and shows the result
        /// without blocking.
        /// </summary>
        public void ConvertTo(string groupName)
        {
            var converter = new Objects.Pipe.EpanetPipeConversionStrategy() { Source = this, TargetGroupName = groupName };
            // The state is saved before dialogs are closed and before conversion, so it records
            // the object as it was before either step.
            converter.SavePreConversionState();
            // Dialogs tied to this object are closed before Convert changes it.
            this.CloseAllDialogsOwningObject();
            var result = converter.Convert();
            result.ShowNotModalInfoDialog();
        }

        #endregion IEpanetPumpObject Members

        #region Overrides of FogObject

        /// <summary>
        /// Adds control statement and system curve upkeep to the base store; returns false without
        /// storing when a single-tank rule lacks a tank or level.
        /// </summary>
        public override bool Store()
        {
            // A void object has its curve and its control statements removed before the base store
            // runs.
            if (this.Status == FogObjectStatus.Void)
            {
                this.DeleteTemporarySystemCurve();
                FOGEpanetControlStatement.DeleteSystemControlStatements(this.Structure, this.ID);
            }
            else if (this.Status == FogObjectStatus.DataStoreResident || this.Status == FogObjectStatus.NonDataStoreResident)
            {
                // Update Open and Close statement when required
                if (this.GetNullableValue<EpanetPumpControlRule>(EpanetStructureConstants.Pumps.CONTROL_RULE) == EpanetPumpControlRule.SingleTankControl &&
                    this.GetNullableValue<EpanetPumpControlRule>(EpanetStructureConstants.Pumps.CONTROL_RULE).HasValue)
                {
                    // Values are read as plain objects and passed on to the control statements as
                    // they are.
                    object pumpID = this.GetValue(StructureConstants.Pumps.PUMP_ID);
                    object tankID = this.GetValue(EpanetStructureConstants.Pumps.TANK_ID);
                    object startLevel = this.GetValue(EpanetStructureConstants.Pumps.START_LEVEL);
                    object stopLevel = this.GetValue(EpanetStructureConstants.Pumps.STOP_LEVEL);

                    // A single-tank rule needs a tank, a start level and a stop level; if any one
                    // is missing, a warning is shown and base.Store is skipped.
                    if (CommonUtils.IsNull(tankID) || CommonUtils.IsNull(startLevel) || CommonUtils.IsNull(stopLevel))
                    {
                        this.m_appContext.ShowWarningMessage(Properties.Resources.ONE_PARAMETER_IS_NOT_SPECOIFIED_FOR_TANK);
                        return false;
                    }
                    // Control statements are keyed by the pump ID, so nothing is written while the
                    // ID is empty.
                    if (!string.IsNullOrEmpty(this.ID))
                    {
                        // Two statements per pump: with start level 2 and stop level 5, the pump
                        // opens when the tank is below 2 and closes when it is above 5. The key
                        // match ignores case.
                        var rulesToUpdate = new Dictionary<string, FOGEpanetControlStatement[]>(System.StringComparer.CurrentCultureIgnoreCase)
                            { {this.ID, new FOGEpanetControlStatement[]{
                                new FOGEpanetControlStatement(EpanetControlStatementType.IfNode, pumpID, "OPEN", tankID, "BELOW", startLevel),
                                new FOGEpanetControlStatement(EpanetControlStatementType.IfNode, pumpID, "CLOSED", tankID, "ABOVE", stopLevel),
                                } } };

                        // Only this pump's ID is in the dictionary, so only its statements are
                        // replaced.
                        FOGEpanetControlStatement.UpdateSystemControlStatements(this.Project, rulesToUpdate, true);
                    }
                }
                else if (this.GetNullableStoredValue<EpanetPumpControlRule>(EpanetStructureConstants.Pumps.CONTROL_RULE) == EpanetPumpControlRule.SingleTankControl &&
                    this.GetNullableStoredValue<EpanetPumpControlRule>(EpanetStructureConstants.Pumps.CONTROL_RULE).HasValue)
                {
                    // The stored rule was single-tank but the current rule is not, so the
                    // statements written earlier for this pump are removed.
                    FOGEpanetControlStatement.DeleteSystemControlStatements(this.Structure, this.ID);
                }
            }
            return base.Store();
        }
        /// <summary>
        /// Undoes unsaved changes, then rebuilds the temporary system curve inside its own edit
        /// operation.
        /// </summary>
        public override void Reset()
        {
            // base.Reset restores values, and setting this flag first makes
            // UpdateTemporarySystemCurve do nothing during that restore.
            m_isReset = true;
            // A pump that was never stored is being dropped, so its parent pipe's type is set back
            // to a plain pipe and the pipe is stored.
            if (this.Status == FogObjectStatus.NonDataStoreResident)
            {
                var pipe = this.Parent;
                if (pipe != null)
                {
                    ((IFOGDynamicObject)pipe).SetValue(StructureConstants.Pipes.TYPE, (short)EpanetPipeStructureType.Pipe);
                    pipe.Group.StoreObject(pipe);
                }
            }
            
            base.Reset();
            m_isReset = false;

            // The curve is rebuilt in its own edit operation, named for undo and redo; if it
            // fails, the edit is aborted and the exception is not passed on.
            var editOparation = FogWorkspaceEditingOperation.Create(((IFogDbContext)this.Project.Structure).Workspace);
            try
            {
                editOparation.StartEditing();
                ResetTemporarySystemCurve();
                editOparation.StopEditing(Properties.Resources.UNDO_REDO_UPDATE_SYSTEM_CURVE);
            }
            catch (System.Exception)
            {
                editOparation.AbortEditing();
            }
        }

        /// <summary>
        /// Drops the tracked curve and, for a constant pressure lift pump, inserts a curve under
        /// the stored curve ID using the current lift, or 0 when no lift is set.
        /// </summary>
        private void ResetTemporarySystemCurve()
        {
            if (m_temporaryCurveId != null)
            {
                this.DeleteTemporarySystemCurve();
                m_temporaryCurveId = null;
            }
            // After the block above m_temporaryCurveId is always null, so this block always runs.
            if (m_temporaryCurveId == null)
            {
                if (this.GetNullableValue<EpanetPumpType>(EpanetStructureConstants.Pumps.TYPE) == EpanetPumpType.ConstantPressureLift &&
                    this.GetNullableValue<EpanetPumpType>(EpanetStructureConstants.Pumps.TYPE).HasValue)
                {
                    // The stored curve ID is used, not the current one, because Reset has just put
                    // values back; a missing pressure lift becomes 0.
                    m_systemCurveDataset.InsertSystemCurve(this.GetStoredValue<string>(EpanetStructureConstants.Pumps.PRESSURE_LIFT_CURVE), this.GetNullableValue<double>(EpanetStructureConstants.Pumps.PRESSURE_LIFT) ?? 0);
                }
            }
        }

        /// <summary>
        /// After the base sets the value, a change to the pump ID is copied to the parent pipe's ID
        /// without validation, keeping the linked key matched.
        /// </summary>
        public override void SetValueNoValidation(string valueName, object value)
        {
            base.SetValueNoValidation(valueName, value);
            if (valueName == StructureConstants.Pumps.PUMP_ID)
            {
                var dynObject = base.Parent;
                if (dynObject != null)
                {
                    ((IFOGDynamicObject)dynObject).SetValueNoValidation(StructureConstants.Pipes.PIPE_ID, value);
                }
            }
        }
        /// <summary>
        /// Brings the temporary system curve in line with the pump's type and pressure lift, then
        /// writes the resulting curve ID into the pressure lift curve property.
        /// </summary>
        public void UpdateTemporarySystemCurve()
        {
            // Curve rows are only written while the project workspace is being edited.
            if (!m_appContext.IsWorkspaceInEditState(((IFogDbContext)this.Project.Structure).Workspace))
                return;
            if (m_isReset)
                return;
            // The returned ID becomes both the tracked ID and the property value, so a null result
            // clears both.
            m_temporaryCurveId = SynchronizeTemporarySystemCurveWithPumpProperties();
            base.SetValue(EpanetStructureConstants.Pumps.PRESSURE_LIFT_CURVE, m_temporaryCurveId);
        }

        /// <summary>
        /// Returns the curve ID that should follow from the current type, lift and curve ID,
        /// inserting, reshaping or deleting curves on the way.
        /// </summary>
        private string SynchronizeTemporarySystemCurveWithPumpProperties()
        {
            var curveId = base.GetValue<string>(EpanetStructureConstants.Pumps.PRESSURE_LIFT_CURVE);
            var pressureLift = base.GetNullableValue<double>(EpanetStructureConstants.Pumps.PRESSURE_LIFT);
            var pumpType = base.GetNullableValue<EpanetPumpType>(EpanetStructureConstants.Pumps.TYPE);
            // For a constant pressure lift pump, curve "C1" with lift 25 is reshaped to 25 and
            // "C1" is returned; if the lift is cleared, "C1" is deleted and null is returned.
            if (pumpType == EpanetPumpType.ConstantPressureLift && pumpType.HasValue)
            {
                if (curveId != null)
                {
                    if (!pressureLift.HasValue)
                        m_systemCurveDataset.DeleteSystemCurve(curveId);
                    else
                        m_systemCurveDataset.UpdateSystemCurveShape(curveId, pressureLift.Value);
                    return pressureLift.HasValue ? curveId : null;
                }
                else if (pressureLift.HasValue)
                {
                    // With no curve yet and a lift set, a new curve is inserted with a null ID and
                    // the ID that the dataset returns is used.
                    return m_systemCurveDataset.InsertSystemCurve(null, pressureLift.Value);
                }
            }
            else if (curveId != null)
            {
                // For any other pump type an existing curve ID leads to deleting the tracked
                // curve, which is held in m_temporaryCurveId rather than curveId.
                DeleteTemporarySystemCurve();
                return null;
            }
            // Reached when nothing changed (constant pressure lift with no curve and no lift, or
            // another type with no curve), so the tracked ID is kept.
            return m_temporaryCurveId;
        }

        /// <summary>
        /// Deletes the tracked curve when its ID is not empty; clearing the ID is left to the
        /// caller.
        /// </summary>
        public void DeleteTemporarySystemCurve()
        {
            if (!string.IsNullOrEmpty(m_temporaryCurveId))
            {
                m_systemCurveDataset.DeleteSystemCurve(m_temporaryCurveId);
            }
        }
        #endregion Overrides of FogObject


    }
}

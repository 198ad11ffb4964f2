/*
 * Defines a control-valve record that sits on a pipe, combining its own valve fields with fields
 * read from the pipe it belongs to. A valve is built either from a stored feature or as a new
 * dependent of a parent pipe object. Both paths run Initialize to register the same property set,
 * and the dependent path also copies the pipe's data-origin value. The valve's ID is tied to the
 * pipe's ID, both through the linked key property and by SetValueNoValidation pushing any new ID
 * onto the parent. ConvertTo hands the object to a pipe conversion strategy, and Reset writes a
 * type value back to the parent pipe while the valve is still new.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

using FOG.Project.Objects;
using FOG.Project.FOG4Epanet.Objects.Pipe;

/// <summary>
/// FOG4Epanet ControlValveObject.
/// </summary>
namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// EpanetControlValveObject
    /// </summary>
    internal sealed class EpanetControlValveObject : FogObject
    {
        #region Declarations

        /// <summary>
        /// PIPE_COMMENT.
        /// </summary>
        public const string PIPE_COMMENT = "PipeComment";

        #endregion //Declarations

        #region Constructors

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="parentGroup"></param>
        /// <param name="feature"></param>
        /// <param name="objectGroup"></param>
        /// <param name="project"></param>
        public EpanetControlValveObject(string parentGroup,
                                      IFeature feature,
                                      IFogObjectGroup objectGroup,
                                      ICalveNia project)
            : base(parentGroup, feature, objectGroup, project)
        {
            // Registers the property set for a valve loaded from an existing feature; nothing is
            // copied from a parent on this path.
            Initialize();
        }

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="parentObject"></param>
        /// <param name="objectGroup"></param>
        /// <param name="project"></param>
        public EpanetControlValveObject(IFogObject parentObject,
                                      IFogObjectGroup objectGroup,
                                      ICalveNia project)
            : base(parentObject, objectGroup, project)
        {
            // Registers the properties before the next line writes one of them.
            Initialize();
            // A newly created valve inherits its data origin from the parent pipe. The direct cast
            // throws InvalidCastException if the parent does not implement IFOGDynamicObject, and
            // a null parent fails here with NullReferenceException.
            SetValue(EpanetStructureConstants.ControlValves.DATA_ORIGIN_SOURCE, ((IFOGDynamicObject)parentObject).GetValue(EpanetStructureConstants.Pipes.DATA_ORIGIN_SOURCE));
        }

        #region Privates

        /// <summary>
        /// Initialize the properties.
        /// </summary>
        private void Initialize()
        {
            // The valve key is an integer declared as linked to the pipe's PIPE_ID.
            // SetValueNoValidation keeps the two values in step whenever the key changes.
            AddProperty(new SecondaryKeyProperty(EpanetStructureConstants.ControlValves.CONTROL_VALVE_ID, FogObjectPropertyType.Integer,
                                             new ExternalPropertyLink(StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pipes.PIPE_ID)));
            // The internal properties that follow are held on the valve record itself. They
            // include one setting per valve type (pressure for PRV, PSV and PBV, flow for FCV,
            // loss coefficient for TCV), plus status and calibration fields.
            AddProperty(new InternalProperty(EpanetStructureConstants.ControlValves.DATA_ORIGIN_SOURCE, FogObjectPropertyType.TextDialog));
            AddProperty(new InternalProperty(EpanetStructureConstants.ControlValves.VALVE_TYPE, FogObjectPropertyType.TextDialog));
            AddProperty(new InternalProperty(EpanetStructureConstants.ControlValves.COMMENT, FogObjectPropertyType.Integer));
            AddProperty(new InternalProperty(EpanetStructureConstants.ControlValves.PRV_PRESSURE, FogObjectPropertyType.Double));
            AddProperty(new InternalProperty(EpanetStructureConstants.ControlValves.PSV_PRESSURE, FogObjectPropertyType.Double));
            AddProperty(new InternalProperty(EpanetStructureConstants.ControlValves.PBV_PRESSURE, FogObjectPropertyType.Double));
            AddProperty(new InternalProperty(EpanetStructureConstants.ControlValves.FCV_FLOW, FogObjectPropertyType.Double));
            AddProperty(new InternalProperty(EpanetStructureConstants.ControlValves.TCV_LOSS_COEFF, FogObjectPropertyType.Double));
            // The GPV head-loss curve is stored as a curve ID and resolved through a lookup table
            // over the tabular-data element keyed by CURVE_ID. It is the only property here given
            // a lookup table.
            var gpvHeadLossCurve = new InternalProperty(EpanetStructureConstants.ControlValves.GPV_HEAD_LOSS_CURVE_ID, FogObjectPropertyType.Dataframe);
            gpvHeadLossCurve.LookupTable = new PropertyLookupTable(StructureConstants.TabularData.ELEMENT_NAME, StructureConstants.TabularData.CURVE_ID);
            AddProperty(gpvHeadLossCurve);
            AddProperty(new InternalProperty(EpanetStructureConstants.ControlValves.FIXED_STATUS, FogObjectPropertyType.TextDialog));
            AddProperty(new InternalProperty(EpanetStructureConstants.ControlValves.CALIBRATION_FLOW, FogObjectPropertyType.Integer));
            AddProperty(new InternalProperty(EpanetStructureConstants.ControlValves.CALIBRATION_VELOCITY, FogObjectPropertyType.Integer));
            AddProperty(new InternalProperty(EpanetStructureConstants.ControlValves.CALIBRATION_HEAD_LOSS, FogObjectPropertyType.Integer));
            AddProperty(new InternalProperty(EpanetStructureConstants.ControlValves.CALIBRATION_QUALITY, FogObjectPropertyType.Integer));
            // Every property from here on is external, taking its value from the named field of
            // the Pipes element. The pipe's comment field is exposed under the local name
            // PIPE_COMMENT.
            AddProperty(new ExternalProperty(PIPE_COMMENT, FogObjectPropertyType.Integer, StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.COMMENT));
            AddProperty(new ExternalProperty(EpanetStructureConstants.Pipes.INNER_DIAMETER, FogObjectPropertyType.Double, StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.INNER_DIAMETER));
            AddProperty(new ExternalProperty(StructureConstants.Pipes.FROM_MANHOLE_ID, FogObjectPropertyType.Integer, StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pipes.FROM_MANHOLE_ID));
            AddProperty(new ExternalProperty(StructureConstants.Pipes.TO_MANHOLE_ID, FogObjectPropertyType.Integer, StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pipes.TO_MANHOLE_ID));
            AddProperty(new ExternalProperty(StructureConstants.Pipes.FROM_LEVEL, FogObjectPropertyType.Double, StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pipes.FROM_LEVEL));
            AddProperty(new ExternalProperty(StructureConstants.Pipes.TO_LEVEL, FogObjectPropertyType.Double, StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pipes.TO_LEVEL));
            AddProperty(new ExternalProperty(EpanetStructureConstants.Pipes.CLIENT_FROM_LEVEL, FogObjectPropertyType.Double, StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.CLIENT_FROM_LEVEL));
            AddProperty(new ExternalProperty(EpanetStructureConstants.Pipes.CLIENT_TO_LEVEL, FogObjectPropertyType.Double, StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.CLIENT_TO_LEVEL));
            AddProperty(new ExternalProperty(StructureConstants.Pipes.FROM_STATUS, FogObjectPropertyType.TextDialog, StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pipes.FROM_STATUS));
            AddProperty(new ExternalProperty(StructureConstants.Pipes.TO_STATUS, FogObjectPropertyType.TextDialog, StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pipes.TO_STATUS));
            // For the two manhole elevations, the pipe-side field names are literal strings rather
            // than constants, so renaming those pipe fields means editing these two lines.
            AddProperty(new ExternalProperty(EpanetStructureConstants.Pipes.FROM_MANHOLE_ELEVATION, FogObjectPropertyType.Double, StructureConstants.Pipes.ELEMENT_NAME, "FromManholeElevation"));
            AddProperty(new ExternalProperty(EpanetStructureConstants.Pipes.TO_MANHOLE_ELEVATION, FogObjectPropertyType.Double, StructureConstants.Pipes.ELEMENT_NAME, "ToManholeElevation"));
            AddProperty(new ExternalProperty(EpanetStructureConstants.Pipes.LOSS_COEFF, FogObjectPropertyType.Double, StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.LOSS_COEFF));
            AddProperty(new ExternalProperty(StructureConstants.Pipes.LENGTH, FogObjectPropertyType.Double, StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.Pipes.LENGTH));
            AddProperty(new ExternalProperty(EpanetStructureConstants.Pipes.MANUAL_LENGTH, FogObjectPropertyType.Double, StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.MANUAL_LENGTH));
            AddProperty(new ExternalProperty(EpanetStructureConstants.Pipes.MATERIAL, FogObjectPropertyType.Integer, StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.MATERIAL));
            AddProperty(new ExternalProperty(EpanetStructureConstants.Pipes.NOMINAL_DIAMETER, FogObjectPropertyType.Double, StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.NOMINAL_DIAMETER));
            AddProperty(new ExternalProperty(EpanetStructureConstants.Pipes.DEMAND_ZONE_LOCK, FogObjectPropertyType.True_or_False, StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.DEMAND_ZONE_LOCK));
            AddProperty(new ExternalProperty(EpanetStructureConstants.Pipes.PRESSURE_ZONE_LOCK, FogObjectPropertyType.True_or_False, StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.PRESSURE_ZONE_LOCK));
            AddProperty(new ExternalProperty(EpanetStructureConstants.Pipes.YEAR, FogObjectPropertyType.Short, StructureConstants.Pipes.ELEMENT_NAME, EpanetStructureConstants.Pipes.YEAR));

            // Runs only after the full property list above has been registered.
            InitReplacingNulls();
        }

        #endregion

        /// <summary>
        /// InstantiateControl().
        /// </summary>
        /// <returns></returns>
        protected override IFogObjectControl InstantiateControl()
        {
            // Creates the editing control for this valve, passing it the owning group's name and
            // factory.
            return new EpanetControlValveControl(this, Group.GroupName, Group.GroupFactory);
        }

        /// <summary>
        /// Converts this valve into an object of the group named by groupName through the pipe
        /// conversion strategy, then opens the result's information dialog without blocking.
        /// </summary>
        public void ConvertTo(String groupName)
        {
            EpanetPipeConversionStrategy _objectGroup = new EpanetPipeConversionStrategy()
            {
                Source = this,
                TargetGroupName = groupName,
            };
            // The pre-conversion state is saved before any dialog is closed or the conversion
            // runs.
            _objectGroup.SavePreConversionState();
            // Closes every dialog owned by this object before the conversion starts.
            CloseAllDialogsOwningObject();
            IFogObject _targetObject = _objectGroup.Convert();
            // The dialog shown belongs to the object returned by Convert, not to this valve.
            _targetObject.ShowNotModalInfoDialog();
        }
        public override void Reset()
        {
            // Only a new valve that has a parent pipe touches the parent; existing valves and
            // valves without a parent go straight to the base reset.
            if ((Status == FogObjectStatus.New) && (Parent != null))
            {
                // Writes TYPE = 1 on the parent pipe and stores the parent through its own group
                // before the valve itself is reset.
                Parent.SetValue(StructureConstants.Pipes.TYPE, (short)1);
                Parent.Group.StoreObject(Parent);
            }
            // The base reset runs last, after any parent update.
            base.Reset();
        }

        public override void SetValueNoValidation(string valueName, object value)
        {
            // The valve's own value is written first, so it changes even when there is no parent
            // to mirror it to.
            base.SetValueNoValidation(valueName, value);
            // Only the key is mirrored. For example, setting CONTROL_VALVE_ID to 42 also sets the
            // parent's PIPE_ID to 42, keeping the one-to-one pipe association declared by the
            // group consistent.
            if (valueName == EpanetStructureConstants.ControlValves.CONTROL_VALVE_ID)
            {
                IFogObject parent = Parent;
                if (parent != null)
                {
                    parent.SetValueNoValidation(StructureConstants.Pipes.PIPE_ID, value);
                }
            }
        }
        #endregion //Constructors

    }//class EpanetControlValveObject
}//namespace FOG.Project.FOG4Epanet

/*
 * Models a tank that extends a manhole record. It declares its own tank attributes, reads several
 * manhole attributes through external properties, and writes back into the parent manhole when the
 * tank id, bottom elevation or maximum level changes. Both constructors call Initialize to
 * register the property set; the dependent constructor then copies quality and data-origin values
 * from the parent manhole. ConvertTo passes the object to a manhole conversion strategy. Reset
 * restores two manhole fields on the parent, and stores that parent, before the base reset when
 * the tank is still temporary.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Objects.Manhole;
using FOG.Project.Objects;
using System;

namespace FOG.Project.FOG4Epanet
{
    internal sealed class EpanetTankObject : FogObject
    {
        /// <summary>
        /// Builds a tank for an existing feature of parentGroup; it only registers the property set
        /// and copies nothing from a parent object.
        /// </summary>
        public EpanetTankObject(string parentGroup,
            IFeature feature, IFogObjectGroup objectGroup, ICalveNia project)
            : base(parentGroup, feature, objectGroup, project)
        {
            Initialize();
        }

        /// <summary>
        /// Builds a new tank under parentObject. Initialize has to run before the SetValue calls,
        /// because they write to tank properties that exist only once Initialize has added them.
        /// </summary>
        public EpanetTankObject(IFogObject parentObject,
            IFogObjectGroup objectGroup, ICalveNia project)
            : base(parentObject, objectGroup, project)
        {
            Initialize();
            // Each of the three values is copied from the manhole field with the same meaning, so
            // a new tank starts with the manhole's initial quality, source quality and data
            // origin.
            SetValue(
                EpanetStructureConstants.Tanks.INITIAL_QUALITY,
                parentObject.GetValue(
                    EpanetStructureConstants.Manholes.INITIAL_QUALITY));
            SetValue(
                EpanetStructureConstants.Tanks.INITIAL_SOURCE_QUALITY,
                parentObject.GetValue(
                    EpanetStructureConstants.Manholes.INITIAL_SOURCE_QUALITY));
            SetValue(
                EpanetStructureConstants.Tanks.DATA_ORIGIN_SOURCE,
                parentObject.GetValue(
                    EpanetStructureConstants.Manholes.DATA_ORIGIN_SOURCE));
        }

        /// <summary>
        /// Registers the tank's properties in three kinds: a secondary key linked to the manhole
        /// id, internal tank fields, and external properties that read the manhole element under
        /// local names.
        /// </summary>
        private void Initialize()
        {
            // TANK_ID is linked to MANHOLE_ID of the manhole element; SetValueNoValidation also
            // pushes every change of it into the parent's MANHOLE_ID.
            this.AddProperty(new SecondaryKeyProperty(
                EpanetStructureConstants.Tanks.TANK_ID,
                FogObjectPropertyType.TEXT,
                new ExternalPropertyLink(
                    StructureConstants.Manholes.ELEMENT_NAME,
                    StructureConstants.Manholes.MANHOLE_ID)));
            this.AddProperty(new InternalProperty(
                EpanetStructureConstants.Tanks.COMMENT,
                FogObjectPropertyType.TEXT));
            this.AddProperty(new InternalProperty(
                EpanetStructureConstants.Tanks.TAG,
                FogObjectPropertyType.TEXT));
            this.AddProperty(new InternalProperty(
                EpanetStructureConstants.Tanks.INITIAL_LEVEL,
                FogObjectPropertyType.DECIMAL));
            this.AddProperty(new InternalProperty(
                EpanetStructureConstants.Tanks.MIN_LEVEL,
                FogObjectPropertyType.DECIMAL));
            this.AddProperty(new InternalProperty(
                EpanetStructureConstants.Tanks.MAX_LEVEL,
                FogObjectPropertyType.DECIMAL));
            this.AddProperty(new InternalProperty(
                EpanetStructureConstants.Tanks.DIAMETER,
                FogObjectPropertyType.DECIMAL));
            this.AddProperty(new InternalProperty(
                EpanetStructureConstants.Tanks.MIN_VOLUME,
                FogObjectPropertyType.DECIMAL));
            // The volume curve is a LINK property whose choices come from the CURVE_ID column of
            // the tabular data element.
            InternalProperty curveIdProperty = new InternalProperty(
                EpanetStructureConstants.Tanks.VOLUME_CURVE,
                FogObjectPropertyType.LINK);
            curveIdProperty.LookupTable = new PropertyLookupTable(
                StructureConstants.TabularData.ELEMENT_NAME,
                StructureConstants.TabularData.CURVE_ID);
            this.AddProperty(curveIdProperty);
            this.AddProperty(new InternalProperty(
                EpanetStructureConstants.Tanks.MIXING_MODEL,
                FogObjectPropertyType.LOOKUP));
            this.AddProperty(new InternalProperty(
                EpanetStructureConstants.Tanks.MIXING_FRACTION,
                FogObjectPropertyType.DECIMAL));
            this.AddProperty(new InternalProperty(
                EpanetStructureConstants.Tanks.REACTION_COEFF,
                FogObjectPropertyType.DECIMAL));
            this.AddProperty(new InternalProperty(
                EpanetStructureConstants.Tanks.INITIAL_QUALITY,
                FogObjectPropertyType.DECIMAL));
            this.AddProperty(new InternalProperty(
                EpanetStructureConstants.Tanks.INITIAL_SOURCE_QUALITY,
                FogObjectPropertyType.DECIMAL));
            this.AddProperty(new InternalProperty(
                EpanetStructureConstants.Tanks.DATA_ORIGIN_SOURCE,
                FogObjectPropertyType.LOOKUP));
            this.AddProperty(new InternalProperty(
                EpanetStructureConstants.Tanks.CALIBRATION_PRESSURE,
                FogObjectPropertyType.TEXT));
            this.AddProperty(new InternalProperty(
                EpanetStructureConstants.Tanks.CALIBRATION_NET_INFLOW,
                FogObjectPropertyType.TEXT));
            this.AddProperty(new InternalProperty(
                EpanetStructureConstants.Tanks.CALIBRATION_HEAD,
                FogObjectPropertyType.TEXT));
            this.AddProperty(new InternalProperty(
                EpanetStructureConstants.Tanks.CALIBRATION_QUALITY,
                FogObjectPropertyType.TEXT));
            // From here on, the properties are read from the manhole element under local names.
            // "BottomElevation" is the exact name that SetValueNoValidation compares against when
            // it recomputes the manhole top level, so renaming it here breaks that update.
            this.AddProperty(new ExternalProperty(
                "ManholeComment",
                FogObjectPropertyType.TEXT,
                    StructureConstants.Manholes.ELEMENT_NAME,
                    EpanetStructureConstants.Manholes.COMMENT));
            this.AddProperty(new ExternalProperty(
                "XCoord",
                FogObjectPropertyType.DECIMAL,
                    StructureConstants.Manholes.ELEMENT_NAME,
                    StructureConstants.Manholes.X_COORD));
            this.AddProperty(new ExternalProperty(
                "YCoord",
                FogObjectPropertyType.DECIMAL,
                    StructureConstants.Manholes.ELEMENT_NAME,
                    StructureConstants.Manholes.Y_COORD));
            this.AddProperty(new ExternalProperty(
                "BottomElevation",
                FogObjectPropertyType.DECIMAL,
                    StructureConstants.Manholes.ELEMENT_NAME,
                    EpanetStructureConstants.Manholes.ELEVATION));
            this.AddProperty(new ExternalProperty(
                "ElevationStatus",
                FogObjectPropertyType.LOOKUP,
                    StructureConstants.Manholes.ELEMENT_NAME,
                    EpanetStructureConstants.Manholes.ELEVATION_STATUS));
            this.AddProperty(new ExternalProperty(
                "DemandZone",
                FogObjectPropertyType.TEXT,
                    StructureConstants.Manholes.ELEMENT_NAME,
                    EpanetStructureConstants.Manholes.CATCHMENT_ID));
            this.AddProperty(new ExternalProperty(
                "PressureZone",
                FogObjectPropertyType.TEXT,
                    StructureConstants.Manholes.ELEMENT_NAME,
                    EpanetStructureConstants.Manholes.PRESSURE_ZONE));
            // Runs only after every property above has been added.
            InitReplacingNulls();
        }

        /// <summary>
        /// The tank editor control receives this object and its group's name and factory.
        /// </summary>
        protected override IFogObjectControl InstantiateControl()
        {
            return new EpanetTankControl((IFogObject)this, this.Group.GroupName,
                this.Group.GroupFactory);
        }

        /// <summary>
        /// The pre-conversion state is saved and every dialog owning this object is closed before
        /// Convert runs. The resulting object, not this tank, is then shown in a non-modal info
        /// dialog.
        /// </summary>
        public void ConvertTo(string groupName)
        {
            EpanetManholeConversionStrategy strategy =
                new EpanetManholeConversionStrategy();
            strategy.Source = this;
            strategy.TargetGroupName = groupName;
            strategy.SavePreConversionState();
            this.CloseAllDialogsOwningObject();
            IFogObject targetObj = strategy.Convert();
            targetObj.ShowNotModalInfoDialog();
        }

        /// <summary>
        /// Only a TEMPORARY tank touches its parent. In that case the manhole's TYPE is set to 1
        /// and DEMAND_ALLOWED to true. base.Reset runs in every case, after the parent has been
        /// handled.
        /// </summary>
        public override void Reset()
        {
            if (this.Status == FogObjectStatus.TEMPORARY)
            {
                IFogObject parent = Parent;
                if (parent != null)
                {
                    parent.SetValue(
                        EpanetStructureConstants.Manholes.TYPE,
                        (short)1);
                    parent.SetValue(
                        EpanetStructureConstants.Manholes.DEMAND_ALLOWED,
                        true);
                    // Stores the parent through its own group so the two changed fields are kept.
                    parent.Group.StoreObject(parent);
                }

            }
            base.Reset();
        }

        /// <summary>
        /// The value is set on this object first, and then selected fields are mirrored to the
        /// parent manhole; nothing is mirrored when there is no parent. TANK_ID is copied into
        /// MANHOLE_ID, and a change to BottomElevation or MAX_LEVEL recomputes the manhole's
        /// TOP_LEVEL as bottom elevation plus maximum level.
        /// </summary>
        public override void SetValueNoValidation(string valueName, object value)
        {
            base.SetValueNoValidation(valueName, value);
            if (valueName == EpanetStructureConstants.Tanks.TANK_ID)
            {
                IFogObject parent = Parent;
                if (parent != null)
                {
                    parent.SetValueNoValidation(
                        StructureConstants.Manholes.MANHOLE_ID,
                        value);
                }
            }
            else if (
                valueName == "BottomElevation" ||
                valueName == EpanetStructureConstants.Tanks.MAX_LEVEL)
            {
                IFogObject parent = Parent;
                if (parent != null)
                {
                    Double maxLevel = 0;
                    Double bottomEl = 0;
                    if (valueName == "BottomElevation")
                    {
                        bottomEl = Convert.ToDouble(value);
                        maxLevel = Convert.ToDouble(
                            GetValue(EpanetStructureConstants.Tanks.MAX_LEVEL));
                    }
                    else if (valueName == EpanetStructureConstants.Tanks.MAX_LEVEL)
                    {
                        bottomEl = Convert.ToDouble(GetValue("BottomElevation"));
                        maxLevel = Convert.ToDouble(value);
                    }
                    parent.SetValueNoValidation(
                        StructureConstants.Manholes.TOP_LEVEL,
                        maxLevel + bottomEl);
                }
            }
        }
    }
}

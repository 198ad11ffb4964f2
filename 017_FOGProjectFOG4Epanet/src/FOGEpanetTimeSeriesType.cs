/*
 * Describes the Epanet time series types through a static table shared by all instances. Each
 * entry gives a type's number, name and editing mask, its column labels, a time format with a unit
 * label, and a pair of flags. Each constructor points the inherited type list at that table and
 * keeps the measurement-unit settings it was given. Update rereads those settings and rewrites the
 * unit labels of the flow, pressure, head, demand, velocity, headloss and zone flow types in the
 * static table, so a call through any instance changes the labels seen through every other.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Representation of the Epanet TimeSeries types.
    /// </summary>
    [Export(typeof(IFOGEpanetTimeSeriesType))]
    internal sealed class FOGEpanetTimeSeriesType : FOGBaseSpecificObjectType, IFOGEpanetTimeSeriesType
    {
        /// <summary>
        /// Built once by the static constructor. Update writes into this static table, so a refresh
        /// made through one instance applies to the table that Initialize hands to all instances.
        /// </summary>
        private static readonly SpecificObjectTypesCollection m_fogEpanetTypes;

        /// <summary>
        /// Measurement unit settings used to refresh the units of the types.
        /// </summary>
        private IMeasurementUnitsSettings m_units = null;

        /// <summary>
        /// Method launched and initialized by .NET system to init the class when needed.
        /// </summary>
        static FOGEpanetTimeSeriesType()
        {
            // These labels are shared by the entries below. The time column is labelled "Day.Time"
            // and formatted "DD.HH:MM:SS", and the second string of each unit array is the type's
            // label for the value column.
            String lblTime = "Day.Time";
            String lblFormatTime = "DD.HH:MM:SS";
            String lblValue = "Value";
            String lblMultiplier = "Multiplier";
            String lblPercent = "-";
            String lblKilometer = "m";
            String lblm_kilometer = "m/km";
            String lblMeterWC = "mwc";
            String lblLPS = "l/s";
            String lblMPS = "m/s";

            m_fogEpanetTypes = new SpecificObjectTypesCollection(19);

            // Demand and ReservoirHead use nodeMask and a "Multiplier" value column. General and
            // the calibration types use tagMask, and the result types use noMask. The last flag is
            // false for the first two groups and true for the results.
            m_fogEpanetTypes.Add(new SpecificObjectInfo((Int16)TypeEpanetTimeSeries.Demand, "Demand", tsEditingType.nodeMask, new String[] { lblTime, lblMultiplier }, new String[] { lblFormatTime, lblPercent }, new Boolean[] { true, false }));
            m_fogEpanetTypes.Add(new SpecificObjectInfo((Int16)TypeEpanetTimeSeries.ReservoirHead, "ReservoirHead", tsEditingType.nodeMask, new String[] { lblTime, lblMultiplier }, new String[] { lblFormatTime, lblPercent }, new Boolean[] { true, false }));
            m_fogEpanetTypes.Add(new SpecificObjectInfo((Int16)TypeEpanetTimeSeries.General, "General", tsEditingType.tagMask, new String[] { lblTime, lblValue }, new String[] { lblFormatTime, lblPercent }, new Boolean[] { true, false }));
            m_fogEpanetTypes.Add(new SpecificObjectInfo((Int16)TypeEpanetTimeSeries.CalibrationFlow, "CFlow", tsEditingType.tagMask, new String[] { lblTime, lblValue }, new String[] { lblFormatTime, lblLPS }, new Boolean[] { true, false }));
            m_fogEpanetTypes.Add(new SpecificObjectInfo((Int16)TypeEpanetTimeSeries.CalibrationPressure, "CPressure", tsEditingType.tagMask, new String[] { lblTime, lblValue }, new String[] { lblFormatTime, lblMeterWC }, new Boolean[] { true, false }));
            m_fogEpanetTypes.Add(new SpecificObjectInfo((Int16)TypeEpanetTimeSeries.CalibrationHead, "CHead", tsEditingType.tagMask, new String[] { lblTime, lblValue }, new String[] { lblFormatTime, lblKilometer }, new Boolean[] { true, false }));
            m_fogEpanetTypes.Add(new SpecificObjectInfo((Int16)TypeEpanetTimeSeries.CalibrationDemand, "CDemand", tsEditingType.tagMask, new String[] { lblTime, lblValue }, new String[] { lblFormatTime, lblLPS }, new Boolean[] { true, false }));
            m_fogEpanetTypes.Add(new SpecificObjectInfo((Int16)TypeEpanetTimeSeries.CalibrationQuality, "CQuality", tsEditingType.tagMask, new String[] { lblTime, lblValue }, new String[] { lblFormatTime, lblPercent }, new Boolean[] { true, false }));
            m_fogEpanetTypes.Add(new SpecificObjectInfo((Int16)TypeEpanetTimeSeries.CalibrationVelocity, "CVelocity", tsEditingType.tagMask, new String[] { lblTime, lblValue }, new String[] { lblFormatTime, lblMPS }, new Boolean[] { true, false }));
            m_fogEpanetTypes.Add(new SpecificObjectInfo((Int16)TypeEpanetTimeSeries.CalibrationSpeed, "CSpeed", tsEditingType.tagMask, new String[] { lblTime, lblValue }, new String[] { lblFormatTime, lblPercent }, new Boolean[] { true, false }));
            // Result entries start here. Their initial unit labels, such as "l/s" or "mwc", repeat
            // those of the matching calibration types, and Update keeps several of them in step.
            m_fogEpanetTypes.Add(new SpecificObjectInfo((Int16)TypeEpanetTimeSeries.ResultLinkCoefficient, "ResultCoefficient", tsEditingType.noMask, new String[] { lblTime, lblValue }, new String[] { lblFormatTime, lblPercent }, new Boolean[] { true, true }));
            m_fogEpanetTypes.Add(new SpecificObjectInfo((Int16)TypeEpanetTimeSeries.ResultLinkFlow, "ResultLinkFlow", tsEditingType.noMask, new String[] { lblTime, lblValue }, new String[] { lblFormatTime, lblLPS }, new Boolean[] { true, true }));
            m_fogEpanetTypes.Add(new SpecificObjectInfo((Int16)TypeEpanetTimeSeries.ResultLinkQuality, "ResultLinkQuality", tsEditingType.noMask, new String[] { lblTime, lblValue }, new String[] { lblFormatTime, lblPercent }, new Boolean[] { true, true }));
            m_fogEpanetTypes.Add(new SpecificObjectInfo((Int16)TypeEpanetTimeSeries.ResultLinkVelocity, "ResultLinkVelocity", tsEditingType.noMask, new String[] { lblTime, lblValue }, new String[] { lblFormatTime, lblMPS }, new Boolean[] { true, true }));
            m_fogEpanetTypes.Add(new SpecificObjectInfo((Int16)TypeEpanetTimeSeries.ResultLinkUnitHeadloss, "ResultLinkHead", tsEditingType.noMask, new String[] { lblTime, lblValue }, new String[] { lblFormatTime, lblm_kilometer }, new Boolean[] { true, true }));
            m_fogEpanetTypes.Add(new SpecificObjectInfo((Int16)TypeEpanetTimeSeries.ResultNodeDemand, "ResultNodeDemand", tsEditingType.noMask, new String[] { lblTime, lblValue }, new String[] { lblFormatTime, lblLPS }, new Boolean[] { true, true }));
            m_fogEpanetTypes.Add(new SpecificObjectInfo((Int16)TypeEpanetTimeSeries.ResultNodeTotalHead, "ResultNodeHead", tsEditingType.noMask, new String[] { lblTime, lblValue }, new String[] { lblFormatTime, lblKilometer }, new Boolean[] { true, true }));
            m_fogEpanetTypes.Add(new SpecificObjectInfo((Int16)TypeEpanetTimeSeries.ResultNodePressure, "ResultNodePressure", tsEditingType.noMask, new String[] { lblTime, lblValue }, new String[] { lblFormatTime, lblMeterWC }, new Boolean[] { true, true }));
            m_fogEpanetTypes.Add(new SpecificObjectInfo((Int16)TypeEpanetTimeSeries.ResultNodeQuality, "ResultNodeQuality", tsEditingType.noMask, new String[] { lblTime, lblValue }, new String[] { lblFormatTime, lblPercent }, new Boolean[] { true, true }));
            m_fogEpanetTypes.Add(new SpecificObjectInfo((Int16)TypeEpanetTimeSeries.ResultZoneProducedFlow, "ResultZoneProducedFlow", tsEditingType.noMask, new String[] { lblTime, lblValue }, new String[] { lblFormatTime, lblLPS }, new Boolean[] { true, true }));
            m_fogEpanetTypes.Add(new SpecificObjectInfo((Int16)TypeEpanetTimeSeries.ResultZoneConsumedFlow, "ResultZoneConsumedFlow", tsEditingType.noMask, new String[] { lblTime, lblValue }, new String[] { lblFormatTime, lblLPS }, new Boolean[] { true, true }));
        }

        /// <summary>
        /// The three constructors differ only in what they pass to the base class (nothing, a type
        /// number or a type name), and each then calls Initialize with the unit settings.
        /// </summary>
        public FOGEpanetTimeSeriesType(IMeasurementUnitsSettings unitSettings)
        {
            Initialize(unitSettings);
        }
        public FOGEpanetTimeSeriesType(IMeasurementUnitsSettings unitSettings, Int16 id)
            : base(id)
        {
            Initialize(unitSettings);
        }
        public FOGEpanetTimeSeriesType(IMeasurementUnitsSettings unitSettings, String name)
            : base(name)
        {
            Initialize(unitSettings);
        }
        /// <summary>
        /// Must run on every construction: Update calls into m_units and needs it non-null, and
        /// m_types must point at the Epanet table.
        /// </summary>
        private void Initialize(IMeasurementUnitsSettings unitSettings)
        {
            this.m_types = m_fogEpanetTypes;
            m_units = unitSettings;
        }

        #region Methods

        #region Public Virtual Methods

        /// <summary>
        /// Gets the default time series type.
        /// </summary>
        public override Int16 Default
        {
            // General is returned as the default type whatever the entry or settings.
            get { return (Int16)TypeEpanetTimeSeries.General; }
        }

        /// <summary>
        /// Updates the Type for this time series to include measure units from settings.
        /// </summary>
        public override void Update()
        {
            // Settings are reread first so that the short unit names fetched below reflect the
            // current settings.
            m_units.ReadSettings();
            // Calibration entries are refreshed from the settings before the result entries copy
            // from them. This order matters: placing the copies above these lines would give the
            // result types the previous labels.
            m_fogEpanetTypes[(int)TypeEpanetTimeSeries.CalibrationFlow].Units4Type[1] = m_units.GetShortUnitName("Flow");
            m_fogEpanetTypes[(int)TypeEpanetTimeSeries.CalibrationPressure].Units4Type[1] = m_units.GetShortUnitName("Pressure");
            m_fogEpanetTypes[(int)TypeEpanetTimeSeries.CalibrationHead].Units4Type[1] = m_units.GetShortUnitName("Head");
            m_fogEpanetTypes[(int)TypeEpanetTimeSeries.CalibrationDemand].Units4Type[1] = m_units.GetShortUnitName("Demand");
            m_fogEpanetTypes[(int)TypeEpanetTimeSeries.CalibrationVelocity].Units4Type[1] = m_units.GetShortUnitName("Velocity");
            // Headloss is read straight from the settings because no calibration type carries it.
            m_fogEpanetTypes[(int)TypeEpanetTimeSeries.ResultLinkUnitHeadloss].Units4Type[1] = m_units.GetShortUnitName("Headloss");
            m_fogEpanetTypes[(int)TypeEpanetTimeSeries.ResultLinkFlow].Units4Type[1] = m_fogEpanetTypes[(int)TypeEpanetTimeSeries.CalibrationFlow].Units4Type[1];
            m_fogEpanetTypes[(int)TypeEpanetTimeSeries.ResultNodePressure].Units4Type[1] = m_fogEpanetTypes[(int)TypeEpanetTimeSeries.CalibrationPressure].Units4Type[1];
            m_fogEpanetTypes[(int)TypeEpanetTimeSeries.ResultNodeTotalHead].Units4Type[1] = m_fogEpanetTypes[(int)TypeEpanetTimeSeries.CalibrationHead].Units4Type[1];
            m_fogEpanetTypes[(int)TypeEpanetTimeSeries.ResultNodeDemand].Units4Type[1] = m_fogEpanetTypes[(int)TypeEpanetTimeSeries.CalibrationDemand].Units4Type[1];
            m_fogEpanetTypes[(int)TypeEpanetTimeSeries.ResultLinkVelocity].Units4Type[1] = m_fogEpanetTypes[(int)TypeEpanetTimeSeries.CalibrationVelocity].Units4Type[1];
            // Both zone flow types take the link flow label, which was just copied from
            // CalibrationFlow. Types not named here, such as General, Demand, CalibrationQuality,
            // CalibrationSpeed, ResultLinkCoefficient and the quality results, keep the labels set
            // by the static constructor.
            m_fogEpanetTypes[(int)TypeEpanetTimeSeries.ResultZoneProducedFlow].Units4Type[1] = m_fogEpanetTypes[(int)TypeEpanetTimeSeries.ResultZoneConsumedFlow].Units4Type[1] = m_fogEpanetTypes[(int)TypeEpanetTimeSeries.ResultLinkFlow].Units4Type[1];
        }
        #endregion Public Virtual Methods

        #endregion
    }
}

/*
 * Holds the headloss settings for one named item: the constructor fills in defaults, and each enum
 * setting can also be read as a short for storing in a database.
 */
namespace ProjectUpdater
{
    class MouseHeadloss
    {
        /// <summary>
        /// Only the name comes from the caller; every other setting starts at a fixed default and
        /// can be changed through its setter.
        /// </summary>
        public MouseHeadloss(string name)
        {
            Name = name;
            Coefficient = 0.25;
            OutletShape = OutletShape.Classic;
            CoeffUnits = CoefficientUnits.Km;
            EffectiveArea = EffectiveNodeArea.Full;
            MaxLossLimits = MaxLossLimit.WaterDepth;
        }

        #region Properties

        public string Name { get; set; }
        public OutletShape OutletShape { get; set; }

        public CoefficientUnits CoeffUnits { get; set; }
        public double Coefficient { get; set; }
        public EffectiveNodeArea EffectiveArea { get; set; }
        public MaxLossLimit MaxLossLimits { get; set; }

        /// <summary>
        /// Each of these getters casts the matching enum to its underlying number, so the stored
        /// value follows the numbering of the enum members.
        /// </summary>
        public short OutletShapeAsDatabaseValue
        {
            get { return (short)OutletShape; }
        }

        public short CoeffUnitsAsDatabaseValue
        {
            get { return (short)CoeffUnits; }
        }

        public short EffectiveAreaAsDatabaseValue
        {
            get { return (short)EffectiveArea; }
        }

        public short MaxLossLimitsAsDatabaseValue
        {
            get { return (short)MaxLossLimits; }
        }

        #endregion
    }
}

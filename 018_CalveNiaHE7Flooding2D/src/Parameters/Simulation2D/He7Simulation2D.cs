/*
 * Exposes one 2D simulation parameter set as typed properties, each mapped to a column constant
 * from Simulation2DParameterSet and read through the base class's Row and written through
 * SetRowValue. Nullable properties read via GetNullableRowValue. The output timestep is stored as
 * minutes and surfaced as a TimeSpan. The set is identified by its Name, so AssignId and ID both
 * go through that column.
 */
using FOG.Interfaces;
using FOG.Project.HystemExtran7.SpecificObjects.Parameters;
using System;

namespace CalveNia.HE7Flooding2D.Parameters.Simulation2D
{
    using static CalveNia.HE7Flooding2D.Structure.Flooding2DStructureConstants.Simulation2DParameterSet;

    internal class He7Simulation2D : He7Parameter, IHe7Simulation2D
    {
        /// <summary>
        /// Both constructors only hand the source row to the base class: an IFogRow here, or an
        /// ESRI row buffer with its owning element below.
        /// </summary>
        public He7Simulation2D(IFogRow row) : base(row) { }
        public He7Simulation2D(ESRI.ArcGIS.Geodatabase.IRowBuffer esriRow, IFogElement element) : base(esriRow, element) { }

        #region Properties
        public string Name
        {
            get => Row.GetRowValue<string>(NAME);
            set => SetRowValue(NAME, value);
        }

        public string Model2DName
        {
            // Backed by the MODEL_DIRECTORY column.
            get => Row.GetRowValue<string>(MODEL_DIRECTORY);
            set => SetRowValue(MODEL_DIRECTORY, value);
        }

        public string Result2DDirectory
        {
            get => Row.GetRowValue<string>(RESULT_DIRECTORY);
            set => SetRowValue(RESULT_DIRECTORY, value);
        }

        public string ExtranParameterSet
        {
            get => Row.GetRowValue<string>(EXTRAN_PARAMETER_SET);
            set => SetRowValue(EXTRAN_PARAMETER_SET, value);
        }

        public Nullable<DateTime> SimulationStart
        {
            get => Row.GetNullableRowValue<DateTime>(SIMULATION_2D_START);
            set => SetRowValue(SIMULATION_2D_START, value);
        }

        public Nullable<double> MinimumExchangeTimestep
        {
            get => Row.GetNullableRowValue<double>(MINIMUM_EXCHANGE_TIMESTEP);
            set => SetRowValue(MINIMUM_EXCHANGE_TIMESTEP, value);
        }

        public Nullable<double> MaximumExchangeTimestep
        {
            get => Row.GetNullableRowValue<double>(MAXIMUM_EXCHANGE_TIMESTEP);
            set => SetRowValue(MAXIMUM_EXCHANGE_TIMESTEP, value);
        }

        public string Comment
        {
            get => Row.GetRowValue<string>(COMMENT);
            set => SetRowValue(COMMENT, value);
        }

        public Nullable<bool> Start2DLater
        {
            get => Row.GetNullableRowValue<bool>(START_2D_LATER);
            set => SetRowValue(START_2D_LATER, value);
        }

        public Nullable<bool> OutputTimestepsActive
        {
            get => Row.GetNullableRowValue<bool>(OUTPUT_TIMESTEPS_ACTIVE);
            set => SetRowValue(OUTPUT_TIMESTEPS_ACTIVE, value);
        }

        public TimeSpan OutputTimestep
        {
            // A null column yields TimeSpan.Zero; a stored 15 yields 15 minutes.
            get => TimeSpan.FromMinutes(Row.GetNullableRowValue<double>(OUTPUT_TIMESTEP) ?? 0);
            // TotalMinutes keeps fractions, so 90 seconds is stored as 1.5.
            set => SetRowValue(OUTPUT_TIMESTEP, value.TotalMinutes);
        }

        /// <summary>
        /// ID is the Name value, so it changes whenever Name is set.
        /// </summary>
        public override string ID => Name;
        #endregion

        #region Methods
        /// <summary>
        /// Renaming the set is how a new ID is assigned.
        /// </summary>
        public override void AssignId(string newId) => Name = newId;
        #endregion
    }
}

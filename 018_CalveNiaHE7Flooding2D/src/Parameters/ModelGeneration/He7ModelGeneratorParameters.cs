namespace CalveNia.HE7Flooding2D.Parameters.ModelGeneration
{
    using FOG.Interfaces;
    using CalveNia.HE7Flooding2D.Structure;
    using FOG.Project.HystemExtran7.SpecificObjects.Parameters;

    /// <summary>
    /// A collection of modelGenerator2D parameters
    /// </summary>
    internal class He7ModelGeneratorParameters :
        He7Parameter,
        IHe7ModelGeneratorParameters
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="He7ModelGeneratorParameters"/> class.
        /// </summary>
        /// <param name="row">The row.</param>
        public He7ModelGeneratorParameters(IFogRow row)
            : base(row)
        {
        }

        #region IHe7ModelGeneratorParameters Members

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            get { return Row.GetRowValue<string>(Flooding2DStructureConstants.ModelGeneratorParameterSet.NAME); }
            set { SetRowValue(Flooding2DStructureConstants.ModelGeneratorParameterSet.NAME, value); }
        }

        /// <summary>
        /// Gets the model input location.
        /// </summary>
        public string ModelInputName
        {
            get { return Row.GetRowValue<string>(Flooding2DStructureConstants.ModelGeneratorParameterSet.MODEL_INPUT_NAME); }
            set { SetRowValue(Flooding2DStructureConstants.ModelGeneratorParameterSet.MODEL_INPUT_NAME, value); }
        }

        /// <summary>
        /// Gets the model output location
        /// </summary>
        public string ModelOutputName
        {
            get { return Row.GetRowValue<string>(Flooding2DStructureConstants.ModelGeneratorParameterSet.MODEL_OUTPUT_NAME); }
            set { SetRowValue(Flooding2DStructureConstants.ModelGeneratorParameterSet.MODEL_OUTPUT_NAME, value); }
        }
        
        /// <summary>
        /// Gets the elevation data directory.
        /// </summary>
        public string ElevationDataDirectory
        {
            get { return Row.GetRowValue<string>(Flooding2DStructureConstants.ModelGeneratorParameterSet.ELEVATION_DATA_DIRECTORY); }
            set { SetRowValue(Flooding2DStructureConstants.ModelGeneratorParameterSet.ELEVATION_DATA_DIRECTORY, value); }
        }

        /// <summary>
        /// Gets the superbin spacing.
        /// </summary>
        public double? SuperbinSpacing
        {
            // Null means the spacing has not been set; the row stores no value for it.
            get { return Row.GetNullableRowValue<double>(Flooding2DStructureConstants.ModelGeneratorParameterSet.SUPERBIN_SPACING); }
            set { SetRowValue(Flooding2DStructureConstants.ModelGeneratorParameterSet.SUPERBIN_SPACING, value); }
        }

        /// <summary>
        /// Gets the generalization distance for spatial data
        /// </summary>
        public double? GeneralizationDistance
        {
            get { return Row.GetNullableRowValue<double>(Flooding2DStructureConstants.ModelGeneratorParameterSet.GENERALIZATION_LENGTH); }
            set { SetRowValue(Flooding2DStructureConstants.ModelGeneratorParameterSet.GENERALIZATION_LENGTH, value); }
        }

        /// <summary>
        /// Gets the generalization distance for curbs
        /// </summary>
        public double? GeneralizationDistanceCurbs
        {
            get { return Row.GetNullableRowValue<double>(Flooding2DStructureConstants.ModelGeneratorParameterSet.GENERALIZATION_LENGTH_CURBS); }
            set { SetRowValue(Flooding2DStructureConstants.ModelGeneratorParameterSet.GENERALIZATION_LENGTH_CURBS, value); }
        }

        /// <summary>
        /// Gets the breakline interpolation spacing.
        /// </summary>
        public double? InterpolationSpacing
        {
            // Nullable like the other numeric settings, so an unset spacing stays distinct from
            // zero.
            get { return Row.GetNullableRowValue<double>(Flooding2DStructureConstants.ModelGeneratorParameterSet.INTERPOLATION_SPACING); }
            set { SetRowValue(Flooding2DStructureConstants.ModelGeneratorParameterSet.INTERPOLATION_SPACING, value); }
        }

        /// <summary>
        /// Gets the target triangle area.
        /// </summary>
        public double? TargetTriangleArea
        {
            get { return Row.GetNullableRowValue<double>(Flooding2DStructureConstants.ModelGeneratorParameterSet.TARGET_TRIANGLE_AREA); }
            set { SetRowValue(Flooding2DStructureConstants.ModelGeneratorParameterSet.TARGET_TRIANGLE_AREA, value); }
        }

        /// <summary>
        /// Gets the smoothing distance
        /// </summary>
        public double? SmoothingLength
        {
            get { return Row.GetNullableRowValue<double>(Flooding2DStructureConstants.ModelGeneratorParameterSet.SMOOTHING_LENGTH); }
            set { SetRowValue(Flooding2DStructureConstants.ModelGeneratorParameterSet.SMOOTHING_LENGTH, value); }
        }

        /// <summary>
        /// Gets the smoothing stretch
        /// </summary>
        public double? SmoothingStretch
        {
            get { return Row.GetNullableRowValue<double>(Flooding2DStructureConstants.ModelGeneratorParameterSet.SMOOTHING_STRETCH); }
            set { SetRowValue(Flooding2DStructureConstants.ModelGeneratorParameterSet.SMOOTHING_STRETCH, value); }
        }

        /// <summary>
        /// Gets the curb uncertainty
        /// </summary>
        public double? CurbUncertainty
        {
            get { return Row.GetNullableRowValue<double>(Flooding2DStructureConstants.ModelGeneratorParameterSet.CURB_UNCERTAINTY); }
            set { SetRowValue(Flooding2DStructureConstants.ModelGeneratorParameterSet.CURB_UNCERTAINTY, value); }
        }

        /// <summary>
        /// Gets the delete all peak nodes with z bigger than this value
        /// </summary>
        public double? DeletePeaksValue
        {
            // Nodes whose z exceeds this value are the ones removed; null leaves the setting
            // unset.
            get { return Row.GetNullableRowValue<double>(Flooding2DStructureConstants.ModelGeneratorParameterSet.DELETE_PEAKS_VALUE); }
            set { SetRowValue(Flooding2DStructureConstants.ModelGeneratorParameterSet.DELETE_PEAKS_VALUE, value); }
        }
        /// <summary>
        /// Gets the sink smooth depth
        /// </summary>
        public double? SinkSmoothDepth
        {
            get { return Row.GetNullableRowValue<double>(Flooding2DStructureConstants.ModelGeneratorParameterSet.SINK_SMOOTH_DEPTH); }
            set { SetRowValue(Flooding2DStructureConstants.ModelGeneratorParameterSet.SINK_SMOOTH_DEPTH, value); }
        }

        #endregion


        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public override string ID
        {
            // This parameter set is identified by its name, unlike ground classes which use a
            // numeric ID.
            get { return Name; }
        }

        /// <summary>
        /// Assigns the id.
        /// </summary>
        /// <param name="newId">The new id.</param>
        public override void AssignId(string newId)
        {
            // Renaming changes the stored name directly, so the identifier and name always match.
            Name = newId;
        }

    }
}

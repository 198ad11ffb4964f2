namespace CalveNia.HE7Flooding2D.Structure
{
    /// <summary>
    /// Element and field names of the 2D flooding datasets of a HystemExtran 7 project. Stored data
    /// is looked up by these strings; RISOSIM_NAME is the group type a model definition
    /// (polygons.xml) gives the element's polygons.
    /// </summary>
    public static class Flooding2DStructureConstants
    {
        /// <summary>
        /// Polygons bounding the 2D model.
        /// </summary>
        public static class Boundaries
        {
            public const string ELEMENT_NAME = "Boundary2D";
            public const string NAME = "BoundaryID";           // string: ID of the boundary
            public const string SEGMENT_CLASS = "SegmentClass"; // int: ID of a segment class
            public const string RISOSIM_NAME = "boundaries";
        }

        /// <summary>
        /// Lines the model triangles must follow (kerbs, walls).
        /// </summary>
        public static class Breaklines
        {
            public const string ELEMENT_NAME = "Breakline2D";
            public const string OID = "OBJECTID";
            public const string SEGMENT_CLASS = "SegmentClass"; // int: ID of a segment class
            public const string RISOSIM_NAME = "breaklines";
        }

        /// <summary>
        /// Building outlines cut out of the 2D model.
        /// </summary>
        public static class Buildings
        {
            public const string ELEMENT_NAME = "Building2D";
            public const string OID = "OBJECTID";
            public const string SEGMENT_CLASS = "SegmentClass"; // int: ID of a segment class
            public const string RISOSIM_NAME = "buildings";
        }

        /// <summary>
        /// Areas of one ground class (surface roughness).
        /// </summary>
        public static class GroundclassAreas
        {
            public const string ELEMENT_NAME = "GroundclassArea2D";
            public const string OID = "OBJECTID";
            public const string GROUND_CLASS = "GroundClass";   // int: ID of a ground class
            public const string RISOSIM_NAME = "groundtypes";
        }

        /// <summary>
        /// Areas whose terrain height is changed (absolutely or by an amount).
        /// </summary>
        public static class Measures
        {
            public const string ELEMENT_NAME = "Measure2D";
            public const string NAME = "MeasureID";                // string: ID of the measure
            public const string ELEVATION_CHANGE = "ElevationChange"; // double: m
            public const string IS_ABSOLUTE = "IsAbsolute";        // boolean: the change is the new height
            public const string RISOSIM_NAME = "measures";
        }

        /// <summary>
        /// Street inlets, each draining into a manhole.
        /// </summary>
        public static class Inlets
        {
            public const string ELEMENT_NAME = "Inlet2D";
            public const string NAME = "InletID";                     // string: ID of the inlet
            public const string MANHOLE_CONNECTION = "ManholeConnection"; // string: ID of the manhole
            public const string Q_MAX_TO_SEWER = "QMaxToSewer";       // double: m3/s
            public const string SURFACE_AREA = "SurfaceArea";         // double: m2
            public const string STRASSE = "Street";                   // string: name of the street
        }

        /// <summary>
        /// Ground classes: surface roughness of the 2D model.
        /// </summary>
        public static class Groundclasses
        {
            public const string ELEMENT_NAME = "Groundclass2D";
            public const string ID = "GroundclassID";     // int
            public const string DESCRIPTION = "Description";
            public const string MANNING_STRICKLER_COEFFICIENT = "ManningStrickler"; // double
            public const int DEFAULT_CLASS = 1;
        }

        /// <summary>
        /// Segment classes: how the edges of the model polygons let water pass.
        /// </summary>
        public static class SegmentClass
        {
            public const string ELEMENT_NAME = "Segmentclass2D";
            public const string ID = "SegmentclassID";    // int
            public const string DESCRIPTION = "Description";
            public const string OVERFLOW_HEIGHT = "OverflowHeight"; // double: m
            public const int DEFAULT_CLASS_OPEN = 1;
            public const int DEFAULT_CLASS_CLOSED = 2;
        }

        /// <summary>
        /// Parameter sets of the model generator.
        /// </summary>
        public static class ModelGeneratorParameterSet
        {
            public const string ELEMENT_NAME = "ModelGenerator2D";
            public const string NAME = "Name";
            public const string MODEL_INPUT_NAME = "ModelInputName";         // string: model definition
            public const string MODEL_OUTPUT_NAME = "ModelOutputName";       // string: generated model
            public const string ELEVATION_DATA_DIRECTORY = "ElevationDataDirectory";
            public const string SUPERBIN_SPACING = "SuperbinSpacing";
            public const string GENERALIZATION_LENGTH = "GeneralizationLength";
            public const string GENERALIZATION_LENGTH_CURBS = "GeneralizationLengthCurbs";
            public const string INTERPOLATION_SPACING = "InterpolationSpacing";
            public const string TARGET_TRIANGLE_AREA = "TargetTriangleArea";
            public const string SMOOTHING_LENGTH = "SmoothingLength";
            public const string SMOOTHING_STRETCH = "SmoothingStretch";
            public const string CURB_UNCERTAINTY = "CurbUncertainty";
            public const string DELETE_PEAKS_VALUE = "DeletePeaksValue";
            public const string SINK_SMOOTH_DEPTH = "SinkSmoothDepth";
        }

        /// <summary>
        /// Parameter sets of the coupled 2D simulation.
        /// </summary>
        public static class Simulation2DParameterSet
        {
            public const string ELEMENT_NAME = "Simulation2D";
            public const string NAME = "Name";
            public const string MODEL_DIRECTORY = "ModelName";             // string: generated model
            public const string RESULT_DIRECTORY = "ResultName";           // string: result
            public const string EXTRAN_PARAMETER_SET = "ExtranParameterSet";
            public const string COMMENT = "Comment";
            public const string SIMULATION_2D_START = "Simulation2DStart"; // date
            public const string MAXIMUM_EXCHANGE_TIMESTEP = "MaximumExchangeTimestep"; // double: s
            public const string MINIMUM_EXCHANGE_TIMESTEP = "MinimumExchangeTimestep"; // double: s
            public const string START_2D_LATER = "Start2DLater";           // boolean
            public const string OUTPUT_TIMESTEPS_ACTIVE = "OutputTimestepsActive"; // boolean
            public const string OUTPUT_TIMESTEP = "OutputTimestep";        // double: minutes
        }
    }
}

/*
 * Collects the string names of stored elements and their fields, one nested class per element
 * kind, plus one XML namespace string. Each nested class holds an ELEMENT_NAME and that element's
 * field keys. Several keys carry the same string across classes, such as the catchment and
 * connection point ids that ConnectionTable repeats. Every class is abstract with a protected
 * constructor, and every member is static or const, so the classes serve only as name groups.
 */
namespace FOG.Interfaces
{
    public abstract class StructureConstants
    {
        /// <summary>
        /// A compile-time constant, so its value is copied into calling assemblies; GeometryType's
        /// DataContract namespace repeats the same literal rather than referencing it.
        /// </summary>
        public const string APPLICATION_XML_NAMESPACE = "http://www.modelling.example";

        /// <summary>
        /// With abstract and a protected constructor, no instance can be created; the class only
        /// groups the nested name sets.
        /// </summary>
        protected StructureConstants()
        {
        }

        public abstract class Pipes
        {
            protected Pipes()
            {
            }

            /// <summary>
            /// These names are static readonly, not const, so they cannot serve as switch case
            /// labels or attribute arguments, and dependents read them at run time.
            /// </summary>
            public static readonly string ELEMENT_NAME = "Pipe";
            public static readonly string FROM_MANHOLE_ID = "FromManholeID";
            public static readonly string TO_MANHOLE_ID = "ToManholeID";
            public static readonly string PIPE_ID = "PipeID";
            /// <summary>
            /// Same string as Manholes.DIAMETER, so a lookup by this name alone cannot tell a pipe
            /// field from a manhole field.
            /// </summary>
            public static readonly string DIAMETER = "Diameter";
            /// <summary>
            /// Each end pairs a level key with a status key: FROM_LEVEL with FROM_STATUS, and
            /// TO_LEVEL with TO_STATUS.
            /// </summary>
            public static readonly string FROM_LEVEL = "FromLevel";
            public static readonly string FROM_STATUS = "FromStatus";
            public static readonly string TO_LEVEL = "ToLevel";
            public static readonly string TO_STATUS = "ToStatus";
            public static readonly string LENGTH = "Length";
            public static readonly string TYPE = "Type";
            public static readonly string SLOPE = "Slope";
        }

        public abstract class Manholes
        {
            protected Manholes()
            {
            }

            public static readonly string ELEMENT_NAME = "Manhole";
            public static readonly string MANHOLE_ID = "ManholeID";
            /// <summary>
            /// Top and bottom each pair a level key with a status key, like the from and to ends in
            /// Pipes.
            /// </summary>
            public static readonly string TOP_LEVEL = "TopLevel";
            public static readonly string TOP_STATUS = "TopStatus";
            public static readonly string BOTTOM_LEVEL = "BottomLevel";
            public static readonly string BOTTOM_STATUS = "BottomStatus";
            public static readonly string DIAMETER = "Diameter";
            public static readonly string X_COORD = "XCoord";
            public static readonly string Y_COORD = "YCoord";
        }

        public abstract class Reservoirs
        {
            protected Reservoirs()
            {
            }

            /// <summary>
            /// Reservoirs and Pumps define only an element name and an id key.
            /// </summary>
            public static readonly string ELEMENT_NAME = "Reservoir";
            public static readonly string RESERVOIR_ID = "ReservoirID";
        }

        public abstract class Pumps
        {
            protected Pumps()
            {
            }

            public static readonly string ELEMENT_NAME = "Pump";
            public static readonly string PUMP_ID = "PumpID";
        }

        public abstract class Info
        {
            protected Info()
            {
            }

            /// <summary>
            /// ELEMENT_NAME and INFO share the string Info, so the element and one of its fields
            /// carry the same name.
            /// </summary>
            public static readonly string ELEMENT_NAME = "Info";
            public static readonly string PIPE_ID = "PipeID";
            /// <summary>
            /// NODE_ID holds ManholeID, the same string as Manholes.MANHOLE_ID and
            /// ManholeResults.MANHOLE_ID, despite its different constant name.
            /// </summary>
            public static readonly string NODE_ID = "ManholeID";
            public static readonly string CATEGORY = "Category";
            public static readonly string INFO = "Info";
            public static readonly string INFO_DATE = "InfoDate";
            public static readonly string AUTHOR = "Author";
        }

        public abstract class Catchments
        {
            protected Catchments()
            {
            }

            public static readonly string ELEMENT_NAME = "Catchment";
            public static readonly string CATCHMENT_ID = "CatchmentID";
        }

        public abstract class ConnectionPoints
        {
            protected ConnectionPoints()
            {
            }

            public static readonly string ELEMENT_NAME = "ConnectionPoint";
            public static readonly string CONNECTION_POINT_ID = "ConnectionPointID";
        }

        public abstract class ConnectionTable
        {
            protected ConnectionTable()
            {
            }

            /// <summary>
            /// CATCHMENT_ID and CONNECTION_POINT_ID repeat the id strings of Catchments and
            /// ConnectionPoints; LOCKED is the only key of its own.
            /// </summary>
            public static readonly string ELEMENT_NAME = "ConnectionTable";
            public static readonly string CATCHMENT_ID = "CatchmentID";
            public static readonly string CONNECTION_POINT_ID = "ConnectionPointID";
            public static readonly string LOCKED = "Locked";
        }

        public abstract class TabularData
        {
            protected TabularData()
            {
            }

            public static readonly string ELEMENT_NAME = "TabularData";
            /// <summary>
            /// TabularData, CrossSections, TimeSeries, LongitudinalSections and ResultManager all
            /// use the key GUID alongside a separate id or name key.
            /// </summary>
            public static readonly string GUID = "GUID";
            public static readonly string CURVE_ID = "CurveID";
            public static readonly string TYPE = "Type";
            public static readonly string DESCRIPTION = "Description";
        }

        public abstract class CrossSections
        {
            protected CrossSections()
            {
            }

            public static readonly string ELEMENT_NAME = "CrossSection";
            public static readonly string GUID = "GUID";
            public static readonly string CROSS_SECTION_ID = "CrossSectionID";
            public static readonly string DESCRIPTION = "Description";
        }

        public abstract class TimeSeries
        {
            protected TimeSeries()
            {
            }

            /// <summary>
            /// The element name is TimeSeriesSet, not TimeSeries, and the id key is the bare string
            /// ID.
            /// </summary>
            public static readonly string ELEMENT_NAME = "TimeSeriesSet";
            public static readonly string GUID = "GUID";
            public static readonly string TIME_SERIES_ID = "ID";
            public static readonly string TYPE = "Type";
            public static readonly string DESCRIPTION = "Description";
            public static readonly string TIME_STEP = "TimeStep";
            public static readonly string TIME_DURATION = "TimeDuration";
        }

        public abstract class LongitudinalSections
        {
            protected LongitudinalSections()
            {
            }

            /// <summary>
            /// The element name is plural, as in Selections and SelectionFeatures, while the
            /// network element names are singular.
            /// </summary>
            public static readonly string ELEMENT_NAME = "LongitudinalSections";
            public static readonly string GUID = "GUID";
            public static readonly string NAME = "Name";
            public static readonly string START = "Start";
            /// <summary>
            /// BACKGROUND_GUID is BackgroundSectionGUID, distinct from GUID, so both keys can sit
            /// in one record.
            /// </summary>
            public static readonly string BACKGROUND_GUID = "BackgroundSectionGUID";
            public static readonly string BACKGROUND_START = "BackgroundStart";
            public static readonly string BACKGROUND_BASE = "BackgroundBase";
            public static readonly string CONTENT = "Content";
            /// <summary>
            /// REFERENCE_HEIGHT and SHOW_REFERENCE_HEIGHT store the abbreviated names RefHeight and
            /// ShowRefHeight.
            /// </summary>
            public static readonly string REFERENCE_HEIGHT = "RefHeight";
            public static readonly string SHOW_REFERENCE_HEIGHT = "ShowRefHeight";
        }

        public abstract class ResultManager
        {
            protected ResultManager()
            {
            }

            /// <summary>
            /// The class is ResultManager, but the stored element name is ResultsManager, so use
            /// the constant rather than the class name as a string.
            /// </summary>
            public static readonly string ELEMENT_NAME = "ResultsManager";
            public static readonly string GUID = "GUID";
            public static readonly string CURRENT_RESULT = "CurrentResult";
            public static readonly string NAME = "Name";
            public static readonly string SYSTEM_NAME = "SystemName";
            /// <summary>
            /// PROGRAM_NAME is ProgName and RESULT_FILE is Resultfile with a lower-case f;
            /// case-sensitive comparisons must match that spelling.
            /// </summary>
            public static readonly string PROGRAM_NAME = "ProgName";
            public static readonly string VERSION = "Version";
            public static readonly string IMPORT_DATE = "ImportDate";
            public static readonly string RESULT_FILE = "Resultfile";
            public static readonly string REMARK_1 = "Remark1";
            public static readonly string REMARK_2 = "Remark2";
        }

        public abstract class PipeResults
        {
            protected PipeResults()
            {
            }

            public static readonly string ELEMENT_NAME = "ResultsPipe";
            /// <summary>
            /// PIPE_ID here is ElementID, not the PipeID used by Pipes and Info, while
            /// ManholeResults keeps ManholeID.
            /// </summary>
            public static readonly string PIPE_ID = "ElementID";
        }

        public abstract class ManholeResults
        {
            protected ManholeResults()
            {
            }

            public static readonly string ELEMENT_NAME = "ResultsManhole";
            public static readonly string MANHOLE_ID = "ManholeID";
        }

        public abstract class Selections
        {
            protected Selections()
            {
            }

            public static readonly string ELEMENT_NAME = "Selections";
            /// <summary>
            /// SELECTION_ID is the bare string ID here but SelectionID in SelectionFeatures, so the
            /// two classes use different keys for the selection id.
            /// </summary>
            public static readonly string SELECTION_ID = "ID";
            public static readonly string SELECTION_NAME = "Name";
            public static readonly string DESCRIPTION = "Description";
        }

        public abstract class SelectionFeatures
        {
            protected SelectionFeatures()
            {
            }

            /// <summary>
            /// Each entry is keyed by SelectionID, DBName and SelectedOID, pairing a selection id
            /// with a database name and an object id.
            /// </summary>
            public static readonly string ELEMENT_NAME = "SelectionFeatures";
            public static readonly string SELECTION_ID = "SelectionID";
            public static readonly string DB_NAME = "DBName";
            public static readonly string SELECTED_OID = "SelectedOID";
        }
    }
}

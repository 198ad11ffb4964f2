namespace FOG.Project.HystemExtran7.Properties {
    using System;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FOG.Project.HystemExtran7.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Simulation parameters.
        /// </summary>
        public static string PARAMETERS_CATEGORY_SIMULATION_PARAMETERS {
            get {
                return ResourceManager.GetString("PARAMETERS_CATEGORY_SIMULATION_PARAMETERS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Choose the dividing polygons and at least one kind of site area.
        /// </summary>
        public static string NO_SITE_AREAS_TO_DIVIDE {
            get {
                return ResourceManager.GetString("NO_SITE_AREAS_TO_DIVIDE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The minimal area must not be negative.
        /// </summary>
        public static string MINIMAL_AREA_MUST_NOT_BE_NEGATIVE {
            get {
                return ResourceManager.GetString("MINIMAL_AREA_MUST_NOT_BE_NEGATIVE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select the catchments of the new housing estate first.
        /// </summary>
        public static string NO_CATCHMENTS_SELECTED_FOR_HOUSING_ESTATE {
            get {
                return ResourceManager.GetString("NO_CATCHMENTS_SELECTED_FOR_HOUSING_ESTATE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The project has no rain gauges.
        /// </summary>
        public static string NO_RAINGAUGES {
            get {
                return ResourceManager.GetString("NO_RAINGAUGES", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Assigning rain gauges.
        /// </summary>
        public static string ASSIGNING_RAINGAUGES {
            get {
                return ResourceManager.GetString("ASSIGNING_RAINGAUGES", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Creating a new housing estate.
        /// </summary>
        public static string CREATING_NEW_HOUSING_ESTATE {
            get {
                return ResourceManager.GetString("CREATING_NEW_HOUSING_ESTATE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Creating a sanitary site.
        /// </summary>
        public static string CREATING_SANITARY_SITE {
            get {
                return ResourceManager.GetString("CREATING_SANITARY_SITE", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Automatic assignment of areas.
        /// </summary>
        public static string AUTOMATIC_ASSIGNMENT {
            get {
                return ResourceManager.GetString("AUTOMATIC_ASSIGNMENT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Dividing site areas on catchment borders.
        /// </summary>
        public static string DIVIDING_SITE_AREAS_ON_CATCHMENT_BORDER {
            get {
                return ResourceManager.GetString("DIVIDING_SITE_AREAS_ON_CATCHMENT_BORDER", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Filling catchments with green areas.
        /// </summary>
        public static string FILLING_CATCHMENTS_WITH_AREAS {
            get {
                return ResourceManager.GetString("FILLING_CATCHMENTS_WITH_AREAS", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to HystemExtran databases (*.idbf)|*.idbf.
        /// </summary>
        public static string NATIVE_DATABASE_FILTER {
            get {
                return ResourceManager.GetString("NATIVE_DATABASE_FILTER", resourceCulture);
            }
        }
    }
}

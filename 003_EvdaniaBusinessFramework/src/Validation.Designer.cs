namespace Evdania.Business.Framework {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Validation {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Validation() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Evdania.Business.Framework.Validation", typeof(Validation).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ConditionFehler {
            get {
                return ResourceManager.GetString("ConditionFehler", resourceCulture);
            }
        }
        
        internal static string FatalerFehler {
            get {
                return ResourceManager.GetString("FatalerFehler", resourceCulture);
            }
        }
        
        internal static string Fehler {
            get {
                return ResourceManager.GetString("Fehler", resourceCulture);
            }
        }
        
        internal static string Info {
            get {
                return ResourceManager.GetString("Info", resourceCulture);
            }
        }
        
        internal static string LaengenFehler {
            get {
                return ResourceManager.GetString("LaengenFehler", resourceCulture);
            }
        }
        
        internal static string PatternFehler {
            get {
                return ResourceManager.GetString("PatternFehler", resourceCulture);
            }
        }
        
        internal static string RangeExclude {
            get {
                return ResourceManager.GetString("RangeExclude", resourceCulture);
            }
        }
        
        internal static string RangeExcludeLower {
            get {
                return ResourceManager.GetString("RangeExcludeLower", resourceCulture);
            }
        }
        
        internal static string RangeExcludeUpper {
            get {
                return ResourceManager.GetString("RangeExcludeUpper", resourceCulture);
            }
        }
        
        internal static string RangeInclude {
            get {
                return ResourceManager.GetString("RangeInclude", resourceCulture);
            }
        }
        
        internal static string RangeIncludeLower {
            get {
                return ResourceManager.GetString("RangeIncludeLower", resourceCulture);
            }
        }
        
        internal static string RangeIncludeUpper {
            get {
                return ResourceManager.GetString("RangeIncludeUpper", resourceCulture);
            }
        }
        
        internal static string Referenzfehler {
            get {
                return ResourceManager.GetString("Referenzfehler", resourceCulture);
            }
        }
        
        internal static string UniqueFehler {
            get {
                return ResourceManager.GetString("UniqueFehler", resourceCulture);
            }
        }
        
        internal static string UniqueFehlerProperty {
            get {
                return ResourceManager.GetString("UniqueFehlerProperty", resourceCulture);
            }
        }
        
        internal static string Warnung {
            get {
                return ResourceManager.GetString("Warnung", resourceCulture);
            }
        }
    }
}

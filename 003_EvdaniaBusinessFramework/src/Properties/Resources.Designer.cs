namespace Evdania.Business.Framework.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Evdania.Business.Framework.Properties.Resources", typeof(Resources).Assembly);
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
        
        internal static string Fehler_DBhatNeuereVersionUpdate {
            get {
                return ResourceManager.GetString("Fehler_DBhatNeuereVersionUpdate", resourceCulture);
            }
        }
        
        internal static string Fehler_DBhatNeuereVersionUpdateGIPS {
            get {
                return ResourceManager.GetString("Fehler_DBhatNeuereVersionUpdateGIPS", resourceCulture);
            }
        }
        
        internal static string FehlerBeimKopieren {
            get {
                return ResourceManager.GetString("FehlerBeimKopieren", resourceCulture);
            }
        }
        
        internal static string FehlerBeimSpeichern {
            get {
                return ResourceManager.GetString("FehlerBeimSpeichern", resourceCulture);
            }
        }
        
        internal static string Frage {
            get {
                return ResourceManager.GetString("Frage", resourceCulture);
            }
        }
        
        internal static string FrageDbAktualisieren1 {
            get {
                return ResourceManager.GetString("FrageDbAktualisieren1", resourceCulture);
            }
        }
        
        internal static string FrageDbAktualisieren2 {
            get {
                return ResourceManager.GetString("FrageDbAktualisieren2", resourceCulture);
            }
        }
        
        internal static string FrageDbAktualisieren3 {
            get {
                return ResourceManager.GetString("FrageDbAktualisieren3", resourceCulture);
            }
        }
        
        internal static string KeineErgebnissdatenbank {
            get {
                return ResourceManager.GetString("KeineErgebnissdatenbank", resourceCulture);
            }
        }
        
        internal static string KeineModelldatenbank {
            get {
                return ResourceManager.GetString("KeineModelldatenbank", resourceCulture);
            }
        }
        
        internal static string KeineObjektReferenz {
            get {
                return ResourceManager.GetString("KeineObjektReferenz", resourceCulture);
            }
        }
        
        internal static string Kopie {
            get {
                return ResourceManager.GetString("Kopie", resourceCulture);
            }
        }
        
        internal static string ValidationType_Error {
            get {
                return ResourceManager.GetString("ValidationType_Error", resourceCulture);
            }
        }
        
        internal static string ValidationType_Fatal {
            get {
                return ResourceManager.GetString("ValidationType_Fatal", resourceCulture);
            }
        }
        
        internal static string ValidationType_Info {
            get {
                return ResourceManager.GetString("ValidationType_Info", resourceCulture);
            }
        }
        
        internal static string ValidationType_Warning {
            get {
                return ResourceManager.GetString("ValidationType_Warning", resourceCulture);
            }
        }
        
        internal static string Warnung_DBhatNeuereVersionPatch {
            get {
                return ResourceManager.GetString("Warnung_DBhatNeuereVersionPatch", resourceCulture);
            }
        }
        
        internal static string WarnungViewer_DbNeuereVersion {
            get {
                return ResourceManager.GetString("WarnungViewer_DbNeuereVersion", resourceCulture);
            }
        }
    }
}

//------------------------------------------------------------------------------
// Strongly typed access to the texts of Resource.resx.
//------------------------------------------------------------------------------

namespace PelraRo.Properties {
    using System;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resource() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("PelraRo.Properties.Resource", typeof(Resource).Assembly);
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

        /// <summary>
        ///   Looks up a localized string similar to Die Intervallbreite kann nur geändert werden, solange die Regenreihe keine Werte enthält..
        /// </summary>
        internal static string AenderIntervallNichtMoegl {
            get {
                return ResourceManager.GetString("AenderIntervallNichtMoegl", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Anfügen nicht möglich: Der Zeitpunkt ist schon vorhanden..
        /// </summary>
        internal static string AnfuegenNichtMoeglich {
            get {
                return ResourceManager.GetString("AnfuegenNichtMoeglich", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Legen Sie Beginn und Ende des Regens und die Intervallbreite fest..
        /// </summary>
        internal static string AnweisungPageDauer {
            get {
                return ResourceManager.GetString("AnweisungPageDauer", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Prüfen Sie die Angaben. Mit Fertigstellen wird die Regenreihe erzeugt..
        /// </summary>
        internal static string AnweisungPageEnd {
            get {
                return ResourceManager.GetString("AnweisungPageEnd", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Geben Sie die KOSTRA-Regenhöhen ein oder übernehmen Sie sie aus einem gespeicherten Rasterfeld..
        /// </summary>
        internal static string AnweisungPageKostra {
            get {
                return ResourceManager.GetString("AnweisungPageKostra", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Wählen Sie, woher die Regenhöhen des Euler-Regens kommen..
        /// </summary>
        internal static string AnweisungPageMenge {
            get {
                return ResourceManager.GetString("AnweisungPageMenge", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fertigstellen.
        /// </summary>
        internal static string AnweisungPageNext {
            get {
                return ResourceManager.GetString("AnweisungPageNext", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Geben Sie den Namen der neuen Regenreihe ein..
        /// </summary>
        internal static string AnweisungPageStart {
            get {
                return ResourceManager.GetString("AnweisungPageStart", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Wählen Sie die Verteilung des Regens und geben Sie den Wert dazu ein..
        /// </summary>
        internal static string AnweisungPageVerteilung {
            get {
                return ResourceManager.GetString("AnweisungPageVerteilung", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Geben Sie die Regenspende r15,1 ein..
        /// </summary>
        internal static string AnweisungPageZebev {
            get {
                return ResourceManager.GetString("AnweisungPageZebev", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Die Regendauer ist kein ganzzahliges Vielfaches der Intervallbreite..
        /// </summary>
        internal static string AssistentDauerRest {
            get {
                return ResourceManager.GetString("AssistentDauerRest", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Der Beginn muss vor dem Ende liegen..
        /// </summary>
        internal static string BeginGroesserEnde {
            get {
                return ResourceManager.GetString("BeginGroesserEnde", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Der Beginn darf nicht vor dem 01.01.1900 liegen..
        /// </summary>
        internal static string BeginKleiner190011 {
            get {
                return ResourceManager.GetString("BeginKleiner190011", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Die Datei {0} existiert nicht..
        /// </summary>
        internal static string DateiExistsNot {
            get {
                return ResourceManager.GetString("DateiExistsNot", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bitte geben Sie einen Dateinamen an..
        /// </summary>
        internal static string DateiNameFehlt {
            get {
                return ResourceManager.GetString("DateiNameFehlt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Einfügen nicht möglich: Der Zeitpunkt existiert schon..
        /// </summary>
        internal static string EinfuegenNichtMoeglichExistSchon {
            get {
                return ResourceManager.GetString("EinfuegenNichtMoeglichExistSchon", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bitte füllen Sie alle freigeschalteten Felder aus..
        /// </summary>
        internal static string EingabeErforderlichFreigeschaltet {
            get {
                return ResourceManager.GetString("EingabeErforderlichFreigeschaltet", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Regendateien (*.txt;*.csv;*.dat)|*.txt;*.csv;*.dat|UVF-Dateien (*.uvf)|*.uvf|Alle Dateien (*.*)|*.*.
        /// </summary>
        internal static string FilterRegenImport {
            get {
                return ResourceManager.GetString("FilterRegenImport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Der Zeitpunkt muss ein ganzzahliges Vielfaches der Intervallbreite sein..
        /// </summary>
        internal static string GanzzahligesViefaches {
            get {
                return ResourceManager.GetString("GanzzahligesViefaches", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Der Import ist beendet..
        /// </summary>
        internal static string ImportBeendet {
            get {
                return ResourceManager.GetString("ImportBeendet", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bitte setzen Sie zuerst die Intervallbreite..
        /// </summary>
        internal static string IntervallbreiteSetzen {
            get {
                return ResourceManager.GetString("IntervallbreiteSetzen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bitte korrigieren Sie den Anfang des Zeitraums..
        /// </summary>
        internal static string KorrigierenAnfangszeitraums {
            get {
                return ResourceManager.GetString("KorrigierenAnfangszeitraums", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Die KOSTRA-Werte müssen mit der Dauer streng monoton steigen..
        /// </summary>
        internal static string KostraWerteStrengMonoton {
            get {
                return ResourceManager.GetString("KostraWerteStrengMonoton", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name der Regenreihe:.
        /// </summary>
        internal static string LabelRegenreiheName {
            get {
                return ResourceManager.GetString("LabelRegenreiheName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Regenspende r15,1:.
        /// </summary>
        internal static string LabelRegenspende {
            get {
                return ResourceManager.GetString("LabelRegenspende", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to KOSTRA-DWD.
        /// </summary>
        internal static string MengeKostra {
            get {
                return ResourceManager.GetString("MengeKostra", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reinhold (Regenspende, ZEBEV).
        /// </summary>
        internal static string MengeReinhold {
            get {
                return ResourceManager.GetString("MengeReinhold", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Der Name {0} ist schon vergeben. Soll die vorhandene Regenreihe ersetzt werden?.
        /// </summary>
        internal static string NameExistiertSchon {
            get {
                return ResourceManager.GetString("NameExistiertSchon", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bitte geben Sie einen Namen an..
        /// </summary>
        internal static string NameFehlt {
            get {
                return ResourceManager.GetString("NameFehlt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Der Regenwert ist ungültig..
        /// </summary>
        internal static string RegenWertUngueltig {
            get {
                return ResourceManager.GetString("RegenWertUngueltig", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Wert [mm].
        /// </summary>
        internal static string RegenreiheWert {
            get {
                return ResourceManager.GetString("RegenreiheWert", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Zeitpunkt.
        /// </summary>
        internal static string RegenreiheZeitpunkt {
            get {
                return ResourceManager.GetString("RegenreiheZeitpunkt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Regenschreiber erstellen.
        /// </summary>
        internal static string RegenschreiberErstellen {
            get {
                return ResourceManager.GetString("RegenschreiberErstellen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Beginn: {0}.
        /// </summary>
        internal static string ResumeeBegin {
            get {
                return ResourceManager.GetString("ResumeeBegin", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ende: {0}.
        /// </summary>
        internal static string ResumeeEnde {
            get {
                return ResourceManager.GetString("ResumeeEnde", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Regenhöhen: {0}.
        /// </summary>
        internal static string ResumeeMenge {
            get {
                return ResourceManager.GetString("ResumeeMenge", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name: {0}.
        /// </summary>
        internal static string ResumeeName {
            get {
                return ResourceManager.GetString("ResumeeName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Verteilung: {0}.
        /// </summary>
        internal static string ResummeeVerteilung {
            get {
                return ResourceManager.GetString("ResummeeVerteilung", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Dauer.
        /// </summary>
        internal static string TitelPageDauer {
            get {
                return ResourceManager.GetString("TitelPageDauer", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Zusammenfassung.
        /// </summary>
        internal static string TitelPageEnd {
            get {
                return ResourceManager.GetString("TitelPageEnd", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to KOSTRA-Werte.
        /// </summary>
        internal static string TitelPageKostra {
            get {
                return ResourceManager.GetString("TitelPageKostra", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Regenhöhen.
        /// </summary>
        internal static string TitelPageMenge {
            get {
                return ResourceManager.GetString("TitelPageMenge", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string TitelPageStart {
            get {
                return ResourceManager.GetString("TitelPageStart", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Verteilung.
        /// </summary>
        internal static string TitelPageVerteilung {
            get {
                return ResourceManager.GetString("TitelPageVerteilung", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Regenspende.
        /// </summary>
        internal static string TitelPageZebev {
            get {
                return ResourceManager.GetString("TitelPageZebev", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bitte geben Sie eine Zahl ein..
        /// </summary>
        internal static string ZahlEingeben {
            get {
                return ResourceManager.GetString("ZahlEingeben", resourceCulture);
            }
        }
    }
}

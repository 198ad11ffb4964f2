/*
 * Checks a report database against stored conditions and records the outcome in a separate test
 * database. The conditions come from a text file beside the report database, named like it with
 * .idbf replaced by .test. Each line holds a field name, an optional colon and parameter, an
 * operator and an expected value. Each field name is looked up in HE-Test.config.xml in the
 * application directory to get the SQL that yields its current value. RunTest checks every
 * condition, writes one row per failure to table Fehler and a summary row to table Tests;
 * CreateTest instead rewrites the condition file with the current values. Close must follow
 * RunTest, since only Close commits the test database.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Text.RegularExpressions;
using Evdania.Extran.Database;
using Evdania.Business.Framework.Properties;

namespace Evdania.Business.Framework
{
    /// <summary>Die Klasse zur Erstellung und Prüfung von Testdatenbanken.</summary>
    public class Testdatenbank
    {
        #region CLASS TESTERGEBNIS

        /// <summary>
        /// Summary row per report database in table Tests, found again by the database name in
        /// Datenbank; the attribute arguments give each column's type or text length.
        /// </summary>
        private class Testergebnis : DatabaseEntity
        {
			[ResultOutputAttribute("DateTime")]
			public DateTime Zeitpunkt { get; set; }

			[ResultOutputAttribute(255)]
			public string Datenbank { get; set; }

			[ResultOutputAttribute("int")]
			public int AnzahlFehler { get; set; }

			[ResultOutputAttribute("int")]
			public int AnzahlBedingungen { get; set; }

            public Testergebnis()
            {
                SetTable("Tests");
            }
        }

        #endregion

        #region CLASS TESTFEHLER

        /// <summary>
        /// One row in table Fehler per failed condition, linked to its Testergebnis through TestID.
        /// </summary>
        private class Testfehler : DatabaseEntity
        {
			[ResultOutputAttribute(50)]
			public string Feld { get; set; }

			[ResultOutputAttribute(255)]
			public string Beschreibung { get; set; }

			[ResultOutputAttribute("int")]
			public int TestID { get; set; }

			[ResultOutputAttribute(50)]
			public string Wert { get; set; }

            public Testfehler()
            {
                SetTable("Fehler");
            }
        }

        #endregion

        #region Attribute

        /// <summary>
        /// Path of the test database file; RunTest creates the Tests and Fehler tables when the
        /// file does not exist yet.
        /// </summary>
        private string testdatenbank;

        /// <summary>Datenbank mit Ergebnissdaten des Modellberechnungslaufs.</summary>
        private DirectDatabase reportDB;

        /// <summary>Datenbank mit Testergebnissen.</summary>
        private DirectDatabase testDB;

        /// <summary>XMLDocument für die Configuration.</summary>
        private XmlDocument doc;

        /// <summary>Pfadname der Configuration-Datei.
        /// Diese Datei gibt die Bedingungen mit ihren Vergleichswerten an.</summary>
        private string configFilename = "";

        #endregion

        #region Construktor

        /// <summary>Konstruktor der Klasse.</summary>
        public Testdatenbank(string testdatenbank, DirectDatabase db)
        {
            this.testdatenbank = testdatenbank;
            // The report database is not checked here; RunTest and CreateTest require it to be
            // open when they are called.
            reportDB = db;
        }

        #endregion

        #region PUBLIC METHODS
        
        #region TESTFUNKTIONEN

        /// <summary>Ausführen des Tests. Es werden die Informationen aus der
        /// Test-Konfigurationsdatei gelesen und die SQL-Bedingungen gegen die Reportdatenbank ausgeführt.
        /// Treffen die angegebenen Bedingungen nicht zu, wird in der Testdatenbank ein Fehler protokolliert.
        /// </summary>
        public void RunTest()
        {
            // Both test methods need an open report database because every condition value is read
            // from it.
            if (reportDB == null || !reportDB.IsOpen)
            {
                throw new EvdaniaDatabaseException(Resources.KeineErgebnissdatenbank);
            }

            // Loads the field-to-SQL definitions into doc, which GetField and GetFieldParameter
            // query later on.
            LeseXMLDatei();
            
            testDB = new DirectDatabase();
            // Existence is checked before Open so that, for a new file, the Tests and Fehler
            // tables are created and committed right after opening.
            bool neueDatenbank = !File.Exists(testdatenbank);
            testDB.Open(testdatenbank);
            if (neueDatenbank)
            {
                testDB.CreateTable<ResultOutputAttribute>(typeof(Testergebnis), "Tests", true);
                testDB.CreateTable<ResultOutputAttribute>(typeof(Testfehler), "Fehler", true);
                testDB.Commit();
            }
            Testergebnis testErgebnis = new Testergebnis();
            // Looks up an earlier summary for the same report database by name; if none exists the
            // entity stays in state Created and gets Id = row count + 1, e.g. 3 existing rows give
            // Id 4.
            testErgebnis.ReadFromDB<ResultOutputAttribute>(testDB, "DATENBANK", reportDB.DatabaseName);
            if (testErgebnis.StateReportDB == BaseEntity.ERecordState.Created)
            {
                testErgebnis.Datenbank = reportDB.DatabaseName;
                testErgebnis.Id = (int)testDB.ReadSingleValue("SELECT COUNT(*) FROM TESTS");
                testErgebnis.Id += 1;
            }
            // Zähler für Fehler und Bedingungen auf 0 setzen
            testErgebnis.AnzahlFehler = 0;
            testErgebnis.AnzahlBedingungen = 0;
            testErgebnis.Zeitpunkt = DateTime.Now;
            testErgebnis.SetModified();
            // The summary is written now with zeroed counters and the current time, and written
            // again at the end with the final counts.
            testErgebnis.ExportToResultDB(testDB);
            // Failure rows left by the previous run under this TestID are removed, so Fehler only
            // holds this run's failures for this database.
            testDB.ExecuteDirectNonQuery(String.Format("DELETE FROM FEHLER WHERE TESTID = {0}", testErgebnis.Id));            

            // Without a .test file no conditions are checked and the summary keeps zero conditions
            // and zero failures.
            if (OpenConfig())
            {
                StreamReader fp = File.OpenText(configFilename);

                string p = fp.ReadLine();

                // Plain condition: group 1 field name, group 2 operator, group 3 expected value.
                // Two-character operators come first so "Summe<=5" is not split as "<" and "=5".
                // Example: "Summe >= 12,50" gives Summe, >=, 12,50.
                Regex comparisonRegex = new Regex(@"(\w+\s*)(<=|>=|<>|<|>|=)(.+)");
                // Condition with parameter: group 2 is the text between the colon and the first
                // operator (lazy match). Note that op receives this parameter and par the
                // comparison operator. Example: "Anzahl:3<>0" gives Anzahl, 3, <>, 0.
                Regex parameterComparisonRegex = new Regex(@"(\w+\s*)[:](.+?)(<=|>=|<>|<|>|=)(.+)");

                while (p != null)
                {
                    Match match;
                    string feld = "";
                    string par = "";
                    string vergl = "";
                    string op = "";

                    // Any colon in the line selects the parameter form.
                    if (p.Contains(":"))
                    {
                        match = parameterComparisonRegex.Match(p);
                        if (match.Groups.Count == 5)
                        {
                            feld = match.Groups[1].Value.Trim();
                            op = match.Groups[2].Value.Trim();
                            par = match.Groups[3].Value.Trim();
                            vergl = match.Groups[4].Value.Trim();
                        }
                    }
                    else
                    {
                        match = comparisonRegex.Match(p);
                        if (match.Groups.Count == 4)
                        {
                            feld = match.Groups[1].Value.Trim();
                            par = match.Groups[2].Value.Trim();
                            vergl = match.Groups[3].Value.Trim();
                        }
                    }

                    // Lines that match neither pattern leave feld empty and are neither checked
                    // nor counted, so blank lines are ignored.
                    if (feld.Length > 0)
                    {
                        object fieldValue = null;
                        if (op.Length == 0)
                        {
                            fieldValue = GetField(feld);
                        }
                        else
                        {
                            fieldValue = GetFieldParameter(feld, op);
                        }

                        bool stimmt = false;

                        if (fieldValue != DBNull.Value)
                        {
                            double vergleichswert = Convert.ToDouble(fieldValue);
                            // The expected value is parsed with the current culture.
                            double pseudoWert = double.Parse(vergl);

                            // Rundung der Originalwerte auf die Genauigkeit der Vergleichswerte
                            int pos = vergl.IndexOf(",");
                            // Both values are rounded to as many decimals as the expected value
                            // has after its comma, e.g. "12,345" has the comma at index 2 and
                            // length 6, so pos = 6 - 2 - 1 = 3; without a comma the values are
                            // compared unrounded.
                            if (pos >= 0)
                            {
                                pos = vergl.Length - pos - 1;
                                vergleichswert = Math.Round(vergleichswert, pos);
                                pseudoWert = Math.Round(pseudoWert, pos);
                            }
                            switch (par)
                            {
                                case "=":
                                    // Equality is exact on doubles, so for expected values with
                                    // decimals it depends on the rounding above.
                                    stimmt = vergleichswert == pseudoWert;
                                    break;

                                case "<=":
                                    stimmt = vergleichswert <= pseudoWert;
                                    break;

                                case ">=":
                                    stimmt = vergleichswert >= pseudoWert;
                                    break;

                                case "<":
                                    stimmt = vergleichswert < pseudoWert;
                                    break;

                                case ">":
                                    stimmt = vergleichswert > pseudoWert;
                                    break;

                                case "<>":
                                    stimmt = vergleichswert != pseudoWert;
                                    break;
                            }
                        }

                        if (!stimmt)
                        {
                            testErgebnis.AnzahlFehler += 1;

                            Testfehler fehler = new Testfehler();
                            // Failure IDs count downward from the smallest existing ID: with
                            // Min(ID) = -4 the new row gets -5; on an empty table Min returns
                            // DBNull and the entity's initial Id is decremented instead.
                            object id = testDB.ReadSingleValue("SELECT Min(ID) FROM Fehler");
                            if (id != DBNull.Value)
                            {
                                fehler.Id = (int)id;
                            }
                            fehler.Id = fehler.Id - 1;
                            fehler.TestID = testErgebnis.Id;
                            fehler.Feld = feld;
                            // The whole condition line is stored as the description.
                            fehler.Beschreibung = p;
                            // Wert stays unset only for a field without an SQL definition; a
                            // DBNull value is stored as its empty-string text.
                            if (fieldValue != null)
                            {
                                fehler.Wert = fieldValue.ToString();
                            }
                            fehler.ExportToResultDB(testDB);
                        }

                        // Counted for every evaluated line, whether it passed or failed.
                        testErgebnis.AnzahlBedingungen += 1;
                    }

                    p = fp.ReadLine();
                }

                fp.Close();
            }
            // The summary is rewritten with the final counts; Close later commits testDB.
            testErgebnis.SetModified();
            testErgebnis.ExportToResultDB(testDB);
        }

        /// <summary>Erstellen eines Tests. Es werden die Informationen aus der
        /// Test-Konfigurationsdatei gelesen und die SQL-Bedingungen gegen die Reportdatenbank ausgeführt.
        /// Die Ergebnisse werden in eine neue Konfigurationsdatei (.new) zurückgeschrieben.</summary>
        public void CreateTest()
        {
            if (reportDB == null || !reportDB.IsOpen)
            {
                throw new EvdaniaDatabaseException(Resources.KeineErgebnissdatenbank);
            }

            LeseXMLDatei();

            if (OpenConfig())
            {
                // Results go to a side file with suffix .new, which replaces the original only
                // after both streams are closed.
                StreamReader fp = File.OpenText(configFilename);
                StreamWriter fpNew = File.CreateText(configFilename + ".new");

                string p = fp.ReadLine();

                // Unlike in RunTest the expected value may be empty (.*), so a file can list bare
                // conditions such as "Summe>=" to be filled in.
                Regex comparisonRegex = new Regex(@"(\w+\s*)(<=|>=|<>|<|>|=)(.*)");
                Regex parameterComparisonRegex = new Regex(@"(\w+\s*)[:](.+?)(<=|>=|<>|<|>|=)(.*)");

                while (p != null)
                {
                    Match match;
                    string feld = "";
                    string par = "";
                    string op = "";

                    if (p.Contains(":"))
                    {
                        match = parameterComparisonRegex.Match(p);
                        // The old expected value is not read here because it is replaced by the
                        // current value.
                        if (match.Groups.Count >= 4)
                        {
                            feld = match.Groups[1].Value.Trim();
                            op = match.Groups[2].Value.Trim();
                            par = match.Groups[3].Value.Trim();
                        }
                    }
                    else
                    {
                        match = comparisonRegex.Match(p);
                        if (match.Groups.Count >= 3)
                        {
                            feld = match.Groups[1].Value.Trim();
                            par = match.Groups[2].Value.Trim();
                        }
                    }

                    // Lines without a field name, blank ones included, and fields whose query
                    // returns DBNull are dropped from the rewritten file.
                    if (feld.Length > 0)
                    {
                        object fieldValue = null;
                        if (op.Length == 0)
                        {
                            fieldValue = GetField(feld);
                        }
                        else
                        {
                            fieldValue = GetFieldParameter(feld, op);
                        }

                        if (fieldValue != DBNull.Value)
                        {
                            // Runden auf 2 Dezimalstellen
                            double erg = Convert.ToDouble(fieldValue);
                            // Values are rounded to 2 decimals and formatted with the current
                            // culture; field and operator are written trimmed. Example: "Anzahl:3
                            // <> 7" with a current value of 1.2345 becomes "Anzahl:3<>" followed
                            // by 1.23 in that culture's notation.
                            erg = Math.Round(erg,2);
                            string s = Convert.ToString(erg);

                            StringBuilder sb = new StringBuilder();
                            sb.Append(feld);
                            if (op.Length > 0)
                            {
                                sb.Append(":");
                                sb.Append(op);
                            }
                            sb.Append(par);
                            sb.Append(string.Format("{0}", s));

                            // Schreiben
                            fpNew.WriteLine(sb.ToString());
                        }
                    }

                    p = fp.ReadLine();
                }

                // The writer is closed before copying so every line is in the .new file; the copy
                // then overwrites the original and the side file is deleted.
                fpNew.Close();
                fp.Close();

                File.Copy(configFilename + ".new", configFilename, true);
                File.Delete(configFilename + ".new");
            }
        }

        /// <summary>Lesen der Konfigurationsdatei.</summary>
        private void LeseXMLDatei()
        {
            // The definitions file has a fixed name in the application base directory; if it is
            // missing, doc keeps whatever it held before.
            string filename = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "HE-Test.config.xml");

            if (File.Exists(filename))
            {
                XmlReader reader = XmlReader.Create(filename);

                doc = new XmlDocument();
                doc.Load(reader);
            }
        }

        /// <summary>Das SQL, das sich unter dem angegebenen Feldnamen im XMLDocument befindet,
        /// wird gegen die Reportdatenbank ausgeführt und das Ergebnis zurückgegeben.</summary>
        /// <param name="feld">Der Name des Feldes, das geprüft werden soll.</param>
        /// <returns>Erhaltener Wert aus der Reportdatenbank.</returns>
        private object GetField(string feld)
        {
            // The field name goes into the XPath between double quotes; it holds only word
            // characters because the regex captured it with \w+. The element's text is run as a
            // single-value query; the result is null when the field has no SQL element.
            XmlNode xmlnode = doc.SelectSingleNode(string.Format("/Testdefinition/SQL[@Feldbezeichnung=\"{0}\"]", feld));
            if (xmlnode != null)
            {
                return reportDB.ReadSingleValue(xmlnode.InnerText);
            }

            return null;
        }

        /// <summary>Das SQL, das sich unter dem angegebenen Feldnamen im XMLDocument befindet,
        /// wird gegen die Reportdatenbank ausgeführt. Es werden Operatoren unterstützt.
        /// Das Ergebnis wird zurückgegeben.</summary>
        /// <param name="feld">Der Name des Feldes, das geprüft werden soll.</param>
        /// <returns>Erhaltener Wert aus der Reportdatenbank.</returns>
        private object GetFieldParameter(string feld, string par)
        {
            XmlNode xmlnode = doc.SelectSingleNode(string.Format("/Testdefinition/SQL[@Feldbezeichnung=\"{0}\"]", feld));
            if (xmlnode != null)
            {
                // Same lookup as GetField, but the text after the colon is passed to
                // ReadSingleValueParameter along with the SQL.
                return reportDB.ReadSingleValueParameter(xmlnode.InnerText, par);
            }
            return null;
        }

        #endregion

        #region HELFER

        /// <summary>Öffnen der Konfigurationsdatei. Hierbei handelt es sich um 
        /// eine Datei, die gleich wie die Datenbank heißt, aber die Endung .test hat.</summary>
        /// <returns>Gibt TRUE zurück, falls die Konfigurationsdatei existiert.</returns>
        private bool OpenConfig()
        {
            // Example: "lauf.idbf" becomes "lauf.test". A name without ".idbf" stays unchanged and
            // is rejected by the comparison below, so the database file itself is never read as a
            // condition file; Replace also changes any ".idbf" elsewhere in the path.
            configFilename = reportDB.DatabaseName;
            configFilename = configFilename.Replace(".idbf", ".test");

            if (!File.Exists(configFilename) || string.Equals(configFilename, reportDB.DatabaseName, StringComparison.Ordinal))
            {
                return false;
            }

            return true;
        }

        /// <summary>Schließen datenbank- und konfigurationsbezogenen Dateien.</summary>
        public void Close()
        {
            // Commits pending test results before closing; testDB is then set to null so a second
            // call does nothing.
            if (testDB != null)
            {
                testDB.Commit();
                testDB.Close();
                testDB = null;
            }
        }

        #endregion

        #endregion
    }
}

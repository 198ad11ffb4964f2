/*
 * Exercises the business framework through xUnit facts: each test builds a fresh TestSystem, adds
 * TestSchacht entities with AddNew, and then checks validation checks and rules, the Validator's
 * findings, binding-list filters, name and id lookup, and saving and loading through
 * DirectDatabase and model database files. TestSystem extends the container's type list so that
 * TestSchacht can be looked up, loaded and migrated like the container's own types. Every test
 * adds an entity to its system before setting its name or values. Tests that touch files take
 * unique temporary paths from NewFile, close each database before reopening or deleting its file,
 * and delete the files in finally blocks so a failed assertion still removes them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Evdania.Business.Framework;
using Evdania.Extran.Database;
using Evdania.Extran.Database.Migration;
using Xunit;

namespace FOG.Tests
{
    /// <summary>A model object of the tests: a manhole with its invert level, in table TESTSCHACHT.</summary>
    [DBModel("TESTSCHACHT")]
    public class TestSchacht : BusinessEntity
    {
        /// <summary>
        /// Backing field of Sohlhoehe; the tests read it back after saving and loading to show the
        /// value survives the round trip.
        /// </summary>
        private double sohlhoehe;

        /// <summary>As the README's example: the setter marks the change for the model database.</summary>
        [DBModel("double")]
        public double Sohlhoehe { get { return sohlhoehe; } set { sohlhoehe = value; SetModified(); } }
    }

    /// <summary>The object container of the tests; its model also knows the test objects.</summary>
    public class TestSystem : EvdaniaSystem
    {
        /// <summary>
        /// Keeps the base list and appends TestSchacht, so GetByName, GetList, GetBindingList and
        /// FillFromModelDatabase in these tests can work on the test entity.
        /// </summary>
        protected override List<Type> Typenliste()
        {
            List<Type> typen = base.Typenliste();
            typen.Add(typeof(TestSchacht));
            return typen;
        }
    }

    public class BusinessFrameworkTests
    {
        private static string NewFile(string extension)
        {
            // The "N" format gives 32 hex digits without hyphens, so every call yields a new path
            // and no two tests share a file; only the path is built, and no file is created here.
            return Path.Combine(Path.GetTempPath(), "fog-bf-" + Guid.NewGuid().ToString("N") + extension);
        }

        [Fact]
        public void CheckIntBoundariesDecideWhetherTheLimitIsValid()
        {
            TestSystem system = new TestSystem();
            TestSchacht schacht = new TestSchacht();
            system.AddNew(schacht);

            // With bounds 1 to 10 the value 10 lies exactly on Upper, so the result depends only
            // on IncludeBoundaries: the inclusive check returns null for valid, and the exclusive
            // one returns an Error whose message contains "10".
            CheckInt including = new CheckInt { Lower = 1, Upper = 10, IncludeBoundaries = true };
            CheckInt excluding = new CheckInt { Lower = 1, Upper = 10, IncludeBoundaries = false };

            Assert.Null(including.Validate(schacht, 10));
            ValidateResult result = excluding.Validate(schacht, 10);
            Assert.Equal(ValidationType.Error, result.Typ);
            Assert.Contains("10", result.Message);
        }

        [Fact]
        public void RuleRecordsTheMostSevereFailureAndClearsItOnceValid()
        {
            TestSystem system = new TestSystem();
            TestSchacht schacht = new TestSchacht();
            system.AddNew(schacht);
            schacht.Name = "S1";

            // "lower" fails both checks: the pattern wants a capital letter followed by digits
            // (Warning), and its 5 characters do not meet Laenge 3 (Error); "S2" later passes
            // both.
            CheckElement[] checks =
            {
                new CheckPattern { Pattern = "^[A-Z][0-9]+$", Typ = ValidationType.Warning },
                new CheckLength { Laenge = 3, Typ = ValidationType.Error }
            };
            // Declared as null first so that the lambda on the next line can refer to the rule
            // being built; the lambda runs only after construction, when rule is set.
            ValidationRule<TestSchacht> rule = null;
            rule = new ValidationRule<TestSchacht>(s => rule.Validate(s, s.Name), checks, 4711, "Name");

            schacht.Name = "lower";
            // A failed rule marks the entity with HasErrors and adds exactly one finding to the
            // system's Validator, although two checks failed.
            Assert.False(rule.IsValid(schacht));
            Assert.True(schacht.HasErrors);
            Assert.Equal(1, system.Validator.AnzahlFehler);
            ValidateResult result = Assert.Single(system.Validator.GetListAll());
            // The single finding has type Error and points to checks[1], not the pattern check, so
            // only the most severe failure is recorded; Objektname holds the value that was
            // checked.
            Assert.Equal(ValidationType.Error, result.Typ);
            Assert.Same(checks[1], result.Check);
            Assert.Equal("lower", result.Objektname);

            // Running the rule again on a valid value removes the earlier finding, so the list and
            // the error count both fall back to zero.
            schacht.Name = "S2";
            Assert.True(rule.IsValid(schacht));
            Assert.False(schacht.HasErrors);
            Assert.Empty(system.Validator.GetListAll());
            Assert.Equal(0, system.Validator.AnzahlFehler);
        }

        [Fact]
        public void FindingsTakenOverTwiceFromAnotherValidatorAreCountedOnce()
        {
            // Source and target come from two separate systems, so the merge really moves findings
            // between validators.
            Validator source = new TestSystem().Validator;
            source.AddErrorMessage(ValidationType.Error, "S1", "Schacht", "Sohle fehlt");
            Validator target = new TestSystem().Validator;

            // The same source is merged twice; the assertions expect the duplicate to be
            // recognised, leaving one finding and an error count of 1.
            target.MergeRest(source);
            target.MergeRest(source);

            Assert.Single(target.GetListAll());
            Assert.Equal(1, target.AnzahlFehler);
        }

        [Fact]
        public void BindingListFilterFindsQuotedNamesAndTwoCharacterOperators()
        {
            TestSystem system = new TestSystem();
            foreach (string name in new[] { "S1", "S2" })
            {
                TestSchacht neu = new TestSchacht();
                system.AddNew(neu);
                neu.Name = name;
                neu.Sohlhoehe = name == "S1" ? 12.5 : 11.0;
            }
            // The binding list covers the system's TestSchacht objects; setting Filter narrows
            // what enumeration returns.
            EvdaniaBindingList<TestSchacht> list = system.GetBindingList<TestSchacht>();

            // A quoted string literal on the right-hand side must match S2 only.
            list.Filter = "Name = 'S2'";
            Assert.Equal("S2", Assert.Single(list).Name);
            // S2 has 11.0, which meets >= 11, but <> 'S2' removes it; S1 with 12.5 passes both, so
            // the two-character operators >= and <> must both be parsed.
            list.Filter = "Sohlhoehe >= 11 AND Name <> 'S2'";
            Assert.Equal("S1", Assert.Single(list).Name);
        }

        [Fact]
        public void SystemFindsObjectsAfterRenameAndUndelete()
        {
            TestSystem system = new TestSystem();
            TestSchacht schacht = new TestSchacht();
            system.AddNew(schacht);
            schacht.Name = "S1";

            // A rename must reach the name lookup, so the old name finds nothing and the new one
            // finds the same object.
            schacht.Name = "S2";
            Assert.Null(system.GetByName<TestSchacht>("S1"));
            Assert.Same(schacht, system.GetByName<TestSchacht>("S2"));

            // Delete marks the object deleted and hides it from lookup by id as well as by name.
            system.Delete(schacht);
            Assert.True(schacht.IsDeleted());
            Assert.Null(system.GetById(schacht.Id));
            Assert.Null(system.GetByName<TestSchacht>("S2"));

            // UnDelete reverses both: the object is found again by id and by name.
            system.UnDelete(schacht);
            Assert.False(schacht.IsDeleted());
            Assert.Same(schacht, system.GetById(schacht.Id));
            // The trailing space is deliberate; the assertion expects name lookup to ignore it.
            Assert.Same(schacht, system.GetByName<TestSchacht>("S2 "));
        }

        [Fact]
        public void DirectDatabaseKeepsARowWrittenByTheEntity()
        {
            string file = NewFile(".idbf");
            try
            {
                TestSystem system = new TestSystem();
                TestSchacht schacht = new TestSchacht();
                system.AddNew(schacht);
                schacht.Name = "S1";
                schacht.Sohlhoehe = 12.5;

                // The file and the TESTSCHACHT table are made directly from the DBModel attributes
                // of TestSchacht, without a model database.
                DirectDatabase db = new DirectDatabase();
                db.Create(file);
                db.CreateTable<DBModelAttribute>(typeof(TestSchacht), "TESTSCHACHT", true);
                // Exporting writes the entity's row and leaves its StateModelDB at Unchanged, so a
                // later save would not write it again.
                schacht.ExportToModelDB(db);
                Assert.Equal(BaseEntity.ERecordState.Unchanged, schacht.StateModelDB);
                // Commit comes before Close, so the row is in the file when it is reopened below.
                db.Commit();
                db.Close();

                DirectDatabase reopened = new DirectDatabase { AllowNew = false };
                reopened.Open(file);
                // Exactly one row proves the export wrote the entity once.
                Assert.Equal(1, reopened.ReadSingleValue("SELECT COUNT(*) FROM TESTSCHACHT"));
                TestSystem loaded = new TestSystem();
                // Loading into a second, empty system shows the row alone carries the entity's Id
                // and Sohlhoehe.
                loaded.FillFromModelDatabase<TestSchacht>(reopened);
                reopened.Close();

                TestSchacht read = loaded.GetByName<TestSchacht>("S1");
                Assert.Equal(schacht.Id, read.Id);
                Assert.Equal(12.5, read.Sohlhoehe);
                // A freshly loaded entity is Unchanged, so loading itself does not count as a
                // change to be saved.
                Assert.Equal(BaseEntity.ERecordState.Unchanged, read.StateModelDB);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ModelDatabaseIsCreatedAndLoadedWithItsProgramInfo()
        {
            string file = NewFile(".idbf");
            try
            {
                // The project name is set before the file is created, so it is written with the
                // program info.
                TestSystem system = new TestSystem { Projektbezeichnung = "Projekt A" };
                system.NewModelDatabase(file, Guid.NewGuid().ToString());

                TestSystem loaded = new TestSystem();
                // A second system reads the file; the assertions check that the name came from the
                // file and that loading left the model database unchanged.
                loaded.LoadModelDatabase(file);

                Assert.Equal("Projekt A", loaded.Projektbezeichnung);
                Assert.False(loaded.ModelDatabase.HasChanged);

                // Opening the file directly shows the program info is stored under the "HE-Modell"
                // key and the file's version equals EvdaniaSystem.InfoDBVersion.
                DirectDatabase db = new DirectDatabase();
                db.Open(file);
                EvdaniaProgInfo info = db.GetProgInfo("HE-Modell");
                int version = db.DBVersion;
                db.Close();
                Assert.Equal("Projekt A", info.Projekt);
                Assert.Equal(EvdaniaSystem.InfoDBVersion, version);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ExampleObjectsAreSavedAndReadBackThroughAModelDatabase()
        {
            // the README's 003 example: a system over the example's types, its table made by the schema step
            string file = NewFile(".idbf");
            try
            {
                TestSystem system = new TestSystem { Projektbezeichnung = "Beispiel" };
                foreach (string name in new[] { "S1", "S2" })
                {
                    TestSchacht neu = new TestSchacht();
                    system.AddNew(neu);
                    neu.Name = name;
                    neu.Sohlhoehe = name == "S1" ? 12.5 : 11.0;
                }
                // The file is created, but no TESTSCHACHT table is made.
                system.NewModelDatabase(file, Guid.NewGuid().ToString());
                // without the example's table every object fails, and the save says so
                Assert.False(system.SaveModelDatabase());
                // One Fatal finding for each of the two objects.
                Assert.Equal(2, system.Validator.GetListAll().Count(v => v.Typ == ValidationType.Fatal));

                // The model database is opened again before the migration creates the missing
                // table for the listed types; after that, the same objects save without failure.
                system.OpenModelDatabase();
                SchemaMigration.Migrate<DBModelAttribute>(system.ModelDatabase, new[] { typeof(TestSchacht) }, true);
                Assert.True(system.SaveModelDatabase());

                TestSystem loaded = new TestSystem();
                loaded.LoadModelDatabase(file);
                Assert.Equal("Beispiel", loaded.Projektbezeichnung);
                Assert.Equal(11.0, loaded.GetByName<TestSchacht>("S2").Sohlhoehe);
                // The setter marks S1 as modified, so this save writes the change to the existing
                // row.
                loaded.GetByName<TestSchacht>("S1").Sohlhoehe = 13.0;
                Assert.True(loaded.SaveModelDatabase());

                TestSystem again = new TestSystem();
                again.LoadModelDatabase(file);
                Assert.Equal(13.0, again.GetByName<TestSchacht>("S1").Sohlhoehe);
                // Two objects after the update show that the changed row was replaced and not
                // added a second time.
                Assert.Equal(2, again.GetList<TestSchacht>().Count);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void TestRunRecordsTheConditionsTheResultDatabaseMisses()
        {
            // The conditions file sits beside the result database; its fields name the SQL of
            // HE-Test.config.xml in the program folder.
            string report = NewFile(".idbf");
            // The conditions file must sit beside the report database and share its name, with
            // only the extension changed.
            string conditions = report.Replace(".idbf", ".test");
            string testFile = NewFile(".idbf");
            try
            {
                TestSystem system = new TestSystem();
                // Two Error findings are written to the report database; the conditions are then
                // checked against that file.
                system.CreateReportDatabase(report);
                system.Validator.AddErrorMessage(ValidationType.Error, "S1", "Schacht", "Sohle fehlt");
                system.Validator.AddErrorMessage(ValidationType.Error, "S2", "Schacht", "Deckel fehlt");
                Assert.True(system.DoReportDatabase());
                // "Meldungen = 2" holds for two findings, "Fehler = 1" fails because there are two
                // errors, and the third condition holds, so three conditions give exactly one
                // failure.
                File.WriteAllLines(conditions, new[] { "Meldungen = 2", "Fehler = 1", "MeldungenTyp:1 = 0" });

                // RunTest writes one TESTS row with the number of conditions and failures, and a
                // FEHLER row for each failed condition holding its field and the value actually
                // found, here "Fehler" and "2".
                system.RunTest(testFile);
                // The report database is closed before the finally block deletes its file.
                system.CloseReportDatabase();

                DirectDatabase db = new DirectDatabase { AllowNew = false };
                db.Open(testFile);
                DataTable run = db.GetTable("TESTS");
                DataTable failures = db.GetTable("FEHLER");
                db.Close();
                DataRow row = Assert.Single(run.Rows.Cast<DataRow>());
                Assert.Equal(3, row["ANZAHLBEDINGUNGEN"]);
                Assert.Equal(1, row["ANZAHLFEHLER"]);
                DataRow failure = Assert.Single(failures.Rows.Cast<DataRow>());
                Assert.Equal("Fehler", failure["FELD"]);
                Assert.Equal("2", failure["WERT"]);
            }
            finally
            {
                File.Delete(report);
                File.Delete(conditions);
                File.Delete(testFile);
            }
        }

        [Fact]
        public void TestRunHandsTheParameterToTheSqlBeforeATwoCharacterOperator()
        {
            string report = NewFile(".idbf");
            string conditions = report.Replace(".idbf", ".test");
            string testFile = NewFile(".idbf");
            try
            {
                TestSystem system = new TestSystem();
                system.CreateReportDatabase(report);
                system.Validator.AddErrorMessage(ValidationType.Error, "S1", "Schacht", "Sohle fehlt");
                system.Validator.AddErrorMessage(ValidationType.Error, "S2", "Schacht", "Deckel fehlt");
                Assert.True(system.DoReportDatabase());
                // The parameter after the colon is the numeric Error type, and it sits right
                // before ">=", so the parser must split "MeldungenTyp:N" from the two-character
                // operator; two errors meet >= 2, giving one condition and no failure.
                File.WriteAllLines(conditions, new[] { "MeldungenTyp:" + (int)ValidationType.Error + " >= 2" });

                system.RunTest(testFile);
                system.CloseReportDatabase();

                DirectDatabase db = new DirectDatabase { AllowNew = false };
                db.Open(testFile);
                DataRow row = Assert.Single(db.GetTable("TESTS").Rows.Cast<DataRow>());
                db.Close();
                Assert.Equal(1, row["ANZAHLBEDINGUNGEN"]);
                Assert.Equal(0, row["ANZAHLFEHLER"]);
            }
            finally
            {
                File.Delete(report);
                File.Delete(conditions);
                File.Delete(testFile);
            }
        }

        [Fact]
        public void OpeningAMissingModelDatabaseFails()
        {
            TestSystem system = new TestSystem();

            // NewFile only builds a path, so the file does not exist and the open fails with
            // DB_NOTFOUND.
            EvdaniaDatabaseException e = Assert.Throws<EvdaniaDatabaseException>(() => system.OpenModelDatabase(NewFile(".idbf")));
            Assert.Equal((int)EvdaniaDatabaseExceptionCode.DB_NOTFOUND, e.ErrorNumber);
        }

        [Fact]
        public void OpeningAFileThatIsNoDatabaseFailsAtOnce()
        {
            // DB_UNKNOWN, not a read error: the open is not tried again
            string file = NewFile(".idbf");
            try
            {
                // A plain text file exists but is not a database.
                File.WriteAllText(file, "kein Modell");
                EvdaniaDatabaseException e = Assert.Throws<EvdaniaDatabaseException>(() => new TestSystem().OpenModelDatabase(file));
                Assert.Equal((int)EvdaniaDatabaseExceptionCode.DB_UNKNOWN, e.ErrorNumber);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}

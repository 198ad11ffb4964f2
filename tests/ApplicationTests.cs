/*
 * Checks that the application factory finds and builds the application from the assemblies beside
 * it, including its version, description and licence checker. It also checks that repeated
 * creation yields one instance, and how the factory behaves when a required assembly is absent.
 * The missing-file case copies the output folder, minus one file, into a temporary folder, loads
 * that folder into a separate application domain and runs FactoryProbe there, which reports the
 * outcome as a plain string. The about dialog test shows the dialog of a host-started extension
 * and compares its labels with the versions of the assembly, the application and the licence.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Fog.Application;
using Fog.Evdania.Application;
using FOG.Interfaces;
using FOG.License;
using Xunit;

namespace FOG.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel, so this class and the others in
    /// "Host" do not use the host at the same time.
    /// </summary>
    [Collection("Host")]
    public class ApplicationTests
    {
        [Fact]
        public void FactoryFindsTheEvdaniaApplicationInTheOutputFolder()
        {
            IFogApplication app = new FogApplicationFactory().CreateApplication();

            Assert.IsType<FogEvdaniaApplication>(app);
            Version version = app.Version.ApplicationVersion;
            Assert.Equal(typeof(FogEvdaniaApplication).Assembly.GetName().Version, version);
            Assert.True(version.Major >= 1);
            Assert.Equal(version.Major + "." + version.Minor, app.Version.MainApplicationReleaseVersionName);

            Assert.StartsWith(app.Description.ApplicationName + " ", app.Description.ApplicationDescription);
            // The program data subpath ends in that release name, so each major.minor release gets
            // its own folder.
            Assert.Equal(@"evdania\FOG\" + app.Version.MainApplicationReleaseVersionName, app.Description.CommonProgramDataSubpath);

            IManagingLicenseChecker checker = app.Licensing.CreateLicenseChecker();
            Assert.Equal("HeMultilocationLicenseChecker", checker.GetType().Name);
            checker.Initialize(LicenseLanguage.English);
            // The file model module is not licensed in this setup, so the token reports not
            // allowed; the using block disposes it afterwards.
            using (ILicenseToken token = checker.RequestDisposableLicense(LicenseModuleType.FileModel))
            {
                Assert.False(token.Allowed);
            }
            // A second, new factory returns the very same instance, so the created application is
            // kept beyond a single factory object.
            Assert.Same(app, new FogApplicationFactory().CreateApplication());
        }

        [Theory]
        [InlineData("Fog.Evdania.Application.dll", "none")]
        [InlineData("FOG.License.dll", "FogApplicationLoadingException")]
        public void FactoryInAFolderMissingAFile(string leftOut, string expected)
        {
            // Fog.Application.dll searches its own folder: run it from a copy of the output folder without one file.
            // Without 012 no Fog*Application.dll exports "Evdania App": the factory finds none (the extension then
            // reports CAN_T_FIND_APPLICATION_DEFINITION); 012 that can't be created raises FogApplicationLoadingException.
            string folder = Path.Combine(Path.GetTempPath(), "fog-without-" + Guid.NewGuid().ToString("N"));
            // A GUID in the folder name keeps each run's copy apart from any other.
            Directory.CreateDirectory(folder);
            string output = Path.GetDirectoryName(typeof(FogApplicationFactory).Assembly.Location);
            // Every DLL beside the factory's assembly is copied except the one left out, so the
            // factory's search of its own folder in the new domain sees exactly that gap.
            foreach (string dll in Directory.GetFiles(output, "*.dll").Where(f => Path.GetFileName(f) != leftOut))
            {
                File.Copy(dll, Path.Combine(folder, Path.GetFileName(dll)));
            }
            // The test assembly must be loadable from the new folder for FactoryProbe to be
            // created there; overwriting covers the case where the loop already copied it.
            File.Copy(typeof(ApplicationTests).Assembly.Location, Path.Combine(folder, "FOG.Tests.dll"), true);

            // ApplicationBase makes the new domain resolve assemblies from the copied folder
            // rather than from the test's output folder.
            AppDomain domain = AppDomain.CreateDomain("without-" + leftOut, null, new AppDomainSetup { ApplicationBase = folder });
            try
            {
                // FactoryProbe derives from MarshalByRefObject, so this is a proxy and
                // CreateApplication runs inside the other domain; only its string result crosses
                // back.
                var probe = (FactoryProbe)domain.CreateInstanceAndUnwrap(typeof(FactoryProbe).Assembly.FullName, typeof(FactoryProbe).FullName);
                Assert.Equal(expected, probe.CreateApplication());
            }
            finally
            {
                // The domain is unloaded before the folder is deleted, because assemblies loaded
                // from the copies keep those files open until then.
                AppDomain.Unload(domain);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AboutDialogOpensAndCloses()
        {
            // the host-started extension behind the licence check: its licence proxy reports the checker's version
            using (var environment = new HystemExtranTests.He7Environment())
            using (var dialog = new He7AboutDialog(environment.Extension))
            {
                IFogApplication app = environment.Extension.FogApplication;
                dialog.Show();
                // DoEvents pumps the pending window messages, so showing and later closing the
                // dialog take effect before the assertions.
                Application.DoEvents();

                Assert.True(dialog.Visible);
                string versionText = dialog.Controls.Find("labelVersion", true).Single().Text;
                Assert.Contains(typeof(He7AboutDialog).Assembly.GetName().Version.ToString(), versionText);
                Assert.Contains(app.Version.MainApplicationReleaseVersionName, versionText);
                Assert.Equal(environment.Extension.License.LicenseVersion, dialog.Controls.Find("lblLicenseVersion", true).Single().Text);

                dialog.Close();
                Application.DoEvents();
                Assert.False(dialog.Visible);
            }
        }

        /// <summary>
        /// Runs the factory inside another application domain.
        /// </summary>
        public class FactoryProbe : MarshalByRefObject
        {
            public string CreateApplication()
            {
                try
                {
                    IFogApplication app = new FogApplicationFactory().CreateApplication();
                    // A null from the factory becomes "none" and any application becomes its full
                    // type name, so the test compares plain strings across the domain boundary.
                    return app == null ? "none" : app.GetType().FullName;
                }
                catch (FogApplicationLoadingException)
                {
                    return "FogApplicationLoadingException";
                }
            }
        }
    }
}

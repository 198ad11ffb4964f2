/*
 * Checks three ways the licence layer refuses. A checker whose licence file can't be opened, and a
 * checker asked without any setup, both hand out tokens that are not allowed. The serial
 * activation task must reject a badly formed serial before any checker is asked. Each test builds
 * its own checker, so no state is shared. The private recording checker only counts key questions,
 * which lets the last test prove the checker was never reached.
 */
using System;
using System.IO;
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.License;
using FOG.License.Checkers;
using FOG.License.LicensingTasks;
using LicProtector;
using Xunit;

namespace FOG.Tests
{
    /// <summary>
    /// The licence check with the plain licence library stand-in (which refuses) and the keyholder
    /// stand-in (which holds no key): no test gives a key or passes the check.
    /// </summary>
    public class LicenseTests
    {
        /// <summary>
        /// The path sits in the temp folder under a fresh GUID written as 32 hex digits without
        /// dashes (format "N"), so each call names a file that does not exist.
        /// </summary>
        private static string MissingLicenceFile()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".lic");
        }

        [Fact]
        public void MissingLicenceFile_GivesRefusedToken()
        {
            var checker = new MouseIndividualLicenseChecker();

            // the licence file is not opened (the keyholder holds no read key): the checker says so
            Assert.Throws<LicenseException>(() => checker.Initialize(LicenseLanguage.English, MissingLicenceFile()));

            // The checker still answers a request after Initialize has thrown; the using block
            // disposes the token, and it must report not allowed.
            using (ILicenseToken token = checker.RequestDisposableLicense(LicenseModuleType.Model))
            {
                Assert.False(token.Allowed);
            }
        }

        [Fact]
        public void RefusingLibrary_GivesRefusedToken_NotADemoOne()
        {
            var checker = new MouseIndividualLicenseChecker();

            // No Initialize is called here, so the request goes straight to the library without
            // any licence file set.
            using (ILicenseToken token = checker.RequestDisposableLicense(LicenseModuleType.Model))
            {
                // a demo token is an allowed one; the library's refusal gives no allowed token at all
                Assert.False(token.Allowed);
                // The description must equal the library's own error text for a missing file, so
                // the token carries that status message.
                Assert.Equal(new LicProtectorEXE312Class().GetErrorMessage(LPStatusEXE312.FILE_NOT_FOUND), token.LicenseDescription);
            }
        }

        /// <summary>
        /// Three serials that Validate must reject: two dash-separated groups, six groups ending in
        /// a four-character one, and 34 characters with no dashes.
        /// </summary>
        [Theory]
        [InlineData("ABCDE-FGHIJ")]
        [InlineData("ABCDE-FGHIJ-KLMNO-PQRST-UVWXY-Z123")]
        [InlineData("ABCDEFGHIJKLMNOPQRSTUVWXYZ12345678")]
        public void SerialOfWrongForm_IsRejectedBeforeTheLibraryIsAsked(string serial)
        {
            var checker = new RecordingChecker();
            var task = new ActivateWithSerialTask(checker)
            {
                ActivationParameters = new ActivationParameters { UserName = "Test", UserEmail = "test@example.com", SerialNumber = serial }
            };

            // Validate must throw on the serial's form alone; KeyChecks staying at 0 shows
            // IsKeyValid was never called.
            Assert.Throws<LicenseException>(() => task.Validate());
            Assert.Equal(0, checker.KeyChecks);
        }

        /// <summary>Counts the questions put to the licence library; answers no key as valid.</summary>
        private sealed class RecordingChecker : IIndividualLicenseChecker
        {
            /// <summary>
            /// Incremented by each IsKeyValid call and read by the test after Validate.
            /// </summary>
            public int KeyChecks { get; private set; }

            /// <summary>
            /// Always answers false, so a key that did reach it would be rejected; only the count
            /// is asserted.
            /// </summary>
            public bool IsKeyValid(string activationKey) { KeyChecks++; return false; }
            /// <summary>
            /// Members that would act on a licence throw NotSupportedException, so a task reaching
            /// any of them fails the test; the rest return fixed answers or store a name.
            /// </summary>
            public void ApplyKey(string activationKey) { throw new NotSupportedException(); }
            public void RequestActivation(IActivationParameters activationParameters) { throw new NotSupportedException(); }
            public void RequestModuleActivation(LicenseModuleType moduleType, IActivationParameters activationParameters) { throw new NotSupportedException(); }
            public string GetSerialNumber() { throw new NotSupportedException(); }
            public string UserName { get; set; }
            public void Initialize(LicenseLanguage language, string licenseFilePath) { throw new NotSupportedException(); }
            public void ChangeLicenseFile(string licenseFilePath) { throw new NotSupportedException(); }
            public LicenseLocation LicenseLocation { get { return LicenseLocation.LocalSingleUse; } }
            public string LicenseFilePath { get { return null; } }
            public bool HandlesLicenseLocation(LicenseLocation location) { return false; }
            public bool HandlesModuleType(LicenseModuleType moduleType) { return false; }
            public ILicenseToken RequestDisposableLicense(LicenseModuleType moduleType) { throw new NotSupportedException(); }
            public void TerminateAllLicenseSession() { }
            public void ShowLicenseViewer(IWin32Window parentWindow) { throw new NotSupportedException(); }
            public string GetLicenseVersion() { throw new NotSupportedException(); }
        }
    }
}

/*
 * Builds the license tokens returned by the checkers. A LicenseTokenDefinition collects the type,
 * module name, location, tracking flag and description, and the factory turns it into an allowed,
 * demo or forbidding token. Only allowed or demo tokens whose definition asks for tracking receive
 * the owning checker; disposing such a token calls the checker's StopLicense exactly once.
 * Forbidding tokens have no owner and may carry a protector status, decoded into a description by
 * the owner.
 */
using LicProtector;
using FOG.Interfaces;
using System;
using System.Collections.Generic;
namespace FOG.License.Checkers
{
    public class LicenseTokenDefinition
    {
        public LicenseTokenDefinition(LicenseModuleType licenseType) : this(licenseType, null)
        { }
        /// <summary>
        /// Defaults to no description, no tracking and an undefined location; callers set these
        /// before passing the definition to the factory.
        /// </summary>
        public LicenseTokenDefinition(LicenseModuleType licenseType, string internalModuleName)
        {
            LicenseType = licenseType;
            InternalModuleName = internalModuleName;
            Description = string.Empty;
            KeepTrackOfThisLicense = false;
            LicenseLocation = LicenseLocation.Undefined;
        }
        public LicenseModuleType LicenseType
        {
            get;
            private set;
        }
        public string InternalModuleName
        {
            get;
            private set;
        }
        public LicenseLocation LicenseLocation
        {
            get;
            set;
        }
        public bool KeepTrackOfThisLicense
        {
            get;
            set;
        }
        public string Description
        {
            get;
            set;
        }
    }
    public sealed class LicenseTokenFactory
    {
        /// <summary>
        /// Custom error codes cast into LPStatusEXE312 to mark an invalid license location and a
        /// tampered file; IsTampered recognises the tampered code.
        /// </summary>
        internal const int CUSTOM_ERROR_INVALID_LICENSE_LOCATION = 2048;
        internal const int CUSTOM_ERROR_TAMPERED = 16383;

        /// <summary>
        /// Concrete token. A non-null owner means that disposing it releases its license through
        /// BaseIndividualLicenseChecker.StopLicense.
        /// </summary>
        class LicenseToken : ILicenseToken, IDisposable, ILicenseTokenDetails, ILicenseTokenDependencies
        {
            private BaseIndividualLicenseChecker m_licenseOwner;
            public LicenseToken(LicenseTokenDefinition definition) : 
                this(null, definition)
            { }
            public LicenseToken(BaseIndividualLicenseChecker licenseOwner, LicenseTokenDefinition definition)
            {
                m_licenseOwner = licenseOwner;
                Location = definition.LicenseLocation;
                // Starts as SUCCESSFUL; only the forbidding factory methods that take a code
                // overwrite it.
                ErrorCode = LPStatusEXE312.SUCCESSFUL;
                LicenseType = definition.LicenseType;
                InternalModuleName = definition.InternalModuleName;
                LicenseDescription = definition.Description;
                ConstitutingModulesList = new List<string>();
            }
            #region ILicenseToken members
            public LicenseModuleType LicenseType
            {
                get;
                set;
            }

            public string InternalModuleName
            {
                get;
                set;
            }

            public LicenseLocation Location
            {
                get;
                set;
            }

            public bool Allowed
            {
                get;
                set;
            }

            public bool IsDemoMode
            {
                get;
                set;
            }

            public string LicenseDescription
            {
                get;
                set;
            }

            #region Member for ILicenseTokenDependencies

            private IList<string> ConstitutingModulesList
            {
                get;
                set;
            }

            public void AddConstitutingModuleName(string moduleName)
            {
                ConstitutingModulesList.Add(moduleName);
            }

            public IEnumerable<string> ConstitutingModuleNames
            {
                get { return ConstitutingModulesList; }
            }
            
            #endregion
            #region ILicenseTokenDescription members - for internal usage!!!
            internal LPStatusEXE312 ErrorCode
            {
                get;
                set;
            }
            public bool IsUserDeactivated
            {
                get { return (ErrorCode == LPStatusEXE312.USER_DEACTIVATED); }
            }
            public bool IsTampered
            {
                get { return (int)ErrorCode == Checkers.LicenseTokenFactory.CUSTOM_ERROR_TAMPERED; }
            }
            public bool IsExpired
            {
                get { return (ErrorCode == LPStatusEXE312.EXPIRED); }
            }
            #endregion
            #endregion

           
            #region IDisposable members

            /// <summary>
            /// The owner is cleared after the first call, so disposing a token again does not call
            /// StopLicense a second time.
            /// </summary>
            public void Dispose()
            {
                if (m_licenseOwner != null)
                {
                    m_licenseOwner.StopLicense(this);
                    m_licenseOwner = null;
                }
            }
            #endregion
        }

        public LicenseTokenFactory(BaseIndividualLicenseChecker licenseOwner)
        {
            LicenseOwner = licenseOwner;
        }

        private BaseIndividualLicenseChecker LicenseOwner
        {
            get;
            set;
        }
        public ILicenseToken CreateDemoToken(LicenseTokenDefinition definition)
        {
            // The owner is passed only for tracked definitions, so untracked tokens release
            // nothing when they are disposed.
            LicenseToken token = new LicenseToken(definition.KeepTrackOfThisLicense ? LicenseOwner : null, definition);
            token.Allowed = true;
            token.IsDemoMode = true;
            return token;
        }
        public void EnableDemoMode(ILicenseToken token)
        {
            if (token is LicenseToken)
                ((LicenseToken)token).IsDemoMode = true;
        }
        public ILicenseToken CreateAllowedToken(LicenseTokenDefinition definition)
        {
            LicenseToken token = new LicenseToken(definition.KeepTrackOfThisLicense ? LicenseOwner : null, definition);
            token.Allowed = true;
            token.IsDemoMode = false;
            return token;
        }
        public ILicenseToken CreateForbiddingToken(LicenseTokenDefinition definition)
        {
            // Forbidding tokens never get an owner and are always flagged as demo mode. This
            // overload keeps the definition's description and leaves ErrorCode at SUCCESSFUL.
            LicenseToken token = new LicenseToken(definition);
            token.Allowed = false;
            token.IsDemoMode = true;
            return token;
        }
        public ILicenseToken CreateForbiddingToken(LicenseTokenDefinition definition, LPStatusEXE312 errorCode)
        {
            LicenseToken token = new LicenseToken(definition);
            token.Allowed = false;
            token.IsDemoMode = true;
            // The description text comes from the protector's message for the code, so this
            // overload replaces any description set in the definition.
            token.LicenseDescription = LicenseOwner.DecodeStandardReturnCode(errorCode);
            token.ErrorCode = errorCode;
            return token;
        }
        public ILicenseToken CreateInvalidLicenseFileToken(LicenseTokenDefinition definition)
        {
            LicenseToken token = new LicenseToken(definition);
            token.Allowed = false;
            token.IsDemoMode = true;
            token.LicenseDescription = LicenseOwner.DecodeStandardReturnCode((LPStatusEXE312)FOG.License.Checkers.LicenseTokenFactory.CUSTOM_ERROR_INVALID_LICENSE_LOCATION);
            token.ErrorCode = (LPStatusEXE312)FOG.License.Checkers.LicenseTokenFactory.CUSTOM_ERROR_INVALID_LICENSE_LOCATION;
            return token;
        }
    }
}

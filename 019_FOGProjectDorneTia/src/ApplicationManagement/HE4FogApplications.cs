/*
 * Provides the base application type for this project and the description it uses: every derived
 * application gets a FogApplicationDescription and has strict project version validation turned
 * on. The description places program data and registry settings under paths that include the
 * version constant. It builds its display text from the application name and a formatted resource
 * template.
 */
namespace FOG.Project.DorneTia.ApplicationManagement
{
    using System;

    using FOG.Common.Properties;
    using FOG.Project.ApplicationManagement;

    public abstract class FogApplication
        : AbstractApplication
    {
        protected FogApplication()
        {
            // Set in the base constructor, so every derived application starts with this
            // description unless it replaces it later.
            Description = new FogApplicationDescription();
            IsStrictProjectVersionValidation = true;
        }
    }

    public class FogApplicationDescription
        : AbstractApplicationDescription
    {
        #region Constructors

        public FogApplicationDescription()
        {
            // Both paths end with FOG_APPLICATION_VERSION, so a change to that constant moves
            // program data and registry settings to new locations.
            CommonProgramDataSubpath = $@"evdania\FOG\{FOG_APPLICATION_VERSION}";
            RegistryKeyPath = $@"Software\evdania GmbH\FOG\{FOG_APPLICATION_VERSION}";
        }

        #endregion


        #region Properties

        public override string ApplicationDescription
        {
            get
            {
                string doubleEnter = Environment.NewLine;
                // The array supplies six format arguments to the resource template: index 0 is the
                // version and indices 1 to 5 are each a newline.
                string[] messages = {
                                        FOG_APPLICATION_VERSION,
                                        doubleEnter,
                                        doubleEnter,
                                        doubleEnter,
                                        doubleEnter,
                                        doubleEnter
                                    };

                string versionInfo = string.Format(
                    Resources.EXTENSION_EVDANIA_INFO_SUFFIX,
                    messages);
                // Result is the application name, one space, then the formatted template, for
                // example "<ApplicationName> " followed by the template filled with "7.2" and the
                // newlines.
                return ApplicationName + " " + versionInfo;
            }
        }

        #endregion

        #region Constants

        public const string FOG_APPLICATION_VERSION = "7.2";

        private const string APPLICATION_VERSION = "7.2";

        #endregion
    }
}

/*
 * Holds the project-level settings: network level precision, whether catchments are auto-assigned
 * after creation, and the maximum auto-assign distance. CreateControl builds the editor control,
 * fills it from the current values and keeps it. Apply then copies the edited values back through
 * the validating setters and calls base.Apply, so edits are picked up only if CreateControl has
 * run first.
 */
using FOG.Common;
using System;
using FOG.Common.Properties;
using FOG.Interfaces;
using Fog.Application.Settings;

namespace FOG.Project
{
    /// <summary>
    /// General project settings class 
    /// </summary>
    public class CalveNiaSettings : FogSettings, IGeneralProjectSettings
    {
        #region Constructors

        public CalveNiaSettings(ICalveNia project)
            : base(project.ConfigurationManager.Extension)
        {
            this.Name = "Project";
            // Auto-assign starts on. Precision and distance get their defaults, 2 and 100, from
            // the field initializers.
            AutoAssignCatchmentsAfterCreating = true;
        }

        #endregion Constructors

        public override string DisplayName
        {
            get
            {
                return Resources.SETTINGS_PROJECT;
            }
        }

        #region Methods

        protected override System.Windows.Forms.Control CreateControl()
        {
            m_control = new FOGBaseProjectSettingsControl()
            {
                NetworkLevelPrecision = (short)NetworkLevelPrecision,
                AutoAssign = AutoAssignCatchmentsAfterCreating,
                AutoAssignDistance = AutoAssignDistance
            };
            return m_control;
        }

        #endregion Methods

        #region Private methods

        #region Setters and getters

        [UserSettingDescriptionProperty]
        public int NetworkLevelPrecision
        {
            get { return m_networkLevelPrecision; }
            set
            {
                // Accepts 0 to 15 inclusive. The editor control is limited to the same range, so
                // values coming from it pass.
                if (value < 0 || value > 15)
                    throw new ArgumentOutOfRangeException("value", Resources.PRECISION_MUST_BE_0_15);
                m_networkLevelPrecision = value;
            }
        }

        [UserSettingDescriptionProperty]
        public bool AutoAssignCatchmentsAfterCreating
        { get; set; }

        [UserSettingDescriptionProperty]
        public double AutoAssignDistance
        {
            get { return m_autoAssignDistance; }
            set
            {
                // Zero is allowed. The control's distance field accepts negatives, so a negative
                // entry makes Apply throw here before base.Apply runs.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("Max. auto assign distance", Resources.ERROR_ASSIGN_COMMAND_NEGATIVE_VALUE);
                m_autoAssignDistance = value;
            }
        }

        #endregion

        #endregion

        #region Interface implementations

        public override void Apply()
        {
            if (m_control != null)
            {
                // Values go through the property setters so their range checks apply. An
                // out-of-range value throws and leaves the remaining fields unassigned.
                NetworkLevelPrecision = m_control.NetworkLevelPrecision;
                AutoAssignCatchmentsAfterCreating = m_control.AutoAssign;
                AutoAssignDistance = m_control.AutoAssignDistance;
            }

            base.Apply();
        }

        #endregion Interface implementations

        #region Fields

        private FOGBaseProjectSettingsControl m_control;
        private int m_networkLevelPrecision = 2;
        private double m_autoAssignDistance = 100;

        #endregion Fields
    }
}

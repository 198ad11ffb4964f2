/*
 * Holds the project's two demand precisions and the catchment auto-assign flag, and moves them to
 * and from a settings control. CreateControl builds the control filled with the current values and
 * keeps it in m_control. Apply copies the control's values back and then calls the base Apply. If
 * CreateControl never ran, Apply only runs the base step.
 */
using System;
using System.Windows.Forms;
using FOG.Project.Settings;
using FOG.Project.Settings.Manager;
using Fog.Application.Settings;

namespace FOG.Project.FOG4Epanet
{
    internal sealed class EpanetProjectSettings : CalveNiaSettings, IFOGEpanetProjectSettings
    {
        private FOGEpanetProjectSettingsControl m_control;

        /// <summary>
        /// Default precisions are 2 for zones and 4 for nodes; the setters below keep both within
        /// 0..15.
        /// </summary>
        private int m_zoneDemandPrecision = 2;
        private int m_nodeDemandPrecision = 4;

        public EpanetProjectSettings(FOG.Interfaces.ICalveNia project)
            : base(project)
        {
        }

        /// <summary>
        /// Each call builds a new control and replaces m_control, so Apply reads from the most
        /// recently created one.
        /// </summary>
        protected override Control CreateControl()
        {
            // Both demand values lie within 0..15, so the casts to short lose nothing.
            m_control = new FOGEpanetProjectSettingsControl
            {
                NetworkLevelPrecision = (short)base.NetworkLevelPrecision,
                NodeDemandPrecision = (short)this.NodeDemandPrecision,
                ZoneDemandPrecision = (short)this.ZoneDemandPrecision,
                AutoAssign = AutoAssignCatchmentsAfterCreating
            };

            return m_control;
        }

        public override void Apply()
        {
            if (this.m_control != null)
            {
                this.NetworkLevelPrecision = (int)this.m_control.NetworkLevelPrecision;
                // These assignments go through the range-checked setters, so an out-of-range
                // control value throws ArgumentOutOfRangeException before base.Apply runs.
                this.NodeDemandPrecision = this.m_control.NodeDemandPrecision;
                this.ZoneDemandPrecision = this.m_control.ZoneDemandPrecision;
                this.AutoAssignCatchmentsAfterCreating = this.m_control.AutoAssign;
            }
            // Runs after the fields are updated, so the base step sees the new values.
            base.Apply();
        }

        #region Тhis class interface implementation

        /// <summary>
        /// Precision for zone demands
        /// </summary>
        [UserSettingDescriptionProperty]
        public int ZoneDemandPrecision
        {
            get
            {
                return m_zoneDemandPrecision;
            }
            set
            {
                // Rejects -1 or 16, for example, while 0 and 15 are both accepted.
                if (value < 0 || value > 15)
                {
                    throw new ArgumentOutOfRangeException("value", "Precision must be in range 0..15");
                }
                m_zoneDemandPrecision = value;
            }
        }

        /// <summary>
        /// Precision for node demands
        /// </summary>
        [UserSettingDescriptionProperty]
        public int NodeDemandPrecision
        {
            get
            {
                return m_nodeDemandPrecision;
            }
            set
            {
                // Same 0..15 rule as ZoneDemandPrecision.
                if (value < 0 || value > 15)
                {
                    throw new ArgumentOutOfRangeException("value", "Precision must be in range 0..15");
                }
                m_nodeDemandPrecision = value;
            }
        }

        #endregion
    }
}

/*
 * Defines three COM-visible toolbar items: a combobox of identifiable layer cases, a button that
 * docks the identify toolbar, and a combobox of simulation result time series types. Both
 * comboboxes fill their item lists during enable polling. They rebuild only when the project hands
 * out a different source object or the list is empty. When the user picks an entry, its index is
 * written back as the source's CurrentIndex. Disabling a combobox clears its items, which forces a
 * rebuild the next time it is enabled.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;

using FOG.Common;
using FOG.Common.FormControls;
using FOG.Extension.Base;
using FOG.Extension.Properties;
using FOG.Graph.Controls;
using FOG.Interfaces;


namespace FOG.Extension.Network.Identify
{
    [Guid("AB56336A-6A37-45bb-9612-6893207FE1F5")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.Network.IdentifiableLayersCombobox")]
    [ComVisible(true)]
    public sealed class IdentifiableLayersCombobox : FOGMxCombobox
    {
        /// <summary>
        /// Last cases object the list was built from, compared by reference to detect that the
        /// project now supplies a different one.
        /// </summary>
        private IFOGNamedListsContainer<string> m_identifiableLayerCases;


        public IdentifiableLayersCombobox()
        {
            ResetCategory();
            base.BitmapName = "FOG.Extension.Base.res.Control_ComboBox.bmp";
            ResetCaptionMessageTooltip();

            // Commands in ArcMap should always use the FOG-Prefix in the m_commandName
            m_commandName = "FOG_Extension_Network_IdentifiableLayersCombobox";
        }


        #region overrides

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, new string[] { Resources.IDENTIFIABLE_LAYERS_COMBOBOX_CAPTION });
        }

        protected override Boolean IsEnabled()
        {
            if (base.IsEnabled() && CurrentProject.Structure.IdentifiableLayerCases != null)
            {
                // The list is rebuilt only when the project structure hands out a different cases
                // object or the list is empty, so the selection survives repeated enable polling.
                if (m_identifiableLayerCases == null || m_identifiableLayerCases != CurrentProject.Structure.IdentifiableLayerCases
                    || m_combobox.Items.Count == 0)
                {
                    m_identifiableLayerCases = CurrentProject.Structure.IdentifiableLayerCases;

                    m_combobox.Items.Clear();
                    m_combobox.BeginUpdate();
                    // One item per grouping key, in enumeration order, so a combobox index lines
                    // up with the case order used by CurrentIndex.
                    foreach (IGrouping<string, string> layerCase in m_identifiableLayerCases)
                    {
                        m_combobox.Items.Add(layerCase.Key);
                    }
                    m_combobox.EndUpdate();
                    m_combobox.AutoAdjustControl(true, true, true);
                }
                return true;
            }
            else
            {
                // Clearing on disable makes Items.Count zero, which triggers a rebuild on the next
                // enabled poll.
                m_combobox.Items.Clear();
                return false;
            }
        }

        /// <summary>
        /// Selecting an entry activates the object info tool, so the chosen layer case can be used
        /// right away.
        /// </summary>
        protected override ICommandItem OnControlSelectToolToActivate
        {
            get { return Context.GetCommandItem("FOG.Extension.Network.ObjectInfoTool"); }
        }

        protected override void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_combobox != null)
            {
                // The combobox index is passed straight through as the project's current case,
                // relying on the one-to-one item order built in IsEnabled.
                CurrentProject.Structure.IdentifiableLayerCases.CurrentIndex = m_combobox.SelectedIndex;
            }

            base.OnSelectedIndexChanged(sender, e);
        }
        #endregion
    }

    /// <summary>
    /// Summary description for IdentifyToolbarCommand.
    /// </summary>
    [Guid("8BB0A76D-F490-4453-8AAB-E7ABDBB64B5F")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.Network.IdentityToolbarCommand")]
    [ComVisible(true)]
    public sealed class IdentityToolbarCommand : FOGMxCommand
    {
        public IdentityToolbarCommand()
        {
            // Marks this button as the start of a group box. Its docked toolbar is the identify
            // toolbar, referenced through that toolbar's PROG_ID constant.
            ButtonType = FogButtonTypes.GROUPBOXSTART;

            SetDockedToolBarProgIDs(ProjectTypes.All,
                new string[] { 
                      IdentifyToolbar.PROG_ID
                  });

            base.BitmapName = "FOG.Extension.Base.res.InfoToolbarCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();

            // Commands in ArcMap should always use the FOG-Prefix in the m_commandName
            m_commandName = "FOG_Extension_Network_SelectionCommand_IdentityToolbarCommand";
        }


        #region ITool implementations

        /// <summary>
        /// Resets all Properties (Caption*, ToolTip-Texts) to the default values.
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            // Initialize texts
            SetCaptionMessageTooltip(ProjectTypes.All, Resources.INFO_TOOLBAR_BUTTON_CAPTION);
        }

        #endregion // ITool implementations
    }

    [ComVisible(true)]
    [ProgId("FOG.Extension.Simulation.ResultTimeSeriesCombobox")]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("6B5F61AD-1A09-42de-9A01-885DF9CECD08")]
    public class ResultTimeSeriesCombobox : FOGMxCombobox
    {
        /// <summary>
        /// Last time series collection the list was built from, compared by reference like the
        /// cases list above.
        /// </summary>
        private IFogTimeSeriesDescriptions m_simulationTimeSeriesTypes = null;


        public ResultTimeSeriesCombobox()
        {
            ResetCategory();
            base.BitmapName = "FOG.Extension.Base.res.Control_ComboBox.bmp";
            ResetCaptionMessageTooltip();

            // Commands in ArcMap should always use the FOG-Prefix in the m_commandName
            m_commandName = "FOG_Extension_Simulation_ResultTimeSeriesCombobox";
        }


        #region overrides

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, Resources.RESULT_TS_TYPE_COMBOBOX_CAPTION);
            SetHystemExtranCaptionMessageTooltip(Resources.RESULT_ELEMENT_TYPE_COMBOBOX_CAPTION);
        }

        protected override Boolean IsEnabled()
        {
            // Enabled only when a simulation exists, its result manager can show time series, and
            // at least one time series type is defined.
            if (base.IsEnabled() && CurrentProject.Structure.Simulation != null
                    && CurrentProject.Structure.Simulation.ResultManager.CanShowTimeSeries
                    && CurrentProject.Structure.SimulationTimeSeriesTypes != null
                    && CurrentProject.Structure.SimulationTimeSeriesTypes.Count > 0)
            {

                if (m_simulationTimeSeriesTypes == null || m_simulationTimeSeriesTypes != CurrentProject.Structure.SimulationTimeSeriesTypes
                    || m_combobox.Items.Count == 0)
                {
                    m_simulationTimeSeriesTypes = CurrentProject.Structure.SimulationTimeSeriesTypes;

                    m_combobox.Items.Clear();
                    // Item i shows the long alias of type i, so SelectedIndex maps directly onto
                    // the collection's CurrentIndex.
                    for (Int32 i = 0; i < m_simulationTimeSeriesTypes.Count; ++i)
                    {
                        m_combobox.Items.Add(m_simulationTimeSeriesTypes[i].LongAliasName);
                    }
                    m_combobox.AutoAdjustControl(true, true, true);
                }
                return true;
            }
            else
            {
                // The selection is reset before the items are cleared, so no stale index remains
                // when the list is rebuilt.
                m_combobox.SelectedIndex = -1;
                m_combobox.Items.Clear();
                return false;
            }
        }

        /// <summary>
        /// Returns null, so picking a time series type activates no tool.
        /// </summary>
        protected override ICommandItem OnControlSelectToolToActivate { get { return null; } }

        protected override void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Unlike the layer cases combobox, this one checks that the project and its time
            // series collection exist before writing the index.
            if (m_combobox != null && CurrentProject != null
                && CurrentProject.Structure.SimulationTimeSeriesTypes != null)
            {
                CurrentProject.Structure.SimulationTimeSeriesTypes.CurrentIndex = m_combobox.SelectedIndex;
            }

            base.OnSelectedIndexChanged(sender, e);
        }
        #endregion
    }
}

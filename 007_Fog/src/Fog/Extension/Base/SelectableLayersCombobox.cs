/*
 * Provides an ArcMap combobox, exposed to COM, that lists the project's named selectable-layer
 * cases and makes the chosen one current. IsEnabled also serves as the refresh point: it reloads
 * the items whenever the project's case container differs from the one last shown, and empties
 * them when there is none. Picking an item stores its index in the container. Unless the change
 * was internal or a rectangle or polygon selection tool is active, it then switches to the
 * rectangle selection tool.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;

using FOG.Common;
using FOG.Common.Controls;
using FOG.Interfaces;

namespace FOG.Extension.Base
{
    [Guid("28FB3FFE-3609-4449-88D4-6AB4ABEB634A")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.Base.SelectableLayersCombobox")]
    public sealed class SelectableLayersCombobox : FOGMxCombobox
    {
        #region Fields

        /// <summary>
        /// Container last loaded into the list, compared by reference to detect a replaced
        /// container.
        /// </summary>
        private IFOGNamedListsContainer<string> m_selectableLayerCases;
        #endregion

        #region Constructor

        public SelectableLayersCombobox()
        {
            ResetCategory();

            BitmapName = "FOG.Extension.Base.res.Control_ComboBox.bmp";

            ResetCaptionMessageTooltip();

            m_commandName = "Base_SelectableLayersCombobox";
        }

        public override void ResetCaptionMessageTooltip()
        {
            // Set message strings - captions etc.
            SetCaptionMessageTooltip(ProjectTypes.NONE, FOG.Extension.Properties.Resources.SELECTABLE_LAYERS_COMBOBOX);
        }
        #endregion

        #region Functions
        /// <summary>
        /// Items are the group keys in enumeration order, so a list position follows the
        /// container's order, and that position is what OnSelectedIndexChanged stores as
        /// CurrentIndex.
        /// </summary>
        protected override bool IsEnabled()
        {
            bool tmp = false;
            // Also check our "list kind of source"
            if (base.IsEnabled() &&
                this.CurrentProject.Structure.SelectableLayerCases != null)
            {
                if (m_selectableLayerCases == null ||
                    m_selectableLayerCases != this.CurrentProject.Structure.SelectableLayerCases)
                {
                    m_selectableLayerCases = this.CurrentProject.Structure.SelectableLayerCases;
                    m_combobox.Items.Clear();

                    m_combobox.BeginUpdate();
                    foreach (IGrouping<string, string> cat in m_selectableLayerCases)
                    {
                        m_combobox.Items.Add(cat.Key);
                    }
                    m_combobox.EndUpdate();
                    m_combobox.AutoAdjustControl(true, true, true);
                }


                tmp = true;
            }
            else
            {
                // Without cases, the list is emptied and the cached container forgotten, so the
                // next available container reloads it.
                m_combobox.Items.Clear();
                m_selectableLayerCases = null;
            }
            return tmp;
        }
        #endregion

        #region Event handlers

        protected override void OnSelectedIndexChanged(Object sender, EventArgs e)
        {
            // Set our values - sets to effect only when project selected
            if (m_combobox != null)
            {
                // The index is stored before the base handler runs, so it is in place whatever
                // follows.
                this.CurrentProject.Structure.SelectableLayerCases.CurrentIndex = m_combobox.SelectedIndex;
            }

            base.OnSelectedIndexChanged(sender, e);

            if (this.m_combobox.IsInternalChange == false)
            {
                if (this.Context.CurrentTool != null)
                {
                    if (this.Context.CurrentTool.Command is RectSelectionTool ||
                        this.Context.CurrentTool.Command is PolygonSelectionTool)
                    {
                        // Dont do anything because selection tools determine on their own when selection is done.
                        return;
                    }
                }

                // Demo mode is checked before switching tools; a validation failure or any other
                // error is swallowed and leaves the current tool as it was.
                DemoModeUsage dmUsage = GetDemoModeUsage();
                try
                {
                    ValidateDemoMode(dmUsage);

                    this.Context.CurrentTool = this.Context.GetCommandItem("FOG.Extension.Base.RectSelectionTool");
                }
                catch
                {
                }
            }
        }
        #endregion
    }
}

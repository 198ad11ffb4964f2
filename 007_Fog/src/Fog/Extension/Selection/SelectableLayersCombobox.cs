/*
 * Combo box that lists the project's selectable-layer cases by key and writes the chosen index
 * back to them. IsEnabled doubles as the refresh point: when the case container object changes it
 * reloads the items, and when no container exists it empties the list and disables itself. A
 * user's choice then passes a demo-mode check and activates the subclass's default selection tool,
 * unless a rectangle or polygon selection tool is current.
 */
using System;
using System.Windows.Forms;
using FOG.Common.Controls;
using FOG.Interfaces;
using Fog.Extension.Impl;
using Fog.Extension.Properties;

namespace Fog.Extension.Selection
{
  /// <summary>
  /// FOG MX command.
  /// </summary>
  public abstract class SelectableLayersCombobox : FogMxCombobox
  {
    private IFOGNamedListsContainer<string> m_selectableLayerCases;
        
    protected SelectableLayersCombobox()
    {
      BitmapName = @"Fog.Extension.Base.res.Control_ComboBox.bmp";
      ResetCaptionMessageTooltip();
      CommandName = "Base_SelectableLayersCombobox";
    }

    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.IndependentTypes, new[] { Resources.SELECTABLE_LAYERS_COMBOBOX });
    }

    protected override bool IsEnabled()
    {
      if (base.IsEnabled() && CurrentProject.Structure.SelectableLayerCases != null)
      {
        // Reference comparison: items are rebuilt only when a different container object appears,
        // not when an existing one changes its contents.
        if (m_selectableLayerCases == null || m_selectableLayerCases != CurrentProject.Structure.SelectableLayerCases)
        {
          m_selectableLayerCases = CurrentProject.Structure.SelectableLayerCases;

          // Items are cleared before BeginUpdate and refilled inside it, then the control is
          // resized to fit the new keys.
          m_combobox.Items.Clear();
          m_combobox.BeginUpdate();
          foreach (var key in m_selectableLayerCases)
          {
            m_combobox.Items.Add(key.Key);
          }
          m_combobox.EndUpdate();
          m_combobox.AutoAdjustControl();
        }

        return true;
      }

      m_combobox.Items.Clear();
      m_selectableLayerCases = null;
      return false;
    }

    protected override void OnSelectedIndexChanged(object sender, EventArgs e)
    {
      // Directly perform next search only when the change not caused by external change!
      if (m_combobox != null)
      {
        CurrentProject.Structure.SelectableLayerCases.CurrentIndex = m_combobox.SelectedIndex;
      }
      base.OnSelectedIndexChanged(sender, e);

      // The index is stored in every case, but tool switching follows only for changes not flagged
      // as internal.
      if (!m_combobox.IsInternalChange)
      {
        if (Context.CurrentTool != null)
        {
          if (Context.CurrentTool.Command is RectSelectionTool || Context.CurrentTool.Command is PolygonSelectionTool)
          {
            return;
          }
        }

        // Validates demo mode limitation
        DemoModeUsage demoMode = GetDemoModeUsage();

        // ValidateDemoMode runs first, so when it throws, activation is skipped. Either failure is
        // swallowed, leaving the stored index and the current tool in place.
        try
        {
          ValidateDemoMode(demoMode);
          ActivateDefaultSelectionTool();
        }
        catch
        {
          // empty catch.  If do occur, do not let won the command utilities to default
        }
      }
    }

    protected abstract void ActivateDefaultSelectionTool();
  }
}

using System;
using System.Windows.Forms;
using Fog.Extension.Impl;
using FOG.Interfaces;

namespace Fog.Extension.Results
{
  /// <summary>
  /// Dynamic ComboBox that lets the user control the way the time-series charts are
  /// displayed, when the simulation results are drawn.
  /// </summary>
  public abstract class ResultTimeSeriesCombobox : FogMxCombobox
  {
    private IFogTimeSeriesDescriptions m_simulationTimeSeriesTypes;

    protected ResultTimeSeriesCombobox()
    {
      BitmapName = "Fog.Extension.Base.res.Control_ComboBox.bmp";
      ResetCaptionMessageTooltip();
      CommandName = "FOG_Extension_Simulation_ResultTimeSeriesCombobox";
    }

    /// <summary>
    /// This method resets the caption, hint and tooltip and converts abstract command to usable form.
    /// </summary>
    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.All, Fog.Extension.Properties.Resources.RESULT_TS_TYPE_COMBOBOX_CAPTION);
    }

    /// <summary>
    /// Polled to enable the control. It also clears the list when results cannot be shown, and
    /// rebuilds it when the time-series collection instance changes or the list was emptied.
    /// </summary>
    protected override bool IsEnabled()
    {
      var currStructure = CurrentProjectStructure;
      if (!base.IsEnabled() || currStructure == null || currStructure.Simulation == null)
      {
        EmptyCombobox();
        return false;
      }

      var simulationTimeSeriesTypes = currStructure.SimulationTimeSeriesTypes;

      if (!currStructure.Simulation.ResultManager.CanShowTimeSeries ||
        simulationTimeSeriesTypes == null || simulationTimeSeriesTypes.Count <= 0)
      {
        EmptyCombobox();
        return false;
      }

      // Whenever the structure or the simulation results change we have to recreate the combobox

      if (m_simulationTimeSeriesTypes == null || m_simulationTimeSeriesTypes != simulationTimeSeriesTypes ||
        m_combobox.Items.Count == 0)
      {
        // The empty-list check forces a rebuild after EmptyCombobox ran, even when the same
        // collection comes back.
        m_simulationTimeSeriesTypes = simulationTimeSeriesTypes;
        m_combobox.Items.Clear();
        for (int i = 0; i < m_simulationTimeSeriesTypes.Count; i++)
        {
          // Item i is entry i of the collection, which keeps SelectedIndex usable as CurrentIndex.
          m_combobox.Items.Add(m_simulationTimeSeriesTypes[i].LongAliasName);
        }

        m_combobox.AutoAdjustControl();
      }
      return true;
    }

    private void EmptyCombobox()
    {
      // The selection is reset before the items are removed, so no stale index remains.
      m_combobox.SelectedIndex = -1;
      m_combobox.Items.Clear();
    }

    protected override void OnSelectedIndexChanged(object sender, EventArgs e)
    {
      if (m_combobox != null && CurrentProject != null && CurrentProject.Structure != null &&
        CurrentProject.Structure.SimulationTimeSeriesTypes != null)
      {  // update current selection in the project
        CurrentProject.Structure.SimulationTimeSeriesTypes.CurrentIndex = m_combobox.SelectedIndex;
      }
      base.OnSelectedIndexChanged(sender, e);
    }

  }

}

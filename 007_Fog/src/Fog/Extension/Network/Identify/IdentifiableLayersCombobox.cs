using System;
using System.Windows.Forms;
using FOG.Common;
using Fog.Extension.Impl;
using FOG.Interfaces;

namespace Fog.Extension.Network.Identify
{
  /// <summary>
  /// Dynamic ComboBox that lets the user control the "identifiable" layer set.
  /// </summary>
	public abstract class IdentifiableLayersCombobox : FogMxCombobox
	{
    private IFOGNamedListsContainer<string> m_identifiableLayerCases;

		protected IdentifiableLayersCombobox()
		{
      BitmapName = "Fog.Extension.Base.res.Control_ComboBox.bmp";
		  ResetCaptionMessageTooltip();
      CommandName = "FOG_Extension_Network_IdentifiableLayersCombobox";
		}

    /// <summary>
    /// This method resets the caption, hint and tooltip and converts abstract command to usable form.
    /// </summary>
    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.All, Fog.Extension.Properties.Resources.IDENTIFIABLE_LAYERS_COMBOBOX_CAPTION);
    }

    /// <summary>
    /// Besides enabling the control, this keeps the item list in step with the project. The list is
    /// rebuilt only when a different layer-case collection is seen, compared by reference.
    /// </summary>
    protected override bool IsEnabled()
    {
      if (base.IsEnabled() && CurrentProjectStructure != null && CurrentProjectStructure.IdentifiableLayerCases != null)
			{
        var identLayerCases = CurrentProject.Structure.IdentifiableLayerCases;
        // Whenever the structure or the identifiableLayerCases change we have to recreate the combobox
        if (m_identifiableLayerCases == null || m_identifiableLayerCases != identLayerCases)
        {  
          m_identifiableLayerCases = identLayerCases; // Updating
          m_combobox.Items.Clear();
          m_combobox.BeginUpdate();
          foreach (var element in m_identifiableLayerCases)
          {
            // Items are added in the collection's order, so a combobox index selects the same case
            // in the collection.
            m_combobox.Items.Add(element.Key);
          }
          m_combobox.EndUpdate();
          m_combobox.AutoAdjustControl();
        }
			  return true;
			}

      // Empty the combobox
		  m_combobox.Items.Clear();
      m_identifiableLayerCases = null;
      return false;
		}

    protected override void OnSelectedIndexChanged(object sender, EventArgs e)
    {
      if (m_combobox != null && CurrentProjectStructure != null && CurrentProjectStructure.IdentifiableLayerCases != null)
      { // update current selection in the project
        // SelectedIndex is -1 when nothing is chosen, and that value is passed on unchanged.
        CurrentProject.Structure.IdentifiableLayerCases.CurrentIndex = m_combobox.SelectedIndex;
      }
      base.OnSelectedIndexChanged(sender, e);
    }


	}

}

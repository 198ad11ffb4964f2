/*
 * Adapts the shared catchment type combobox for this extension with its own COM identity and
 * command name, and hides the show-current-only checkbox after every base update.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Catchment
{
    [Guid("9c441a8c-5388-4654-90c1-63484b28af60")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("Fog.HystemExtran.Extension.Catchment.CatchmentTypeCombobox")]
	[ComVisible(true)]
    public sealed class CatchmentTypeCombobox : Fog.Extension.Catchment.CatchmentTypeCombobox
    {
		public CatchmentTypeCombobox ()
		{
		    CommandName = "Fog_HystemExtran_Extension_Catchment_CatchmentTypeCombobox";
		}

        protected override void UpdateUnderlyingControl()
        {
            // The base update runs first, so the visibility set below is the final value for that
            // checkbox.
            base.UpdateUnderlyingControl();

            // Always show all catchments for HystemExtran
            m_toolControl.IsShowCurrentOnlyCheckboxVisible = false;
        }
    }
}

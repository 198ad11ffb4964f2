/*
 * Registers the shared combobox that picks the result date and time with COM under this
 * extension's own identity. The class is not sealed.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Results
{
    /// <summary>
    /// Команда выбора текущей дата-время для отображения результатов.
    /// </summary>
    [Guid("4e27e9ff-30e9-4c3c-862c-64224aa0308a")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Results.ResultTimeSeriesCombobox")]
    public class ResultTimeSeriesCombobox : Fog.Extension.Results.ResultTimeSeriesCombobox
    {
        public ResultTimeSeriesCombobox()
        {
            // The name follows the full type name with underscores in place of dots.
            CommandName = "Fog_HystemExtran_Extension_Results_ResultTimeSeriesCombobox";
        }

    }
}

using System;
using System.Diagnostics;
using System.Linq;
using ESRI.ArcGIS.Framework;

namespace FOG.Common
{
  public sealed partial class FogButtonManager
  {
    /// <summary>
    /// After a change of the UI culture, copies caption, tooltip and message of every registered
    /// button and tool from its command to its command item. A failing item is traced and the
    /// others are still updated.
    /// </summary>
    public void UpdateCommandCulture()
    {
      foreach (ButtonInfo info in m_buttons.Concat(m_tools))
      {
        try
        {
          ICommandItem item = m_appContext.GetCommandItem(info.ProgId, false, true);
          if (item == null || item.Command == null)
          {
            continue;
          }
          item.Caption = item.Command.Caption;
          item.Tooltip = item.Command.Tooltip;
          item.Message = item.Command.Message;
        }
        catch (Exception updateException)
        {
          Trace.WriteLine(updateException);
        }
      }
    }
  }
}

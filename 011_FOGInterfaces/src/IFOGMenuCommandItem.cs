/*
 * Menu item backed by an ArcGIS command and identified by a GUID string.
 */
using ESRI.ArcGIS.SystemUI;

namespace FOG.Interfaces
{
  public interface IFOGMenuCommandItem : IFOGMenuItem, IFOGMenuParentItem
  {
    ICommand Command { get;  }
	  string GUID { get; }
  }
}

/*
 * Links a menu node to its project, parent, owning menu and child items. Items can be searched by
 * item ID, command GUID or simple-item ID.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
  /// <summary>
  /// Элемент проекта, не являющийся корневым
  /// </summary>
  public interface IFOGMenuParentItem
  {
    ICalveNia Project { get; }
    IFOGMenuParentItem ParentItem { get; }
	  IFOGMenu Menu { get; }
    IList<IFOGMenuItem> Items { get;  }
    IFOGMenuItem FindItem(string id);
    IFOGMenuCommandItem FindCommandItem(string guid);
    IFOGMenuSimpleItem FindSimpleItem(string id);
  }
}

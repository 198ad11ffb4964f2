/*
 * Builds a tree of menu entries. An abstract base holds the child list and the parent link, a root
 * menu type answers the execute, enabled, checked and visible queries, and leaf kinds cover
 * separators, commands found by GUID, and titled items with an optional bitmap. Items are nested
 * by passing already built children to a parent's constructor. Lookups walk down the tree depth
 * first, while Project and Menu follow parent links up to the root.
 */
using System.Collections.Generic;
using System.Drawing;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.SystemUI;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project
{
  public abstract class FOGMenuParentItem : IFOGMenuParentItem
  {
    private IFOGMenuParentItem m_parentItem;
    protected IList<IFOGMenuItem> m_items;

    /// <summary>
    /// The Add helpers create each item with this object as its parent. When that item is then
    /// passed as a child of another item, this loop re-points its parent to the real container.
    /// Items stays null only when null is passed explicitly, as separators do; an omitted params
    /// list gives an empty list.
    /// </summary>
    public FOGMenuParentItem(IFOGMenuParentItem parentItem, params IFOGMenuItem[] items)
    {
      m_parentItem = parentItem;
      if (items != null)
      {
        m_items = new List<IFOGMenuItem>(items);
        foreach (FOGMenuParentItem item in m_items)
          item.m_parentItem = this;
      }
    }

    /// <summary>
    /// Climbs the parent links until the root menu's override answers. An item with no parent
    /// yields null.
    /// </summary>
    public virtual ICalveNia Project
    {
      get { return m_parentItem == null ? null : m_parentItem.Project; }
    }

    public IFOGMenuParentItem ParentItem
    {
      get { return m_parentItem; }
    }

    public IFOGMenu Menu
    {
      get { return (m_parentItem is IFOGMenu) ? (IFOGMenu) m_parentItem : m_parentItem.Menu; }
    }

    public IList<IFOGMenuItem> Items
    {
      get { return m_items; }
    }

    public IFOGMenuItem FindItem(string id)
    {
      return FindItem(id, 0);
    }

    public IFOGMenuCommandItem FindCommandItem(string guid)
    {
      var item = FindItem(guid, 1);
      if (item != null && item is IFOGMenuCommandItem)
        return (IFOGMenuCommandItem) item;
      return null;
    }

    public IFOGMenuSimpleItem FindSimpleItem(string id)
    {
      var item = FindItem(id, 2);
      if (item != null && item is IFOGMenuSimpleItem)
        return (IFOGMenuSimpleItem) item;
      return null;
    }

    // 0 - ID, 1 - GUID, 2 - SimpleItem
    private IFOGMenuItem FindItem(string id, int type)
    {
      // Pre-order depth-first search: each child is tested before its own subtree, and the first
      // hit wins. Mode 2 matches by ID like mode 0 but accepts only simple items, so a command
      // item with the same ID is passed over.
      if (m_items != null)
        foreach (var item in m_items)
        {
          if (type == 0 && item.ID == id ||
              type == 1 && item is IFOGMenuCommandItem &&
              ((IFOGMenuCommandItem) item).GUID == id ||
              type == 2 && item is IFOGMenuSimpleItem && ((IFOGMenuSimpleItem) item).ID == id)
            return item;

          var result = ((FOGMenuParentItem) item).FindItem(id, type);
          if (result != null)
            return result;
        }

      return null;
    }

    /// <summary>
    /// These helpers do not attach the new item anywhere. The caller passes the result as a child
    /// to another helper or to an AddRoot method.
    /// </summary>
    protected IFOGMenuItem AddSeparatorItem()
    {
      return new FOGMenuSeparatorItem(this);
    }

    protected IFOGMenuCommandItem AddCommandItem(string id, string guid, params IFOGMenuItem[] subItems)
    {
      return new FOGMenuCommandItem(id, guid, this, subItems);
    }

    protected IFOGMenuSimpleItem AddSimpleItem(string id, string title, Bitmap bitmap, params IFOGMenuItem[] subItems)
    {
      return new FOGMenuSimpleItem(id, title, bitmap, this, subItems);
    }

    protected IFOGMenuSimpleItem AddSimpleItem(string id, string title, params IFOGMenuItem[] subItems)
    {
      return AddSimpleItem(id, title, null, subItems);
    }

    /// <summary>
    /// AddRoot methods append to this object's own list, which starts empty for a root menu, so
    /// they build the top level.
    /// </summary>
    protected void AddRootSeparatorItem()
    {
      m_items.Add(AddSeparatorItem());
    }

    protected void AddRootCommandItem(string id, string guid, params IFOGMenuItem[] subItems)
    {
      m_items.Add(AddCommandItem(id, guid, subItems));
    }

    protected void AddRoowSimpleItem(string id, string title, Bitmap bitmap, params IFOGMenuItem[] subItems)
    {
      m_items.Add(AddSimpleItem(id, title, bitmap, subItems));
    }

    protected void AddRootSimpleItem(string id, string title, params IFOGMenuItem[] subItems)
    {
      AddRoowSimpleItem(id, title, null, subItems);
    }
  }

  public abstract class FOGBaseMenu : FOGMenuParentItem, IFOGMenu
  {
    private IFogExtension m_extension;

    /// <summary>
    /// Passing null as the parent means a root menu gets its Project from the extension's
    /// repository, not from a parent chain. The project argument only serves to reach that
    /// extension.
    /// </summary>
    public FOGBaseMenu(ICalveNia project) : base(null)
    {
      m_extension = project.ConfigurationManager.Extension;
    }

    public override ICalveNia Project
    {
      get { return m_extension.ProjectRepository.CurrentProject; }
    }

    /// <summary>
    /// By default nothing runs, and every item is enabled, unchecked and visible.
    /// </summary>
    public virtual void Execute(IFOGMenuItem item)
    {}

    public virtual bool Enabled(IFOGMenuItem item)
    {
      return true;
    }

    public virtual bool Checked(IFOGMenuItem item)
    {
      return false;
    }

    public virtual bool Visible(IFOGMenuItem item)
    {
      return true;
    }
  }

  public abstract class FOGMenuItem : FOGMenuParentItem, IFOGMenuItem
  {
    private string m_id;

    public FOGMenuItem(string id, IFOGMenuParentItem parentItem, params IFOGMenuItem[] subItems) : base(parentItem, subItems)
    {
      m_id = id;
    }

    public string ID
    {
      get { return m_id; }
    }

    public bool IsSeparator
    {
      // A null ID marks a separator, which is why the separator constructor passes null for the
      // ID.
      get { return m_id == null; }
    }
  }

  public sealed class FOGMenuSeparatorItem : FOGMenuItem
  {
    public FOGMenuSeparatorItem(IFOGMenuParentItem parentItem) : base(null, parentItem, null)
    {}
  }

  public sealed class FOGMenuCommandItem : FOGMenuItem, IFOGMenuCommandItem
  {
    private string m_guid;

    public FOGMenuCommandItem(string id, string guid, IFOGMenuParentItem parentItem, params IFOGMenuItem[] subItems) :
      base(id, parentItem, subItems)
    {
      m_guid = guid;
    }

    public ICommand Command
    {
      get
      {
        // The command is looked up on every access, not stored; the result is null when no command
        // item matches the GUID.
        ICommandItem item = ApplicationContext.Current.GetCommandItem(m_guid);
        return item == null ? null : item.Command;
      }
    }

    public string GUID
    {
      get { return m_guid; }
    }
  }

  public sealed class FOGMenuSimpleItem : FOGMenuItem, IFOGMenuSimpleItem
  {
    private string m_title;
    private Bitmap m_bitmap;

    public FOGMenuSimpleItem(string id, string title, Bitmap bitmap, IFOGMenuParentItem parentItem, params IFOGMenuItem[] subItems) :
      base(id, parentItem, subItems)
    {
      m_title = title;
      m_bitmap = bitmap;
    }

    public string Title
    {
      get { return m_title; }
    }

    public Bitmap Bitmap
    {
      get { return m_bitmap; }
    }
  }
}

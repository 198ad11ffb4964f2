// Plain stand-in for the ArcMap host: a toolbar, menu or shortcut menu (ICommandBar, ICommandItem) built from
// a plug-in's BaseToolbar/BaseMenu item list or created by CommandBars.Create.
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.SystemUI;

namespace ArcMap
{
    /// <summary>An ordered list of items (commands or sub-menus) with a name, caption, kind and visibility.</summary>
    public class CommandBar : ICommandBar, ICommandItem
    {
        private readonly CommandBars m_commandBars;

        public CommandBar(CommandBars commandBars, string id, string name, string caption, esriCmdBarType barType)
        {
            m_commandBars = commandBars;
            ID = new UIDClass { Value = id };
            Name = name;
            Caption = caption;
            BarType = barType;
            Visible = barType == esriCmdBarType.esriCmdBarTypeToolbar;
        }

        /// <summary>The items: CommandItem or (sub-menu) CommandBar.</summary>
        public List<ICommandItem> Items { get; } = new List<ICommandItem>();

        public esriCmdBarType BarType { get; }

        /// <summary>True for a menu shown on the main menu bar (IRootLevelMenu).</summary>
        public bool RootLevel { get; set; }

        public bool Visible { get; private set; }

        /// <summary>Raised when the bar is shown, hidden or its items change.</summary>
        public event EventHandler Changed;

        public UID ID { get; }

        public string Name { get; }

        public string Caption { get; set; }

        public ICommand Command => null;

        public ICommandBar Parent { get; internal set; }

        public bool Group { get; set; }

        public string Tag { get; set; }

        public string Category => "";

        public string Message => "";

        public string Tooltip => Caption;

        public esriCommandTypes Type => BarType == esriCmdBarType.esriCmdBarTypeToolbar ? esriCommandTypes.esriCmdTypeToolbar : esriCommandTypes.esriCmdTypeMenu;

        public int Count => Items.Count;

        /// <summary>Adds the command the UID names at the index (the end when the index is missing or out of range).</summary>
        public ICommandItem Add(UID uid, ref object index)
        {
            ICommandItem item = m_commandBars.CreateItem(Convert.ToString(uid.Value), uid.SubType);
            if (item == null)
            {
                return null;
            }
            int at = index is int ? (int)index : Items.Count;
            Insert(item, at < 0 || at > Items.Count ? Items.Count : at);
            return item;
        }

        internal void Insert(ICommandItem item, int at)
        {
            Items.Insert(at, item);
            var command = item as CommandItem;
            if (command != null)
            {
                command.Parent = this;
            }
            var bar = item as CommandBar;
            if (bar != null)
            {
                bar.Parent = this;
            }
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The item named by a UID or a name, on this bar or (unless noRecurse) its sub-menus.</summary>
        public ICommandItem Find(object identifier, bool noRecurse)
        {
            foreach (ICommandItem item in Items)
            {
                if (CommandBars.Matches(item, identifier))
                {
                    return item;
                }
                var bar = item as CommandBar;
                ICommandItem found = !noRecurse && bar != null ? bar.Find(identifier, false) : null;
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public bool IsVisible()
        {
            return Visible;
        }

        /// <summary>Shows (any dock flag) or hides (esriDockHide) the bar; the stand-in window keeps its own layout.</summary>
        public void Dock(esriDockFlags dockFlags, ICommandBar referenceBar)
        {
            Visible = dockFlags != esriDockFlags.esriDockHide;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Shows a menu as a popup at the given screen point (the window does it); toolbars ignore it.</summary>
        public void Popup(int x, int y)
        {
            m_commandBars.RaisePopup(this, x, y);
        }

        public void Execute()
        {
        }

        public void Refresh()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}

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
    public class CommandBar : ICommandBar, IHostCommandItem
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
        public List<IHostCommandItem> Items { get; } = new List<IHostCommandItem>();

        public esriCmdBarType BarType { get; }

        /// <summary>The ProgID of the toolbar or menu class the bar was built from (null for a created bar).</summary>
        public string ProgId { get; internal set; }

        public bool Visible { get; private set; }

        /// <summary>Raised when the bar is shown, hidden or its items change.</summary>
        public event EventHandler Changed;

        public UID ID { get; }

        public string Name { get; }

        public string Caption { get; set; }

        public ICommand Command => null;

        public CommandBar Bar { get; set; }

        public ICommandBar Parent => Bar;

        public bool Group { get; set; }

        public string Tag { get; set; }

        public string Category => "";

        public string Message { get; set; } = "";

        public string Tooltip { get; set; }

        public esriCommandTypes Type => esriCommandTypes.esriCmdTypeMenu;

        public int Count => Items.Count;

        /// <summary>The item at a position (an int) or named by a UID or name.</summary>
        public ICommandItem this[object index] => index is int ? Items[(int)index] : Find(index, true);

        /// <summary>Adds the command a UID (or ProgID) names at the index (the end when the index is missing or out of range).</summary>
        public ICommandItem Add(object identifier, ref object index)
        {
            var uid = identifier as IUID;
            IHostCommandItem item = uid != null
                ? m_commandBars.CreateItem(Convert.ToString(uid.Value), uid.SubType)
                : m_commandBars.CreateItem(Convert.ToString(identifier), 0);
            if (item == null)
            {
                return null;
            }
            int at = index is int ? (int)index : Items.Count;
            Insert(item, at < 0 || at > Items.Count ? Items.Count : at);
            return item;
        }

        internal void Insert(IHostCommandItem item, int at)
        {
            Items.Insert(at, item);
            item.Bar = this;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The item named by a UID or a name, on this bar or (unless noRecurse) its sub-menus.</summary>
        public ICommandItem Find(object identifier, bool noRecurse)
        {
            foreach (IHostCommandItem item in Items)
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

// Plain stand-in for the ArcMap host: the document's command bars (ICommandBars). It builds the toolbars and
// menus from the plug-ins' item lists (BaseToolbar, BaseMenu), creates each command once (OnCreate with the
// application), finds items by UID or name and creates bars on request. Like ArcMap it has its main menu bar
// ("esriArcMapUI.MxMenuBar") with the Help menu ("esriArcMapUI.MxHelpMenu"), where plug-ins add their help items.
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.SystemUI;

namespace ArcMap
{
    /// <summary>All command bars of the document, and the command items they share.</summary>
    public class CommandBars : ICommandBars
    {
        private readonly MxApplication m_application;
        private readonly Dictionary<string, ICommand> m_commands = new Dictionary<string, ICommand>(StringComparer.OrdinalIgnoreCase);
        private readonly List<CommandItem> m_items = new List<CommandItem>();
        private readonly List<string> m_menusBeingBuilt = new List<string>();

        public CommandBars(MxApplication application)
        {
            m_application = application;
            MainMenu = new CommandBar(this, "esriArcMapUI.MxMenuBar", "Main Menu", "Main Menu", esriCmdBarType.esriCmdBarTypeToolbar) { ProgId = "esriArcMapUI.MxMenuBar" };
            var helpMenu = new CommandBar(this, "esriArcMapUI.MxHelpMenu", "Help", "&Help", esriCmdBarType.esriCmdBarTypeMenu) { ProgId = "esriArcMapUI.MxHelpMenu" };
            MainMenu.Insert(helpMenu, 0);
            Add(MainMenu);
        }

        /// <summary>ArcMap's main menu bar: its items are the menus (the Help menu) the window shows in its menu strip.</summary>
        public CommandBar MainMenu { get; }

        /// <summary>The bars in the order they were loaded or created.</summary>
        public List<CommandBar> Bars { get; } = new List<CommandBar>();

        /// <summary>The command items created so far, on a bar or not.</summary>
        public IEnumerable<CommandItem> Items => m_items;

        /// <summary>Raised when a bar is added.</summary>
        public event EventHandler<CommandBar> BarAdded;

        /// <summary>Raised when a menu asks to be shown as a popup at a screen point.</summary>
        public event Action<CommandBar, int, int> PopupRequested;

        /// <summary>Builds a bar from a toolbar or menu class of the MxCommandBars category.</summary>
        public CommandBar Load(Type definitionType)
        {
            object definition = Activator.CreateInstance(definitionType);
            CommandBar bar = Build(definitionType, definition);
            if (bar != null)
            {
                Add(bar);
            }
            return bar;
        }

        private CommandBar Build(Type type, object definition)
        {
            string id = "{" + type.GUID.ToString().ToUpperInvariant() + "}";
            var toolbar = definition as BaseToolbar;
            var menu = definition as BaseMenu;
            if (toolbar == null && menu == null)
            {
                return null;
            }
            CommandBar bar = toolbar != null
                ? new CommandBar(this, id, toolbar.Name, toolbar.Caption, esriCmdBarType.esriCmdBarTypeToolbar)
                : new CommandBar(this, id, menu.Name, menu.Caption, esriCmdBarType.esriCmdBarTypeMenu);
            bar.ProgId = Registrar.ProgIdOf(type);
            m_menusBeingBuilt.Add(id);
            try
            {
                foreach (CommandBarItem itemDef in toolbar != null ? toolbar.Items : menu.Items)
                {
                    IHostCommandItem item = CreateItem(itemDef.ProgID, itemDef.SubType, itemDef.ItemType);
                    if (item != null)
                    {
                        item.Group = itemDef.BeginGroup;
                        bar.Insert(item, bar.Items.Count);
                    }
                }
            }
            finally
            {
                m_menusBeingBuilt.Remove(id);
            }
            return bar;
        }

        private void Add(CommandBar bar)
        {
            Bars.Add(bar);
            BarAdded?.Invoke(this, bar);
        }

        /// <summary>A new item for an id: a sub-menu for a menu class, else an item of the command (created once
        /// per class and sub-type and shared by its items); a command whose class is not found stays as an item without command.</summary>
        internal IHostCommandItem CreateItem(string id, int subType, Type type = null)
        {
            id = (id ?? "").Trim();
            type = type ?? m_application.Host.Registrar.FindClass(id);
            string key = (type != null ? type.GUID.ToString() : id) + "|" + subType;
            ICommand command;
            if (!m_commands.TryGetValue(key, out command) && type != null)
            {
                object instance;
                try
                {
                    if (typeof(BaseMenu).IsAssignableFrom(type))
                    {
                        if (m_menusBeingBuilt.Contains("{" + type.GUID.ToString().ToUpperInvariant() + "}"))
                        {
                            return null;
                        }
                        return Build(type, Activator.CreateInstance(type));
                    }
                    instance = Activator.CreateInstance(type);
                    command = instance as ICommand;
                    command?.OnCreate(m_application);
                }
                catch (Exception e)
                {
                    Registrar.Log($"command {id} failed to start: {(e.InnerException ?? e).Message}");
                    command = null;
                }
            }
            else if (type == null && !m_commands.ContainsKey(key))
            {
                Registrar.Log($"command {id} is not registered");
            }
            m_commands[key] = command;
            var item = new CommandItem(m_application, id, subType, command);
            m_items.Add(item);
            return item;
        }

        /// <summary>The item named by a UID (ProgID or "{guid}", sub-type) or a name, on any bar; with noCreate
        /// false a registered command on no bar is created.</summary>
        public ICommandItem Find(object identifier, bool noRecurse, bool noCreate)
        {
            foreach (CommandBar bar in Bars)
            {
                if (Matches(bar, identifier))
                {
                    return bar;
                }
                ICommandItem found = bar.Find(identifier, noRecurse);
                if (found != null)
                {
                    return found;
                }
            }
            foreach (CommandItem item in m_items)
            {
                if (Matches(item, identifier))
                {
                    return item;
                }
            }
            var uid = identifier as IUID;
            if (!noCreate && uid != null && m_application.Host.Registrar.FindClass(Convert.ToString(uid.Value)?.Trim()) != null)
            {
                return CreateItem(Convert.ToString(uid.Value), uid.SubType);
            }
            return null;
        }

        /// <summary>Creates an empty bar of the given kind.</summary>
        public ICommandBar Create(string name, esriCmdBarType barType)
        {
            var bar = new CommandBar(this, name, name, name, barType);
            Add(bar);
            return bar;
        }

        internal void RaisePopup(CommandBar bar, int x, int y)
        {
            PopupRequested?.Invoke(bar, x, y);
        }

        /// <summary>True when the item is the one a UID (by GUID or ProgID, and sub-type) or a name names.</summary>
        internal static bool Matches(IHostCommandItem item, object identifier)
        {
            var uid = identifier as IUID;
            if (uid == null)
            {
                string name = identifier as string;
                return name != null && (item.Name == name || string.Equals(Convert.ToString(item.ID.Value), name, StringComparison.OrdinalIgnoreCase));
            }
            string id = Convert.ToString(uid.Value)?.Trim() ?? "";
            if (uid.SubType > 0 && uid.SubType != item.ID.SubType)
            {
                return false;
            }
            if (string.Equals(Convert.ToString(item.ID.Value), id, StringComparison.OrdinalIgnoreCase)
                || string.Equals((item as CommandBar)?.ProgId, id, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            Type type = (item as CommandItem)?.Command?.GetType();
            Guid guid;
            if (type == null)
            {
                return false;
            }
            return Guid.TryParse(id.Trim('{', '}'), out guid) ? type.GUID == guid : string.Equals(Registrar.ProgIdOf(type), id, StringComparison.OrdinalIgnoreCase);
        }
    }
}

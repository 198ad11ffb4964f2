// Plain stand-in for the ArcMap host: the main window. It shows the plug-ins' toolbars and menus as tool strips
// and menus, the blank map pane, the dockable windows in a side pane and the status bar; it has a File menu
// (new, open, exit) that raises the document events, followed by the menus of the main menu bar (Help).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.SystemUI;

namespace ArcMap
{
    /// <summary>The host window over a started host.</summary>
    public class MainForm : Form
    {
        private readonly Host m_host;
        private readonly MenuStrip m_menu = new MenuStrip();
        private readonly ToolStripPanel m_toolbars = new ToolStripPanel { Dock = DockStyle.Top };
        private readonly SplitContainer m_split = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel2 };
        private readonly TabControl m_side = new TabControl { Dock = DockStyle.Fill };
        private readonly StatusStrip m_status = new StatusStrip();
        private readonly ToolStripStatusLabel m_message = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
        private readonly ToolStripProgressBar m_progress = new ToolStripProgressBar { Visible = false };
        private readonly ToolStripStatusLabel m_coordinates = new ToolStripStatusLabel();
        private readonly Dictionary<CommandBar, ToolStrip> m_barStrips = new Dictionary<CommandBar, ToolStrip>();
        private readonly List<KeyValuePair<ToolStripItem, CommandItem>> m_buttons = new List<KeyValuePair<ToolStripItem, CommandItem>>();
        /// <summary>
        /// The stub reads the commands' state on this half-second timer and when menus open, not on
        /// idle time as ArcMap does.
        /// </summary>
        private readonly Timer m_update = new Timer { Interval = 500 };
        private MapPane m_pane;

        public MainForm(Host host)
        {
            m_host = host;
            host.Window = this;
            Text = "ArcMap";
            Size = new Size(1100, 750);
            m_status.Items.AddRange(new ToolStripItem[] { m_message, m_progress, m_coordinates });
            Controls.Add(m_split);
            Controls.Add(m_toolbars);
            Controls.Add(m_menu);
            Controls.Add(m_status);
            MainMenuStrip = m_menu;
            m_split.Panel2Collapsed = true;
            m_split.Panel2.Controls.Add(m_side);
            m_update.Tick += (s, e) => UpdateButtons();
            CreateHandle();
        }

        /// <summary>Builds the window's content from the started host.</summary>
        public void Build()
        {
            MxApplication application = m_host.Application;
            m_pane = new MapPane(application) { Dock = DockStyle.Fill };
            m_split.Panel1.Controls.Add(m_pane);
            application.MxDocument.ScreenDisplay.Pane = m_pane;
            m_pane.MapPointMoved += (x, y) => m_coordinates.Text = $"{x:0.###}  {y:0.###}";

            // This stub's File menu has only New, Open and Exit; ArcMap's File menu also saves the
            // document, among other commands.
            var file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add("&New", null, (s, e) => Guard(() => application.NewDocument(false, null)));
            file.DropDownItems.Add("&Open...", null, (s, e) => OpenDocument());
            file.DropDownItems.Add(new ToolStripSeparator());
            file.DropDownItems.Add("E&xit", null, (s, e) => Close());
            m_menu.Items.Add(file);

            CommandBar mainMenu = m_host.CommandBars.MainMenu;
            foreach (CommandBar bar in m_host.CommandBars.Bars.Where(b => b != mainMenu))
            {
                AddBar(bar);
            }
            foreach (CommandBar menu in mainMenu.Items.OfType<CommandBar>())
            {
                AddMenu(menu);
            }
            m_host.CommandBars.BarAdded += (s, bar) => AddBar(bar);
            m_host.CommandBars.PopupRequested += (bar, x, y) => BuildMenu(bar).Show(x, y);
            foreach (DockableWindow window in m_host.DockableWindows)
            {
                window.Changed += (s, e) => ShowDockableWindows();
            }
            ShowDockableWindows();

            var statusBar = (StatusBar)application.StatusBar;
            statusBar.Changed += (s, e) => ShowStatus(statusBar);
            application.CurrentToolChanged += (s, e) => UpdateButtons();
            application.MxDocument.NewDocument += () => Text = application.Caption;
            application.MxDocument.OpenDocument += () => Text = application.Caption;
            Text = application.Caption;
            UpdateButtons();
            m_update.Start();
        }

        /// <summary>The toolbar button or menu item that runs the command item (null when none shows it).</summary>
        public ToolStripItem ButtonOf(ICommandItem item)
        {
            return m_buttons.FirstOrDefault(b => ReferenceEquals(b.Value, item)).Key;
        }

        private void AddBar(CommandBar bar)
        {
            if (bar.BarType == esriCmdBarType.esriCmdBarTypeToolbar)
            {
                var strip = new ToolStrip { Text = bar.Caption, Visible = bar.IsVisible() };
                foreach (IHostCommandItem item in bar.Items)
                {
                    if (item.Group && strip.Items.Count > 0)
                    {
                        strip.Items.Add(new ToolStripSeparator());
                    }
                    strip.Items.Add(CreateToolbarItem(item));
                }
                m_barStrips[bar] = strip;
                bar.Changed += (s, e) => strip.Visible = bar.IsVisible();
                m_toolbars.Join(strip, m_toolbars.Rows.Length);
            }
            else if (bar.BarType == esriCmdBarType.esriCmdBarTypeMenu)
            {
                AddMenu(bar);
            }
        }

        /// <summary>Shows a menu in the menu strip; items the plug-ins add to it later show as they come.</summary>
        private void AddMenu(CommandBar bar)
        {
            var menu = new ToolStripMenuItem(bar.Caption);
            FillMenu(menu.DropDownItems, bar);
            menu.DropDownOpening += (s, e) => UpdateButtons();
            bar.Changed += (s, e) =>
            {
                ForgetItems(menu.DropDownItems);
                menu.DropDownItems.Clear();
                FillMenu(menu.DropDownItems, bar);
            };
            m_menu.Items.Add(menu);
        }

        /// <summary>Drops the menu items (and those of their sub-menus) from the items whose command state is shown.</summary>
        private void ForgetItems(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                m_buttons.RemoveAll(b => b.Key == item);
                var subMenu = item as ToolStripMenuItem;
                if (subMenu != null && subMenu.HasDropDownItems)
                {
                    ForgetItems(subMenu.DropDownItems);
                }
            }
        }

        private ToolStripItem CreateToolbarItem(IHostCommandItem item)
        {
            var command = item as CommandItem;
            var bar = item as CommandBar;
            if (bar != null)
            {
                var dropDown = new ToolStripDropDownButton(bar.Caption);
                FillMenu(dropDown.DropDownItems, bar);
                return dropDown;
            }
            var toolControl = command?.Command as IToolControl;
            if (toolControl != null)
            {
                try
                {
                    // Only a tool control whose hWnd belongs to a Windows Forms control is hosted
                    // here; any other falls back to the text button below, whereas ArcMap hosts
                    // the window of any handle.
                    Control control = Control.FromHandle(new IntPtr(toolControl.hWnd));
                    if (control != null && toolControl.OnDrop(esriCmdBarType.esriCmdBarTypeToolbar))
                    {
                        return new ToolStripControlHost(control) { AutoSize = false, Size = control.Size };
                    }
                }
                catch (Exception e)
                {
                    Registrar.Log($"tool control {item.Name}: {e.Message}");
                }
            }
            // Buttons in this stub show only the caption text; ArcMap shows the command's bitmap
            // on toolbars.
            var button = new ToolStripButton(item.Caption) { DisplayStyle = ToolStripItemDisplayStyle.Text, ToolTipText = command?.Tooltip };
            button.Click += (s, e) => Guard(item.Execute);
            if (command != null)
            {
                m_buttons.Add(new KeyValuePair<ToolStripItem, CommandItem>(button, command));
            }
            return button;
        }

        private void FillMenu(ToolStripItemCollection items, CommandBar bar)
        {
            foreach (IHostCommandItem item in bar.Items)
            {
                if (item.Group && items.Count > 0)
                {
                    items.Add(new ToolStripSeparator());
                }
                var menuItem = new ToolStripMenuItem(item.Caption);
                var subMenu = item as CommandBar;
                if (subMenu != null)
                {
                    FillMenu(menuItem.DropDownItems, subMenu);
                    menuItem.DropDownOpening += (s, e) => UpdateButtons();
                }
                else
                {
                    menuItem.Click += (s, e) => Guard(item.Execute);
                    m_buttons.Add(new KeyValuePair<ToolStripItem, CommandItem>(menuItem, (CommandItem)item));
                }
                items.Add(menuItem);
            }
        }

        private ContextMenuStrip BuildMenu(CommandBar bar)
        {
            var menu = new ContextMenuStrip();
            FillMenu(menu.Items, bar);
            UpdateButtons();
            return menu;
        }

        /// <summary>Reads each command's Caption, Enabled and Checked, as ArcMap does when idle.</summary>
        private void UpdateButtons()
        {
            foreach (KeyValuePair<ToolStripItem, CommandItem> pair in m_buttons)
            {
                ToolStripItem control = pair.Key;
                CommandItem command = pair.Value;
                if (control.Owner != null && !control.Owner.Visible)
                {
                    continue;
                }
                control.Enabled = command.Enabled;
                bool isChecked = command.Checked;
                var button = control as ToolStripButton;
                if (button != null)
                {
                    button.Checked = isChecked;
                }
                var menuItem = control as ToolStripMenuItem;
                if (menuItem != null)
                {
                    menuItem.Checked = isChecked;
                }
            }
        }

        /// <summary>Shows the dockable windows that are shown (Show(true)) as tabs of the side pane.</summary>
        private void ShowDockableWindows()
        {
            m_side.TabPages.Clear();
            foreach (DockableWindow window in m_host.DockableWindows.Where(w => w.IsVisible() && w.Control != null))
            {
                var page = new TabPage(window.Caption);
                window.Control.Dock = DockStyle.Fill;
                page.Controls.Add(window.Control);
                m_side.TabPages.Add(page);
            }
            bool collapsed = m_split.Panel2Collapsed;
            m_split.Panel2Collapsed = m_side.TabPages.Count == 0;
            if (collapsed && !m_split.Panel2Collapsed)
            {
                m_split.SplitterDistance = Math.Max(100, m_split.Width - 320);
            }
        }

        private void ShowStatus(StatusBar statusBar)
        {
            StepProgressor progressor = statusBar.Progressor;
            m_message.Text = progressor.Visible && progressor.Message.Length > 0 ? progressor.Message : statusBar.get_Message(0);
            m_progress.Visible = progressor.Visible;
            if (progressor.Visible)
            {
                m_progress.Minimum = Math.Min(progressor.MinRange, progressor.MaxRange);
                m_progress.Maximum = progressor.MaxRange;
                m_progress.Value = Math.Max(m_progress.Minimum, Math.Min(m_progress.Maximum, progressor.Position));
            }
        }

        private void OpenDocument()
        {
            using (var dialog = new OpenFileDialog { Filter = "ArcMap documents (*.mxd)|*.mxd|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    Guard(() => m_host.Application.OpenDocument(dialog.FileName));
                }
            }
        }

        /// <summary>Closing asks the document first (BeforeCloseDocument may refuse), then the host shuts down.</summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (m_host.Application != null && !m_host.Application.MxDocument.Close())
            {
                e.Cancel = true;
                return;
            }
            m_update.Stop();
            m_host.Shutdown();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_update.Dispose();
            }
            base.Dispose(disposing);
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Registrar.Log(e.ToString());
            }
        }
    }
}

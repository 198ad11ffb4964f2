/*
 * Builds a top-level application menu from the menu definition stored in the current project's
 * structure. The constructor creates a ToolStrip holding one drop-down button. IsEnabled rebuilds
 * a WinForms ContextMenu whenever the open project changes, detected through m_projectPath. When
 * the button opens, UpdateMenuItems refreshes each entry's enabled, visible and checked state, and
 * the context menu is shown below the strip. Each non-separator entry keeps its IFOGMenuItem in
 * Tag, which OnItemClick uses to run either the project menu's own action or an ArcGIS command
 * found by GUID.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Windows.Forms;
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;

namespace FOG.Extension.Menu
{
    [Guid("C8717CC4-AF7C-444e-A293-829E2A071706")]
    [ProgId("FOG.Extension.Menu")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public sealed class MainMenu : FogMxMenuControl
    {
        #region class members

        /// <summary>
        /// Key for every GetMenu lookup, so the build, refresh and click paths all read the same
        /// top-level menu definition.
        /// </summary>
        private const string MENU_NAME = DefaultMenus.TOP_LEVEL;

        /// <summary>
        /// Holds the entries actually shown to the user. It is rebuilt in IsEnabled and displayed
        /// in OnDropDownOpening.
        /// </summary>
        private ContextMenu m_contextMenu;
        /// <summary>
        /// Path of the project the context menu was last built for, or null when none was.
        /// Comparing it with CurrentProject.ProjectPath is how a project switch is detected.
        /// </summary>
        private string m_projectPath;

        #endregion

        #region class constructor

        public MainMenu() : base()
        {
            base.ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "FOG_MainMenu";

            // Exceptions while building the controls are caught and ignored, so construction
            // itself does not throw.
            try
            {
                m_toolStrip = new ToolStrip();
                m_toolStrip.SuspendLayout();
                m_toolStrip.RenderMode = ToolStripRenderMode.System;
                m_toolStrip.GripStyle = ToolStripGripStyle.Hidden;
                m_toolStrip.Location = new Point(0, 0);
                m_toolStrip.Visible = true;
                m_toolStrip.Stretch = true;

                m_dropDownButton = new ToolStripDropDownButton();
                m_dropDownButton.Text = Fog.Application.AbstractApplicationDescription.ApplicationName;
                // The button width follows the application name measured in the menu font. A name
                // measuring 60 pixels gives a 78 by 22 button and an 80 by 25 strip.
                int width = TextRenderer.MeasureText(m_dropDownButton.Text, SystemInformation.MenuFont).Width;
                m_dropDownButton.Size = new Size(width + 18, 22);
                m_dropDownButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
                
                m_toolStrip.Size = new Size(width + 20, 25);

                // Opening the drop-down is the trigger that refreshes item states and shows the
                // context menu.
                m_dropDownButton.DropDownOpening += OnDropDownOpening;

                m_toolStrip.Items.Add(m_dropDownButton);
                m_toolStrip.ResumeLayout(false);
                m_toolStrip.PerformLayout();

                // Created empty; its items are filled the first time IsEnabled sees a project.
                m_contextMenu = new ContextMenu();
            }
            catch (Exception)
            {
            }
        }

        #endregion

        public override void ResetCaptionMessageTooltip()
        {
            base.SetCaptionMessageTooltip(ProjectTypes.Any, new string[] { Resources.MAIN_MENU });
        }

        protected override bool IsEnabled()
        {
            try
            {
                // The strip is greyed out when there is no project or the project defines no
                // top-level menu. This is set on every call, independent of the rebuild below.
                m_toolStrip.Enabled = CurrentProject != null && CurrentProject.Structure.GetMenu(MENU_NAME) != null;
            
                // Rebuild only when the project changed: one was opened (path still null), it was
                // closed (path still set), or its path differs. For example, with m_projectPath
                // null and a project at P, items are built and P is stored. Later calls with P
                // skip this block, and closing the project clears the items and resets the path to
                // null.
                if ((CurrentProject != null && m_projectPath == null) ||
                    (CurrentProject == null && m_projectPath != null) ||
                    (CurrentProject != null && m_projectPath != null && m_projectPath != CurrentProject.ProjectPath))
                {
                    // Old entries are cleared first, so a switch never mixes entries from two
                    // projects.
                    m_contextMenu.MenuItems.Clear();

                    if (CurrentProject != null)
                    {
                        m_projectPath = CurrentProject.ProjectPath;

                        if (CurrentProject.Structure.GetMenu(MENU_NAME) != null)
                        {
                            // A project without the menu gets an empty context menu, but its path
                            // is still stored. No rebuild is tried again until the path changes.
                            AddMenuItems(CurrentProject.Structure.GetMenu(MENU_NAME).Items, m_contextMenu.MenuItems);
                        }
                    }
                    else
                    {
                        m_projectPath = null;
                    }
                }

                // Reports the command as enabled whenever the refresh ran without error; whether
                // the user can open the menu is carried by m_toolStrip.Enabled. Only an exception
                // makes it return false.
                return true;
            }
            catch (System.Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// ToolStrip variant of the builder. Separators become ToolStripSeparators, simple items
        /// take their title and bitmap, and command items take the caption and icon of the ArcGIS
        /// command found by GUID. A command that is not found leaves the entry without text.
        /// </summary>
        private void AddMenuItems(IList<IFOGMenuItem> items, ToolStripItemCollection collection)
        {
            if (items != null)
            {
                foreach (IFOGMenuItem item in items)
                {
                    ToolStripItem toolStripItem = null;

                    if (item.IsSeparator)
                    {
                        toolStripItem = new ToolStripSeparator();
                    }
                    else
                    {
                        toolStripItem = new ToolStripMenuItem();

                        if (item is IFOGMenuSimpleItem)
                        {
                            toolStripItem.Text = ((IFOGMenuSimpleItem) item).Title;
                            toolStripItem.Image = ((IFOGMenuSimpleItem) item).Bitmap;
                        }
                        else if (item is IFOGMenuCommandItem)
                        {
                            ESRI.ArcGIS.Framework.ICommandItem commandItem = base.Context.GetCommandItem(((IFOGMenuCommandItem) item).GUID);
                            if (commandItem != null && commandItem.Command != null)
                            {
                                toolStripItem.Text = commandItem.Command.Caption;
                                try
                                {
                                    // The command's Bitmap value is a GDI bitmap handle, turned
                                    // here into a managed Bitmap whose default transparent color
                                    // is made transparent. A failure only drops the icon.
                                    Bitmap image = Bitmap.FromHbitmap(new IntPtr(commandItem.Command.Bitmap));
                                    image.MakeTransparent();
                                    toolStripItem.Image = image;
                                }
                                catch (Exception) { }
                            }             
                        } 

                        // The Tag ties the UI entry back to its definition; UpdateMenuItems and
                        // OnItemClick both read it.
                        toolStripItem.Tag = item;
                        toolStripItem.Click += OnItemClick;
                       
                        collection.Add(toolStripItem);

                        // A ToolStripMenuItem is a ToolStripDropDownItem, so every non-separator
                        // entry gets its children from the IFOGMenuParentItem cast.
                        if (toolStripItem is ToolStripDropDownItem)
                        {
                            AddMenuItems(((IFOGMenuParentItem) item).Items, ((ToolStripDropDownItem) toolStripItem).DropDownItems);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// MenuItem variant, used for the context menu that is shown. Separators become a "-" item,
        /// simple items take only their title with no image, and command items take the command's
        /// caption. Each non-separator entry is recursed into for its children through
        /// IFOGMenuParentItem.
        /// </summary>
        private void AddMenuItems(IList<IFOGMenuItem> items, System.Windows.Forms.Menu.MenuItemCollection collection)
        {
            if (items != null)
            {
                foreach (IFOGMenuItem item in items)
                {
                    MenuItem menuItem = null;

                    if (item.IsSeparator)
                    {
                        // A MenuItem with the text "-" is drawn by WinForms as a separator. It
                        // gets no Tag and no Click handler.
                        menuItem = new MenuItem("-");
                    }
                    else
                    {
                        menuItem = new MenuItem();

                        if (item is IFOGMenuSimpleItem)
                        {
                            menuItem.Text = ((IFOGMenuSimpleItem)item).Title;
                        }
                        else if (item is IFOGMenuCommandItem)
                        {
                            ESRI.ArcGIS.Framework.ICommandItem commandItem = base.Context.GetCommandItem(((IFOGMenuCommandItem)item).GUID);
                            if (commandItem != null && commandItem.Command != null)
                            {
                                menuItem.Text = commandItem.Command.Caption;
                            }
                        }


                        menuItem.Tag = item;
                        menuItem.Click += OnItemClick;

                        collection.Add(menuItem);

                        AddMenuItems(((IFOGMenuParentItem)item).Items, menuItem.MenuItems);
                    }
                }
            }
        }

        /// <summary>
        /// Recursively refreshes ToolStrip entries. Simple items ask the project menu for enabled,
        /// visible and checked. Command items take enabled and checked from the ArcGIS command,
        /// false when it is null, but still take visibility from the project menu. Nothing changes
        /// when there is no project or no menu.
        /// </summary>
        private void UpdateMenuItems(ToolStripItemCollection collection)
        {
            if (CurrentProject != null && CurrentProject.Structure.GetMenu(MENU_NAME) != null)
            {
                IFOGMenu menu = CurrentProject.Structure.GetMenu(MENU_NAME);
                foreach (ToolStripItem toolStripItem in collection)
                {
                    // Entries without a Tag, such as the separators AddMenuItems creates, are left
                    // as they are.
                    if (toolStripItem.Tag != null)
                    {
                        IFOGMenuItem item = (IFOGMenuItem) toolStripItem.Tag;
                        if (item.IsSeparator)
                        {
                            toolStripItem.Visible = menu.Visible(item);
                        }
                        else if (item is IFOGMenuSimpleItem)
                        {
                            toolStripItem.Enabled = menu.Enabled(item);
                            toolStripItem.Visible = menu.Visible(item);
                            var toolStripMenuItem = toolStripItem as ToolStripMenuItem;
                            if (toolStripMenuItem != null)
                            {
                                toolStripMenuItem.Checked = menu.Checked(item);
                            }
                        }
                        else if (item is IFOGMenuCommandItem)
                        {
                            IFOGMenuCommandItem menuCommandItem = (IFOGMenuCommandItem) item;

                            ESRI.ArcGIS.SystemUI.ICommand command = menuCommandItem.Command;

                            toolStripItem.Enabled = command != null && command.Enabled;
                            toolStripItem.Visible = menu.Visible(item);
                            var menuItem = toolStripItem as ToolStripMenuItem;
                            if (menuItem != null)
                            {
                                menuItem.Checked = command != null && command.Checked;
                            }
                        }

                        if (toolStripItem is ToolStripDropDownItem)
                        {
                            UpdateMenuItems(((ToolStripDropDownItem) toolStripItem).DropDownItems);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Same refresh for the MenuItem tree of the context menu. OnDropDownOpening calls it on
        /// the root collection each time the button opens.
        /// </summary>
        private void UpdateMenuItems(System.Windows.Forms.Menu.MenuItemCollection collection)
        {
            if (CurrentProject != null && CurrentProject.Structure.GetMenu(MENU_NAME) != null)
            {
                IFOGMenu menu = CurrentProject.Structure.GetMenu(MENU_NAME);
                foreach (MenuItem menuItem in collection)
                {
                    if (menuItem.Tag != null)
                    {
                        IFOGMenuItem item = (IFOGMenuItem) menuItem.Tag;
                        if (item.IsSeparator)
                        {
                            menuItem.Visible = menu.Visible(item);
                        }
                        else if (item is IFOGMenuSimpleItem)
                        {
                            menuItem.Enabled = menu.Enabled(item);
                            menuItem.Visible = menu.Visible(item);
                            menuItem.Checked = menu.Checked(item);
                        }
                        else if (item is IFOGMenuCommandItem)
                        {
                            IFOGMenuCommandItem menuCommandItem = (IFOGMenuCommandItem) item;

                            ESRI.ArcGIS.SystemUI.ICommand command = menuCommandItem.Command;

                            menuItem.Enabled = command != null && command.Enabled;
                            menuItem.Visible = menu.Visible(item);
                            // A missing command yields an entry that is disabled and unchecked but
                            // may still be visible.
                            menuItem.Checked = command != null && command.Checked;
                        }

                        // Children are refreshed for every tagged entry. An entry without children
                        // has an empty collection, so the call does nothing.
                        UpdateMenuItems(menuItem.MenuItems);
                    }
                }
            }
        }

        #region event handling

        /// <summary>
        /// Shared click handler for both menu kinds. IsEnabled is called first so the menu is
        /// rebuilt if the project changed. A false result, which only an error there produces,
        /// cancels the click.
        /// </summary>
        private void OnItemClick(object sender, EventArgs e)
        {
            try
            {
                if (IsEnabled())
                {
                    IFOGMenuItem item = null;

                    if (sender is ToolStripItem)
                    {
                        item = (IFOGMenuItem) ((ToolStripItem) sender).Tag;
                    }
                    else if (sender is MenuItem)
                    {
                        item = (IFOGMenuItem) ((MenuItem) sender).Tag;
                    }

                    // Simple items run through the project menu's Execute. Command items are
                    // looked up again by GUID at click time, so a command that cannot be found is
                    // skipped without a message.
                    if (item != null && !item.IsSeparator)
                    {
                        if (item is IFOGMenuSimpleItem)
                        {
                            CurrentProject.Structure.GetMenu(MENU_NAME).Execute(item);
                        }
                        else if (item is IFOGMenuCommandItem)
                        {
                            ESRI.ArcGIS.Framework.ICommandItem commandItem = base.Context.GetCommandItem(((IFOGMenuCommandItem)item).GUID);
                            if (commandItem != null)
                            {
                                commandItem.Execute();
                            }
                        } 
                    }
                }
            }
            catch(Exception){}
        }

        private void OnDropDownOpening(object sender, EventArgs e)
        {
            // States are refreshed right before display, so the enabled and checked marks reflect
            // the current moment rather than build time.
            UpdateMenuItems(m_contextMenu.MenuItems);
            // Placed at x 0 and y equal to the strip height, which is 25 from the constructor, so
            // the menu appears just under the strip, aligned with its left edge.
            m_contextMenu.Show(m_toolStrip, new Point(0, m_toolStrip.Height));
        }

        #endregion
    }
}

/*
 * Builds a toolbar control with one drop-down button whose items mirror the menu called m_menuName
 * in the current project's structure. The host polls IsEnabled, which enables the strip and
 * rebuilds the whole item tree when the loaded project path changes. Opening the drop-down
 * refreshes each item's enabled, visible and checked state. A click first re-runs IsEnabled, then
 * hands simple items to the project menu's Execute and command items to the host command found by
 * GUID. The strip and button live in the protected fields inherited from FogMxMenuControl.
 */
namespace Fog.Extension.Impl
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using ESRI.ArcGIS.SystemUI;
    using FOG.Interfaces;

    /// <summary>
    /// Abstract base class that wraps ToolStripDropDownButton behaviour
    /// </summary>
    public abstract class FogBaseExternalMenu
    : FogMxMenuControl
    {
        #region protected members

        /// <summary>
        /// Path of the project whose items are loaded in the drop-down, or null when none are
        /// loaded; IsEnabled compares it with the current project to decide whether to rebuild.
        /// </summary>
        private string m_projectPath;
        /// <summary>
        /// Name looked up with Structure.GetMenu for enabling, building, updating and executing
        /// items; while it stays empty the lookup uses the empty name.
        /// </summary>
        protected string m_menuName = string.Empty;

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FogBaseExternalMenu"/> class.
        /// </summary>
        public FogBaseExternalMenu()
        {
            // Any exception here is swallowed, so m_toolStrip or m_dropDownButton may be left
            // unset or partly configured.
            try
            {
                // create ToolStrip
                m_toolStrip = new ToolStrip();
                // Layout is suspended while properties are set and resumed after the button is
                // added, so layout runs once at the end.
                m_toolStrip.SuspendLayout();

                m_toolStrip.ShowItemToolTips = false;
                m_toolStrip.MouseEnter += ToolStrip_MouseEnter;

                m_toolStrip.RenderMode = ToolStripRenderMode.System;
                m_toolStrip.GripStyle = ToolStripGripStyle.Hidden;
                m_toolStrip.Location = new Point(0, 0);
                m_toolStrip.Visible = true;
                m_toolStrip.Stretch = true;
                // With AutoSize off the strip keeps whatever size RecalculateButtonSize assigns.
                m_toolStrip.AutoSize = false;

                // create DropDownButton
                m_dropDownButton = new ToolStripDropDownButton();
                m_dropDownButton.Text = string.Empty;
                // Initial 49x22 size, used until MenuCaption is set and the button is resized to
                // its text.
                m_dropDownButton.Size = new Size(49, 22);
                m_dropDownButton.AutoSize = false;
                m_dropDownButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
                // Item states are refreshed just before the list is shown, not when items are
                // built.
                m_dropDownButton.DropDownOpening += OnDropDownOpening;
                m_toolStrip.Items.Add(m_dropDownButton);

                m_toolStrip.ResumeLayout(false);
                m_toolStrip.PerformLayout();
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Setting the caption also resizes the button and the strip, because both have AutoSize
        /// turned off.
        /// </summary>
        protected string MenuCaption
        {
            get { return m_dropDownButton.Text; }

            set
            {
                m_dropDownButton.Text = value;
                RecalculateButtonSize();
            }
        }

        #endregion
        #region protected methods

        /// <summary>
        /// Recalculates the size of the dropdown button and the tool strip.
        /// </summary>
        protected void RecalculateButtonSize()
        {
            // calculatesize
            m_dropDownButton.Size = m_dropDownButton.GetPreferredSize(Size.Empty);
            // The strip is measured after the button so its preferred size already includes the
            // button's new width.
            m_toolStrip.Size = m_toolStrip.GetPreferredSize(Size.Empty);
        }

        #region override methods

        /// <summary>
        /// Determines whether this instance is enabled.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </returns>
        protected override bool IsEnabled()
        {
            // Besides reporting the state, this call rebuilds the items; it returns true even when
            // the strip is disabled and false only when something throws.
            try
            {
                // The strip is usable only when a project is open and its structure defines the
                // menu.
                m_toolStrip.Enabled = CurrentProject != null &&
                    (CurrentProject.Structure.GetMenu(m_menuName) != null);

                //
                // update menu items if projecttype changed
                //
                if ((CurrentProject != null && m_projectPath == null) ||
                    CurrentProject == null && m_projectPath != null ||
                    CurrentProject != null && m_projectPath != null &&
                    m_projectPath != CurrentProject.ProjectPath)
                {
                    // Reached when a project appears, disappears, or a different project path is
                    // open (for example path A loaded, then B opened); old items are copied out
                    // before Clear so they can be disposed once removed.
                    if (m_dropDownButton.DropDownItems.Count > 0)
                    {
                        var items = new ToolStripItem[m_dropDownButton.DropDownItems.Count];
                        m_dropDownButton.DropDownItems.CopyTo(items, 0);
                        m_dropDownButton.DropDownItems.Clear();

                        foreach (var item in items)
                        {
                            item.Dispose();
                        }
                    }

                    if (CurrentProject != null)
                    {
                        // The path is recorded before items are added, so the rebuild runs once
                        // per project change.
                        m_projectPath = CurrentProject.ProjectPath;
                        if (CurrentProject.Structure.GetMenu(m_menuName) != null)
                        {
                            AddMenuItems(
                                CurrentProject.Structure.GetMenu(m_menuName).Items,
                                m_dropDownButton.DropDownItems);
                        }
                    }
                    else
                    {
                        // Clearing the path lets the next opened project trigger a rebuild.
                        m_projectPath = null;
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
        #endregion
        #region private methods

        /// <summary>
        /// Adds the menu items.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="collection">The collection.</param>
        private void AddMenuItems(
            IList<IFOGMenuItem> items,
            ToolStripItemCollection collection)
        {
            // A null item list adds nothing.
            if (items != null)
            {
                foreach (var item in items)
                {
                    ToolStripItem menuItem = null;
                    // Separators get no Tag and no click handler, so UpdateMenuItems and
                    // OnItemClick skip them.
                    if (item.IsSeparator)
                    {
                        menuItem = new ToolStripSeparator();
                    }
                    else
                    {
                        menuItem = new ToolStripMenuItem();
                        if (item is IFOGMenuSimpleItem)
                        {
                            menuItem.Text = ((IFOGMenuSimpleItem)item).Title;
                            menuItem.Image = ((IFOGMenuSimpleItem)item).Bitmap;
                        }
                        else if (item is IFOGMenuCommandItem)
                        {
                            // Command items are resolved through the host by GUID; when none is
                            // found the item is still added, with no text or image.
                            var commandItem = Context.GetCommandItem(((IFOGMenuCommandItem)item).GUID);
                            if (commandItem != null && commandItem.Command != null)
                            {
                                menuItem.Text = commandItem.Command.Caption;
                                try
                                {
                                    // The command's bitmap handle is turned into an Image;
                                    // failures leave the item without an image.
                                    var img = Image.FromHbitmap(new IntPtr(commandItem.Command.Bitmap));
                                    img.MakeTransparent();
                                    menuItem.Image = img;
                                }
                                catch (Exception)
                                {
                                    // needed because for some menu items no representative Bitmaps exist
                                }
                            }
                        }

                        // The model item is kept in Tag so updates and clicks can find it again.
                        menuItem.Tag = item;
                        menuItem.Click += OnItemClick;
                        collection.Add(menuItem);

                        // recursive add sub menu items ...
                        if (menuItem is ToolStripDropDownItem)
                        {
                            // ToolStripMenuItem derives from ToolStripDropDownItem, so this branch
                            // runs for every non-separator item and casts the model item to
                            // IFOGMenuParentItem to add its children.
                            AddMenuItems(((IFOGMenuParentItem)item).Items, ((ToolStripDropDownItem)menuItem).DropDownItems);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the menu items.
        /// </summary>
        /// <param name="collection">
        /// Collection with ToolStripItems that should be updated.
        /// </param>
        private void UpdateMenuItems(ToolStripItemCollection collection)
        {
            // With no project or no matching menu, item states are left unchanged.
            if (CurrentProject != null)
            {
                var menu = CurrentProject.Structure.GetMenu(m_menuName);
                if (menu != null)
                {
                    foreach (ToolStripItem item in collection)
                    {
                        // Only tagged items are updated, which excludes separators built by
                        // AddMenuItems.
                        if (item.Tag != null)
                        {
                            var menuItem = (IFOGMenuItem)item.Tag;

                            if (menuItem.IsSeparator)
                            {
                                item.Visible = menu.Visible(menuItem);
                            }
                            else if (menuItem is IFOGMenuSimpleItem)
                            {
                                item.Enabled = menu.Enabled(menuItem);
                                item.Visible = menu.Visible(menuItem);
                                if (item is ToolStripMenuItem)
                                {
                                    ((ToolStripMenuItem)item).Checked = menu.Checked(menuItem);
                                }
                            }
                            else if (menuItem is IFOGMenuCommandItem)
                            {
                                // Enabled and checked come from the item's own Command, with false
                                // when it has none; visibility still comes from the project menu.
                                var commandItem = (IFOGMenuCommandItem)menuItem;
                                var command = commandItem.Command;

                                item.Enabled = command != null && command.Enabled;
                                item.Visible = menu.Visible(menuItem);
                                if (item is ToolStripMenuItem)
                                {
                                    ((ToolStripMenuItem)item).Checked = command != null && command.Checked;
                                }
                            }

                            // recursive update processing number items etc ...
                            if (item is ToolStripDropDownItem)
                            {
                                // Child items are updated with the same rules, depth first.
                                UpdateMenuItems(((ToolStripDropDownItem)item).DropDownItems);
                            }
                        }
                    }
                }
            }
        }

        #endregion
        #region eventhandler

        /// <summary>
        /// Gives the strip focus as soon as the pointer enters it.
        /// </summary>
        private void ToolStrip_MouseEnter(object sender, EventArgs e)
        {
            var control = sender as ToolStrip;
            if (control != null)
            {
                control.Focus();
            }
        }

        /// <summary>
        /// Called when [item click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance
        /// containing the event data.</param>
        private void OnItemClick(object sender, EventArgs e)
        {
            try
            {
                // IsEnabled runs first and may rebuild the items if the project changed; the click
                // is handled only when it returns true.
                if (IsEnabled())
                {
                    IFOGMenuItem menuItem = null;
                    if (sender is ToolStripItem)
                    {
                        menuItem = (IFOGMenuItem)((ToolStripItem)sender).Tag;
                    }
                    else if (sender is MenuItem)
                    {
                        // Senders of the WinForms MenuItem type are read the same way through
                        // their Tag.
                        menuItem = (IFOGMenuItem)((MenuItem)sender).Tag;
                    }

                    if (menuItem != null && !menuItem.IsSeparator)
                    {
                        if (menuItem is IFOGMenuSimpleItem)
                        {
                            // Simple items are run by the project's menu, looked up again by
                            // m_menuName.
                            CurrentProject.Structure.GetMenu(m_menuName).Execute(menuItem);
                        }
                        else if (menuItem is IFOGMenuCommandItem)
                        {
                            // Command items are looked up by GUID at click time; nothing happens
                            // if the host has no such command.
                            var cmdItem = Context.GetCommandItem(((IFOGMenuCommandItem)menuItem).GUID);
                            if (cmdItem != null)
                            {
                                cmdItem.Execute();
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // explicit intended not to do anything
            }
        }

        /// <summary>
        /// Called when [drop down opening].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance
        /// containing the event data.</param>
        private void OnDropDownOpening(object sender, EventArgs e)
        {
            // Refreshes states of the whole tree, including nested items, each time the list
            // opens.
            UpdateMenuItems(m_dropDownButton.DropDownItems);
        }

        #endregion
    }
}

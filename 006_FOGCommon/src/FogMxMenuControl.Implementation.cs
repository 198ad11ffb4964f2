/*
 * Shows a project-defined menu as a drop-down button on an ArcMap toolbar. IsEnabled, reached
 * through ICommand.Enabled, rebuilds the drop-down items whenever the current project appears,
 * disappears or changes path, taking them from the menu named m_menuName in the project structure.
 * Each strip item's Tag holds its source menu item. UpdateMenuItems uses that Tag to refresh
 * enabled, visible and checked state just before the drop-down opens. OnItemClick uses it to run
 * the item, either through the project menu or as an ArcMap command found by GUID.
 */
namespace FOG.Common
{
    #region Using directives

    using ESRI.ArcGIS.Framework;
    using ESRI.ArcGIS.SystemUI;
    using FOG.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    #endregion

    public abstract class FOGBaseExternalMenu : FogMxMenuControl
    {
        #region Fields

        private string m_projectPath;
        protected string m_menuName = string.Empty;

        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// Builds a strip holding a single drop-down button. The caption stays empty and the size
        /// fixed until MenuCaption is set; layout is suspended while the properties are applied.
        /// </summary>
        public FOGBaseExternalMenu()
        {
            try
            {
                this.m_toolStrip = new ToolStrip();
                this.m_toolStrip.SuspendLayout();
                this.m_toolStrip.ShowItemToolTips = false;
                this.m_toolStrip.RenderMode = ToolStripRenderMode.System;
                this.m_toolStrip.GripStyle = ToolStripGripStyle.Hidden;
                this.m_toolStrip.Location = new Point(0, 0);
                this.m_toolStrip.Visible = true;
                this.m_toolStrip.Stretch = true;
                this.m_toolStrip.AutoSize = false;

                this.m_dropDownButton = new ToolStripDropDownButton();
                this.m_dropDownButton.Text = string.Empty;
                this.m_dropDownButton.Size = new Size(49, 22);
                this.m_dropDownButton.AutoSize = false;
            	this.m_dropDownButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
                // Item states are refreshed only when the drop-down is about to open, not while
                // items are being built.
                this.m_dropDownButton.DropDownOpening += this.OnDropDownOpening;

                this.m_toolStrip.Items.Add(this.m_dropDownButton);
                this.m_toolStrip.MouseEnter += ToolStrip_MouseEnter;
                this.m_toolStrip.ResumeLayout(false);
                this.m_toolStrip.PerformLayout();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Setting the caption resizes the button and strip so the text fits.
        /// </summary>
        protected string MenuCaption
        {
            get
            {
                return this.m_dropDownButton.Text;
            }
            set
            {
                this.m_dropDownButton.Text = value;
                this.RecalculateButtonSize();
            }
        }
        #endregion

        #region Support Methods

        /// <summary>
        /// The button is sized first because the strip's preferred size depends on its items;
        /// Size.Empty asks for an unconstrained size.
        /// </summary>
        protected void RecalculateButtonSize()
        {
            this.m_dropDownButton.Size = this.m_dropDownButton.GetPreferredSize(Size.Empty);
            this.m_toolStrip.Size = this.m_toolStrip.GetPreferredSize(Size.Empty);
        }

        /// <summary>
        /// Returns true even when the strip is disabled; the strip's Enabled flag records whether
        /// the project defines this menu. Any exception returns false.
        /// </summary>
        protected override bool IsEnabled()
        {
            try
            {
                this.m_toolStrip.Enabled = this.CurrentProject != null && this.CurrentProject.Structure.GetMenu(this.m_menuName) != null;
                // Rebuild when a project appeared, disappeared or changed path. For example, with
                // stored path A and a current project at path B, the items are cleared and
                // disposed, rebuilt from B's menu, and B is stored.
                if ((this.CurrentProject != null && this.m_projectPath == null) ||
                    (this.CurrentProject == null && this.m_projectPath != null) ||
                    (this.CurrentProject != null && this.m_projectPath != null && this.m_projectPath != this.CurrentProject.ProjectPath))
                {
                    if (this.m_dropDownButton.DropDownItems.Count > 0)
                    {
                        // Items are copied out before Clear so they can still be disposed after
                        // removal.
                        var items = new ToolStripItem[this.m_dropDownButton.DropDownItems.Count];
                        this.m_dropDownButton.DropDownItems.CopyTo(items, 0);
                        this.m_dropDownButton.DropDownItems.Clear();
                        for (int i = 0; i < items.Length; i++)
                            items[i].Dispose();
                    }
                    
                    if (this.CurrentProject != null)
                    {
                        this.m_projectPath = this.CurrentProject.ProjectPath;
                        
                        if (this.CurrentProject.Structure.GetMenu(this.m_menuName) != null)
                            this.AddMenuItems((this.CurrentProject.Structure.GetMenu(this.m_menuName) as IFOGMenuParentItem).Items, this.m_dropDownButton.DropDownItems);

                    }
                    else
                    {
                        this.m_projectPath = null;
                    }
                }

                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Recursively mirrors the menu tree into strip items. Simple items use their own title and
        /// bitmap; command items take them from the ArcMap command found by GUID.
        /// </summary>
        private void AddMenuItems(IList<IFOGMenuItem> items, ToolStripItemCollection collection)
        {
            if (items == null)
                return;
            foreach (var itm in items)
            {
                ToolStripItem newItem = null;
                if (itm.IsSeparator)
                    newItem = new ToolStripSeparator();
                else
                {
                    newItem = new ToolStripMenuItem();
                    if (itm is IFOGMenuSimpleItem)
                    {
                        newItem.Text = ((IFOGMenuSimpleItem)itm).Title;
                        newItem.Image = ((IFOGMenuSimpleItem)itm).Bitmap;
                    }
                    else if (itm is IFOGMenuCommandItem)
                    {
						ICommandItem komandItem = this.Context.GetCommandItem(((IFOGMenuCommandItem)itm).GUID);
						if (komandItem != null && komandItem.Command != null)
						{
							newItem.Text = komandItem.Command.Caption;
							try
							{
								// The command's bitmap handle is converted to a managed image; a
								// failure leaves the item without an image.
								Bitmap bmp = Image.FromHbitmap(new IntPtr(komandItem.Command.Bitmap));
								bmp.MakeTransparent();
								newItem.Image = bmp;
							}
							catch (Exception)
							{
							}
						}
                    }
                    // The Tag links the strip item back to its menu item for UpdateMenuItems and
                    // OnItemClick.
                    newItem.Tag = itm;
                    newItem.Click += this.OnItemClick;
                    collection.Add(newItem);
                    if (newItem is ToolStripDropDownItem)
                        this.AddMenuItems((itm as IFOGMenuParentItem).Items, (newItem as ToolStripDropDownItem).DropDownItems);
                }
            }
        }

        /// <summary>
        /// Walks nested levels recursively and skips strip items without a Tag. Visibility always
        /// comes from the menu; enabled and checked come from the menu for simple items and from
        /// the ArcMap command for command items.
        /// </summary>
        private void UpdateMenuItems(ToolStripItemCollection collection)
        {
            if (this.CurrentProject != null)
            {
                IFOGMenu menu = this.CurrentProject.Structure.GetMenu(this.m_menuName);
                if (menu != null)
                {
                    foreach (ToolStripItem stripItem in collection)
                    {
                        if (stripItem.Tag != null)
                        {
                            IFOGMenuItem itm = (IFOGMenuItem)stripItem.Tag;
                            if (itm.IsSeparator)
                            {
                                stripItem.Visible = menu.Visible(itm);
                            }
                            else if (itm is IFOGMenuSimpleItem)
                            {
                                stripItem.Enabled = menu.Enabled(itm);
                                stripItem.Visible = menu.Visible(itm);

                                if (stripItem is ToolStripMenuItem)
                                    (stripItem as ToolStripMenuItem).Checked = menu.Checked(itm);
                            }
                            else if (itm is IFOGMenuCommandItem)
                            {
                                IFOGMenuCommandItem commandItem = (IFOGMenuCommandItem)itm;
                                ICommand komanda = commandItem.Command;
                                stripItem.Enabled = komanda != null && komanda.Enabled;
                                stripItem.Visible = menu.Visible(itm);
                                if (stripItem is ToolStripMenuItem)
                                    (stripItem as ToolStripMenuItem).Checked = komanda != null && komanda.Checked;
                            }
                            if (stripItem is ToolStripDropDownItem)
                                this.UpdateMenuItems((stripItem as ToolStripDropDownItem).DropDownItems);
                            
                        }
                    }
                }
            }
        }

        #endregion

        #region Event Handlers
        private void ToolStrip_MouseEnter(object sender, EventArgs e)
        {
            ToolStrip tstrip = sender as ToolStrip;
            if (tstrip != null)
                tstrip.Focus();
        }

        /// <summary>
        /// IsEnabled runs first, so the items are rebuilt if the project changed. Both ToolStrip
        /// and classic menu items are accepted, and any exception is swallowed.
        /// </summary>
        private void OnItemClick(object sender, EventArgs e)
        {
            try
            {
                if (this.IsEnabled())
                {
                    IFOGMenuItem itm = null;
                    if (sender is ToolStripItem)
                        itm = (IFOGMenuItem)((ToolStripItem)sender).Tag;
                    else if (sender is MenuItem)
                        itm = (IFOGMenuItem)((MenuItem)sender).Tag;
                    if (itm != null && !itm.IsSeparator)
                    {

                        if (itm is IFOGMenuSimpleItem)
                            this.CurrentProject.Structure.GetMenu(this.m_menuName).Execute(itm);
                        else if (itm is IFOGMenuCommandItem)
                        {
                            ICommandItem komandItem = this.Context.GetCommandItem(((IFOGMenuCommandItem)itm).GUID);
                            if (komandItem != null)
                                komandItem.Execute();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void OnDropDownOpening(object sender, EventArgs e)
        {
            this.UpdateMenuItems(this.m_dropDownButton.DropDownItems);
        }
        #endregion
    }
}

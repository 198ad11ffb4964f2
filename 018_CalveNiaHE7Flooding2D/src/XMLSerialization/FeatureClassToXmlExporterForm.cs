/*
 * Collects the source workspace path, feature class name, destination path and whole-workspace
 * choice, and exposes them as read-only properties over its controls. Browse fills path and name
 * from a catalog selection, and Ok sets the dialog result to OK.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Catalog;
using ESRI.ArcGIS.CatalogUI;
using System.IO;

namespace CalveNia.HE7Flooding2D.XMLSerialization
{
  public partial class FeatureClassToXmlExporterForm : Form
  {
    /// <summary>
    /// Source path.
    /// </summary>
    public string SourcePath
    {
      get { return this.txtSourcePath.Text; }
    }

    /// <summary>
    /// Source name.
    /// </summary>
    public string SourceName
    {
      get { return this.txtSourceName.Text; }
    }

    public string DestinationPath
    {
      get { return this.txtDestinationPath.Text; }
    }

    public bool ExportEntireWorkspace
    {
      get { return this.chkExportWorkspace.Checked; }
    }
    
    
    public FeatureClassToXmlExporterForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Opens a catalog dialog limited to feature classes; if the user cancels, the text boxes keep
    /// their values.
    /// </summary>
    private void btnBrowseSource_Click( object sender, EventArgs e )
    {
      GxDialog gxDialog = new GxDialogClass();
      IGxObjectFilter gc = new GxFilterFeatureClassesClass();
      IGxObjectFilterCollection gdbFilterCol = (IGxObjectFilterCollection)gxDialog;

      gdbFilterCol.AddFilter( gc, true );
      gxDialog.Title = "Select feature class";
      gxDialog.ButtonCaption = "Ok";

      IEnumGxObject tocSelectedItems;

      // Only the first selected item is used. Its full name is split into the directory, stored as
      // source path, and the last part, stored as source name. For example, a name ending in
      // a.gdb\roads gives a path ending in a.gdb and the name roads.
      if( gxDialog.DoModalOpen( 0, out tocSelectedItems ) )
      {
        IGxObject selectedItem = tocSelectedItems.Next();
        var fi = new System.IO.FileInfo( selectedItem.FullName );
        this.txtSourcePath.Text = fi.DirectoryName;
        this.txtSourceName.Text = fi.Name;
      }
    }

    /// <summary>
    /// Setting DialogResult on a modal form closes it and makes ShowDialog return OK, so the caller
    /// reads the properties afterwards.
    /// </summary>
    private void button1_Click( object sender, EventArgs e )
    {
      this.DialogResult = System.Windows.Forms.DialogResult.OK;
    }

    
  }
}

using System;
using FOG.Common.ArcGisSystem;
using System.Xml.Linq;

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;
using System.Windows.Forms;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.Catalog;
using FOG.Common;

namespace CalveNia.HE7Flooding2D.XMLSerialization
{
  public class FeatureClassToXmlExporter 
  {

    public  void Export()
    {
      var form = new FeatureClassToXmlExporterForm();
      // The field values are read before Close so they are taken from the confirmed dialog.
      if ( form.ShowDialog() != System.Windows.Forms.DialogResult.OK ) return;

      var workspacePath = form.SourcePath;
      var featureClassName = form.SourceName;
      var destinationFileName = form.DestinationPath;
      var exportEntireWorkspace = form.ExportEntireWorkspace;
      form.Close();

      // A workspace that cannot be opened gives null here, and is reported to the user.
      IWorkspace workspace = GdbUtils.TryOpenWorkspaceFromFile(workspacePath, WorkspaceType.GdbWorkspace);
      if (workspace == null)
      {
        MessageBox.Show("The source workspace could not be opened: " + workspacePath);
        return;
      }

      if (exportEntireWorkspace)
      {
        // +++ Export all dataset as IDataElement to XML files
        var workspaceDataElements = (IWorkspaceDataElements)workspace;
        var enumDatasetName = workspace.get_DatasetNames(esriDatasetType.esriDTFeatureClass);
        enumDatasetName.Reset();
        IDatasetName ds = enumDatasetName.Next();
        while (ds != null)
        {
          var browseOptions = new DEBrowseOptionsClass();
          browseOptions.RetrieveFullProperties = false;
          browseOptions.ExpandType = esriDEExpandType.esriDEExpandNone;
          IDataElement deFeatureClass = workspaceDataElements.GetDatasetDataElement(ds,browseOptions);
          // The dataset name is appended directly, so the destination must end with a path
          // separator to act as a folder; for example "C:\out\" plus "Roads" gives
          // "C:\out\Roads.xml".
          StoreToFile(deFeatureClass, destinationFileName + ds.Name + ".xml");
          ds = enumDatasetName.Next();
        }
      }
      else
      {
        var featureClass = GdbUtils.OpenFeatureClassFromWorkspace(workspace, featureClassName);
        // In single-class mode the destination is the complete file path.
        StoreToFile(featureClass, destinationFileName);
      }

    }

    /// <summary>
    /// Saves the given IFeatureClass to the given file in XML format.
    /// </summary>
    public static void StoreToFile(IFeatureClass fc, string filePath)
    {
      // +++ Get the geometry, attributes, and field list as an Xml element
      XElement content = StoreAsXml(fc);
      // +++ Append additional information
      var xc = new XElement("FeatureClass",
        new XAttribute("name", fc.AliasName),
        content
        );
      // +++ Save it
      xc.Save(filePath);
    }

    /// <summary>
    /// Writes the serialized data element as is, without the FeatureClass wrapper used for feature
    /// classes.
    /// </summary>
    public static void StoreToFile(IDataElement deFeatureClass, string filePath)
    {
      // +++ Get the geometry, attributes, and field list as an Xml element
      var xc = StoreAsXml(deFeatureClass);
      xc.Save(filePath);
    }

    /// <summary>
    /// Save the given IFeatureClass as an XML stream
    /// </summary>
    public static XElement StoreAsXml(IFeatureClass fc)
    {
      var recordset = ConvertToRecordset(fc);
      var serializer = new XMLSerializerClass(); // I hate it that they call XmlSerializer "XmlSerializerClass"
      var serial = serializer.SaveToString(recordset, null, null);
      return XElement.Parse(serial);
    }

    public static XElement StoreAsXml(IDataElement deFeatureClass)
    {
      var serializer = new XMLSerializerClass(); // I hate it that they call XmlSerializer "XmlSerializerClass"
      var serial = serializer.SaveToString(deFeatureClass, null, null);
      return XElement.Parse(serial);
    }

    /// <summary>
    /// Convert an IFeatureClass into an IRecordSet2 for serialization, because for some reason ESRI
    /// didn't want you to easily serialize a featureclass, it has to be a recordset
    /// </summary>
    private static IRecordSet2 ConvertToRecordset(IFeatureClass fc)
    {
      // IFeatureClass does not implement IPersist, and isn't serializable (the ITable part of the IFeatureClass 
      // is), so make a RecordSet out of it. Why is it this difficult?
      IRecordSet recordset = new RecordSetClass();
      var recordInit = recordset as IRecordSetInit;
      recordInit.SetSourceTable(fc as ITable, null);
      // The recordset wraps the feature class table so the ArcObjects serializer can write it to
      // XML.
      return (IRecordSet2)recordInit;
    }
  }
}

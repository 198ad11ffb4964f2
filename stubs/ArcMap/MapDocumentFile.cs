// Plain stand-in for the ArcMap host: the map document file (.mxd). The stand-in keeps a map document as a small XML
// list of the map's feature layers, top first, each naming its dataset and workspace (the workspace path relative to
// the document's folder, or full):
//   <MapDocument><Layer Name="Manhole" Dataset="Manhole" Workspace="Model.gdb" /></MapDocument>
// An empty file is an empty map. Reading opens each feature class through the ArcObjects stand-in's workspace
// factories (by the workspace's extension: .gdb file geodatabase, .mdb personal geodatabase, else a shapefile folder);
// a layer whose data is missing stays without a data source, as ArcMap keeps a broken layer. Writing lists the map's
// feature layers that have a feature class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.Geodatabase;

namespace ArcMap
{
    /// <summary>Reads and writes the layer list of a map document.</summary>
    public static class MapDocumentFile
    {
        /// <summary>The document's layers, top first; none for a missing or empty file.</summary>
        public static List<ILayer> ReadLayers(string path)
        {
            var layers = new List<ILayer>();
            if (!File.Exists(path) || new FileInfo(path).Length == 0)
            {
                return layers;
            }
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            foreach (XElement entry in XDocument.Load(path).Root.Elements("Layer"))
            {
                var layer = new FeatureLayerClass { Name = (string)entry.Attribute("Name"), Visible = true, Selectable = true };
                try
                {
                    string workspacePath = Path.Combine(folder, (string)entry.Attribute("Workspace"));
                    var workspace = (IFeatureWorkspace)FactoryFor(workspacePath).OpenFromFile(workspacePath, 0);
                    layer.FeatureClass = workspace.OpenFeatureClass((string)entry.Attribute("Dataset"));
                }
                catch (Exception e)
                {
                    Registrar.Log($"map document {path}: layer \"{layer.Name}\" has no data source: {e.Message}");
                }
                layers.Add(layer);
            }
            return layers;
        }

        /// <summary>Writes the map's feature layers (top first) to the document.</summary>
        public static void Write(string path, IMap map)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            var document = new XElement("MapDocument");
            for (int i = 0; i < map.LayerCount; i++)
            {
                ILayer layer = map.get_Layer(i);
                var dataset = (layer as IFeatureLayer)?.FeatureClass as IDataset;
                if (dataset == null)
                {
                    continue;
                }
                document.Add(new XElement("Layer", new XAttribute("Name", layer.Name ?? dataset.Name), new XAttribute("Dataset", dataset.Name),
                    new XAttribute("Workspace", Relative(folder, dataset.Workspace.PathName))));
            }
            new XDocument(document).Save(path);
        }

        private static IWorkspaceFactory FactoryFor(string workspacePath)
        {
            string extension = Path.GetExtension(workspacePath);
            if (string.Equals(extension, ".gdb", StringComparison.OrdinalIgnoreCase))
            {
                return new FileGDBWorkspaceFactoryClass();
            }
            if (string.Equals(extension, ".mdb", StringComparison.OrdinalIgnoreCase))
            {
                return new AccessWorkspaceFactoryClass();
            }
            return new ShapefileWorkspaceFactoryClass();
        }

        /// <summary>The workspace path relative to the document's folder when it lies inside it, else the full path.</summary>
        private static string Relative(string folder, string workspacePath)
        {
            string prefix = folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return workspacePath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? workspacePath.Substring(prefix.Length) : workspacePath;
        }
    }
}

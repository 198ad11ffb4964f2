/*
 * Builds a 2D model. BuildModel checks whether the target model directory already exists in the 2D
 * workspace and asks before continuing. It then writes the generator's XML control file into the
 * workspace, starts the generator process and registers it with the process manager window. The
 * parameters are kept in a field between these steps because WriteControlFile reads them from
 * there.
 */
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using FOG.Common;
using CalveNia.HE7Flooding2D.Properties;
using CalveNia.HE7Flooding2D.Utilities;

namespace CalveNia.HE7Flooding2D.ModelGeneration
{
    internal class ModelGenerationManager
    {
        /// <summary>
        /// Set by BuildModel just before the control file is written, and null until a build first
        /// gets that far.
        /// </summary>
        private IHe7ModelGeneratorParameters m_parameters;

        public void BuildModel(IHe7ModelGeneratorParameters parameters)
        {
            // The existence check appends MODEL_DIR_EXTENSION to the output name, while the
            // generator itself receives the bare name. For example, workspace D:\P\2D_Model and
            // name Run1 give D:\P\2D_Model\Run1 followed by the extension.
            string modelDir = Path.Combine(Fog2DStructureContext.Instance.Workspace2D,
                parameters.ModelOutputName+ @Resources.MODEL_DIR_EXTENSION);
            if (Directory.Exists(modelDir))
            {
                FOG.Common.ApplicationContext appContext = Fog2DStructureContext.Instance.GetApplicationContext();
                DialogResult dialogResult = appContext.ShowMessage(
                    string.Format(Resources.MODEL_EXISTS_VALIDATION, parameters.ModelOutputName),
                    FOG.Common.Properties.Resources.WARNING_CAPTION,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation
                    );

                // Any answer other than Yes leaves everything unchanged: no control file is
                // written and no process is started.
                if (dialogResult != DialogResult.Yes)
                {
                    return;
                }
            }
            // This assignment must come before WriteControlFile, which reads every value from this
            // field.
            m_parameters = parameters;
            // The control file has a fixed name, so each build overwrites the file from the
            // previous build.
            string controlFilePath = Path.Combine(Fog2DStructureContext.Instance.Workspace2D,
                "Modelgenerator_Parameter.xml");
            WriteControlFile(controlFilePath);
            string modelOutputName = m_parameters.ModelOutputName;
            StartModelGeneratorProcess(controlFilePath, modelOutputName);
        }
        
        private void StartModelGeneratorProcess(string controlFilePath, string modelOutputName)
        {
            ModGenStarter process = new ModGenStarter(controlFilePath, modelOutputName);
            process.Start();
            Fog2DStructureContext.Instance.ProcessManagerWindow.AddProcessStarter(process);
        }

        private void WriteControlFile(string filePath)
        {
            // Builds RISURSIM/modules/RisoModModule containing the model name, the elevation data
            // directory and one numeric child element per generator setting.
            XmlDocument doc = new XmlDocument();

            XmlNode node = doc.CreateElement("RISURSIM");
            doc.AppendChild(node);
            XmlNode node1 = doc.CreateElement("modules");
            node.AppendChild(node1);

            XmlNode node2 = doc.CreateElement("RisoModModule");
            node1.AppendChild(node2);

            XmlNode node3 = doc.CreateElement("modelname");
            node3.InnerText = m_parameters.ModelInputName;
            node2.AppendChild(node3);

            XmlNode node4 = doc.CreateElement("elevation_data_directory");
            node4.InnerText = m_parameters.ElevationDataDirectory;
            node2.AppendChild(node4);

            // The resolution is always written as 1.0 and is not taken from the parameters.
            XmlTools.AddDoubleChildNodeToNode(doc, node2, "resolution", 1.0);
            XmlTools.AddDoubleChildNodeToNode(doc, node2, "superbin_spacing", m_parameters.SuperbinSpacing);
            XmlTools.AddDoubleChildNodeToNode(doc, node2, "generalization_distance", m_parameters.GeneralizationDistance);
            XmlTools.AddDoubleChildNodeToNode(doc, node2, "generalization_distance_edges", m_parameters.GeneralizationDistanceCurbs);
            XmlTools.AddDoubleChildNodeToNode(doc, node2, "interpolation_spacing", m_parameters.InterpolationSpacing);
            XmlTools.AddDoubleChildNodeToNode(doc, node2, "maxtrianglesize", m_parameters.TargetTriangleArea);
            XmlTools.AddDoubleChildNodeToNode(doc, node2, "smoothing_length", m_parameters.SmoothingLength);
            XmlTools.AddDoubleChildNodeToNode(doc, node2, "smoothing_stretch", m_parameters.SmoothingStretch);
            XmlTools.AddDoubleChildNodeToNode(doc, node2, "curb_uncertainty", m_parameters.CurbUncertainty);
            XmlTools.AddDoubleChildNodeToNode(doc, node2, "delete_peaks_value", m_parameters.DeletePeaksValue);
            XmlTools.AddDoubleChildNodeToNode(doc, node2, "sink_smooth_depth", m_parameters.SinkSmoothDepth);
            
            // The declaration is inserted before the root element only after the tree is complete,
            // so it still ends up first in the saved file and declares UTF-8.
            XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", Encoding.UTF8.WebName, null);
            doc.InsertBefore(xmldecl, node);
            doc.Save(filePath);
        }
    }
}

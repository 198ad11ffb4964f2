/*
 * Runs a 2D simulation in a fixed order. StartSimulation checks that the model folder exists and
 * that the delayed 2D start falls before the end, clears or creates the result folder, has
 * WriteControlFile write config.xml into it, and only then starts a Simulation2DStarter on that
 * file. Input problems surface as FogValidationException, a declined overwrite as
 * OperationAbortedException and a failed start as FogSimulationException. A starter is handed to
 * the process manager window only after Start has returned without an exception.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Project.Simulation;
using CalveNia.HE7Flooding2D.Properties;
using CalveNia.HE7Flooding2D.Utilities;

namespace CalveNia.HE7Flooding2D.Simulation
{
    /// <summary>
    /// Prepares the result folder of a 2D simulation, writes the engine's control file into it and
    /// starts the engine.
    /// </summary>
    internal class Simulation2DManager
    {
        private const string CONTROL_FILE_NAME = "config.xml";
        /// <summary>
        /// Day first with a 24-hour clock, written with the invariant culture so the separators do
        /// not change with the user's settings.
        /// </summary>
        private const string DATE_FORMAT = "dd.MM.yyyy HH:mm:ss";

        /// <summary>
        /// Starts the 2D run of the given parameters over the Extran run from extranStart to
        /// extranEnd, the 2D part beginning offsetSeconds after extranStart.
        /// </summary>
        public void StartSimulation(IHe7Simulation2D parameters, DateTime extranStart, DateTime extranEnd, double offsetSeconds)
        {
            string workspace = Fog2DStructureContext.Instance.Workspace2D;
            string modelDirectory = Path.Combine(workspace, parameters.Model2DName + Resources.MODEL_DIR_EXTENSION);
            if (!Directory.Exists(modelDirectory))
            {
                throw new FogValidationException(string.Format(Resources.MODEL_DIRECTORY_DOES_NOT_EXIST, modelDirectory));
            }
            // Example: an offset of 3600 seconds over a 30-minute Extran run puts the 2D start
            // after the end, so this throws; an offset that lands exactly on extranEnd throws too.
            if (extranStart.AddSeconds(offsetSeconds) >= extranEnd)
            {
                throw new FogValidationException(Resources.INVALID_2D_DELAYED_START_TIME);
            }

            string resultDirectory = Path.Combine(workspace, parameters.Result2DDirectory + Resources.RESULT_DIR_EXTENSION);
            if (Directory.Exists(resultDirectory))
            {
                DialogResult answer = Fog2DStructureContext.Instance.GetApplicationContext().ShowMessage(
                    string.Format(Resources.SIMULATION_RESULT_DIRECTORY_EXISTS_VALIDATION, parameters.Result2DDirectory),
                    FOG.Common.Properties.Resources.WARNING_CAPTION,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation);
                if (answer != DialogResult.Yes)
                {
                    // Any answer other than Yes stops here, before anything on disk has changed.
                    throw new OperationAbortedException();
                }
                // The old result is removed as a whole, so no step of it is read with the new one.
                Directory.Delete(resultDirectory, true);
            }
            // Created in both cases, because the control file is written into it next.
            Directory.CreateDirectory(resultDirectory);

            string controlFilePath = Path.Combine(resultDirectory, CONTROL_FILE_NAME);
            WriteControlFile(controlFilePath, parameters, modelDirectory, extranStart, extranEnd, offsetSeconds);

            // The starter is given the finished control file, so this step must come after
            // WriteControlFile.
            var starter = new Simulation2DStarter(controlFilePath, parameters.Result2DDirectory);
            try
            {
                starter.Start();
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception, and its message is also
                // appended to the shown text.
                throw new FogSimulationException(Resources.PROCESS_ERROR + ": " + ex.Message, ex);
            }
            // Reached only when Start succeeded, so a failed start is never listed.
            Fog2DStructureContext.Instance.ProcessManagerWindow.AddProcessStarter(starter);
        }

        /// <summary>
        /// Writes the control file the engine reads and the result loader reads back (start time,
        /// print interval and delay).
        /// </summary>
        private static void WriteControlFile(string filePath, IHe7Simulation2D parameters, string modelDirectory,
            DateTime extranStart, DateTime extranEnd, double offsetSeconds)
        {
            // Builds a RISURSIM root holding an ENGINE block of run settings and a modules block
            // with the surface module and the Extran module.
            var doc = new XmlDocument();
            XmlNode root = doc.CreateElement("RISURSIM");
            doc.AppendChild(root);

            XmlNode engine = doc.CreateElement("ENGINE");
            root.AppendChild(engine);
            XmlTools.CreateChildNodeWithValue(doc, engine, "STARTTIME", extranStart.ToString(DATE_FORMAT, CultureInfo.InvariantCulture));
            XmlTools.CreateChildNodeWithValue(doc, engine, "ENDTIME", extranEnd.ToString(DATE_FORMAT, CultureInfo.InvariantCulture));
            // The output step is written in seconds; a TimeSpan of 5 minutes becomes 300.
            XmlTools.AddDoubleChildNodeToNode(doc, engine, "PrintInterval", parameters.OutputTimestep.TotalSeconds);
            // Compared with true, so every other value is written as 'false'.
            XmlTools.CreateChildNodeWithValue(doc, engine, "OutputTimesteps", parameters.OutputTimestepsActive == true ? "true" : "false");
            XmlTools.AddDoubleChildNodeToNode(doc, engine, "MinExchangeTimestep", parameters.MinimumExchangeTimestep);
            XmlTools.AddDoubleChildNodeToNode(doc, engine, "MaxExchangeTimestep", parameters.MaximumExchangeTimestep);
            XmlTools.CreateChildNodeWithValue(doc, engine, "ResultName", parameters.Result2DDirectory);

            XmlNode modules = doc.CreateElement("modules");
            root.AppendChild(modules);
            XmlNode surface = doc.CreateElement("RisoSurfModule");
            modules.AppendChild(surface);
            // The model is given as its full folder path, while the shapefile is given by name
            // only, as the model name plus the postfix.
            XmlTools.CreateChildNodeWithValue(doc, surface, "modelname", modelDirectory);
            XmlTools.CreateChildNodeWithValue(doc, surface, "modelshapefile", parameters.Model2DName + Resources.MODEL_SHAPEFILE_POSTFIX);
            // The same offset that StartSimulation checked against the end of the run.
            XmlTools.AddDoubleChildNodeToNode(doc, surface, "delay", offsetSeconds);
            XmlNode extran = doc.CreateElement("ExtranModule");
            modules.AppendChild(extran);
            XmlTools.CreateChildNodeWithValue(doc, extran, "parameterset", parameters.ExtranParameterSet);

            XmlDeclaration declaration = doc.CreateXmlDeclaration("1.0", Encoding.UTF8.WebName, null);
            // The declaration is created after the root was appended, so it has to be inserted in
            // front of it.
            doc.InsertBefore(declaration, root);
            doc.Save(filePath);
        }
    }
}

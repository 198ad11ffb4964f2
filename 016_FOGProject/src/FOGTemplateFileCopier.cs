/*
 * Copies a template folder tree into a destination folder in two phases, driven by repeated
 * Started and Stepped calls. Started walks the source tree once. It recreates ordinary subfolders
 * in the destination, queues their files for a FogFileCopierProcess, and sets aside each folder
 * with a .gdb extension instead of descending into it. When the file copier reports a negative
 * status other than -2, each set-aside file geodatabase is rebuilt, one per step. Its workspace is
 * exported to an XML file, spatial references in that XML whose factory code matches the code to
 * replace are rewritten to the new template reference, and the edited XML is imported into a new
 * geodatabase at the mirrored path. The step methods return 1 to keep stepping, -1 when done and
 * -2 for failure.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.GeoDatabaseDistributed;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project
{
    /// <summary>
    /// <para>FOGTemplateFileCopier copies files and folders from a source folder to the destination directory,
    /// given folder paths when creating it.</para>
    /// <para>File geodatabases are rebuilt in the destination with the new template spatial reference.</para>
    /// </summary>
    internal sealed class FOGTemplateFileCopier : BaseFOGProcess
    {
        /// <summary>
        /// Fixed name of the intermediate XML in the destination root; every geodatabase reuses
        /// this path and it is deleted after each import, so databases are rebuilt strictly one at
        /// a time.
        /// </summary>
        private const string SCHEMA_XML_FILE_NAME = "schema.xml";
        /// <summary>
        /// Divided by a domain's width to give the scale written into the XML; see the worked
        /// example in ReprojectXmlSchema.
        /// </summary>
        private const double SCALE_BASE = 9.00719925474096E+15;
        /// <summary>
        /// Must match the five StepInternally calls in CopyDatabase, since it sizes the progress
        /// step count per database.
        /// </summary>
        private const int MAX_IN_COPYING_STEPS = 5;

        /// <summary>
        /// Folders ending in .gdb found by PrepareToCopy; they are rebuilt rather than file-copied,
        /// and nothing beneath them is queued.
        /// </summary>
        private List<DirectoryInfo> m_geodatabaseDirectories;
        /// <summary>
        /// Files under the source tree outside .gdb folders, filled by PrepareToCopy and handed to
        /// the simple file copier.
        /// </summary>
        private List<FileInfo> m_fileList;

        /// <summary>
        /// Index of the next geodatabase for CopyDatabase; stays -1 until StartGeodatabaseCopying
        /// and ends equal to the list count.
        /// </summary>
        private int m_currentDatabaseIndex;

        private DirectoryInfo m_sourceDir;
        private DirectoryInfo m_destinationDir;
        private ISpatialReference m_newTemplateSpatialReference;
        /// <summary>
        /// Only XML spatial reference nodes whose WKT resolves to this factory code are rewritten.
        /// </summary>
        private int m_spatialReferenceCodeToReplace;
        /// <summary>
        /// Written as GridSize0 of each rewritten geometry definition.
        /// </summary>
        private float m_recommendedSpatialIndexSize;

        private FogFileCopierProcess m_simpleFileCopier;

        /// <summary>
        /// False during the plain file phase; once set, Stepped drives only geodatabase copying.
        /// </summary>
        private bool m_gdbCopyingStarted;

        /// <summary>
        /// Stores the arguments before validating them; a null or nonexistent source throws, while
        /// a missing destination folder is created here so later CreateSubdirectory and workspace
        /// creation have a parent.
        /// </summary>
        public FOGTemplateFileCopier(IFogConfigurationManager fogConfigurationManager, DirectoryInfo sourceDir, DirectoryInfo destinationDir, ISpatialReference newTemplateSpatialReference, int spatialReferenceCodeToReplace, float recommendedSpatialIndexSize) : base(fogConfigurationManager)
        {
            m_geodatabaseDirectories = new List<DirectoryInfo>();
            m_fileList = new List<FileInfo>();

            m_currentDatabaseIndex = -1;

            this.m_sourceDir = sourceDir;
            this.m_destinationDir = destinationDir;
            this.m_newTemplateSpatialReference = newTemplateSpatialReference;
            this.m_spatialReferenceCodeToReplace = spatialReferenceCodeToReplace;
            this.m_recommendedSpatialIndexSize = recommendedSpatialIndexSize;

            if (sourceDir == null)
            {
                throw new FOGException(Common.Properties.Resources.FILE_COPY_MISSING_SOURCE_FOLDER);
            }

            if (!sourceDir.Exists)
            {
                throw new FOGException(Common.Properties.Resources.FILE_COPY_SOURCE_FOLDER + " '" + sourceDir.FullName + "' " + Common.Properties.Resources.DOESNT_EXIST);
            }

            if (destinationDir == null)
            {
                throw new FOGException(Common.Properties.Resources.FILE_COPY_MISSING_DESTINATION_FOLDER);
            }

            if (!destinationDir.Exists)
            {
                destinationDir.Create();
                // Refresh updates the cached Exists state of the DirectoryInfo after Create.
                destinationDir.Refresh();
            }
        }

        public override long Started()
        {
            m_progressUI.ScaleFactor = 1024;
            m_progressUI.Message = Common.Properties.Resources.CREATING_FILE_LIST;

            // Cleared because PrepareToCopy only appends to this list.
            m_fileList.Clear();
            // Must run before the copier is built: it fills m_fileList and creates the destination
            // subfolders that the copier and CopyDatabase write into.
            PrepareToCopy(m_sourceDir, m_destinationDir);

            m_simpleFileCopier = new FogFileCopierProcess(m_configManager, m_fileList, m_sourceDir, m_destinationDir);
            // The copier reports into this process's progress UI, so both phases share one
            // display.
            m_simpleFileCopier.ExternalProgressUI = m_progressUI;
            long rStatus = m_simpleFileCopier.Started();

            // A status of -2 from the copier is returned as is and does not start the geodatabase
            // phase.
            if (rStatus < 0 && rStatus != -2)
            {
                rStatus = StartGeodatabaseCopying();
                m_gdbCopyingStarted = true;
            }

            return rStatus;
        }

        /// <summary>
        /// Phase selection rests on m_gdbCopyingStarted, which Started or an earlier Stepped call
        /// sets when the file copier finishes.
        /// </summary>
        public override long Stepped()
        {
            long rStatus;
            if (!m_gdbCopyingStarted)
            {
                rStatus = m_simpleFileCopier.Stepped();
                if (rStatus < 0 && rStatus != -2)
                {
                    rStatus = StartGeodatabaseCopying();
                    m_gdbCopyingStarted = true;
                }
            }
            else
            {
                rStatus = StepGeodatabaseCopying();
            }

            return rStatus;
        }

        /// <summary>
        /// Resizes progress for the geodatabase phase, e.g. 3 databases give 3*5+1 = 16 steps;
        /// returns -1 when none were found, so the process ends right after the file phase.
        /// </summary>
        private long StartGeodatabaseCopying()
        {
            if (m_geodatabaseDirectories.Count == 0)
            {
                return -1;
            }

            m_progressUI.ScaleFactor = 1;
            m_progressUI.Message = Common.Properties.Resources.COPY_GEODATABASES;
            m_progressUI.CountSteps = (m_geodatabaseDirectories.Count * MAX_IN_COPYING_STEPS) + 1;


            if (m_geodatabaseDirectories.Count > 0)
            {
                m_currentDatabaseIndex = 0;
            }
            else
            {
                return -1;
            }

            return 1;
        }

        /// <summary>
        /// One call rebuilds one geodatabase; CopyDatabase returns -1 after each database, and this
        /// turns that into 1 while more remain. With 2 databases the first call moves the index 0→1
        /// and returns 1, the second moves it 1→2 and passes -1 through.
        /// </summary>
        private long StepGeodatabaseCopying()
        {
            long rStatus = 1;
            if (!m_aborted && !m_errorOccured)
            {
                // Read before CopyDatabase increments the index, so it names the database about to
                // be rebuilt.
                m_progressUI.CurrentProgressText = GetNextGeodatabasePath();
                rStatus = CopyDatabase();
                if (rStatus == -2)
                {
                    // Sets the shared error flag, which also keeps later calls from doing further
                    // work.
                    m_errorOccured = true;
                }
                else if (rStatus == -1 && m_currentDatabaseIndex < m_geodatabaseDirectories.Count)
                {
                    // Progress settings are reapplied after each completed database.
                    m_progressUI.ScaleFactor = 1;
                    m_progressUI.Message = Common.Properties.Resources.COPY_GEODATABASES;
                    m_progressUI.CountSteps = (m_geodatabaseDirectories.Count * MAX_IN_COPYING_STEPS) + 1;
                    rStatus = 1;
                }
            }

            return rStatus;
        }

        /// <summary>
        /// Recursively mirrors the folder structure of sourceCurDir under destinationCurDir and
        /// returns the byte total of files queued at this level and below. Child folders are
        /// handled first, then this folder's files. A .gdb child is only recorded, so neither its
        /// folder nor its contents are created or queued here. If a subfolder cannot be created the
        /// method returns 0 at once, skipping the remaining siblings and this folder's files.
        /// </summary>
        private long PrepareToCopy(DirectoryInfo sourceCurDir, DirectoryInfo destinationCurDir)
        {
            long fileSize = 0;

            try
            {
                DirectoryInfo[] childDirectories = sourceCurDir.GetDirectories();
                foreach (DirectoryInfo childDirectory in childDirectories)
                {
                    if (childDirectory.Extension.ToLower() == ".gdb")
                    {
                        // Recorded by source path; CopyDatabase derives the destination path from
                        // it later.
                        m_geodatabaseDirectories.Add(new DirectoryInfo(Path.Combine(sourceCurDir.FullName, childDirectory.Name)));
                    }
                    else
                    {
                        DirectoryInfo created = CreateNewDir(destinationCurDir, childDirectory.Name);
                        if (created == null)
                        {
                            return 0;
                        }
                        // Recurses with the new destination subfolder so nesting is preserved.
                        fileSize += PrepareToCopy(childDirectory, created);
                    }
                }

                FileInfo[] filesInDirectory = sourceCurDir.GetFiles();
                m_fileList.AddRange(filesInDirectory);
                foreach (FileInfo file in filesInDirectory)
                {
                    fileSize += file.Length;
                }
                return fileSize;

            }
            catch (Exception e)
            {
                // The exception object is created, not thrown; execution falls through to return
                // 0.
                new FOGException(Common.Properties.Resources.COPY_PREPARE_FAILURE, e, true);
            }

            return 0;
        }

        /// <summary>
        /// Returns the created or already existing subfolder, or null when creation fails; that
        /// null is what makes PrepareToCopy stop.
        /// </summary>
        private DirectoryInfo CreateNewDir(DirectoryInfo curDir, string newDirName)
        {
            try
            {
                return curDir.CreateSubdirectory(newDirName);
            }
            catch (Exception e)
            {
                // A null folder or name selects the message that carries no path.
                if (curDir != null && newDirName != null)
                {
                    new FOGException(string.Format(Common.Properties.Resources.UNABLE_TO_CREATE_FOLDER, curDir.FullName + "\\" + newDirName), e, true);
                }
                else
                {
                    new FOGException(Common.Properties.Resources.UNABLE_TO_CREATE_SUBFOLDER, e, true);
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the geodatabase at m_currentDatabaseIndex and advances the index. It creates an
        /// empty geodatabase at the mirrored path, opens the source, exports its workspace to
        /// schema.xml and rewrites spatial references in that XML. It then generates a name
        /// mapping, imports into the new geodatabase and deletes the XML. Returns -1 on success or
        /// when the index is past the end, -2 on any failure.
        /// </summary>
        private long CopyDatabase()
        {
            try
            {
                if (m_currentDatabaseIndex < m_geodatabaseDirectories.Count)
                {
                    // Post-increment: the index advances even if this database then fails.
                    DirectoryInfo currentGeodatabase = m_geodatabaseDirectories[m_currentDatabaseIndex++];

                    // Swaps the source prefix for the destination one, e.g. source "T",
                    // destination "P" and database "T\sub\a.gdb" give "P\sub\a.gdb"; "P\sub"
                    // already exists because PrepareToCopy created it.
                    string newDatabasePath = m_destinationDir.FullName + currentGeodatabase.FullName.Substring(m_sourceDir.FullName.Length);

                    IWorkspace newWorkspace = null;
                    IWorkspace oldWorkspace = null;
                    try
                    {
                        newWorkspace = GdbUtils.CreateWorkspace(newDatabasePath, WorkspaceType.FileGeodatabase);
                        oldWorkspace = GdbUtils.OpenWorkspaceFromFile(currentGeodatabase.FullName, WorkspaceType.FileGeodatabase);
                    }
                    catch (Exception e)
                    {
                        new FOGException(Common.Properties.Resources.UNKNOWN_ERROR + " '" + currentGeodatabase.ToString() + "'", e, true);
                        return -2;
                    }

                    // First of the five progress steps counted by MAX_IN_COPYING_STEPS.
                    m_progressUI.StepInternally(1);

                    if (newWorkspace != null && oldWorkspace != null)
                    {
                        IGdbXmlExport pGdbExporter = new ESRI.ArcGIS.GeoDatabaseDistributed.GdbExporterClass();
                        string schemaFile = Path.Combine(m_destinationDir.FullName, SCHEMA_XML_FILE_NAME);

                        pGdbExporter.ExportWorkspace(oldWorkspace, schemaFile, false, false, true);
                        m_progressUI.StepInternally(1);

                        if (!File.Exists(schemaFile))
                            return -2;

                        // ReprojectXmlSchema returns -1 on success; any other value counts as
                        // failure.
                        if (ReprojectXmlSchema(schemaFile) != -1)
                        {
                            return -2;
                        }

                        m_progressUI.StepInternally(1);

                        IGdbXmlImport schemaImporter = new ESRI.ArcGIS.GeoDatabaseDistributed.GdbImporterClass();
                        IEnumNameMapping nameMapping;
                        // The mapping relates names in the XML to the target workspace and must
                        // exist before ImportWorkspace consumes it.
                        schemaImporter.GenerateNameMapping(schemaFile, newWorkspace, out nameMapping);
                        m_progressUI.StepInternally(1);
                        schemaImporter.ImportWorkspace(schemaFile, nameMapping, newWorkspace, false);

                        m_progressUI.StepInternally(1);
                        // Deleted so the intermediate XML does not remain among the copied
                        // template files and the next database starts from a fresh export.
                        File.Delete(schemaFile);
                    }
                }

                return -1;
            }
            catch (Exception e)
            {
                new FOGException(Common.Properties.Resources.UNKNOWN_ERROR_COPYING_FILES, e, true);

                return -2;
            }
        }

        /// <summary>
        /// Rewrites the exported XML in place so matched spatial references describe the new
        /// template reference. New values are computed once into an XmlSpatialReference: origins
        /// from the domain minimums, tolerances from the reference, and each scale as SCALE_BASE
        /// divided by the domain width. They are applied to field and index geometry definitions,
        /// dataset extents, dataset spatial references and data-section geometry definitions.
        /// Returns -1; node-level errors are caught per node, while load or save errors propagate
        /// to CopyDatabase.
        /// </summary>
        private long ReprojectXmlSchema(string xmlFilePath)
        {
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, Load does not fetch external resources referenced by the XML.
            xmlDocument.XmlResolver = null;
            XmlSpatialReference xmlSpatialReference = new XmlSpatialReference();
            // Invariant culture keeps a decimal point in the written numbers, e.g. 0.001 stays
            // "0.001" whatever the machine locale.
            xmlSpatialReference.XmlCulture = CultureInfo.InvariantCulture;
            xmlSpatialReference.SpatialReferenceAsString = GeometryUtils.ConvertSpatialReferenceToString(m_newTemplateSpatialReference);

            double xMin, xMax, yMin, yMax;
            float defaultGridSize;
            try
            {
                // If reading the domain throws, a default domain is set on the template reference
                // and the domain is read again.
                m_newTemplateSpatialReference.GetDomain(out xMin, out xMax, out yMin, out yMax);
            }
            catch
            {
                GeometryUtils.SetDefaultDomain(m_newTemplateSpatialReference, out defaultGridSize);
                m_newTemplateSpatialReference.GetDomain(out xMin, out xMax, out yMin, out yMax);
            }
            // The origin is the domain's lower-left corner.
            xmlSpatialReference.XOrigin = xMin;
            xmlSpatialReference.YOrigin = yMin;

            bool useZ = false;
            ISpatialReference3 spatialReference3 = m_newTemplateSpatialReference as ISpatialReference3;
            // Z values are only filled in when the template has a vertical coordinate system.
            if (spatialReference3 != null && spatialReference3.VerticalCoordinateSystem != null)
            {
                double zmin, zmax;
                m_newTemplateSpatialReference.GetZDomain(out zmin, out zmax);
                xmlSpatialReference.ZTolerance = (m_newTemplateSpatialReference as ISpatialReferenceTolerance).ZTolerance;
                // Same rule as XY, e.g. a Z domain of -100000 to 900000 (width 1,000,000) gives
                // about 9.007E+09.
                xmlSpatialReference.ZScale = Math.Abs(SCALE_BASE / (zmax - zmin));
                xmlSpatialReference.ZOrigin = zmin;
                useZ = true;
            }

            if (!useZ)
            {
                // NaN marks absent Z; UpdateSpatialReferenceNode removes Z elements instead of
                // writing NaN into them.
                xmlSpatialReference.ZOrigin = xmlSpatialReference.ZTolerance = xmlSpatialReference.ZScale = double.NaN;
            }

            xmlSpatialReference.XyTolerance = (m_newTemplateSpatialReference as ISpatialReferenceTolerance).XYTolerance;
            // E.g. xMin -180 and xMax 180 give 9.00719925474096E+15 / 360 ≈ 2.502E+13; Math.Abs
            // keeps the scale positive if the bounds come reversed.
            xmlSpatialReference.XyScale = Math.Abs(SCALE_BASE / (xMax - xMin));

            xmlDocument.Load(xmlFilePath);

            // Geometry definitions go first, so each nested SpatialReference is replaced and its
            // grid sizes reset in the same pass.
            UpdateGeometryDefinitionNodes("//WorkspaceDefinition//DatasetDefinitions//DataElement//Fields//Field//GeometryDef", xmlDocument, xmlSpatialReference);
            UpdateGeometryDefinitionNodes("//WorkspaceDefinition//DatasetDefinitions//DataElement//Indexes//IndexArray//Index//Fields//FieldArray//Fields//GeometryDef", xmlDocument, xmlSpatialReference);

            XmlNodeList extentNodes = xmlDocument.SelectNodes("//WorkspaceDefinition//DatasetDefinitions//DataElement//Extent");
            foreach (XmlNode extentNode in extentNodes)
            {
                UpdateExtentNode(extentNode, xmlSpatialReference, xmlDocument);
            }

            // These descendant selections also reach SpatialReference nodes already rewritten
            // above; they no longer carry the code to replace unless the old and new codes
            // coincide, so revisiting them changes nothing.
            XmlNodeList spatialReferenceNodes =
            xmlDocument.SelectNodes("//WorkspaceDefinition//DatasetDefinitions//DataElement//SpatialReference");
            foreach (XmlNode spatialReferenceNode in spatialReferenceNodes)
            {
                UpdateSpatialReferenceNode(spatialReferenceNode, xmlSpatialReference, xmlDocument);
            }

            UpdateGeometryDefinitionNodes("//WorkspaceData//DatasetData//Data//Fields//FieldArray//Field//GeometryDef", xmlDocument, xmlSpatialReference);

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = false;
            settings.NewLineHandling = NewLineHandling.None;
            settings.CloseOutput = true;
            // The writer targets the same path that was loaded, overwriting the export with the
            // edited document.
            XmlTextWriter xmlTextWriter = new XmlTextWriter(xmlFilePath, System.Text.Encoding.UTF8);
            xmlTextWriter.QuoteChar = '\"';
            xmlDocument.Save(xmlTextWriter);
            xmlTextWriter.Close();

            return -1;
        }

        /// <summary>
        /// Applies UpdateGeometryDefinitionNode to each node the XPath selects; no match means no
        /// change.
        /// </summary>
        private void UpdateGeometryDefinitionNodes(string definitionXPath, XmlDocument schemaDocument, XmlSpatialReference xmlSpatialReference)
        {
            XmlNodeList geometryDefinitionNodes = schemaDocument.SelectNodes(definitionXPath);
            foreach (XmlNode geometryDefinitionNode in geometryDefinitionNodes)
            {
                UpdateGeometryDefinitionNode(geometryDefinitionNode, xmlSpatialReference, schemaDocument);
            }
        }

        /// <summary>
        /// Rewrites one SpatialReference element when the factory code parsed from its WKT equals
        /// m_spatialReferenceCodeToReplace, and returns true only then, so callers adjust sibling
        /// extent or grid values just for replaced references. Any exception is caught, passed to
        /// FOGException and yields false; edits made before the exception stay in the document.
        /// </summary>
        private bool UpdateSpatialReferenceNode(XmlNode spatialReferenceNode, XmlSpatialReference xmlSpatialReference, XmlDocument parentDocument)
        {
            try
            {
                XmlNode wktNode = spatialReferenceNode.SelectSingleNode("WKT");

                // Without a WKT child the code stays int.MinValue and does not match an ordinary
                // factory code.
                int srFactoryCode = int.MinValue;
                if (wktNode != null)
                {
                    string spatialReferenceString = wktNode.InnerText;
                    ISpatialReference existingSpatialReference = GeometryUtils.CreateSpatialReferenceFromString(spatialReferenceString);
                    srFactoryCode = existingSpatialReference.FactoryCode;
                }

                if (srFactoryCode == m_spatialReferenceCodeToReplace)
                {
                    // The xsi:type attribute follows the template's kind: geographic, projected or
                    // unknown.
                    XmlNode typeAttributeNode = spatialReferenceNode.Attributes.GetNamedItem("xsi:type");
                    if (typeAttributeNode != null)
                    {
                        if (m_newTemplateSpatialReference is IGeographicCoordinateSystem)
                        {
                            typeAttributeNode.Value = "esri:GeographicCoordinateSystem";
                        }
                        else if (m_newTemplateSpatialReference is IProjectedCoordinateSystem)
                        {
                            typeAttributeNode.Value = "esri:ProjectedCoordinateSystem";
                        }
                        else
                        {
                            typeAttributeNode.Value = "esri:UnknownCoordinateSystem";
                        }
                    }

                    wktNode.InnerText = xmlSpatialReference.SpatialReferenceAsString;

                    XmlNode wkidNode = spatialReferenceNode.SelectSingleNode("WKID");
                    if (wkidNode != null)
                    {
                        // A factory code of 0 means the template has no well-known ID, so the WKID
                        // element is dropped rather than written as 0.
                        if (m_newTemplateSpatialReference.FactoryCode != 0)
                        {
                            wkidNode.InnerText = m_newTemplateSpatialReference.FactoryCode.ToString();
                        }
                        else
                        {
                            spatialReferenceNode.RemoveChild(wkidNode);
                        }
                    }

                    // These four children are expected; a missing one throws, which the catch
                    // turns into false.
                    XmlNode xOriginNode = spatialReferenceNode.SelectSingleNode("XOrigin");
                    xOriginNode.InnerText = xmlSpatialReference.ConvertParameterToString(xmlSpatialReference.XOrigin);

                    XmlNode yOriginNode = spatialReferenceNode.SelectSingleNode("YOrigin");
                    yOriginNode.InnerText = xmlSpatialReference.ConvertParameterToString(xmlSpatialReference.YOrigin);

                    XmlNode xyToleranceNode = spatialReferenceNode.SelectSingleNode("XYTolerance");
                    xyToleranceNode.InnerText = xmlSpatialReference.ConvertParameterToString(xmlSpatialReference.XyTolerance);

                    XmlNode xyScaleNode = spatialReferenceNode.SelectSingleNode("XYScale");
                    xyScaleNode.InnerText = xmlSpatialReference.ConvertParameterToString(xmlSpatialReference.XyScale);

                    XmlNode zToleranceNode = spatialReferenceNode.SelectSingleNode("ZTolerance");
                    // Z elements are only rewritten where they already exist; absent ones are not
                    // added.
                    if (zToleranceNode != null)
                    {
                        if (double.IsNaN(xmlSpatialReference.ZTolerance))
                        {
                            spatialReferenceNode.RemoveChild(zToleranceNode);
                        }
                        else
                        {
                            zToleranceNode.InnerText = xmlSpatialReference.ConvertParameterToString(xmlSpatialReference.ZTolerance);
                        }
                    }

                    XmlNode zScaleNode = spatialReferenceNode.SelectSingleNode("ZScale");
                    if (zScaleNode != null)
                    {
                        if (double.IsNaN(xmlSpatialReference.ZScale))
                        {
                            spatialReferenceNode.RemoveChild(zScaleNode);
                        }
                        else
                        {
                            zScaleNode.InnerText = xmlSpatialReference.ConvertParameterToString(xmlSpatialReference.ZScale);
                        }
                    }

                    XmlNode leftLongitupdeNode = spatialReferenceNode.SelectSingleNode("LeftLongitude");
                    // LeftLongitude is kept only for geographic templates: created if missing, and
                    // removed when the template is not geographic.
                    if (m_newTemplateSpatialReference is IGeographicCoordinateSystem2)
                    {
                        if (leftLongitupdeNode == null)
                        {
                            leftLongitupdeNode = parentDocument.CreateElement("LeftLongitude");
                            spatialReferenceNode.AppendChild(leftLongitupdeNode);
                        }

                        leftLongitupdeNode.InnerText = xmlSpatialReference.ConvertParameterToString((m_newTemplateSpatialReference as IGeographicCoordinateSystem2).get_LeftLongitude(true));
                    }
                    else if (leftLongitupdeNode != null)
                    {
                        spatialReferenceNode.RemoveChild(leftLongitupdeNode);
                    }

                    // ZOrigin follows the same rule as ZTolerance and ZScale: dropped when the
                    // template has no Z.
                    XmlNode zOriginNode = spatialReferenceNode.SelectSingleNode("ZOrigin");
                    if (zOriginNode != null)
                    {
                        if (double.IsNaN(xmlSpatialReference.ZOrigin))
                        {
                            spatialReferenceNode.RemoveChild(zOriginNode);
                        }
                        else
                        {
                            zOriginNode.InnerText = xmlSpatialReference.ConvertParameterToString(xmlSpatialReference.ZOrigin);
                        }
                    }

                    return true;
                }
            }
            catch (Exception fogException)
            {
                new FOGException(Common.Properties.Resources.SPATIAL_REFERENCE_NODE_REPROJECTING_ISSUE, fogException, true);
            }
            return false;
        }

        /// <summary>
        /// Replaces the SpatialReference inside an Extent and, only when that succeeded, removes
        /// the XMin, YMin, XMax and YMax children, since they hold bounds in the replaced
        /// coordinate system.
        /// </summary>
        private void UpdateExtentNode(XmlNode extentNode, XmlSpatialReference xmlSpatialReference, XmlDocument parentDocument)
        {
            try
            {
                XmlNode spatialReferenceNode = extentNode.SelectSingleNode("SpatialReference");
                if (UpdateSpatialReferenceNode(spatialReferenceNode, xmlSpatialReference, parentDocument))
                {
                    XmlNode xMinNode = extentNode.SelectSingleNode("XMin");
                    XmlNode yMinNode = extentNode.SelectSingleNode("YMin");
                    XmlNode xMaxNode = extentNode.SelectSingleNode("XMax");
                    XmlNode yMaxNode = extentNode.SelectSingleNode("YMax");

                    if (xMinNode != null)
                    {
                        extentNode.RemoveChild(xMinNode);
                    }
                    if (yMinNode != null)
                    {
                        extentNode.RemoveChild(yMinNode);
                    }
                    if (xMaxNode != null)
                    {
                        extentNode.RemoveChild(xMaxNode);
                    }
                    if (yMaxNode != null)
                    {
                        extentNode.RemoveChild(yMaxNode);
                    }
                }
            }
            catch (Exception fogException)
            {
                new FOGException(Common.Properties.Resources.EXTENT_NODE_REPROJECTING_ISSUE, fogException, true);
            }
        }

        /// <summary>
        /// Replaces the SpatialReference inside a GeometryDef and, only when that succeeded, sets
        /// GridSize0 to m_recommendedSpatialIndexSize and removes GridSize1 and GridSize2, leaving
        /// a single grid level. A GeometryDef without GridSize0 throws and is reported by the
        /// catch.
        /// </summary>
        private void UpdateGeometryDefinitionNode(XmlNode geometryDefinitionNode, XmlSpatialReference xmlSpatialReference, XmlDocument parentDocument)
        {
            try
            {
                XmlNode spatialReferenceNode = geometryDefinitionNode.SelectSingleNode("SpatialReference");
                if (UpdateSpatialReferenceNode(spatialReferenceNode, xmlSpatialReference, parentDocument))
                {
                    XmlNode gridSizeNode = geometryDefinitionNode.SelectSingleNode("GridSize0");

                    // The float is widened to double before formatting, so a value such as 0.1f is
                    // written with the extra digits of its binary form.
                    gridSizeNode.InnerText = xmlSpatialReference.ConvertParameterToString(m_recommendedSpatialIndexSize);

                    const int interationCount = 3;
                    // Runs for i = 1 and 2 only.
                    for (int i = 1; i < interationCount; i++)
                    {
                        XmlNode extraGridNode = geometryDefinitionNode.SelectSingleNode("GridSize" + i.ToString());
                        if (extraGridNode != null)
                        {
                            geometryDefinitionNode.RemoveChild(extraGridNode);
                        }
                    }
                }
            }
            catch (Exception fogException)
            {
                new FOGException(Common.Properties.Resources.GEOMETRY_DEFINITION_NODE_REPROJECTING_ISSUE, fogException, true);
            }
        }

        /// <summary>
        /// Returns the folder name (not full path) of the database CopyDatabase will take next, or
        /// an empty string before the phase starts or after the last database.
        /// </summary>
        private string GetNextGeodatabasePath()
        {
            if (m_currentDatabaseIndex > -1 && m_currentDatabaseIndex < m_geodatabaseDirectories.Count)
            {
                return m_geodatabaseDirectories[m_currentDatabaseIndex].Name;
            }

            return string.Empty;
        }

        /// <summary>
        /// Template values in the form written into the XML; NaN in a Z property means that value
        /// is absent.
        /// </summary>
        private class XmlSpatialReference
        {
            public string SpatialReferenceAsString { get; set; }
            public CultureInfo XmlCulture { get; set; }
            public double XOrigin { get; set; }
            public double YOrigin { get; set; }
            public double XyTolerance { get; set; }
            public double XyScale { get; set; }
            public double ZOrigin { get; set; }
            public double ZTolerance { get; set; }
            public double ZScale { get; set; }

            /// <summary>
            /// Formats with XmlCulture, which ReprojectXmlSchema sets to the invariant culture
            /// before any value is written.
            /// </summary>
            public string ConvertParameterToString(double parameter)
            {
                return parameter.ToString(XmlCulture);
            }
        }
    }
}

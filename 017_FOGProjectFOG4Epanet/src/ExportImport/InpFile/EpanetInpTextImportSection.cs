/*
 * Imports sections whose content is kept as free text rather than split into columns, writing it
 * into one record of a target element. Each line is stored as a text entry. ImportSection joins
 * the entries with newlines and writes the result to the first row of the target table, and each
 * subclass decides through SetValue which column receives it and how.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using System;
using System.Text;

namespace FOG.Project.FOG4Epanet.ExportImport.InpFile
{
    /// <summary>
    /// Handles text import of input file sections
    /// </summary>
    internal abstract class EpanetInpTextImportSection : EpanetInpImportSection
    {

        #region Constructors
        /// <summary>
        /// The single import field, when a name is given, records which column SetValue writes; it
        /// has no length limit.
        /// </summary>
        protected EpanetInpTextImportSection(ICalveNia project, string importFieldInternalName)
            : base(project, importFieldInternalName != null
                                ? new EpanetInpImportField(importFieldInternalName, -1, StructureFieldType.String, null, null, null)
                                : null)
        {
        }

        #endregion Constructors

        #region Protected Properties

        /// <summary>
        /// Zero steps because text import writes a single row and never steps the progress bar.
        /// </summary>
        public override int ProcessorStepsRequired
        {
            get { return 0; }
        }

        #endregion Protected Properties


        #region Protected Methods

        /// <summary>
        /// Collapses runs of whitespace to single spaces, so a tab followed by spaces between two
        /// words becomes one space.
        /// </summary>
        protected override void ParseLine(string line)
        {
            string[] fields = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < fields.Length; i++)
                fields[i] = fields[i].Trim();

            m_parsedSection.Add(String.Join(" ", fields));
        }

        public override void ImportSection()
        {
            IFogElement simElement = m_project.Structure[FogElementName];
            // Only the first row is updated; if the table has no rows nothing is written.
            using (var cursor = FOGCursor.MakeUpdateCursor(simElement.ESRITable))
                if (cursor.GetNext())
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (var parsedSection in m_parsedSection)
                    {
                        var textSection = parsedSection as ParsedImportSections.ParsedTextSection;
                        if (textSection == null || String.IsNullOrEmpty(textSection.Text))
                            continue;
                        // Entries are joined with the platform newline, and empty entries are
                        // skipped.
                        sb.Append(sb.Length > 0 ? Environment.NewLine : String.Empty).Append(textSection.Text);
                    }
                    SetValue(cursor.CurrentRow, simElement, sb.ToString());
                    cursor.UpdateCurrent();
                }
        }
        #endregion Protected Methods

        #region Abstract Methods
        protected abstract void SetValue(IRow row, IFogElement simulationElement, string value);
        #endregion Abstract methods

    }

    /// <summary>
    /// Handles the import of control rules
    /// </summary>
    internal sealed class ImportedRuleSection : EpanetInpTextImportSection
    {

        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <param name="project">Parent project</param>
        public ImportedRuleSection(ICalveNia project)
            : base(project, EpanetStructureConstants.Simulation.RULE_BASED_CONTROLS)
        { FogElementName = EpanetStructureConstants.Simulation.ELEMENT_NAME; SectionType = InputSections.Rules; }

        /// <summary>
        /// Stores the joined text as a blob in the column named by the single import field.
        /// </summary>
        protected override void SetValue(IRow row, IFogElement simulationElement, string value)
        {
            GdbUtils.SetRowBlobValue(row,
                                     simulationElement.Fields.FindESRIIndex(this.Fields[0].FOGFieldName),
                                     value);
        }
    }

    /// <summary>
    /// Handles the import of title section
    /// </summary>
    internal sealed class ImportedTitleSection : EpanetInpTextImportSection
    {

        /// <summary>Create a new instance</summary>
        /// <param name="project">Parent project</param>
        public ImportedTitleSection(ICalveNia project)
            : base(project, null)
        {
            FogElementName = EpanetStructureConstants.Simulation.ELEMENT_NAME;
            SectionType = InputSections.Title;
        }

        /// <summary>
        /// Title lines keep their inner spacing; they arrive already trimmed and cut to 255
        /// characters by ParseSection.
        /// </summary>
        protected override void ParseLine(string line)
        {
            m_parsedSection.Add(line);
        }

        protected override void SetValue(IRow row, IFogElement simulationElement, string value)
        {
            // The joined title is cut to 255 characters before it is stored.
            simulationElement.SetRowValue(row, EpanetStructureConstants.Simulation.TITLE, value.Length > 255 ? value.Substring(0, 255) : value);
        }
    }

    /// <summary>
    /// Handles the control rules project file section
    /// </summary>
    internal sealed class ImportedControlSection : EpanetInpTextImportSection
    {
        public ImportedControlSection(ICalveNia project)
            : base(project, EpanetStructureConstants.Simulation.SIMPLE_CONTROLS)
        { FogElementName = EpanetStructureConstants.Simulation.ELEMENT_NAME; SectionType = InputSections.Controls; }

        /// <summary>
        /// Same blob write as the rule section, into the column named by this section's import
        /// field.
        /// </summary>
        protected override void SetValue(IRow row, IFogElement simulationElement, string value)
        {
            GdbUtils.SetRowBlobValue(row,
                                     simulationElement.Fields.FindESRIIndex(this.Fields[0].FOGFieldName),
                                     value);
        }
    }
}

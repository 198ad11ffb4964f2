/*
 * Edits a collection of longitudinal sections in a dialog. A combo box picks the section whose
 * values the other controls show, and m_currentSection holds that section for every handler.
 * Switching the selection first writes the start and background settings back into the previous
 * section, then loads the new one. Other edits reach the section when a field loses focus or a
 * button is clicked, and each of those updates Save from the section's added, deleted and updated
 * flags. Sections must be set before Initialize is called. The content list shows a manhole and
 * pipe chain that can be trimmed, replaced from a selection, or handed to OnLoadCurrentSection
 * subscribers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using FOG.Common.Properties;
using FOG.GraphControls.Management;

namespace FOG.GraphControls
{
    internal sealed partial class LongitudinalSectionManager : StandardGraphDialog
    {
        /// <summary>
        /// Prefixes for content list entries. LoadSectionContent formats each pipe ID with this and
        /// each manhole ID with ManholeIDFormat, so a pipe with ID 12 shows as "P: 12".
        /// </summary>
        private const string PIPE_ID_FORMAT = "P: {0}";
        private const string ManholeIDFormat = "M: {0}";

        /// <summary>
        /// Signature of the handler that receives the section chosen for loading into a profile.
        /// </summary>
        public delegate void OnLoadSection(IFOGLongitudinalSection sectionObject);

        /// <summary>
        /// Raised by btnLoadToProfile_Click with the current section, once that section has at
        /// least two manholes and one pipe.
        /// </summary>
        public event OnLoadSection OnLoadCurrentSection;

        public LongitudinalSectionManager()
        {
            InitializeComponent();
            // Runs the checkbox handler once so the reference height box starts enabled only if
            // the checkbox is checked. m_currentSection is still null here, so no section is
            // touched.
            chkReferenceHeight_CheckedChanged(chkReferenceHeight, EventArgs.Empty);
            DialogHelpCode = FogHelpCodes.LongitudinalSectionsManualCode;
        }

        /// <summary>
        /// Source of section content for btnLoadSelection_Click; while it is null that button does
        /// nothing.
        /// </summary>
        public ProfileConverter ProfileConverter { get; set; }

        /// <summary>
        /// Collection edited by the dialog. It may be null: the add, delete and save handlers then
        /// return or only disable Save, and EnableControlsIfPossible disables the editing controls.
        /// </summary>
        public IFOGLongitudinalSectionCollection Sections { get; set; }

        /// <summary>
        /// Call after Sections is set. Fills the combo box, selecting selectedSection or else the
        /// first entry, which loads that section through the selection handler. Save is then
        /// enabled only if some section already carries an added, deleted or updated flag.
        /// </summary>
        public void Initialize(IFOGLongitudinalSection selectedSection)
        {
            FillSectionList(selectedSection);

            bool anyData = (Sections != null);
            EnableControlsIfPossible();

            if (anyData)
            {
                foreach (IFOGLongitudinalSection section in Sections)
                {
                    if (section.IsAdded || section.IsDeleted || section.IsUpdated)
                    {
                        btnSave.Enabled = true;
                        return;
                    }
                }
            }
            btnSave.Enabled = false;
        }

        /// <summary>
        /// Section currently shown in the controls, or null when the combo box has no selection.
        /// The selection handler writes the controls back into it before replacing it, and the
        /// Leave and click handlers update it directly.
        /// </summary>
        private IFOGLongitudinalSection m_currentSection;

        #region ï¿½ ï¿½ï¿½ï¿½ï¿½ï¿½ ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½

        /// <summary>
        /// Rebuilds the section combo box from Sections. The combo box is sorted, so entries appear
        /// by display text rather than collection order. Selection goes to selectedSection when
        /// given, otherwise to index 0, or to -1 when the list is empty; a changed selection raises
        /// cmbLongitudinalSections_SelectedIndexChanged.
        /// </summary>
        private void FillSectionList(IFOGLongitudinalSection selectedSection)
        {
            cmbLongitudinalSections.BeginUpdate();
            cmbLongitudinalSections.Items.Clear();

            if (Sections != null)
            {
                foreach (IFOGLongitudinalSection section in Sections)
                {
                    cmbLongitudinalSections.Items.Add(section);
                }
            }

            cmbLongitudinalSections.EndUpdate();

            if (selectedSection == null)
            {
                cmbLongitudinalSections.SelectedIndex = (cmbLongitudinalSections.Items.Count > 0) ? 0 : -1;
            }
            else
            {
                cmbLongitudinalSections.SelectedItem = selectedSection;
            }
        }

        /// <summary>
        /// Enables the editing controls only when Sections holds at least one section. The add
        /// button is not in this list, so a new section can always be created; the reference height
        /// box also needs its checkbox checked.
        /// </summary>
        private void EnableControlsIfPossible()
        {
            bool anyData = (Sections != null) && Sections.Count > 0;

            lblSectionName.Enabled = anyData;
            lblSectionStartX.Enabled = anyData;
            numSectionStart.Enabled = anyData;
            btnRenameSection.Enabled = anyData;
            btnDeleteSection.Enabled = anyData;
            cmbLongitudinalSections.Enabled = anyData;
            btnSetDefaultSectionPosition.Enabled = anyData;
            grbBackgroundSection.Enabled = anyData;
            grbSectionContent.Enabled = anyData;
            btnLoadToProfile.Enabled = anyData;
            chkReferenceHeight.Enabled = anyData;
            txtReferenceHeight.Enabled = anyData && chkReferenceHeight.Checked;
        }

        /// <summary>
        /// Invokes OnLoadCurrentSection only when a handler is attached, so raising it with no
        /// subscribers does nothing.
        /// </summary>
        private void FireOnLoadCurrentSectionEvent(IFOGLongitudinalSection sectionObject)
        {
            if (OnLoadCurrentSection != null)
                OnLoadCurrentSection(sectionObject);
        }

        #endregion

        #region ï¿½ ï¿½ï¿½ï¿½ï¿½ï¿½ ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½ï¿½

        /// <summary>
        /// Works in two steps: store the controls into the section shown until now, then show the
        /// newly selected one, or clear the controls if nothing is selected. The content list is
        /// refreshed at the end either way.
        /// </summary>
        private void cmbLongitudinalSections_SelectedIndexChanged(object sender, EventArgs e)
        {
            string noneValue = Resources.NONE_VALUE;

            if (m_currentSection != null)
            {
                // Writes back the start and background values. Reference height and its checkbox
                // are not written here because their own handlers store them as they change.
                m_currentSection.Start = numSectionStart.DoubleValue;

                IFOGLongitudinalSection backSection = cmbLongitudinalBackSections.SelectedItem as IFOGLongitudinalSection;
                // The none entry is a string, so the as-cast yields null and the background
                // reference is cleared.
                m_currentSection.BackgroundSectionID = (backSection != null) ? backSection.ID : null;

                m_currentSection.BackgroundStart = numBackSectionStart.DoubleValue;
                m_currentSection.BackgroundBase = numBackSectionBase.DoubleValue;
            }

            m_currentSection = cmbLongitudinalSections.SelectedItem as IFOGLongitudinalSection;

            if (m_currentSection == null)
            {
                numSectionStart.Value = null;
                cmbLongitudinalBackSections.BeginUpdate();
                cmbLongitudinalBackSections.Items.Clear();
                cmbLongitudinalBackSections.EndUpdate();
                numBackSectionStart.Value = null;
                numBackSectionBase.Value = null;
                chkReferenceHeight.Checked = false;
                txtReferenceHeight.Value = null;
            }
            else
            {
                numSectionStart.Value = m_currentSection.Start;
                cmbLongitudinalBackSections.BeginUpdate();
                cmbLongitudinalBackSections.Items.Clear();
                // The background list starts with the none entry and then holds every section,
                // including the current one. With sorting on, the none entry takes its place by
                // text among the section names.
                cmbLongitudinalBackSections.Items.Add(noneValue);

                foreach (IFOGLongitudinalSection section in Sections)
                {
                    cmbLongitudinalBackSections.Items.Add(section);
                }
                cmbLongitudinalBackSections.EndUpdate();

                if (cmbLongitudinalBackSections.Items.Count == 0)
                {
                    cmbLongitudinalBackSections.SelectedItem = noneValue;
                }
                else
                {
                    // Looks up the stored background ID in Sections and selects the none entry if
                    // nothing is found. Setting SelectedItem can raise
                    // cmbLongitudinalBackSections_SelectedIndexChanged, which stores the shown
                    // choice into the section that is now current.
                    IFOGLongitudinalSection backSection = Sections[m_currentSection.BackgroundSectionID];
                    cmbLongitudinalBackSections.SelectedItem = (backSection != null) ? backSection : noneValue;
                }

                numBackSectionStart.Value = m_currentSection.BackgroundStart;
                numBackSectionBase.Value = m_currentSection.BackgroundBase;
                // A change of Checked raises chkReferenceHeight_CheckedChanged, which sets the
                // reference height box's enabled state and stores the flag into the new current
                // section.
                chkReferenceHeight.Checked = m_currentSection.ShowReferenceHeight;
                txtReferenceHeight.Value = m_currentSection.ReferenceHeight;
            }
            LoadSectionContent();
        }

        /// <summary>
        /// Asks for a name and adds a new section to Sections. The name is stored as typed, without
        /// the trimming that rename applies.
        /// </summary>
        private void btnAddSection_Click(object sender, EventArgs e)
        {
            if (Sections == null)
                return;

            using (InputBoxDialog dlg = new InputBoxDialog())
            {
                dlg.Text = Resources.SPECIFY_NEW_ID;
                dlg.Description = Resources.SET_NEW_NAME_FOR_NEW_SECTION;
                dlg.EmptyErrorMessage = Resources.ERROR_NAME_CANT_BE_EMPTY;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    IFOGLongitudinalSection newSection = Sections.Add();
                    newSection.Name = dlg.InputString;
                    // Refilling selects the new section, so the selection handler stores the
                    // controls into the previously shown section before showing the new one.
                    // EnableControlsIfPossible is needed because the collection may have been
                    // empty before.
                    FillSectionList(newSection);
                    EnableControlsIfPossible();
                    btnSave.Enabled = true;
                }
            }
        }

        private void btnDeleteSection_Click(object sender, EventArgs e)
        {
            if (Sections == null)
                return;

            Sections.Remove(m_currentSection);

            // m_currentSection is cleared before the selection is reset. The selection handler
            // that runs on deselecting then finds no current section and writes no control values
            // into the removed one. FillSectionList then selects the first remaining section, if
            // any.
            m_currentSection = null;
            cmbLongitudinalSections.SelectedItem = m_currentSection;

            FillSectionList(m_currentSection);
            EnableControlsIfPossible();
            btnSave.Enabled = true;
        }

        /// <summary>
        /// Renames the current section with the trimmed input. An empty result, or a name equal to
        /// the old one ignoring case under the current culture, changes nothing, so a change of
        /// letter case alone, such as "Main" to "MAIN", is dropped.
        /// </summary>
        private void btnRenameSection_Click(object sender, EventArgs e)
        {
            if (Sections == null || m_currentSection == null)
                return;

            string oldName = m_currentSection.Name;

            using (InputBoxDialog dlg = new InputBoxDialog())
            {
                dlg.Text = Resources.SPECIFY_NEW_ID;
                dlg.Description = Resources.SET_NEW_NAME_FOR_EXISTING_SECTION;
                dlg.EmptyErrorMessage = Resources.ERROR_NAME_CANT_BE_EMPTY;
                dlg.InputString = oldName;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    string newName = dlg.InputString.Trim();

                    if (newName.Length > 0 && !string.Equals(oldName, newName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        m_currentSection.Name = newName;
                        // The combo box is sorted by text, so it is refilled to place the renamed
                        // entry and keep it selected.
                        FillSectionList(m_currentSection);
                        btnSave.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the reference height box enabled only while the checkbox is checked, and stores
        /// the flag into the current section.
        /// </summary>
        private void chkReferenceHeight_CheckedChanged(object sender, EventArgs e)
        {
            txtReferenceHeight.Enabled = chkReferenceHeight.Checked;
            if (m_currentSection != null)
            {
                m_currentSection.ShowReferenceHeight = chkReferenceHeight.Checked;
                // Save stays enabled if it already was, since other sections may hold pending
                // changes; otherwise it follows the section's own change flags.
                btnSave.Enabled = btnSave.Enabled || m_currentSection.IsUpdated || m_currentSection.IsAdded || m_currentSection.IsDeleted;
            }
        }

        /// <summary>
        /// Resets the section start to zero in both the control and the current section.
        /// </summary>
        private void btnSetDefaultSectionPosition_Click(object sender, EventArgs e)
        {
            numSectionStart.Value = 0.0;
            if (m_currentSection != null)
            {
                m_currentSection.Start = numSectionStart.DoubleValue;
                btnSave.Enabled = btnSave.Enabled || m_currentSection.IsUpdated || m_currentSection.IsAdded || m_currentSection.IsDeleted;
            }
        }

        /// <summary>
        /// Values typed into numeric fields reach the section only when the field loses focus; this
        /// one stores the section start.
        /// </summary>
        private void numSectionStart_Leave(object sender, EventArgs e)
        {
            if (m_currentSection != null)
            {
                m_currentSection.Start = numSectionStart.DoubleValue;
                btnSave.Enabled = btnSave.Enabled || m_currentSection.IsUpdated || m_currentSection.IsAdded || m_currentSection.IsDeleted;
            }
        }

        private void numSectionBase_Leave(object sender, EventArgs e)
        {
            if (m_currentSection != null)
            {
                btnSave.Enabled = btnSave.Enabled || m_currentSection.IsUpdated || m_currentSection.IsAdded || m_currentSection.IsDeleted;
            }
        }

        /// <summary>
        /// Stores the chosen background section's ID, or null when the none entry is picked.
        /// </summary>
        private void cmbLongitudinalBackSections_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_currentSection != null)
            {
                IFOGLongitudinalSection backSection = cmbLongitudinalBackSections.SelectedItem as IFOGLongitudinalSection;
                m_currentSection.BackgroundSectionID = (backSection != null) ? backSection.ID : null;
                btnSave.Enabled = btnSave.Enabled || m_currentSection.IsUpdated || m_currentSection.IsAdded || m_currentSection.IsDeleted;
            }
        }

        private void numBackSectionStart_Leave(object sender, EventArgs e)
        {
            if (m_currentSection != null)
            {
                m_currentSection.BackgroundStart = numBackSectionStart.DoubleValue;
                btnSave.Enabled = btnSave.Enabled || m_currentSection.IsUpdated || m_currentSection.IsAdded || m_currentSection.IsDeleted;
            }
        }

        private void numBackSectionBase_Leave(object sender, EventArgs e)
        {
            if (m_currentSection != null)
            {
                m_currentSection.BackgroundBase = numBackSectionBase.DoubleValue;
                btnSave.Enabled = btnSave.Enabled || m_currentSection.IsUpdated || m_currentSection.IsAdded || m_currentSection.IsDeleted;
            }
        }

        /// <summary>
        /// Stores the typed reference height on focus loss, whether or not the checkbox is checked.
        /// </summary>
        private void txtReferenceHeight_Leave(object sender, EventArgs e)
        {
            if (m_currentSection != null)
            {
                m_currentSection.ReferenceHeight = txtReferenceHeight.DoubleValue;
                btnSave.Enabled = btnSave.Enabled || m_currentSection.IsUpdated || m_currentSection.IsAdded || m_currentSection.IsDeleted;
            }
        }

        /// <summary>
        /// Resets background start and base to zero together; both section properties take the
        /// value read back from the start control.
        /// </summary>
        private void btnSetDefaultBackgroundSectionPosition_Click(object sender, EventArgs e)
        {
            numBackSectionStart.Value = numBackSectionBase.Value = 0.0;
            if (m_currentSection != null)
            {
                m_currentSection.BackgroundStart = m_currentSection.BackgroundBase = numBackSectionStart.DoubleValue;
                btnSave.Enabled = btnSave.Enabled || m_currentSection.IsUpdated || m_currentSection.IsAdded || m_currentSection.IsDeleted;
            }
        }

        /// <summary>
        /// Saves the whole collection, not just the current section, and disables Save. With
        /// Sections null it only disables the button.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (Sections != null)
            {
                Sections.Save();
            }
            btnSave.Enabled = false;
        }

        /// <summary>
        /// Hands the current section to OnLoadCurrentSection subscribers. The chain needs at least
        /// two manholes and one pipe; otherwise a warning is shown and no event is raised.
        /// </summary>
        private void btnLoadToProfile_Click(object sender, EventArgs e)
        {
            if (m_currentSection == null)
                return;

            if (m_currentSection.SectionContent.Manholes.Count > 1
                && m_currentSection.SectionContent.Pipes.Count > 0)
            {
                // An enabled Save button only hints at changes, so the flags of every section are
                // checked again before asking the user.
                if (btnSave.Enabled) // check for changes
                {
                    bool anyDataChanged = false;

                    foreach (IFOGLongitudinalSection section in Sections)
                    {
                        if (section.IsAdded || section.IsDeleted || section.IsUpdated)
                        {
                            anyDataChanged = true;
                            break;
                        }
                    }

                    if (anyDataChanged)
                    {
                        DialogResult res = CommonUtils.ShowMessage(this, Resources.QUESTION_SECTION_DATA_CHANGED_UPDATE,
                                        Resources.QUESTION_CAPTION, MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                        // Application.DoEvents processes pending window messages after the message
                        // box closes and again after the save, before the event handlers run.
                        Application.DoEvents();

                        if (res == DialogResult.Yes)
                        {
                            // PerformClick runs btnSave_Click, which saves all sections and
                            // disables Save.
                            btnSave.PerformClick();
                            Application.DoEvents();
                        }
                    }
                }
                // Raised whether the user answered Yes, No, or was not asked.
                FireOnLoadCurrentSectionEvent(m_currentSection);
            }
            else
            {
                CommonUtils.ShowMessage(this, Resources.ERROR_PROFILE_CONVERTER_NO_OBJECT,
                    Resources.WARNING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Closes with a Cancel result without saving; values already pushed into section objects
        /// stay there unsaved.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Replaces the current section's content with the chain that ProfileConverter builds from
        /// the current selection. The chain is only accepted if it has at least two manholes and
        /// one pipe.
        /// </summary>
        private void btnLoadSelection_Click(object sender, EventArgs e)
        {
            if (m_currentSection == null || ProfileConverter == null)
                return;

            try
            {
                IFOGLongitudinalSectionContent sectionContent = ProfileConverter.GetSectionObjectBySelection();
                if (sectionContent.Manholes.Count > 1 && sectionContent.Pipes.Count > 0)
                {
                    m_currentSection.SectionContent = sectionContent;
                    LoadSectionContent();
                    btnSave.Enabled = btnSave.Enabled || m_currentSection.IsUpdated || m_currentSection.IsAdded || m_currentSection.IsDeleted;
                }
                else
                {
                    CommonUtils.ShowWarningMessage(this, Resources.ERROR_CANT_FIND_CONTENT);
                }
            }
            catch (ProfileDatasetConstructionException ex)
            {
                // A ProfileDatasetConstructionException can ask to show only its message. Any
                // other exception is shown in full, with its stack trace.
                CommonUtils.ShowErrorMessage(this, ex.ShowWithoutDetails ? ex.Message : ex.ToString());
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        /// <summary>
        /// Lists the chain as alternating entries M0, P0, M1, P1, ... ending with the last manhole.
        /// Manhole i sits at index 2i and pipe i at 2i+1, so three manholes and two pipes give five
        /// entries. The trim handlers rely on this layout to map a selected index back to list
        /// positions.
        /// </summary>
        private void LoadSectionContent()
        {
            ltbSectionContent.BeginUpdate();
            try
            {
                ltbSectionContent.Items.Clear();
                if (m_currentSection != null)
                {
                    IFOGLongitudinalSectionContent sectionContent = m_currentSection.SectionContent;

                    if (sectionContent != null && sectionContent.Manholes.Count > 1)
                    {
                        // Reads Pipes[i] for every manhole but the last, so it needs at least
                        // Manholes.Count - 1 pipes. An exception is swallowed below and leaves the
                        // entries added so far.
                        for (int i = 0; i < sectionContent.Manholes.Count - 1; i++)
                        {
                            ltbSectionContent.Items.Add(string.Format(ManholeIDFormat, sectionContent.Manholes[i]));
                            ltbSectionContent.Items.Add(string.Format(PIPE_ID_FORMAT, sectionContent.Pipes[i]));
                        }

                        ltbSectionContent.Items.Add(string.Format(ManholeIDFormat, sectionContent.Manholes[sectionContent.Manholes.Count - 1]));
                    }
                    else
                    {
                        // Content with fewer than two manholes shows a single placeholder entry
                        // instead of a chain.
                        ltbSectionContent.Items.Add(Resources.EMPTY);
                    }
                }
            }
            catch (Exception)
            {

            }
            
            // EndUpdate sits after the try, so it runs even when filling failed.
            ltbSectionContent.EndUpdate();
            if (ltbSectionContent.Items.Count > 0)
            {
                ltbSectionContent.SelectedIndex = 0;
            }

            // Trimming is offered only for at least three manholes and two pipes, since each trim
            // keeps at least two manholes and one pipe.
            btnDeleteAfter.Enabled = btnDeleteBefore.Enabled = m_currentSection != null && m_currentSection.SectionContent != null && m_currentSection.SectionContent.Manholes.Count > 2 && m_currentSection.SectionContent.Pipes.Count > 1;
        }

        /// <summary>
        /// Removes everything after the selected entry. A selected manhole stays as the chain's
        /// end; a selected pipe stays together with the manhole that closes it.
        /// </summary>
        private void btnDeleteAfter_Click(object sender, EventArgs e)
        {
            // Four or more entries means at least three manholes (five entries); shorter chains
            // cannot be cut.
            if (m_currentSection == null || ltbSectionContent.Items.Count <= 3)
                return;

            int selectedIndex = ltbSectionContent.SelectedIndex;
            if (selectedIndex < 0)
                return;

            IFOGLongitudinalSectionContent sectionContent = m_currentSection.SectionContent;
            // The casts require Manholes and Pipes to be List<string> instances and otherwise
            // throw InvalidCastException here, outside the try. The lists are trimmed in place and
            // then copied into a new content object assigned to the section.
            List<string> manholes = (List<string>)sectionContent.Manholes;
            List<string> pipes = (List<string>)sectionContent.Pipes;

            try
            {
                // removeIndex is the index of the last manhole kept. With M0 P0 M1 P1 M2 P2 M3,
                // index 2 (M1) gives 1 and keeps M0 P0 M1, and index 3 (P1) gives 1+1=2 and keeps
                // M0 P0 M1 P1 M2. Index 0 (M0) is treated like P0 and gives 1, so one pipe always
                // remains.
                int removeIndex = selectedIndex == 0 ? 1 : selectedIndex / 2;
                if (selectedIndex % 2 != 0)
                    removeIndex++;

                // Selecting the last manhole, index 6, gives removeIndex 3, which equals Count -
                // 1; nothing follows it, so an info message is shown.
                if (removeIndex < manholes.Count - 1)
                {
                    // Keeps manholes 0 to removeIndex and pipes 0 to removeIndex-1, one pipe fewer
                    // than manholes.
                    manholes.RemoveRange(removeIndex + 1, manholes.Count - (removeIndex + 1));
                    pipes.RemoveRange(removeIndex, pipes.Count - (removeIndex));

                    IFOGLongitudinalSectionContent newSectionContent = new FOGLongitudinalSectionObject();
                    ((List<string>)newSectionContent.Manholes).AddRange(manholes);
                    ((List<string>)newSectionContent.Pipes).AddRange(pipes);

                    m_currentSection.SectionContent = newSectionContent;

                    LoadSectionContent();
                    btnSave.Enabled = true;
                }
                else
                {
                    CommonUtils.ShowInfoMessage(this, Resources.NO_CHAIN_AFTER);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Removes everything before the selected entry. Indexes 0 and 1, the first manhole and
        /// first pipe, have nothing before them to drop, so they show an info message.
        /// </summary>
        private void btnDeleteBefore_Click(object sender, EventArgs e)
        {
            if (m_currentSection == null || ltbSectionContent.Items.Count <= 3)
                return;

            int selectedIndex = ltbSectionContent.SelectedIndex;
            if (selectedIndex > 1)  // there are two elements to remove at minimum
            {
                IFOGLongitudinalSectionContent sectionContent = m_currentSection.SectionContent;
                List<string> manholes = (List<string>)sectionContent.Manholes;
                List<string> pipes = (List<string>)sectionContent.Pipes;

                try
                {
                    // removeIndex counts manholes dropped from the front. With M0 P0 M1 P1 M2 P2
                    // M3, index 2 (M1) or 3 (P1) gives 1 and leaves M1 P1 M2 P2 M3, and index 5
                    // (P2) gives 2 and leaves M2 P2 M3.
                    int removeIndex = selectedIndex / 2;

                    if (removeIndex < manholes.Count)
                    {
                        // For the last manhole, index 6 gives 3, equal to Count - 1. Removing only
                        // 2 keeps M2 P2 M3, so the chain still has one pipe.
                        if (removeIndex == manholes.Count - 1)
                        {
                            manholes.RemoveRange(0, removeIndex - 1);
                            pipes.RemoveRange(0, removeIndex - 1);
                        }
                        else
                        {
                            manholes.RemoveRange(0, removeIndex);
                            pipes.RemoveRange(0, removeIndex);
                        }

                        IFOGLongitudinalSectionContent newSectionContent = new FOGLongitudinalSectionObject();
                        ((List<string>)newSectionContent.Manholes).AddRange(manholes);
                        ((List<string>)newSectionContent.Pipes).AddRange(pipes);

                        m_currentSection.SectionContent = newSectionContent;

                        LoadSectionContent();
                        btnSave.Enabled = true;
                    }
                }
                catch (Exception)
                {

                }
            }
            else
            {
                CommonUtils.ShowMessage(this, Resources.NO_CHAIN_BEFORE,
                    Resources.INFORMATION_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        #endregion
    }
}

/*
 * Import dialog that collects one or more existing files, an update option and, when enabled, a
 * name for the new series. Files come from the file dialog or from typed text, but cmdOK_Click
 * reparses the text box before accepting, so the text is what counts. The dialog starts with
 * DialogResult Cancel and only reaches OK once every file exists and, with the name field shown,
 * the name is non-empty and any series of that name has been deleted with the user's consent. The
 * caller then reads FileNames, FilterIndex, DatensatzName and UpdateRegenschreiber.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;

using Evdania.Business.Framework;
using Evdania.Extran.Data.DataObjects;
using Evdania.Gui.Controls;

namespace PelraRo
{
    public partial class FrmRegenImport : Form
    {
        /// <summary>
        /// In this parameterless form the name field is hidden and there is no system, so the name
        /// checks in cmdOK_Click are skipped.
        /// </summary>
        public FrmRegenImport()
            : base()
        {
            InitializeComponent();   
            // Closing any way other than through cmdOK_Click leaves Cancel as the result.
            this.DialogResult = DialogResult.Cancel;
            m_bShowNameField = false;
        }
        public FrmRegenImport( bool bShowNameField, EvdaniaSystem system )
            : base()
        {
            InitializeComponent();
            this.DialogResult = DialogResult.Cancel;
            m_bShowNameField = bShowNameField;
            m_system = system;
        }

        private void cmdDatei_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog openDlg = new OpenFileDialog();
            openDlg.CheckFileExists = true;
            openDlg.Multiselect = true;
            openDlg.Filter = Properties.Resource.FilterRegenImport;

            if (openDlg.ShowDialog() == DialogResult.OK)
            {
                if (openDlg.FileNames == null )
                {
                    this.txtDateiname.Text = openDlg.FileName;
                }
                else if ( openDlg.FileNames.Length == 1 )
                {
                    this.txtDateiname.Text = openDlg.FileName;
                    m_FileNames = new String[] { openDlg.FileName };
                }
                else
                {
                    // Several files are joined with a ';' after each one, for example
                    // "a.txt;b.txt;", which ParseTextField splits back apart.
                    this.txtDateiname.Text = String.Empty;
                    m_FileNames = openDlg.FileNames;
                    foreach (string filename in m_FileNames)
                    {
                        this.txtDateiname.Text += filename + ";";
                    }
                }

                m_FilterIndex = openDlg.FilterIndex;

                // FilterIndex is 1-based; with the second filter the checkbox is cleared and
                // disabled, while with any other filter it is re-enabled but keeps its state.
                if (openDlg.FilterIndex == 2)
                {
                    this.chkRegenschreiberUpdate.Checked = this.chkRegenschreiberUpdate.Enabled = false;
                }
                else
                {
                    this.chkRegenschreiberUpdate.Enabled = true;
                }
            }
        }

        public int FilterIndex
        {
            get
            {
                return m_FilterIndex;
            }
        }

        public string DatensatzName
        {
            get
            {
                return this.txtName.Text;
            }
        }
 
        public DialogResult DlgResult
        {
            get
            {
                return this.DialogResult;
            }
        }

        public bool UpdateRegenschreiber
        {
            get
            {
                return this.chkRegenschreiberUpdate.Checked;
            }
        }
        public String[] FileNames
        {
            get
            {
                return m_FileNames;
            }
        }

        private String[] ParseTextField()
        {
            // Empty pieces from a trailing or doubled ';' are dropped, so "a;;b;" yields a and b;
            // whitespace is kept, so " a" stays as typed.
            String[] fileNames = txtDateiname.Text.Split(';');

            List<String> list = new List<string>();

            foreach (String filename in fileNames)
            {
                if (!String.IsNullOrEmpty(filename))
                {
                    list.Add(filename);
                }
            }

            return list.ToArray();
        }
 
        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            if (txtDateiname.Text == String.Empty)
            {
                MessageBox.Show(this, Properties.Resource.DateiNameFehlt, String.Empty);
                return;
            }

            // This replaces the names from the file dialog, so edits to the text box win.
            m_FileNames = ParseTextField();

            foreach (string filename in m_FileNames)
            {
                if (!File.Exists(filename))
                {
                    MessageBox.Show(this, String.Format(Properties.Resource.DateiExistsNot, filename), String.Empty);
                    return;
                }
            }


            if (m_bShowNameField && txtName.Text == String.Empty)
            {
                MessageBox.Show(this, Properties.Resource.NameFehlt, String.Empty);
                return;
            }

            if (m_bShowNameField && m_system != null)
            {
                RegenreiheDO tmpDO = m_system.GetByName<RegenreiheDO>(this.txtName.Text, false);
                if (tmpDO != null)
                {
                    // Name für Regenreihe ist schon vergeben       
                    DialogResult result = MessageBox.Show(this, String.Format(Properties.Resource.NameExistiertSchon, txtName.Text), String.Empty, MessageBoxButtons.YesNo);
                    // Answering No keeps the dialog open so that another name can be entered.
                    if (result == DialogResult.No)
                    {
                        return;
                    }
                    try
                    {
                        // An existing series with that name is deleted here, before the dialog
                        // returns OK; if deletion throws, the message is shown and the dialog
                        // stays open.
                        m_system.Delete(tmpDO);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, ex.Message, String.Empty);
                        return;
                    }
                }
            }

            // Setting DialogResult on a modally shown form closes it.
            this.DialogResult = DialogResult.OK;
        }

        private void FrmRegenImport_Load(object sender, EventArgs e)
        {
            // The name label and field are shown only when the form was created with
            // bShowNameField, and in that mode the checkbox also gets a different caption.
            this.txtName.Visible = m_bShowNameField;
            this.lblName.Visible = m_bShowNameField;
            if (m_bShowNameField)
            {
                this.chkRegenschreiberUpdate.Text = Properties.Resource.RegenschreiberErstellen;
            }
        }

        private void cmdHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(EvdaniaHelp.SecretHelpParentWindow, EvdaniaHelp.HelpFile, HelpNavigator.TopicId, EvdaniaHelpTopicId_HystemExtran.RegendateiImportieren);
        }

        private void txtDateiname_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }
    }
}

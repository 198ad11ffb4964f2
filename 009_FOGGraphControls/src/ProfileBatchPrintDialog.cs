/*
 * Lets the user pick longitudinal sections and an existing output folder for a batch export, then
 * hands the choice back through SectionsToBatch and OutputDirectory. The caller sets SmartTexts
 * and then LongitudinalSections before showing the dialog. The LongitudinalSections setter fills
 * the grid, with each row keeping its section in Tag, and OnLoad lists the smart texts as labels.
 * Pressing OK copies the selected rows and the folder out, and the dialog stays open until both
 * are valid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.GraphControls
{
	internal partial class ProfileBatchPrintDialog : StandardGraphDialog
	{
		public ProfileBatchPrintDialog()
		{
			InitializeComponent();
			DialogHelpCode = FogHelpCodes.BatchProfilePrintAndExportElementAndGraphicsLayoutPrintCommand;
		}

		private IFOGLongitudinalSectionCollection m_longitudinalSections;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IFOGLongitudinalSectionCollection LongitudinalSections
		{
			get { return m_longitudinalSections; }
			// Assigning sections rebuilds the grid and resets the folder box to the user's
			// Personal folder, so any folder set earlier is replaced.
			set
			{
				m_longitudinalSections = value;
				FillSectionsList(m_longitudinalSections);
				txtOutputDirectory.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}
		}
		/// <summary>
		/// Must be assigned before the form loads, because OnLoad reads its Count.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IList<ProfilePrintSmartText> SmartTexts { private get; set; }

		/// <summary>
		/// Null until OK is pressed. Each OK press rebuilds it from the rows selected at that
		/// moment, in grid order.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public List<IFOGLongitudinalSection> SectionsToBatch { get; private set; }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string OutputDirectory { get; private set; }

		/// <summary>
		/// Null or empty input leaves the grid cleared and empty.
		/// </summary>
		private void FillSectionsList(ICollection<IFOGLongitudinalSection> longitudinalSections)
		{
			dgvProfiles.Rows.Clear();
			if (longitudinalSections == null || longitudinalSections.Count == 0)
				return;

			foreach (var section in longitudinalSections)
				AddSectionToDataGrid(section);
		}

		/// <summary>
		/// The section object is kept in the row's Tag, so selected rows map back to sections
		/// directly rather than by name.
		/// </summary>
		private DataGridViewRow AddSectionToDataGrid(IFOGLongitudinalSection section)
		{
			DataGridViewRow row = new DataGridViewRow();
			row.CreateCells(dgvProfiles);
			row.SetValues(section.Name);
			SetAssociatedSection(row, section);
			dgvProfiles.Rows.Add(row);
			return row;
		}
		private static IFOGLongitudinalSection GetAssociatedSection(DataGridViewRow gridRow)
		{
			return gridRow.Tag as IFOGLongitudinalSection;
		}

		private static void SetAssociatedSection(DataGridViewRow gridRow, IFOGLongitudinalSection section)
		{
			gridRow.Tag = section;
		}

		private void CollectDialogOutputs()
		{
			SectionsToBatch = new List<IFOGLongitudinalSection>();
			// Grid selection alone marks a row for the batch. The Select all and Deselect all tool
			// strip buttons only change that selection.
			foreach (DataGridViewRow row in dgvProfiles.Rows)
			{
				if (row.Selected)
					SectionsToBatch.Add(GetAssociatedSection(row));
			}

			OutputDirectory = txtOutputDirectory.Text;
		}

		private static readonly Size SMART_LABEL_SIZE = new Size(230, 60);
		private static readonly Point SMART_LABEL_POINT = new Point(12, 80);

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			for (int i = 0; i < SmartTexts.Count; i++)
			{
				// Labels stack downward with a 10% gap, at Y = 80 + (int)(i*60*1.1): i=0 gives 80,
				// i=1 gives 146, i=2 gives 212.
				Label label = new Label{
						Name = "Smart"+i,
						Size = SMART_LABEL_SIZE,
						Location = new Point(SMART_LABEL_POINT.X, SMART_LABEL_POINT.Y + (int)(i*SMART_LABEL_SIZE.Height*1.1)),
						Text = string.Format("{0} - {1}", SmartTexts[i].SmartElementName, SmartTexts[i].Description)
					};
				gbSmartNames.Controls.Add(label);
			}
		}

		private void btnSelectAll_Click(object sender, EventArgs e)
		{
			dgvProfiles.SelectAll();
		}

		private void btnDecelectAll_Click(object sender, EventArgs e)
		{
			dgvProfiles.ClearSelection();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			CollectDialogOutputs();
			// Sections are checked before the folder, so an empty selection is reported first.
			if (SectionsToBatch.Count == 0)
			{
				CommonUtils.ShowWarningMessage(this, Resources.NO_SECTIONS_SELECTED_FOR_BATCH_PRINT);
				// The OK button's DialogResult would close the form; setting None here keeps it
				// open so the user can correct the choice.
				DialogResult = DialogResult.None;
				return;
			}

			// Only an existing folder passes; this method never creates one.
			if (!Directory.Exists(OutputDirectory))
			{
				CommonUtils.ShowWarningMessage(this, Resources.OUTPUT_BATCH_EXPORT_PATH_IS_INVALID);
				DialogResult = DialogResult.None;
				return;
			}
			
			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			ShowHelp();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}

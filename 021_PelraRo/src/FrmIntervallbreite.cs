/*
 * Lets the user pick an interval width from a fixed set of values. On Load the combo box is filled
 * with ComboObjectIntervall items, labelled with the unit that BaseEntity reports for the
 * Intervallbreite field, and the width passed to the constructor is preselected. After OK the
 * caller reads the choice through GetIntervallbreite.
 */
using System;
using System.Windows.Forms;

using Evdania.Extran.Data.DataObjects;
using Evdania.Business.Framework;

namespace PelraRo
{
	public partial class FrmIntervallbreite : System.Windows.Forms.Form
	{
		private void FrmIntervallbreite_Load(object sender, System.EventArgs e)
		{
            FillCombo();
		}
		private void FillCombo()
		{
            string strEinheit = BaseEntity.GetUnit<RegenreiheDO>("Intervallbreite");
            string strEinheit2 = "h";

            // There are fourteen fixed widths, and a width outside this set can be neither chosen
            // nor preselected.
            cmbIntervall.Items.Add(new ComboObjectIntervall(1, strEinheit, strEinheit2));
            cmbIntervall.Items.Add(new ComboObjectIntervall(2, strEinheit, strEinheit2));
            cmbIntervall.Items.Add(new ComboObjectIntervall(3, strEinheit, strEinheit2));
            cmbIntervall.Items.Add(new ComboObjectIntervall(5, strEinheit, strEinheit2));
            cmbIntervall.Items.Add(new ComboObjectIntervall(10, strEinheit, strEinheit2));
            cmbIntervall.Items.Add(new ComboObjectIntervall(15, strEinheit, strEinheit2));
            cmbIntervall.Items.Add(new ComboObjectIntervall(20, strEinheit, strEinheit2));
            cmbIntervall.Items.Add(new ComboObjectIntervall(30, strEinheit, strEinheit2));
            cmbIntervall.Items.Add(new ComboObjectIntervall(60, strEinheit, strEinheit2));
            cmbIntervall.Items.Add(new ComboObjectIntervall(180, strEinheit, strEinheit2));
            cmbIntervall.Items.Add(new ComboObjectIntervall(240, strEinheit, strEinheit2));
            cmbIntervall.Items.Add(new ComboObjectIntervall(360, strEinheit, strEinheit2));
            cmbIntervall.Items.Add(new ComboObjectIntervall(720, strEinheit, strEinheit2));
            cmbIntervall.Items.Add(new ComboObjectIntervall(1440, strEinheit, strEinheit2));

            cmbIntervall.DisplayMember = "DisplayName";
            cmbIntervall.ValueMember = "Intervall";

            // This runs after the items exist, because the preselection searches them.
            SetOldIntervall();
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

        private void SetOldIntervall()
        {
            // Index 3 holds width 5 and is the fallback when the old width is not in the list; for
            // example, an old width of 7 selects 5.
            int iOldIndex = 3;
            
            for (int i = 0; i < cmbIntervall.Items.Count; i++)
            {
                if (((ComboObjectIntervall)cmbIntervall.Items[i]).Intervall == m_iOldIntervall)
                {
                    iOldIndex = i;
                }
            }

            this.cmbIntervall.SelectedIndex = iOldIndex;
        }

		public int GetIntervallbreite()
		{
            // A selection is required, and SetOldIntervall makes one during Load; before Load,
            // SelectedIndex is -1 and the indexer throws.
            return ((ComboObjectIntervall)cmbIntervall.Items[cmbIntervall.SelectedIndex]).Intervall;
		}

		private void cmdOk_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
    }

    /// <summary>
    /// Combo item that pairs a width with its label; widths of 60 or more also show the width
    /// divided by 60 with the unit "h".
    /// </summary>
    class ComboObjectIntervall
    {
        private int m_iIntervall;
        private string m_strDisplayName;

        public ComboObjectIntervall(int iIntervall, string strEinheit, string strEinheit2)
        {
            m_iIntervall = iIntervall;

            if (iIntervall >= 60)
            {
                // This is integer division: 180 gives "180 <unit> / 3 h", and 90 would show 1 h,
                // but every listed width of 60 or more is a multiple of 60.
                m_strDisplayName = String.Format("{0} {1} / {2} {3}", iIntervall, strEinheit, iIntervall / 60, strEinheit2);    
            }
            else
            {
                m_strDisplayName = String.Format("{0} {1}", iIntervall, strEinheit);
            }
        }

        public int Intervall
        {
            get
            {
                return m_iIntervall;
            }
        }

        public string DisplayName
        {
            get
            {
                return m_strDisplayName;
            }
        }
    }
}

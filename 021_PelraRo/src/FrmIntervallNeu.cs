/*
 * Dialog that collects a number and a timestamp, and only closes with OK once the number parses
 * and the list given to the constructor accepts the timestamp for the stored interval; callers
 * then read Wert and Zeitpunkt.
 */
using System;
using System.Windows.Forms;

namespace PelraRo
{
	public partial class FrmIntervallNeu : System.Windows.Forms.Form
	{
		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Each failed check shows a message and keeps the dialog open.
		/// </summary>
		private void cmdOk_Click(object sender, System.EventArgs e)
		{
            if (String.IsNullOrEmpty(txtWert.Text))
            {
                MessageBox.Show(this, Properties.Resource.ZahlEingeben);
                return;
            }

            double dTest;
            if (!double.TryParse(txtWert.Text, out dTest))
            {
                MessageBox.Show(this, Properties.Resource.ZahlEingeben);
                return;
            }

            if (!m_list.Test(m_iIntervall, (DateTime)dtpZeitpunkt.Value))
            {
                MessageBox.Show(this, Properties.Resource.GanzzahligesViefaches);
                return;
            }

            if (!m_list.CanAddNew((DateTime)dtpZeitpunkt.Value, m_iIntervall))
            {
                MessageBox.Show(this, Properties.Resource.EinfuegenNichtMoeglichExistSchon);
                return;
            }

            this.DialogResult = DialogResult.OK;
			this.Close();
		}


		public double Wert
		{
			get { 
                // Read this only after OK, since double.Parse throws on text that does not parse;
                // 3.456 rounds to 3.46.
                return Math.Round(double.Parse(this.txtWert.Text), 2);
            }
		}

		public DateTime Zeitpunkt
		{
			get 
            {
                DateTime dtZeitpunkt = ((DateTime)dtpZeitpunkt.Value);
                // Seconds and milliseconds are dropped: 10:15:42 becomes 10:15:00.
                return new DateTime(dtZeitpunkt.Year, dtZeitpunkt.Month, dtZeitpunkt.Day, dtZeitpunkt.Hour, dtZeitpunkt.Minute, 0);
            }
            set
            {
                dtpZeitpunkt.Value = value;
            }
		}
	}
}

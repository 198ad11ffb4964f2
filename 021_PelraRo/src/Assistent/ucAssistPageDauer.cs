/*
 * Wizard page for choosing a start and end time and an interval width, which shows the resulting
 * duration in minutes and the number of whole intervals, and validates the choice before moving
 * on. Load fills the interval combo box. Changes to the date pickers strip seconds and then call
 * CalcDauer, which writes duration and count into read-only text boxes. Dauer and AnzahlIntervalle
 * parse those text boxes back, so they reflect the last CalcDauer run. Next moves to the
 * distribution page only when Check passes, and Previous returns to the start page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PelraRo.Properties;

namespace PelraRo.Assistent
{
    /// <summary>
    /// The ucAssistPageDauer represents the second step of the assistent (parts of the initialization)
    /// </summary>    
    public partial class ucAssistPageDauer : ucPageBase
    {
        /// <summary>
        /// True only while Load binds and preselects the combo box, so the SelectedIndexChanged
        /// events raised during binding return before calling CalcDauer.
        /// </summary>
        private bool m_bOnInit;

        /// <summary>
        /// Initializes a new instance of the <see cref="ucAssistPageDauer"/> class.
        /// </summary>
        public ucAssistPageDauer()
        {
            InitializeComponent();
        }

        private void ucAssistPageDauer_Load(object sender, EventArgs e)
        {
            m_bOnInit = true;
            string sMin = "min";
            string sH = "h";
            // initialize comboboxes
            List<ComboObjectIntervall> intervalleList = new List<ComboObjectIntervall>();
            intervalleList.Add(new ComboObjectIntervall(1, sMin, sH));
            intervalleList.Add(new ComboObjectIntervall(2, sMin, sH));
            intervalleList.Add(new ComboObjectIntervall(3, sMin, sH));
            intervalleList.Add(new ComboObjectIntervall(5, sMin, sH));
            intervalleList.Add(new ComboObjectIntervall(10, sMin, sH));
            intervalleList.Add(new ComboObjectIntervall(15, sMin, sH));
            intervalleList.Add(new ComboObjectIntervall(20, sMin, sH));
            intervalleList.Add(new ComboObjectIntervall(30, sMin, sH));
            intervalleList.Add(new ComboObjectIntervall(60, sMin, sH));
            intervalleList.Add(new ComboObjectIntervall(180, sMin, sH));
            intervalleList.Add(new ComboObjectIntervall(240, sMin, sH));
            intervalleList.Add(new ComboObjectIntervall(360, sMin, sH));
            intervalleList.Add(new ComboObjectIntervall(720, sMin, sH));
            intervalleList.Add(new ComboObjectIntervall(1440, sMin, sH));
            // DisplayMember and ValueMember make SelectedValue return each entry's Intervall
            // number, which Check, CalcDauer and IntervallBreite cast to int.
            cmbIntervall.DataSource = intervalleList;
            cmbIntervall.DisplayMember = "DisplayName";
            cmbIntervall.ValueMember = "Intervall";
            // Index 3 preselects the 5-minute entry while the flag is still set, so no
            // recalculation happens here.
            cmbIntervall.SelectedIndex = 3;
            m_bOnInit = false;
          }

        /// <summary>
        /// Checks this instance.
        /// </summary>
        /// <returns></returns>
        protected override bool Check()
        {
          // The tests run in a fixed order, and each one that fails shows its message and returns
          // false, so only the first problem is reported.
          DateTime minTime = new DateTime(1900, 1, 1);
          if (dtpAnfang.Value < minTime)
          {
           System.Windows.Forms.MessageBox.Show(this, Resource.BeginKleiner190011, string.Empty);
            return false;
          }

          // Equal start and end times are rejected too, so a valid range is at least one minute
          // long once seconds are stripped.
          if (dtpAnfang.Value >= dtpEnde.Value)
          {
            MessageBox.Show(this, Resource.BeginGroesserEnde, string.Empty);
            return false;
          }

          // check cmbox
          if (string.IsNullOrEmpty(cmbIntervall.Text))
          {
            MessageBox.Show(this, Resource.IntervallbreiteSetzen);
            return false;
          }

          // stimmt die Regenlänge zur Zeitschritt-Auflösung?
          if (!Helper.CheckRegenbegin(dtpAnfang.Value, (int)cmbIntervall.SelectedValue))
          {
            MessageBox.Show(this, Resource.GanzzahligesViefaches + Helper.ENDL +
              Resource.KorrigierenAnfangszeitraums, string.Empty);
            return false;
          }

          // ist die Menge Regen durch die eingegebene Auflösung teilbar
          if (!Helper.CheckRegendauer(dtpAnfang.Value, dtpEnde.Value, (int)cmbIntervall.SelectedValue))
          {
            MessageBox.Show(this, Resource.AssistentDauerRest, string.Empty);
            return false;
          }
          return true;
        }

        /// <summary>
        /// Switches to next page.
        /// </summary>
        /// <returns></returns>
        public override bool Next()
        {
            // A failed Check keeps the wizard on this page.
            if (!Check()) return false;
            ShowPage(s_form.PageVerteilung);
          return true;
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // texte setzen
            s_form.Anweisung = Resource.AnweisungPageDauer;
            s_form.Titel = Resource.TitelPageDauer;
            // buttons freigeben
            s_form.PrevButton.Enabled = true;
            
            // This also covers a reversed or zero-length range. It resets the range to one hour
            // starting at the current full hour, so at 14:37 the range becomes 14:00 to 15:00.
            // Assigning the values raises ValueChanged, which recalculates duration and count.
            if ((dtpEnde.Value - dtpAnfang.Value).TotalMinutes < 1)
            {
                DateTime now = DateTime.Now;
                dtpAnfang.Value = new DateTime(now.Year,now.Month,now.Day,now.Hour,0,0);
                dtpEnde.Value = dtpAnfang.Value + new TimeSpan(1, 0,0);
            }
        }

        /// <summary>
        /// Switches to previous page.
        /// </summary>
        /// <returns></returns>
        public override bool Previous()
        {
            RestoreButtonStates();
            ShowPage(s_form.PageStart);
            return true;
        }

        private void dtpAnfang_ValueChanged(object sender, EventArgs e)
        {
            CorectTimeValues(dtpAnfang);
            CalcDauer();
        }

        private void dtpEnde_ValueChanged(object sender, EventArgs e)
        {
            CorectTimeValues(dtpEnde);
            CalcDauer();
        }

        /// <summary>
        /// This assignment raises ValueChanged again, and the nested call stops because Second is
        /// now 0. The test checks only Second, so milliseconds remain unless the seconds were also
        /// nonzero.
        /// </summary>
        private void CorectTimeValues(DateTimePicker dtp)
        {
            DateTime dtValue = dtp.Value;
            if (dtValue.Second > 0)
            {
                dtp.Value = new DateTime(dtp.Value.Year, dtp.Value.Month, dtp.Value.Day,
                                           dtp.Value.Hour, dtp.Value.Minute, 0);
            }
        }

        /// <summary>
        /// TotalMinutes is truncated to int before integer division. For example, 10:00 to 11:30
        /// gives 90 minutes, which is 6 values at 15 minutes and 4 values at 20 minutes, with the
        /// remainder dropped.
        /// </summary>
        private void CalcDauer()
        {
            var ts = dtpEnde.Value.Subtract(dtpAnfang.Value);
            // The duration is negative when the end is before the start. It is formatted with the
            // current culture, and Dauer parses it back the same way.
            txtDauer.Text = ts.TotalMinutes.ToString();
            
            if ((int)cmbIntervall.SelectedValue != 0)
            {
                txtAnzahlwerte.Text = ((int)(ts.TotalMinutes) / ((int)cmbIntervall.SelectedValue)).ToString();
            }
            else
            {
                txtAnzahlwerte.Text = "n. A.";
            }
        }

        /// <summary>
        /// Gets the duration.
        /// </summary>
        public double Dauer
        {
          get
          {
            // This reads the text last written by CalcDauer, not the pickers themselves.
            return double.Parse(txtDauer.Text);
          }
        }

        /// <summary>
        /// Gets the anfang zeitraum.
        /// </summary>
        public DateTime AnfangZeitraum
        {
          get
          {
            return dtpAnfang.Value;
          }
        }
        /// <summary>
        /// Gets the ende zeitraum.
        /// </summary>
        public DateTime EndeZeitraum
        {
          get
          {
            return dtpEnde.Value;
          }
        }
        /// <summary>
        /// Gets the intervall breite.
        /// </summary>
        public int IntervallBreite
        {
          get
          {
            // The value is the Intervall number of the selected entry, in minutes, as listed in
            // Load.
            return (int)cmbIntervall.SelectedValue;
          }
        }

        /// <summary>
        /// Gets the anzahl intervalle.
        /// </summary>
        public int AnzahlIntervalle
        {
          get 
          { 
            // This parses the count text written by CalcDauer.
            return int.Parse(txtAnzahlwerte.Text);
          }
        }

        private void cmbIntervall_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Outside Load, a changed interval width recomputes the value count for the current
            // range.
            if (m_bOnInit) return;
            CalcDauer();
        }
    }
}

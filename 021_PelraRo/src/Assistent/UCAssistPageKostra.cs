/*
 * A wizard page that collects twelve numbers in two rows, T1 and T100, each over six durations
 * from 15 min to 72 std. Init fills the combo with the KostraDO list from ExtranSystem, rebuilds
 * the text box list, reads the duration from the duration page and enables only the first few
 * boxes of each row. The copy button fills the enabled boxes from the selected KostraDO by
 * reflection, and the import button reads data and refills the combo. Next runs three checks
 * before moving on: numeric, filled and rising. Getwerte hands the values out as one flat array.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Evdania.Extran.Data.DataObjects;
using PelraRo.Properties;

namespace PelraRo.Assistent
{
    public partial class ucAssistPageKostra : ucPageBase
    {
        #region Membervariablen

        /// <summary>
        /// All twelve value boxes, T1 row first, then T100 row. GetTextBox and the checks search
        /// only this list, so a box left out here is never found or validated.
        /// </summary>
        List<TextBox> TbListe;
        /// <summary>
        /// Duration read from the duration page by SetDauer. DisableAlle uses it to decide how many
        /// boxes per row are enabled.
        /// </summary>
        int m_iDauer;

        #endregion Membervariablen

        #region Konstruktoren

        public ucAssistPageKostra()
        {
            InitializeComponent();
            // Filled here so GetTextBox works before Init, which fills the list again.
            FillTbList();
        }

        private void ucAssistPageKostra_Load(object sender, EventArgs e)
        {
        }

        private void SetDauer()
        {
            try
            {
                // The cast to int drops any fraction. If this throws, the message is shown and
                // m_iDauer keeps its old value, 0 on first use.
                m_iDauer = (int) s_form.PageDauer.Dauer;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
        }

        private void DisableAlle()
        {
            var t1 = new List<TextBox>();
            var t100 = new List<TextBox>();

            // Values up to 60 map straight to "min" box names. Larger ones are divided by 60 for
            // "std" names, e.g. 720 becomes txtT1D12std.
            int[] aiIndexe = {15, 60, 720, 1440, 2880, 4320};

            foreach (int iIndex in aiIndexe)
            {
                if (iIndex <= 60)
                {
                    t1.Add(GetTextBox(string.Format("txtT1D{0}min", iIndex)));
                    t100.Add(GetTextBox(string.Format("txtT100D{0}min", iIndex)));
                }
                else
                {
                    t1.Add(GetTextBox(string.Format("txtT1D{0}std", (iIndex/60))));
                    t100.Add(GetTextBox(string.Format("txtT100D{0}std", (iIndex/60))));
                }
            }
            // Every box is disabled first, so only the count for the current duration ends up
            // enabled, even after an earlier Init with a longer duration.
            for (int i = 0; i < aiIndexe.Length; i++)
            {
                t1[i].Enabled = false;
                t100[i].Enabled = false;
            }
            // Example: Dauer 700 gives 3, so 15min, 60min and 12std are enabled in both rows.
            int iAnzahlDwdFelder = GetAnzahlDwdFelder(m_iDauer);
            for (int i = 0; i < iAnzahlDwdFelder; i++)
            {
                t1[i].Enabled = true;
                t100[i].Enabled = true;
            }
        }

        /// <summary>
        /// Returns how many boxes per row are enabled, always 2 to 6. Values from 5 to 60 give 2.
        /// Values below 5, including 0 and negatives, fall to the next test and give 3. Anything
        /// above 2880 gives 6; for example 1000 gives 4.
        /// </summary>
        private int GetAnzahlDwdFelder(int iDauer)
        {
            if ((iDauer >= 5) && (iDauer <= 60))
                return 2;
            if (iDauer <= 720)
                return 3;
            if (iDauer <= 1440)
                return 4;
            if (iDauer <= 2880)
                return 5;
            if (iDauer <= 4320)
                return 6;
            return 6;
        }

        /// <summary>
        /// Returns 12 values: T1 at indexes 0 to 5 in duration order, T100 at 6 to 11. Empty boxes
        /// leave 0. Disabled boxes are read too. Double.Parse uses the current culture and throws
        /// on non-numeric text, since no check is done here.
        /// </summary>
        public double[] Getwerte()
        {
            int[] aiIndexe = {15, 60, 720, 1440, 2880, 4320};
            double[] aX = new double[aiIndexe.Length*2];
            int i = 0;
            foreach (int iIndex in aiIndexe)
            {
                TextBox T1;
                TextBox T100;
                {
                    if (iIndex <= 60)
                    {
                        T1 = GetTextBox(string.Format("txtT1D{0}min", iIndex));
                        T100 = GetTextBox(string.Format("txtT100D{0}min", iIndex));
                    }
                    else
                    {
                        T1 = GetTextBox(string.Format("txtT1D{0}std", (iIndex/60)));
                        T100 = GetTextBox(string.Format("txtT100D{0}std", (iIndex/60)));
                    }
                }
                if (T1 != null && !T1.Text.Equals(string.Empty))
                {
                    aX[i] = Double.Parse(T1.Text);
                }
                if (T100 != null && !T100.Text.Equals(string.Empty))
                {
                    // The offset 6 equals the number of durations, so T100 values follow the T1
                    // block.
                    aX[i + 6] = Double.Parse(T100.Text);
                }
                i++;
            }
            return aX;
        }

        /// <summary>
        /// The order matters: the checks walk this list and stop at the first failing box.
        /// </summary>
        private void FillTbList()
        {
            TbListe = new List<TextBox>();
            TbListe.Add(txtT1D15min);
            TbListe.Add(txtT1D60min);
            TbListe.Add(txtT1D12std);
            TbListe.Add(txtT1D24std);
            TbListe.Add(txtT1D48std);
            TbListe.Add(txtT1D72std);
            TbListe.Add(txtT100D15min);
            TbListe.Add(txtT100D60min);
            TbListe.Add(txtT100D12std);
            TbListe.Add(txtT100D24std);
            TbListe.Add(txtT100D48std);
            TbListe.Add(txtT100D72std);
        }

        private void FillKostraCombo()
        {
            // DataSource is cleared before Items.Clear, because WinForms does not allow changing
            // Items while a DataSource is bound.
            cmbKostra.DataSource = null;
            cmbKostra.Items.Clear();
            List<KostraDO> vKostraDO = s_form.ExtranSystem.GetList<KostraDO>();
            List<ComboObject> comboList = new List<ComboObject>();
            foreach (KostraDO temp in vKostraDO)
            {
                // The KostraDO itself is stored as Value, so cmdKopieren can cast the selected
                // item back.
                comboList.Add(new ComboObject(temp, temp.Name));
            }

            cmbKostra.DataSource = comboList;
            cmbKostra.ValueMember = "Value";
            cmbKostra.DisplayMember = "DisplayName";
        }

        #endregion Konstruktoren

        #region Methoden

        /// <summary>
        /// Relies on KostraDO having a double property per box name without the "txt" prefix, e.g.
        /// T1D12std for txtT1D12std. Only enabled boxes are overwritten. Values are written with
        /// the current culture, matching the Parse calls used later.
        /// </summary>
        private void cmdKopieren_Click(object sender, EventArgs e)
        {
            if (cmbKostra.SelectedItem != null)
            {
                var v = (ComboObject) cmbKostra.SelectedItem;
                var k = (KostraDO) v.Value;
                Type t = k.GetType();
                int[] aiIndexe = {15, 60, 720, 1440, 2880, 4320};

                foreach (int iIndex in aiIndexe)
                {
                    PropertyInfo iInfo1;
                    PropertyInfo iInfo2;
                    TextBox T1;
                    TextBox T100;
                    {
                        if (iIndex <= 60)
                        {
                            iInfo1 = t.GetProperty(string.Format("T1D{0}min", iIndex));
                            iInfo2 = t.GetProperty(string.Format("T100D{0}min", iIndex));
                            T1 = GetTextBox(string.Format("txtT1D{0}min", iIndex));
                            T100 = GetTextBox(string.Format("txtT100D{0}min", iIndex));
                        }
                        else
                        {
                            iInfo1 = t.GetProperty(string.Format("T1D{0}std", (iIndex/60)));
                            iInfo2 = t.GetProperty(string.Format("T100D{0}std", (iIndex/60)));
                            T1 = GetTextBox(string.Format("txtT1D{0}std", (iIndex/60)));
                            T100 = GetTextBox(string.Format("txtT100D{0}std", (iIndex/60)));
                        }
                        if (T1 != null && T1.Enabled)
                        {
                            T1.Text = ((double)iInfo1.GetValue(k, null)).ToString();
                        }
                        if (T100!= null && T100.Enabled)
                        {
                            T100.Text = ((double)iInfo2.GetValue(k, null)).ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Linear search by control Name. Returns null when no box in TbListe has that name.
        /// </summary>
        private TextBox GetTextBox(string strName)
        {
            foreach (TextBox tb in TbListe)
            {
                if (tb.Name == strName)
                    return tb;
            }
            return null;
        }

        /// <summary>
        /// The combo is refilled only if Read succeeds. Any exception is shown as a message and the
        /// combo stays as it was.
        /// </summary>
        private void cmdImport_Click(object sender, EventArgs e)
        {
            var Import = new ImportKostraXml(s_form.ExtranSystem);

            try
            {
                Import.Read();
                FillKostraCombo();
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message);
            }
        }

        #endregion Methoden

        #region Vererbte Methoden

        /// <summary>
        /// The order is needed: DisableAlle uses both TbListe and m_iDauer, so it runs last.
        /// </summary>
        public override void Init()
        {
            base.Init();
            s_form.Anweisung = Resource.AnweisungPageKostra;
            s_form.Titel = Resource.TitelPageKostra;
            FillKostraCombo();
            FillTbList();
            SetDauer();
            DisableAlle();
        }

        /// <summary>
        /// A failed check keeps the wizard on this page; the message and focus are set by Check.
        /// </summary>
        public override bool Next()
        {
            if (!Check())
                return false;
            ShowPage(s_form.PageEnde);
            return true;
        }

        /// <summary>
        /// Goes back to the quantity page without any checks, so invalid input can stay in the
        /// boxes.
        /// </summary>
        public override bool Previous()
        {
            RestoreButtonStates();
            ShowPage(s_form.PageMenge);
            return true;
        }

        #endregion Vererbte Methoden

        #region Prüfung

        /// <summary>
        /// The checks run in this order and each stops at the first bad box, focusing it. The value
        /// check parses without TryParse, so it relies on the first two passing.
        /// </summary>
        private bool Check()
        {
            if (!CheckTextBoxesNumeric())
            {
                MessageBox.Show(this, Resource.ZahlEingeben, string.Empty);
                return false;
            }
            else if (!CheckTextBoxesSet())
            {
                MessageBox.Show(this, Resource.EingabeErforderlichFreigeschaltet, string.Empty);
                return false;
            }
            else if (!CheckTextBoxesValue())
            {
                MessageBox.Show(this, Resource.KostraWerteStrengMonoton);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Disabled boxes pass. Empty text also passes here, since emptiness is reported by
        /// CheckTextBoxesSet.
        /// </summary>
        private bool CheckTextBoxNumeric(TextBox tb)
        {
            if (!tb.Enabled)
                return true;
            if (!string.IsNullOrEmpty(tb.Text))
            {
                double d;
                bool b = double.TryParse(tb.Text, out d);
                if (!b)
                {
                    tb.Focus();
                    return false;
                }
            }
            return true;
        }

        private bool CheckTextBoxesNumeric()
        {
            foreach (TextBox tb in TbListe)
            {
                if (!CheckTextBoxNumeric(tb))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Only enabled boxes must hold text; disabled ones pass whatever they contain.
        /// </summary>
        private bool CheckTextBoxSet(TextBox tb)
        {
            if (!tb.Enabled)
                return true;
            if (string.IsNullOrEmpty(tb.Text))
            {
                tb.Focus();
                return false;
            }
            return true;
        }

        private bool CheckTextBoxesSet()
        {
            foreach (TextBox tb in TbListe)
            {
                if (!CheckTextBoxSet(tb))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// tb1 is parsed without an Enabled test. Enabled boxes always form a prefix of each row,
        /// so tb1 is enabled whenever tb2 is. Equal values fail: 10 then 10 sets focus on tb2.
        /// </summary>
        private bool CheckTextBoxValue(TextBox tb1, TextBox tb2)
        {
            if (!tb2.Enabled)
                return true;
            if (double.Parse(tb1.Text) >= double.Parse(tb2.Text))
            {
                tb2.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compares neighbours 15min, 60min, 12std and 24std in each row, T1 first. The 48std and
        /// 72std boxes are not compared here.
        /// </summary>
        private bool CheckTextBoxesValue()
        {
            if (CheckTextBoxValue(txtT1D15min, txtT1D60min) == false)
            {
                return false;
            }
            if (CheckTextBoxValue(txtT1D60min, txtT1D12std) == false)
            {
                return false;
            }
            if (CheckTextBoxValue(txtT1D12std, txtT1D24std) == false)
            {
                return false;
            }
            if (CheckTextBoxValue(txtT100D15min, txtT100D60min) == false)
            {
                return false;
            }
            if (CheckTextBoxValue(txtT100D60min, txtT100D12std) == false)
            {
                return false;
            }
            if (CheckTextBoxValue(txtT100D12std, txtT100D24std) == false)
            {
                return false;
            }
            return true;
        }

        #endregion Prüfung
    }
}

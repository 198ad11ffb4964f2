/*
 * User control that supplies the manhole's 2D coupling fields: a coupling checkbox and an inflow
 * capacity number. Its controls are exposed so another class can pull out the panel and read their
 * names.
 */
using System.Windows.Forms;
using FOG.Common;
using CalveNia.HE7Flooding2D.Objects.Manhole;
using FOG.Project.HystemExtran7;
using CalveNia.HE7Flooding2D.Objects.Utils;

namespace CalveNia.HE7Flooding2D.Objects.Manhole
{
    public partial class Manhole2DControl : UserControl
    {
        public Panel PanelWithFields { get { return panel2dFields;} }
        public CheckBox CheckboxCoupling2DManhole { get { return cbCoupling2DManhole; } }
        public FogNumericControl NumericControlInflowCapacity { get { return numInflowCapacity; } }

        public Manhole2DControl()
        {
            InitializeComponent();
            // Syncs the number field with the checkbox's designer state at once, because
            // CheckedChanged only fires on later changes.
            numInflowCapacity.Enabled = cbCoupling2DManhole.Checked;
        }

        private void cbCoupling2DManhole_CheckedChanged(object sender, System.EventArgs e)
        {
            numInflowCapacity.Enabled = cbCoupling2DManhole.Checked;
        }

    }
}

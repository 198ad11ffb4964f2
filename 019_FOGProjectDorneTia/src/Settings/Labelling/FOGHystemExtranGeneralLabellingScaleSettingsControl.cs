using System;
using System.Windows.Forms;
using FOG.Common;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    /// <summary>UserControl for reference scale settings</summary>
    internal sealed partial class FOGHystemExtranGeneralLabellingScaleSettingsControl : UserControl
    {
        /// <summary>Object containing dirty setting data</summary>
        private readonly FOGHystemExtranGeneralLabellingScaleSettings.Scales m_scales;

        /// <summary>Creates new instance of control</summary>
        /// <param name="scales">Object containing settings in modification process</param>
        public FOGHystemExtranGeneralLabellingScaleSettingsControl(FOGHystemExtranGeneralLabellingScaleSettings.Scales scales)
            : base()
        {
            InitializeComponent();

            // Both range fields are set to doubles before any value is loaded into them.
            this.numMaximumScale.DataType = FogNumericControl.NumericType.Double;
            this.numMinimumScale.DataType = FogNumericControl.NumericType.Double;

            m_scales = scales;
            // Binding pushes the reference scale and the inherit flag into the settings object on
            // every property change, not only when the field loses focus.
            this.AddBinding(this.numReferenceScale, "Value", m_scales, "ReferenceScale");
            this.AddBinding(this.rbnUseScaleRangeFromFeatureLayer, "Checked", m_scales, "InheritLabelingRangeFromFeatureLayer");
            // Min and max are not bound; they are written to the settings in the Leave handlers,
            // and null shows an empty field.
            numMaximumScale.Value = m_scales.MaxScale;
            numMinimumScale.Value = m_scales.MinScale;
            this.rbnUseScaleRangeFromFeatureLayer.Checked = m_scales.InheritLabelingRangeFromFeatureLayer;
            // Only one radio button is bound, so the custom option is set here as its opposite.
            this.rbnUseCustomScaleRange.Checked = !this.rbnUseScaleRangeFromFeatureLayer.Checked;
            // Called directly so the range fields are enabled or disabled to match the loaded
            // state before the user does anything.
            this.ScaleRangeOption_CheckedChanged(this.rbnUseCustomScaleRange, EventArgs.Empty);
        }

        /// <summary>Reference scale lost focus and changes could have ocurred</summary>
        /// <param name="sender">numReferenceScale</param>
        /// <param name="e"></param>
        private void numReferenceScale_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>Minimum/Maximum scale setting changed</summary>
        /// <param name="sender">Checkbos with changes</param>
        /// <param name="e"></param>
        private void ScaleRangeOption_CheckedChanged(object sender, EventArgs e)
        {
            this.numMaximumScale.Enabled = this.numMinimumScale.Enabled = this.rbnUseCustomScaleRange.Checked;
        }

        /// <summary>Used for adding data binding to control and storing data into settings</summary>
        /// <param name="targetControl">control on which we would like to add binding</param>
        /// <param name="propertyName">name of controls property which value will be stored in settings</param>
        /// <param name="dataSource">Object to which will be binded control <paramref name="targetControl"/></param>
        /// <param name="dataMember">name of property of <paramref name="dataSource"/></param>
        private void AddBinding(Control targetControl, string propertyName, Object dataSource, string dataMember)
        {
            Binding binding = targetControl.DataBindings.Add(propertyName, dataSource, dataMember);
            // Both directions update on property change, so the settings object and the control
            // stay in step at once.
            binding.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            binding.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
            binding.FormattingEnabled = false;
            BindingManagerBase manager = this.BindingContext[dataSource, dataMember];
            // Suspend and resume the binding manager so the control reloads its value from the
            // data source right away.
            manager.SuspendBinding();
            manager.ResumeBinding();
        }

        /// <summary>Minimum scale lost focus and changes could have ocurred</summary>
        /// <param name="sender">numMinimumScale</param>
        /// <param name="e"></param>
        private void numMinimumScale_Leave(object sender, EventArgs e)
        {
            // An empty field stores null, which stops Apply from writing a custom range.
            m_scales.MinScale = this.numMinimumScale.DoubleValue;
        }

        /// <summary>Maximum scale lost focus and changes could have ocurred</summary>
        /// <param name="sender">numMaximumScale</param>
        /// <param name="e"></param>
        private void numMaximumScale_Leave(object sender, EventArgs e)
        {
            m_scales.MaxScale = this.numMaximumScale.DoubleValue;
        }
    }
}

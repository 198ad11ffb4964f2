/*
 * Edits a single-colour area label format: alignment, font, background, and whether the colour is
 * taken from the layer or set by hand.
 */
using System;
using System.Drawing;
using FOG.GraphControls;
using FOG.Interfaces;
namespace FOG.Project.DorneTia.Settings.Labelling
{
    public partial class SingleColorAreaFormatControl : BaseLabelingFormatControl
    {
        /// <summary>
        /// Creates a new instance of the <see cref="SingleColorAreaFormatControl"/> class
        /// </summary>
        public SingleColorAreaFormatControl()
        {
            InitializeComponent();
            // The mediator is given the alignment combo box and initialised here, once, before any
            // call to InitializeBinding.
            m_mediator.HorizontalAlignmentCombobox = this.cmbHorizontalAlignment;
            m_mediator.InitializeControl();
        }

        /// <summary>
        /// Gets the area labeling format
        /// </summary>
        public ISingleColorLabelingFormat AreaLabelingFormat
        {
            get
            {
                // This is a hard cast, so a format that is not an ISingleColorLabelingFormat
                // throws InvalidCastException.
                return (ISingleColorLabelingFormat)LabelingFormat;
            }
        }

        /// <summary>
        /// Intializes the binding of the control
        /// </summary>
        public override void InitializeBinding()
        {
            // Each binding goes through AddBinding, which pushes control changes to the format as
            // they happen.
            this.AddBinding(cmbHorizontalAlignment, "SelectedValue", AreaLabelingFormat, "HorizontalAlignment");
            this.AddBinding(ctrlFont, "Font4Edit", AreaLabelingFormat, "Font");
            this.AddBinding(chkUseAreaColor, "Checked", AreaLabelingFormat, "InheritTypeLabelingColorsFromLayer");
            this.AddBinding(cmbCustomColor, "Color", AreaLabelingFormat, "CustomColor");
            this.AddBinding(chkShowBackground, "Checked", AreaLabelingFormat, "ShowBackground");
        }

        #region Event Handlers
        private void OnUseAreaColorCheckedChanged(object sender, EventArgs e)
        {
            // The custom colour is editable only while the inherit-from-layer box is cleared.
            bool useAreaColor = !chkUseAreaColor.Checked;
            cmbCustomColor.Enabled = useAreaColor;
        }
        #endregion
    }
}

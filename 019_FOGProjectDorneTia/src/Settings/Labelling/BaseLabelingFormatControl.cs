using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FOG.Interfaces;
using System.Drawing;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    /// <summary>
    /// Provides a base class for the <see cref="ILabelingFormatControl"/>
    /// </summary>
    public class BaseLabelingFormatControl : UserControl, ILabelingFormatControl
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds every control bound through AddBinding, so UpdateBinding can remove their old
        /// bindings before binding to a new format.
        /// </summary>
        protected System.Collections.Generic.List<Control> m_bindedControls = new List<Control>();
        protected LabelingFormatControlMediator m_mediator = new LabelingFormatControlMediator();

        /// <summary>
        /// Creates a new instance of the <see cref="BaseLabelingFormatControl"/> class
        /// </summary>
        public BaseLabelingFormatControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the labeling format
        /// </summary>
        public ILabelingFormat LabelingFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Intializes all the bindings for the control
        /// </summary>
        public virtual void InitializeBinding()
        {

        }

        /// <summary>
        /// Adds a new binding
        /// </summary>
        /// <param name="targetControl">The control the binding source property is bound to</param>
        /// <param name="propertyName">The target property of the control that is bound to the specified data source</param>
        /// <param name="dataSource">The data source object the property specified with <c>dataMember</c> is searched on</param>
        /// <param name="dataMember">The property of the specified data source object containing the new value</param>
        protected void AddBinding(Control targetControl, string propertyName, object dataSource, string dataMember)
        {
            // Both directions update on every property change, so the format object changes as the
            // user edits without a separate commit step.
            var binding = targetControl.DataBindings.Add(propertyName, dataSource, dataMember);
            binding.DataSourceUpdateMode = System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged;
            binding.ControlUpdateMode = System.Windows.Forms.ControlUpdateMode.OnPropertyChanged;
            // FormattingEnabled is off, so values pass between the control and the format without
            // type conversion or formatting.
            binding.FormattingEnabled = false;
            m_bindedControls.Add(targetControl);
        }

        /// <summary>
        /// Updates the binding to the specified <see cref="ILabelingFormat"/> instance
        /// </summary>
        /// <param name="newFormat">The formatting object to read and write properties from/to</param>
        public void UpdateBinding(ILabelingFormat newFormat)
        {
            foreach (var control in this.m_bindedControls)
            {
                control.DataBindings.Clear();
            }
            
            this.m_bindedControls.Clear();
            this.LabelingFormat = newFormat;
            this.InitializeBinding();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}

using System.ComponentModel;
using System.Windows.Forms;

namespace FOG.Common
{
    /// <summary>
    /// Text box which never holds a null text and exposes its content
    /// as an object value.
    /// </summary>
    public class FOGTextControl :
        TextBox
    {
        #region Private fields
        private IContainer components = null;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="FOGTextControl"/> class.
        /// </summary>
        public FOGTextControl()
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FOGTextControl"/> class
        /// and adds it to the given container.
        /// </summary>
        /// <param name="container">Container to add the control to</param>
        public FOGTextControl(IContainer container)
        {
            // Only the container-taking constructor registers the control; the parameterless one
            // passes null and stays unregistered.
            if (container != null)
            {
                container.Add(this);
            }
            InitializeComponent();
        }
        #endregion

        #region Props
        /// <summary>
        /// Gets or sets the text; null is stored as an empty string.
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            // Null is turned into an empty string, so Text and Value never return null.
            set { base.Text = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets or sets the value shown by the control.
        /// </summary>
        [Category("Appearance")]
        public object Value
        {
            get { return Text; }
            // A null value clears the box; any other object shows its ToString result, and reading
            // Value back gives that string, not the original object.
            set { Text = value == null ? null : value.ToString(); }
        }

        /// <summary>
        /// Gets or sets the value indicating whether the text can be edited.
        /// </summary>
        [Category("Behavior")]
        [RefreshProperties(RefreshProperties.All)]
        public bool Editable
        {
            // Inverse of ReadOnly; RefreshProperties makes the designer redraw ReadOnly when this
            // changes.
            get { return !this.ReadOnly; }
            set { this.ReadOnly = !value; }
        }
        #endregion

        #region Overriden members
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}

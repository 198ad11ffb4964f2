using System;
using FOG.Common.Controls;
using FOG.Interfaces;

namespace FOG.Project.SpecificObjects.Parameters
{
    /// <summary>
    /// Base class for controls that represent a parameter set
    /// </summary>
  public class FogParameterControl : System.Windows.Forms.UserControl, IFogParameterControl
    {
        private System.ComponentModel.IContainer components;

        public FogParameterControl()
        {
            InitializeComponent();
            // Turning off ContainerControl stops this user control from acting as a focus
            // container inside the dialog.
            SetStyle(System.Windows.Forms.ControlStyles.ContainerControl, false);
        }

        protected IFogParameterSet ParameterSet { get; private set; }
        
        /// <summary>
        /// Stored so derived controls can reapply the requested item later, for example after
        /// reloading their lists.
        /// </summary>
        protected string DefaultItemId { get; private set; }

        /// <summary>
        /// Initializes the specified parameter set.
        /// </summary>
        /// <param name="parameterSet">The parameter set.</param>
        public void Initialize(IFogParameterSet parameterSet)
        {
            ParameterSet = parameterSet;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is initialized.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is initialized; otherwise, <c>false</c>.
        /// </value>
        public bool IsInitialized
        {
            // True once Initialize has supplied a parameter set.
            get { return ParameterSet != null; }
        }

        /// <summary>
        /// Selects the item by id.
        /// </summary>
        /// <param name="id">The id.</param>
        public void SelectItemById(string id)
        {
            DefaultItemId = id;
            SelectDefaultItem();
        }

        /// <summary>
        /// Selects an item that is designated as the default item.
        /// </summary>
        protected virtual void SelectDefaultItem()
        {
        }

        /// <summary>
        /// Returns this instance as a control.
        /// </summary>
        public System.Windows.Forms.Control AsControl()
        {
            return this;
        }

        /// <summary>
        /// Called when the [activated].
        /// </summary>
        public virtual void OnActivated()
        {
        }
        /// <summary>
        /// Initializes the parameter set ids drop down.
        /// </summary>
        /// <param name="combobox">The combobox.</param>
        /// <param name="elementName">Name of the element.</param>
        protected void InitializeParameterSetIdsDropDown(FogIdEnumerationComboBox combobox,
            string elementName)
        {
            // Does nothing until Initialize has supplied a parameter set.
            if (ParameterSet == null)
            {
                return;
            }
            // The current choice is read first and reselected after the id list is replaced, so a
            // refresh keeps the selection.
            var id = combobox.GetSelectedValue() as string;

            // Takes ids from the parent's in-memory set when one exists, otherwise from the
            // database table.
            var ids = ParameterSet.Parent.GetElementIds(elementName);
            combobox.Ids = ids;
            combobox.Sorted = true;
            combobox.SelectItemByValue(id);
        }

      /// <summary>
        /// Unbinds from items.
        /// </summary>
        public void UnbindFromItems()
        {
        }

        /// <summary>
        /// Gets the data/time, this minute.
        /// </summary>
        /// <value>The date time now minute precision.</value>
        protected DateTime DateTimeNowMinutePrecision
        {
            get
            {
                // Drops seconds and sub-second parts of local time: 14:37:52.8 becomes 14:37:00.0.
                // The result's Kind is Unspecified.
                DateTime now = DateTime.Now;
                return new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FogParameterControl));
            SuspendLayout();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            Name = "FogParameterControl";
            resources.ApplyResources(this, "$this");
            ResumeLayout(false);
        }
    }
}

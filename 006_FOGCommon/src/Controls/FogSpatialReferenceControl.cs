using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
namespace FOG.Common.Controls
{
    /// <summary>
    /// Control that allows for editor friendly spatial reference selection.
    /// </summary>
    public partial class FogSpatialReferenceControl : UserControl
    {
        private ISpatialReference m_spatialReference;
        /// <summary>
        /// Initializes new instance of the SpatialReference control.
        /// </summary>
        public FogSpatialReferenceControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Gets or sets spatial reference that can be manipulated using the control.
        /// </summary>
        public ISpatialReference SpatialReference
        {
            get
            {
                return m_spatialReference;
            }
            set
            {
                // Setting the property in code does not raise SpatialReferenceChanged. A null
                // value clears the text box.
                m_spatialReference = value;
                txtCoordSystem.Text = m_spatialReference != null ? m_spatialReference.Name : string.Empty;
            }
        }
        private void btnChangeCoordSystem_Click(object sender, EventArgs e)
        {
            ISpatialReference coordSys = GeometryUtils.SelectSpatialReference(m_spatialReference, false, false, false, true, Handle.ToInt32());
            // A null result leaves the current reference and text unchanged and raises no event.
            if (null != coordSys)
            {
                txtCoordSystem.Text = coordSys.Name;
                m_spatialReference = coordSys;
                // Raised after the field is updated, so handlers reading SpatialReference see the
                // new value.
                OnSpatialReferenceChanged();
            }
        }
        /// <summary>
        /// Notification of the changes.
        /// </summary>
        public event EventHandler SpatialReferenceChanged;
        private void OnSpatialReferenceChanged()
        {
            // Copied first so that a handler unsubscribing between the check and the call cannot
            // cause a null invocation.
            EventHandler handler = SpatialReferenceChanged;
            if (null != handler)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}

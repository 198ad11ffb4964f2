/*
 * Editor control for a measure object. It binds the name, the elevation change and the absolute
 * flag to their controls through data strategies, and adds a find button that looks up measures by
 * name. The unit label switches with the absolute checkbox. The structure create and delete events
 * are accepted but ignored.
 */
using System;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.HystemExtran7;
using FOG.Project.Objects;
using CalveNia.HE7Flooding2D.Structure;

namespace CalveNia.HE7Flooding2D.Objects.Measure
{
    /// <summary>
    /// Represents the control used in GUI to modify the <see cref="He7MeasureObject"/>.
    /// </summary>
    public partial class He7MeasureControl : FogObjectControl, IFogStructureEvents
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="He7MeasureControl"/>.
        /// </summary>
        public He7MeasureControl()
        {
            InitializeComponent();
        }

        public He7MeasureControl(IFogObject fogObject, string groupName, IFogObjectGroupFactory objectGroupFactory)
            : this()
        {
            // Binding to the element has to come before the strategies are added, which name
            // fields of that element.
            InitializeControlBindingToElement(objectGroupFactory, groupName);

            // Each strategy ties one structure field, with its property type, to one control.
            AddControlStrategy(new FogDataControlStrategy(Flooding2DStructureConstants.Measures.NAME, FogObjectPropertyType.StringType, txtMeasureID));
            AddControlStrategy(new FogDataControlStrategy(Flooding2DStructureConstants.Measures.ELEVATION_CHANGE, FogObjectPropertyType.Double, numOverflowHeight));
            AddControlStrategy(new FogDataControlStrategy(Flooding2DStructureConstants.Measures.IS_ABSOLUTE, FogObjectPropertyType.BoolType, chkAbsolute));
            // Finds by the NAME field within the measures element, using the find button.
            AddControlStrategy(new FogFindControlStrategy(Flooding2DStructureConstants.Measures.NAME, Flooding2DStructureConstants.Measures.ELEMENT_NAME, btnMeasureIDFind));

            // GroupObjectControlProvider builds this control with a null object; in that case the
            // ID text and the find button stay disabled.
            if (fogObject == null)
                txtMeasureID.Enabled = btnMeasureIDFind.Enabled = false;

            // Sets the initial unit from the checkbox's designer state, since the change handler
            // only runs on later clicks.
            lblUnitElevationChange.Text = chkAbsolute.Checked ? FOG.Common.Properties.Resources.UNIT_M_NN : FOG.Common.Properties.Resources.UNIT_M;

            // Init runs last, after all strategies exist.
            Init(fogObject);

        }

        /// <summary>
        /// Empty handlers satisfy IFogStructureEvents; created or deleted objects trigger no
        /// refresh here.
        /// </summary>
        public void OnStructureObjectCreate(IFogObject structureObject) { }

        public void OnStructureObjectDelete(IFogObject structureObject) { }

        private void chkAbsolute_CheckedChanged(object sender, System.EventArgs e)
        {
            lblUnitElevationChange.Text = chkAbsolute.Checked ? FOG.Common.Properties.Resources.UNIT_M_NN : FOG.Common.Properties.Resources.UNIT_M;
        }
    }
}

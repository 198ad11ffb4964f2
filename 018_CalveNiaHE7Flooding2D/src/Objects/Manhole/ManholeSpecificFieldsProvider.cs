/*
 * Plugs 2D coupling fields into the manhole editor. It hands over the panel from a new
 * Manhole2DControl and describes which structure field binds to which control by name, with a type
 * for each.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Project.HystemExtran7;
using CalveNia.HE7Flooding2D.Objects.Utils;

namespace CalveNia.HE7Flooding2D.Objects.Manhole
{
    public class ManholeSpecificFieldsProvider : IHe7ManholeSpecificFieldsProvider
    {
        public PluginMethodType MethodType
        {
            get { return PluginMethodType.He7ManholeSpecificFieldsProvider; }
        }

        public string FieldsGroupName { get { return "2D"; } }

        public Panel GetPluginSpecificHe7ManholeFieldsContainer()
        {
            // Each call builds a new control and returns only its panel, so no state is shared
            // between calls.
            var control = new Manhole2DControl();
            return control.PanelWithFields;
        }

        public List<IFogObjectFieldDescription> FieldDescriptions
        {
            get
            {
                // This control is never shown; it exists only to read the control names, which
                // must match those inside the panel returned above for binding to find them.
                var control = new Manhole2DControl();
                var list = new List<IFogObjectFieldDescription>();
                list.Add(new FogObjectFieldDescription()
                {
                    StructureFieldName = He7StructureConstants.Manholes.COUPLING_ENABLED,
                    PropertyType = FogObjectPropertyType.BoolType,
                    ControlToBindName = control.CheckboxCoupling2DManhole.Name
                });
                // The inflow capacity is bound as a double to the numeric control, which the
                // checkbox enables and disables.
                list.Add(new FogObjectFieldDescription()
                {
                    StructureFieldName = He7StructureConstants.Manholes.Q_MAX_TO_SEWER,
                    PropertyType = FogObjectPropertyType.Double,
                    ControlToBindName = control.NumericControlInflowCapacity.Name
                });
                return list;
            }
        }
    }
}

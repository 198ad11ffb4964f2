/*
 * Decides during a save whether inlet-to-manhole connection lines must be rebuilt, then rebuilds
 * them afterwards. OnSaving sets a flag, and OnSaved reads it, so both must run in that order on
 * the same instance.
 */
using System.Linq;

using FOG.Interfaces;
using FOG.Project.HystemExtran7;
using FOG.Project.HystemExtran7.ConnectionLines;
using FOG.Project.Objects;
using CalveNia.HE7Flooding2D.Structure;


namespace CalveNia.HE7Flooding2D.Objects.Inlet
{
    /// <summary>
    /// Handles the creation of connection lines between the inlet and manholes (Shows the line between the two)
    /// </summary>
    class He7InletGroupEditing : FogObjectGroupEditing
    {
        /// <summary>
        /// Carries the decision from OnSaving to OnSaved.
        /// </summary>
        bool m_needsUpdating;

        /// <inheritdoc/>
        public override void OnSaving(IFogElementGroupEditing groupDescription)
        {
            base.OnSaving(groupDescription);

            IFogElement inletElement = Structure[Flooding2DStructureConstants.Inlets.ELEMENT_NAME];
            
            m_needsUpdating = false;
            // ChangedFields holds field indexes, so the manhole-connection field is mapped to its
            // ESRI index. For example, if that index is 5 and one object changed fields 2 and 5,
            // the flag becomes true.
            m_needsUpdating = groupDescription.Objects.Any(item => item.ChangedFields.Any(field => field == inletElement.Fields.FindESRIIndex(Flooding2DStructureConstants.Inlets.MANHOLE_CONNECTION)));
        }

        /// <inheritdoc/>
        public override void OnSaved(IFogElementGroupEditing groupDescription)
        {
            base.OnSaved(groupDescription);

            IFogElement inletElement = Structure[Flooding2DStructureConstants.Inlets.ELEMENT_NAME];
            if (m_needsUpdating)
            {
                var builder = new He7ConnectionLineBuilder(Structure);
                // Rebuilds lines for every inlet, not only the changed ones.
                builder.BuildForEntireSourceElement(inletElement);
            }
        }
    }
}

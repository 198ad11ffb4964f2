/*
 * Checks the manhole reference of an inlet. It looks up the manhole whose ID equals the entered
 * value and returns a warning when no such manhole exists or when that manhole does not have
 * coupling enabled.
 */
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.DorneTia.Structure;
using FOG.Project;
using FOG.Project.HystemExtran7;
using FOG.Project.Validation;
using CalveNia.HE7Flooding2D.Properties;
using CalveNia.HE7Flooding2D.Structure;
using CalveNia.HE7Flooding2D.Utilities;
using System;

namespace CalveNia.HE7Flooding2D.Validation.Inlet
{
    class ManholeDoesNotExistOrIsNotCouplingValidator : FogObjectValidator
    {
        private HeCoreStructure m_coreStructure;


        public ManholeDoesNotExistOrIsNotCouplingValidator(ICalveNia project)
            :base(project)
        {
            // Stores the core structure from the shared structure context when the validator is
            // constructed.
            m_coreStructure = Fog2DStructureContext.Instance.GetHeCoreStructure();
        }

        /// <summary>
        /// Registration is done in this Init override, which adds the manhole connection field and
        /// then runs the base Init.
        /// </summary>
        override protected void Init()
        {
            DeclareCanValidate(Flooding2DStructureConstants.Inlets.ELEMENT_NAME, new String[] { Flooding2DStructureConstants.Inlets.MANHOLE_CONNECTION});
            base.Init();
        }

        public override IFogValidationResult Validate(IFogObject sender, string propertyName, object value, IFOGValuesDictionary additionalValues)
        {
            // The property is checked first, so the manhole table is queried only for the manhole
            // connection field.
            if (propertyName != Flooding2DStructureConstants.Inlets.MANHOLE_CONNECTION)
                return null;

            IFogElement manholes;

            // If the manholes element cannot be resolved, the value is accepted without any check.
            if (!DatabaseTools.GetIFogElement(StructureConstants.Manholes.ELEMENT_NAME, out manholes))
                return null;

            // The entered value is compared, in its string form, against the manhole ID field.
            string whereClause = FogQueryConstructor.FieldEquals(manholes, StructureConstants.Manholes.MANHOLE_ID, value.ToString());
            // The field list includes the coupling flag so that the row read below contains it.
            string fields = FOGCursor.MakeFieldsList(manholes, false, true, He7StructureConstants.Manholes.COUPLING_ENABLED);
            var queryFilter = GdbUtils.CreateQueryFilter(fields, whereClause);

            using (FOGCursor manholeCursor = FOGCursor.MakeSearchCursor(manholes, queryFilter))
            {
                // Only the first matching row is used. No matching row gives a warning result
                // rather than an error.
                if (!manholeCursor.GetNext())
                {
                    return new FOGValidationResult(Resources.WARNING_MANHOLE_DOES_NOT_EXIST, false, FogValidationResultTypes.WARNING, propertyName, value, sender);
                }
                // Convert.ToBoolean turns the stored flag into a Boolean. For example, a stored 1
                // becomes true and 0 becomes false.
                bool isCouplingEnabled = Convert.ToBoolean(manholes.GetRowValue( manholeCursor.CurrentRow, He7StructureConstants.Manholes.COUPLING_ENABLED));

                if (!isCouplingEnabled)
                {
                    return new FOGValidationResult(Resources.WARNING_MANHOLE_NOT_COUPLING_ENABLED, false, FogValidationResultTypes.WARNING, propertyName, value, sender);
                }
            }

            // This line is reached only when the manhole exists and has coupling enabled; the
            // cursor has already been disposed by then.
            return null;
        }
    }
}

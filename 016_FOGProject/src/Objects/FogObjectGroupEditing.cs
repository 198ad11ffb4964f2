/*
 * Base implementation of IFogObjectGroupEditing in which every hook does nothing. The save
 * callbacks, calculation and warning repair are empty, and validation returns null, so subclasses
 * override only the steps they need. ObjectGroupFactory is read through Structure on each access,
 * so Structure must be assigned first.
 */
using System.Collections.Generic;

namespace FOG.Project.Objects
{
    using Interfaces;

    public class FogObjectGroupEditing : IFogObjectGroupEditing
    {
        public IFogStructure Structure
        {
            get;
            set;
        }

        public string GroupName
        {
            get;
            set;
        }

        protected IFogObjectGroupFactory ObjectGroupFactory
        {
            get
            {
                // Throws NullReferenceException when Structure has not been assigned.
                return Structure.ObjectGroupFactory;
            }
        }

        public virtual void OnSaved(IFogElementGroupEditing groupDescription)
        {
        }

        public virtual void OnSaving(IFogElementGroupEditing groupDescription)
        {
        }

        public virtual void PerformCalculation(string fieldName, IDictionary<int, object> rowValues, IList<int> changedFieldIndices)
        {
        }

        public virtual IFogObjectValidationResult ValidateItemFromGroupEditing(IDictionary<int, object> rowValues)
        {
            return null;
        }

        public virtual void RepairWarnings(IDictionary<int, object> iDictionary, IList<int> changedFieldIndices)
        {
        }
    }
}

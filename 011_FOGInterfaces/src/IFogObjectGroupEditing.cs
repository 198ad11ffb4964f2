/*
 * Per-group hooks for group editing. A row arrives as an int-keyed dictionary of values together
 * with a list of changed indices, and is used for calculation, validation and warning repair. The
 * interface also has calls around saving.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IFogObjectGroupEditing
    {
        IFogStructure Structure { get; set; }
        string GroupName { get; set; }
        /// <summary>
        /// Receives the changed field's name, the row as index-to-value pairs and the indices of
        /// the changed fields.
        /// </summary>
        void PerformCalculation(
            string fieldName,
            IDictionary<int, object> rowValues,
            IList<int> changedFieldIndices
            );
        IFogObjectValidationResult ValidateItemFromGroupEditing(IDictionary<int, object> rowValues);
        void RepairWarnings(IDictionary<int, object> iDictionary, IList<int> changedFieldIndices);

        /// <summary>
        /// Called before and after a group editing session saves its changes.
        /// </summary>
        void OnSaving(IFogElementGroupEditing groupDescription);
        void OnSaved(IFogElementGroupEditing groupDescription);
    }
}

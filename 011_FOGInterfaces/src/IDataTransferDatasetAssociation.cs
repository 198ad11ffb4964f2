/*
 * Maps one fog element to an external feature class through field mappings and default values. It
 * also holds two UI state flags and two get-only status checks.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IDataTransferDatasetAssociation
    {
        bool Checked { get; set; }

        bool ButtonEnabled { get; set; }

        string FogElementName { get; set; }

        string ExternalFeatureClassName { get; set; }

        IDictionary<string, object> DefaultValues { get; set; }

        IDictionary<string, string> MappedFields { get; set; }

        bool IsFeatureClassMapped { get; }

        bool HasActiveAssociation { get; }
    }
}

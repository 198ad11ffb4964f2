/*
 * Disposable modal field-mapping dialog exposing associated fields, default values, a match count
 * and a required-fields check, with a method that updates the last two.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FOG.Interfaces
{
    public interface IDataTransferWizardFieldmappingDialog : IDisposable
    {
        DialogResult ShowDialog(IWin32Window parent);

        IDictionary<string, string> AssociatedFields { get; set; }

        IDictionary<string, object> DefaultValues { get; }

        int MatchCount { get; }

        bool AreRequiredFieldsAssociated { get; }

        void UpdateMatchCountAndRequiredFieldsAssociated();
    }
}

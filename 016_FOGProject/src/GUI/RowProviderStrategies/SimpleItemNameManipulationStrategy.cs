/*
 * Name strategy that adds a required dialog text, which Validate rejects when it is null.
 */
using System;
using System.Windows.Forms;
using FOG.Common.Controls;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.GUI.RowProviderStrategies
{
    public partial class SimpleItemNameManipulationStrategy<T> : FogItemNameManipulationStrategy<T> 
        where T : class, IFogParameter
    {
        public string NewNameDialogText { get; set; }

        public override void Validate()
        {
            if (NewNameDialogText == null)
            {
                throw new InvalidOperationException("NewNameDialogText is null");
            }
        }
    }
}

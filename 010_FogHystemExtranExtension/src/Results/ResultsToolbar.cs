/*
 * Builds the results toolbar from the simulation and results menu, then a group holding the result
 * time-series combo box and the time-series viewer tool, and supplies its caption and name.
 */
using Fog.HystemExtran.Extension.Base;
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Results
{
    [Guid("d84b0c64-5a98-4596-9f65-052370e49c73")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Results.ResultsToolbar")]
    public sealed class ResultsToolbar : FogApplicationToolbar
    {
        #region Constructor

        public ResultsToolbar()
            : base()
        {
            AddItem(typeof(SimulationAndResultsMenue));
            // Separates the menu from the two time-series items that follow.
            BeginGroup();
            AddItem(typeof(ResultTimeSeriesCombobox));
            AddItem(typeof(TimeSeriesViewerTool));
        }

        #endregion

        #region Public Properties

        public override string Caption
        {
            get { return MakeFullToolbarCaption(Properties.Resources.RESULTS_TOOLBAR_CAPTION); }
        }

        public override string Name
        {
            // The fixed name differs from the class name and stays the same whatever the caption's
            // language.
            get { return "FOGResultsToolbar"; }
        }

        #endregion
    }
}

/*
 * Menu that groups the two result commands by their ProgIds, with a resource caption and a fixed
 * internal name.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Common;
using CalveNia.HE7Flooding2D.Properties;


namespace CalveNia.HE7Flooding2D.Toolbar.Results
{
    /// <summary>
    /// Summary description for ResultsMenu.
    /// </summary>
    [Guid("19e5ac14-740a-42bd-a1f8-ffb248b5faaf")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("CalveNia.HE7Flooding2D.Toolbar.Results.ResultsMenu")]  
    public sealed class ResultsMenu : FogMenu
    {
        /// <summary>
        /// Repeats the value of the Guid attribute above, so the two must change together.
        /// </summary>
        public const string GUID = "19e5ac14-740a-42bd-a1f8-ffb248b5faaf";
        public const string PROG_ID = "CalveNia.HE7Flooding2D.Toolbar.Results.ResultsMenu";

        public ResultsMenu()
        {
            // Each string must equal a command class's ProgId attribute exactly. Items are added
            // in this order: load first, then export.
            AddItem("CalveNia.HE7Flooding2D.Toolbar.Results.LoadResultShapefileCommand");
            AddItem("CalveNia.HE7Flooding2D.Toolbar.Results.ExportMovieCommand");
        }
        public override string Caption
        {
            get { return Resources.RESULTS_MENU; }
        }

        public override string Name
        {
            get { return "Flooding2D_ResultsMenu"; }
        }
    }
}

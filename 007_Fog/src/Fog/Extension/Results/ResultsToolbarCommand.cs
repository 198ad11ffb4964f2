/*
 * Adds a combobox-type command that registers the results toolbar as its docked toolbar under
 * ProjectTypes.Unknown. Its whole setup sits in a try block with an empty catch. Construction
 * therefore never fails, but any step after one that throws is skipped.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Extension.Base;
using FOG.Extension.Properties;
using FOG.Interfaces;

namespace FOG.Extension.Results
{
    /// <summary>
    /// Command for the Results toolbar
    /// </summary>
    [ProgId("FOG.Extension.Results.ResultsToolbarCommand")]
    [ComVisible(true)]
    [Guid("A1ABEC15-2873-46ba-8C6E-393DA3B4D563")]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ResultsToolbarCommand : FOGMxCommand
    {
        /// <summary>
        /// Lets other code refer to this command by its ProgID without repeating the literal.
        /// </summary>
        public const string PROG_ID = "FOG.Extension.Results.ResultsToolbarCommand";

        /// <summary>
        /// Construct this command
        /// </summary>
        public ResultsToolbarCommand()
        {
            try
            {
                ButtonType = FogButtonTypes.Combobox;
                // Using ResultsToolbar.PROG_ID rather than a literal keeps this link in step if
                // the toolbar's ProgID constant changes.
                SetDockedToolBarProgIDs(ProjectTypes.Unknown, new string[] { ResultsToolbar.PROG_ID });
                BitmapName = "FOG.Extension.Results.res.ResultsToolbarCommand.bmp";
                ResetCategory();
                ResetCaptionMessageTooltip();
                m_commandName = "Results_ResultsToolbarCommand";
            }
            catch
            {
            }
        }

        #region implementing abstract members
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Unknown,
                Resources.RESULTS_TOOLBAR_COMMAND_CAPTION);
        }
        #endregion
    }
}

/*
 * Adds a COM map tool, with a cross cursor, that selects network objects above and below one pipe.
 * Picking the pipe and choosing among several matches is inherited from BaseSinglePipeBasedTool.
 * This class sets only its cursor, bitmap, category, text and command name, and supplies the
 * action run on the chosen pipe.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Extension.Properties;

namespace FOG.Extension.Selection
{
    [Guid("BE3BF6D5-F572-450b-A62F-3D8442E0877D")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.Base.SelectAboveBelowTool")]
    [ComVisible(true)]
    public sealed class SelectAboveBelowCommand : FOG.Extension.Network.BaseSinglePipeBasedTool
    {
        #region Constructors

        public SelectAboveBelowCommand()
            : base()
        {
            CurrentCursor = Cursors.Cross;
            BitmapName = "FOG.Extension.Selection.res.SelectAboveBelowTool.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "FOGDesign_SelectAboveBelowTool";
        }

        #endregion Constructors

        #region implementation FogMxCommand

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(
                ProjectTypes.None | ProjectTypes.MouseDesign | ProjectTypes.SewerDesign | ProjectTypes.WaterDesign,
                Resources.SELECT_ABOVE_BELOW_COMMAND
            );
        }

        protected override void DoActionWithPipe(int pipeOid)
        {
            // The OID comes from the inherited picking logic: either the only matching pipe or the
            // one chosen in the identify form.
            CurrentProject.Structure.Network.Selection.SelectAboveBelow(pipeOid);
        }
        #endregion  implementation FogMxCommand
    }
}

/*
 * Adds a COM command button that asks the current project's network selection to select end pipes
 * and manholes. The constructor sets the button type, bitmap resource name, category and text,
 * then the command name. The caption is one resource string for all four listed project types.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Common;

using FOG.Interfaces;
using FOG.Extension.Properties;

namespace FOG.Extension.Selection
{
    [Guid("5892D8E2-9D26-4d75-BCFC-6459B38387BF")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId(PROG_ID)]
    [ComVisible(true)]
    public class SelectEndPipesAndManholesCommand : FOG.Common.FOGMxCommand
    {
        /// <summary>
        /// Public, so the ProgId attribute and other code can refer to the same string.
        /// </summary>
        public const string PROG_ID = "FOG.Extension.Selection.SelectEndPipesAndManholesCommand";


        #region Constructors

        public SelectEndPipesAndManholesCommand()
            : base()
        {
            ButtonType = FogButtonTypes.Command;
            BitmapName = "FOG.Extension.Selection.res.SelectEndPipesAndManholesCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "FOGSelection_SelectEndPipesAndManholesCommand";
        }

        #endregion Constructors

        #region implementation FogMxCommand

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(
                ProjectTypes.None | ProjectTypes.MouseDesign | ProjectTypes.SewerDesign | ProjectTypes.WaterDesign,
                Resources.SELECT_END_PIPES_AND_MANHOLES_COMMAND
            );
        }

        #endregion implementation FogMxCommand

        #region event handlers

        protected override void OnClicked()
        {
            // Takes no arguments; which objects count as end pipes and manholes is decided by the
            // selection object.
            CurrentProject.Structure.Network.Selection.SelectEndPipesAndManholes();
        }

        #endregion event handlers
    }
}

/*
 * Defines a command button that opens a docked curves toolbar for Epanet projects. A small helper
 * class carries the ProgID and GUID constants that identify that toolbar. The button is enabled
 * only when the base checks pass and the current project is an Epanet project.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Interfaces;
using FOG.Common;
using FOG.Extension.Properties;

namespace FOG.Extension.Curves
{
    [Guid("DC60D6B4-373C-4dde-B12E-2AE91A334E8C")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("FOG.Extension.Curves.CurvesToolbarCommand")]
    public sealed class CurvesToolbarCommand : FOGMxCommand
    {
        public CurvesToolbarCommand()
        {
            ButtonType = FogButtonTypes.Command;
            // The toolbar is linked by ProgID and only for the Epanet project type, which matches
            // the IsEnabled condition below.
            SetDockedToolBarProgIDs(ProjectTypes.Epanet,
                EpanetCurvesToolbarProxy.PROG_ID);
            BitmapName = "FOG.Extension.Curves.res.CurvesToolbarCommand.bmp";

            ResetCategory();
            ResetCaptionMessageTooltip();

            m_commandName = "Curves_CurvesToolbarCommand";
        }
        /// <summary>
        /// Bьґџ юс°эютыхэ т ХБЃ ё юсЁрсюҐърш ёюс√Ґшщ
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Unknown,
                Resources.CURVES_TOOLBAR_COMMAND_CAPTION);
        }
        protected override bool IsEnabled()
        {
            return base.IsEnabled() &&
                CurrentProjectType == ProjectTypes.Epanet;
        }
    }

    /// <summary>
    /// Keeps the toolbar identifiers as constants, so the command refers to the toolbar through
    /// PROG_ID instead of repeating the string.
    /// </summary>
    class EpanetCurvesToolbarProxy
    {
        public const string PROG_ID = "FOG.Extension.Curves.EpanetCurvesToolbar";
        public const string GUID = "3F828A1B-DA20-4998-B70B-078E86E517E1";
    }
}

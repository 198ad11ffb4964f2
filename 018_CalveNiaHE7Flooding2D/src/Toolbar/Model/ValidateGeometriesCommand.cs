/*
 * Toolbar command that, when clicked, builds a new IncorrectTopologyIdentifier and runs its Check,
 * showing any exception's text through the context's error display. The constructor sets the
 * embedded bitmap name, the category, a caption taken from a resource string and the command name.
 */
using System;
using System.Windows.Forms;
using CalveNia.HE7Flooding2D.Properties;
using FOG.Common;
using CalveNia.HE7Flooding2D.TopologyTools;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Geometry;

namespace CalveNia.HE7Flooding2D.Toolbar.Model
{
    /// <summary>
    /// Summary description for ValidateGeometriesCommand.
    /// Checks the geometries within the feature classes for invalid topologies.
    /// </summary>
    [Guid("df60616c-667d-4650-935a-5337ef891817")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("CalveNia.HE7Flooding2D.Toolbar.Model.ValidateGeometriesCommand")]  
    public sealed class ValidateGeometriesCommand : FOGMxCommand
    {
        public ValidateGeometriesCommand()
        {
            BitmapName = "CalveNia.HE7Flooding2D.Toolbar.Model.res.TopologyCheck2.bmp";
            ResetCategory();
            this.ResetCaptionMessageTooltip();
            m_commandName = "Model_ValidateGeometriesCommand";
        }
                             

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(FOG.Interfaces.ProjectTypes.Invalid, Resources.VALIDATE_TOPOLOGY_COMMAND_2);
        }

        protected override void OnClicked()
        {
            try
            {
                // A fresh identifier is created on every click, so no state carries over from one
                // check to the next.
                IncorrectTopologyIdentifier identifier = new IncorrectTopologyIdentifier();
                identifier.Check();

            }
            catch (Exception e)
            {
                // ToString is passed instead of Message, so the user sees the exception type and
                // stack trace as well as the message.
                Context.ShowErrorMessage(e.ToString());
            }
        }
    }

}

/*
 * Lets the user choose a source and a target pipe status and applies the change through the
 * longitudinal profile editor. OnClicked requires the editor dockable window to be visible. It
 * then shows FormChangeStatus, seeded with the short and full pipe status lists from the project's
 * values manager. On OK it takes the ILongitudalProfileDialogCommands stored as the window's user
 * data, runs the status change and displays the result. IsEnabled requires the base check, a
 * project type other than Placemark, and the editor to be editing the current project.
 */
using System.Windows.Forms;
using ESRI.ArcGIS.Framework;
using FOG.Common.ArcGisSystem;
using Fog.Extension.Impl;
using Fog.Extension.Properties;
using FOG.Interfaces;

namespace Fog.Extension.Network.Interpolate
{
    public abstract class UndoPipeLevelsCommand : FogMxCommand
    {
        public UndoPipeLevelsCommand()
        {
            BitmapName = "Fog.Extension.Network.Interpolate.res.UndoPipeLevelsCommand.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "Network_UndoPipeLevelsCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Unknown,
                                     Resources.UNDO_PIPE_LEVELS_COMMAND);
        }

        protected override void OnClicked()
        {
            IDockableWindow longitudalDocWindow = CurrentProject.Structure.LongitudinalSections.EditorDockableWindow;

            if (longitudalDocWindow.IsVisible())
            {
                // The using block disposes the form once the dialog closes, whether or not OK was
                // chosen.
                using (FormChangeStatus formChangeStatus = new FormChangeStatus(CurrentProject.Structure.ValuesManager.GetShortListTypeStatusPipe(), 
                    CurrentProject.Structure.ValuesManager.GetFullListTypeStatusPipe()))
                {
                    if(formChangeStatus.ShowDialog(Context.ApplicationWnd) == DialogResult.OK)
                    {
                        ILongitudalProfileDialogCommands longitudalDialogCommands =
                            longitudalDocWindow.GetUserData<ILongitudalProfileDialogCommands>();

                        ICommandResult commandResult =
                            longitudalDialogCommands.RunCommandChangePipesStatus(formChangeStatus.FromStatus,
                                                                                 formChangeStatus.ToStatus);
                        // The command result displays itself, owned by the application window, so
                        // reporting what the change did is left to the result object.
                        commandResult.Show(Context.ApplicationWnd);
                    }
                }
            }
            else
            {
                Context.ShowWarningMessage(FOG.Common.Properties.Resources.NO_PROFILE);
            }
        }

        protected override bool IsEnabled()
        {
            return base.IsEnabled() &&
                   CurrentProject.ProjectType != ProjectTypes.Placemark &&
                   Extension.Editor.IsEditingCurrentProject;
        }
    }
}

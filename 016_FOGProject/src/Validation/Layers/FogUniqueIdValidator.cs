/*
 * Base for layer validators that report duplicate identifiers. It shows the duplicates in a single
 * shared dialog, keyed by three nested string levels down to a count. It also decides which
 * element class types to skip. Context and Structure must be set before the dialog is shown.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace FOG.Project.Validation.Layers
{
    public abstract class FogUniqueIdValidator : FogErrorLayerValidator
    {
        #region Public properties
        public ApplicationContext Context { get; set; }

        #endregion

        #region Protected methods

        protected void ShowNotUniqueIdDialog(IDictionary<string,IDictionary<string,IDictionary<string,int>>> duplicates)
        {
            // An already open dialog is reused and given the new duplicates, so repeated
            // validations update one window rather than opening another.
            var dlg = CommonUtils.FindOpenedForms<FOGNotUniqueIdentifiersDialog>().FirstOrDefault();

            if (dlg == null)
            {
                dlg = new FOGNotUniqueIdentifiersDialog();
                // The handler is stored in a variable so the same delegate can be detached on
                // close; a project change closes the dialog.
                ICalveNiaRepository_CurrentProjectChangedEventHandler currentProjectChanged = dlg.Close;
                Structure.Extension.ProjectRepository.OnCurrentProjectChanged += currentProjectChanged;
                dlg.FormClosed += (sender, e) =>
                {
                    Context.ActivateApplicationWindow();
                    Structure.Extension.ProjectRepository.OnCurrentProjectChanged -= currentProjectChanged;
                };
                dlg.TableNameWithIds = duplicates;
                dlg.Show(Context.ApplicationWnd);
            }
            else
            {
                dlg.TableNameWithIds = duplicates;
                dlg.Activate();
            }
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Virtual, so subclasses can widen or narrow the set of skipped class types.
        /// </summary>
        protected virtual bool IsUnsupportedElement(IFogElement element)
        {
            return element.ClassType == ObjectClassType.NoneClass ||
                   element.ClassType == ObjectClassType.ConnectionPointClass ||
                   element.ClassType == ObjectClassType.PowerAdditionClass ||
                   element.ClassType == ObjectClassType.BackupPowerGeneratorClass;
        }
         
        #endregion
    }
}

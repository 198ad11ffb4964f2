/*
 * Adds a result repository to the simulation base and checks, before a run, that the repository
 * has a usable computation folder. When no folder is specified and the project path does not
 * exist, the user is asked whether to edit the project settings, and the repository location is
 * then read again. ResultRepository is dereferenced without a check, so a derived class assigns it
 * before validation runs.
 */
using System;
using System.IO;
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Common.Controls;
using FOG.Common.Properties;
using FOG.Project;

namespace FOG.Project.Simulation
{
    /// <summary>
    /// Represents simulation with a result repository.
    /// </summary>
    public abstract class FogSimulationWithRepository : FogSimulation
    {
        /// <summary>
        /// Create a new simulation.
        /// </summary>
        /// <param name="project">Project reference.</param>
        protected FogSimulationWithRepository(ICalveNia project)
            : base(project)
        {
        }
        public IFogResultRepository ResultRepository { get; protected set; }
  
        protected bool ValidateMainComputationDirectory()
        {
            // Refreshes the root location first, so the flags read below describe the latest
            // location.
            ResultRepository.UpdateComputationRootLocation();
            if (ResultRepository.ComputationFolderUnspecified)
            {
                InitializeComputationPathIfNecessary();
                // Read again because editing the project may have set a new computation path.
                ResultRepository.UpdateComputationRootLocation();
            }

            // Returns false when the user declines or the edit leaves the folder unset. A folder
            // that is specified but invalid throws instead, quoting the root directory or an empty
            // string.
            if (ResultRepository.ComputationFolderUnspecified) return false ;
            if (ResultRepository.ComputationFolderInvalid)
                throw new FogSimulationException(string.Format("Can't find computation directory '{0}'", ResultRepository.RootDirectory ?? string.Empty));

            return true;
        }

  
        private void InitializeComputationPathIfNecessary()
        {

            var path = m_project.Metadata.ComputationPath ?? string.Empty;

            // A null path becomes empty, which Directory.Exists reports as missing, so the
            // question is asked.
            if (!Directory.Exists(path))
            {
                // Any answer other than Yes leaves the path unchanged, and the caller then returns
                // false.
                if (m_appContext.ShowYesNoQuestion(Resources.COMPUTATION_PATH_IS_NOT_SPECIFIED) != DialogResult.Yes) return;
                try
                {
                    m_project.ConfigurationManager.Extension.ProjectRepository.EditProject();
                }
                catch (FogValidationException ex)
                {
                    // Validation failures show only their message as a warning. Other exceptions
                    // show their full text as an error, and neither kind is rethrown.
                    m_appContext.ShowWarningMessage(ex.Message);
                }
                catch (Exception ex)
                {
                    m_appContext.ShowErrorMessage(ex.ToString());
                }
            }
        }


    }
}

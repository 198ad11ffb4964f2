using System;
using System.Collections.Generic;
using System.Windows.Forms;

using FOG.Common;
using FOG.Common.Properties;

using FOG.Interfaces;

namespace FOG.Project
{
  /// <summary>
  /// Class in charge of loading projects into the repository, one project per step.
  /// </summary>
  internal sealed class CalveNiaLoader : BaseFOGProcess
  {
    /// <summary>
    /// When the failure count reaches exactly this number, the user is asked once whether to
    /// cancel; later failures never ask again.
    /// </summary>
    private const int MAX_ERROR_COUNT = 50;
    private readonly IFOGRepository m_repository;
    private readonly List<string> m_projectList = new List<string>();
    /// <summary>
    /// The index always points at the next project to load; Started resets it to 0 before loading
    /// the first one.
    /// </summary>
    private int m_currentProjectIndex = -1;
    private int m_errorsCount;

    public CalveNiaLoader(IFogConfigurationManager fogConfigurationManager,
                            IFOGRepository repository,
                            ICollection<string> projectPaths)
      : base (fogConfigurationManager)
    {
      m_repository = repository;
      m_projectList.AddRange(projectPaths);
    }

    /// <summary>
    /// Loads the first project into the repository.
    /// </summary>
    /// <returns>Returns <c>0</c> if there are more projects to load or <c>-1</c> if no project
    /// left and <c>-2</c> if an exception occured that prevents any process to continue.</returns>
    public override long Started()
    {
      try
      {
        m_currentProjectIndex = 0;
        m_progressUI.CountSteps = m_projectList.Count;
        m_progressUI.Message = Resources.LOADING_PROJECT;

        // An empty project list makes the indexer throw, which is reported as -2.
        string path = m_projectList[m_currentProjectIndex++];
        m_progressUI.CurrentProgressText = path;
        try
        {
          m_repository.LoadProject(path);
        }
        catch (Exception)
        {
          // A failed project only increments the count; loading goes on with the next step.
          m_errorsCount++;
        }

        // -1 means the last project was just loaded; 0 means more remain.
        return m_currentProjectIndex == m_projectList.Count ? -1 : 0;
      }
      catch (Exception)
      {
        return -2;
      }
    }

    /// <summary>
    /// Loads the next project sequentially or stops if no more project to load is available.
    /// </summary>
    /// <returns>Returns <c>1</c> if there are more projects to load or <c>-1</c> if no project
    /// left and <c>-2</c> if an exception occured that prevents any process to continue.</returns>
    public override long Stepped()
    {
      try
      {
        // Once aborted, no project is loaded and the method falls through to return -2.
        if (!m_aborted)
        {
          string path = m_projectList[m_currentProjectIndex++];
          m_progressUI.CurrentProgressText = path;
          try
          {
            m_repository.LoadProject(path);
          }
          catch (Exception)
          {
            m_errorsCount++;
            if (m_errorsCount == MAX_ERROR_COUNT)
            {
              if (CommonUtils.ShowMessage(CommonUtils.GetWin32ApplicationWnd(m_configManager.Application.hWnd),
                                          Resources.TOO_MANY_ERRORS_DO_YOU_WANT_TO_CANCEL,
                                          Resources.WARNING_CAPTION,
                                          MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
              {
                m_errorOccured = true;
                return -2;
              }
            }
          }
          // Stepped reports 1, not 0, when more projects remain.
          return m_currentProjectIndex == m_projectList.Count ? -1 : 1;
        }
      }
      catch (Exception)
      {
// ignored
      }
      return -2;
    }
  }
}

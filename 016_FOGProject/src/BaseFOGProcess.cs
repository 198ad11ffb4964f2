using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project
{
	/// <summary>
	/// Methods for progress bar
	/// </summary>
	public abstract class BaseFOGProcess : IFOGProgress
	{
		/// <summary>
		/// Progress is canceled
		/// </summary>
		protected bool m_aborted = false;

		/// <summary>
		/// Error occured
		/// </summary>
		protected bool m_errorOccured = false;

		/// <summary>
		/// Configuration manager
		/// </summary>
		protected IFogConfigurationManager m_configManager;

		/// <summary>
		/// Reference to the attached progress UI
		/// </summary>
		protected IFOGProgressUI m_progressUI;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="fogConfigurationManager"></param>
		protected BaseFOGProcess(IFogConfigurationManager fogConfigurationManager)
		{
			// The configuration manager supplies the application window used as the progress
			// window's owner.
			m_configManager = fogConfigurationManager;
		}

		/// <summary>
		/// Starts a process
		/// </summary>
		/// <param name="caption">process caption to display</param>
		/// <returns>
		/// Returns progress UI call status, which could be one of the values of
		/// <see cref="FogCalculationProgressSessionResults"/> enumerator:
		/// <see cref="FogCalculationProgressSessionResults.CalculationStartError"/>,
		/// <see cref="FogCalculationProgressSessionResults.Aborted"/>,
		/// <see cref="FogCalculationProgressSessionResults.Normal"/>
		/// </returns>
		public int StartProcess(string caption)
		{
			// Create a progress bar using the steps to display
			m_progressUI = new ProgressBar(this, CommonUtils.GetWin32ApplicationWnd(m_configManager.Application.hWnd));
			//	Assign the caption of the progress bar window
			m_progressUI.Caption = caption;
			//	Display the progress bar window and start processing
			m_progressUI.Start();

			// The flags are read after Start returns, so Start must run the whole process; abort
			// takes priority over an error.
			if (m_aborted)
				return (int)FogCalculationProgressSessionResults.Aborted;
			else if (m_errorOccured)
				return (int)FogCalculationProgressSessionResults.CalculationStartError;
			else
				return (int)FogCalculationProgressSessionResults.Normal;
		}

		/// <summary>
		/// External progress UI (e.g. one that was used in Arc Toolbox).
		/// </summary>
		public IFOGProgressUI ExternalProgressUI
		{
			// Replaced by a new progress window whenever StartProcess is called.
			set { m_progressUI = value; }
		}


		/// <summary>
		/// process started
		/// </summary>
		public virtual long Started()
		{
			// No specific actions are required during start.
		    return -1L;
		}

		/// <summary>
		/// process stepped
		/// </summary>
		public virtual long Stepped()
		{
			// No specific actions are required during a step.
		    return -1L;
		}

		/// <summary>
		/// process aborted
		/// </summary>
		//	Calculation process has been aborted
		public virtual void Aborted()
		{
			// Only sets the flag that StartProcess reads; it does not stop work that is already
			// running.
			m_aborted = true;
		}
	}
}

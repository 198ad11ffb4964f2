/*
 * Runs a geoprocessing tool asynchronously and blocks the caller until the tool-executed event
 * delivers a result, checking the progress bar for cancellation in between. Progress events go to
 * the progress bar stored for the current Execute call, and the base class checks the final
 * result.
 */
using System.Threading;
using ESRI.ArcGIS.Geoprocessing;
using ESRI.ArcGIS.Geoprocessor;

namespace FOG.Common.Utilities.Quick.Geoprocessing {
	public class BackgroundGeoprocessor : FogQuickGeoprocessor
	{
		private const int MAX_PERCENTAGE = 100;
		/// <summary>
		/// OnToolExecuted sets this value and each Execute clears it at the start; a non-null value
		/// ends the wait loop.
		/// </summary>
		private IGeoProcessorResult2 m_result = null;

		public BackgroundGeoprocessor()
		{
			// History logging and adding to the results list are turned off for these runs.
			m_geoprocessor.LogHistory = false;
			((IGeoProcessor2)m_geoprocessor.IGeoProcessor).AddToResults = false;
			m_geoprocessor.ProgressChanged += OnProgressChanged;
			m_geoprocessor.MessagesCreated += OnMessagesCreated;
			m_geoprocessor.ToolExecuted += OnToolExecuted;
			m_geoprocessor.ToolExecuting += OnToolExecuting;
		}
		private void OnToolExecuting(object sender, ToolExecutingEventArgs e)
		{
			var result = (IGeoProcessorResult2)e.GPResult;
		}

		private void OnToolExecuted(object sender, ToolExecutedEventArgs e)
		{
			m_result = (IGeoProcessorResult2)e.GPResult;
		}

		private void OnMessagesCreated(object sender, MessagesCreatedEventArgs e)
		{
			// intentionally left blank
		}

		private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			switch(e.ProgressChangedType)
			{
					case ProgressChangedType.Position:
					// The percentage is passed straight through because Execute initializes the
					// bar with a maximum of 100.
					m_progressBar.SetPosition(e.ProgressPercentage);
					break;
					case ProgressChangedType.Message:
					m_progressBar.Message = e.Message;
					break;
			}
		}

		public override void Dispose()
		{
			// The handlers are detached before the base clears the geoprocessor reference.
			if(m_geoprocessor != null)
			{
				m_geoprocessor.ProgressChanged -= OnProgressChanged;
				m_geoprocessor.MessagesCreated -= OnMessagesCreated;
				m_geoprocessor.ToolExecuted -= OnToolExecuted;
				m_geoprocessor.ToolExecuting -= OnToolExecuting;
			}
			base.Dispose();
		}

		public override void Execute(IGPProcess process, FOG.Interfaces.IFogProgressBar progressBar)
		{
			if(progressBar == null)
			{
				progressBar = new ProgressBars.DummyProgressBar();
			}
			m_result = null;
			m_progressBar = progressBar;
			m_progressBar.Initialize(null, MAX_PERCENTAGE);
			var resultAsync = m_geoprocessor.ExecuteAsync(process);
			// Checks twice a second. If the progress bar reports a cancel, the async job is
			// cancelled, given one second to stop, and the abort exception is rethrown.
			while(m_result == null)
			{
				try
				{
					((FOG.Interfaces.IUserCancelValidator)progressBar).ValidateCanceledOnce();
				}
				catch(OperationAbortedException)
				{
					resultAsync.Cancel();
					Thread.Sleep(1000);
					throw;
				}
				Thread.Sleep(500);
			}
			ValidateToolExecution(m_result);
		}
	}
}

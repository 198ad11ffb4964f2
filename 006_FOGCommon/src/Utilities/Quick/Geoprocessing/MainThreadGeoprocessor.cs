/*
 * Runs a tool synchronously on the calling thread with a cancel tracker from the progress bar, so
 * a user cancel surfaces as OperationAbortedException.
 */
using System;
using ESRI.ArcGIS.Geoprocessing;
using ESRI.ArcGIS.Geoprocessor;
using FOG.Common.ProgressBars;
using FOG.Interfaces;

namespace FOG.Common.Utilities.Quick.Geoprocessing
{
	public class MainThreadGeoprocessor : FogQuickGeoprocessor
	{
		public override void Execute(IGPProcess process, FOG.Interfaces.IFogProgressBar progressBar)
		{
			if(progressBar == null)
			{
				progressBar = new DummyProgressBar();
			}
			progressBar.Initialize(null, 100);
			// The progress bar, including the no-op fallback, must implement ITrackCancelProvider,
			// or this cast throws.
			var trackCanceller = ((ITrackCancelProvider)progressBar).CreateCancelTracker();
			try
			{
				var result = (IGeoProcessorResult)m_geoprocessor.Execute(process, trackCanceller);
				if(!trackCanceller.Continue())
				{
					throw new OperationAbortedException();
				}
				ValidateToolExecution(result);
			}
			catch(OperationAbortedException)
			{
				throw;
			}
			catch(Exception )
			{
				// Any other failure is reported as an abort when the user has cancelled, and is
				// otherwise rethrown unchanged.
				if(!trackCanceller.Continue())
				{
					throw new OperationAbortedException();
				}
				throw;
			}
		}
	}
}

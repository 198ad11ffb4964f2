/*
 * Base for geoprocessor wrappers. It creates one Geoprocessor that overwrites outputs and does not
 * add them to a map. It also turns a finished tool result into exceptions for the subclasses'
 * Execute implementations.
 */
using System;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geoprocessing;
using ESRI.ArcGIS.Geoprocessor;

namespace FOG.Common.Utilities.Quick.Geoprocessing
{
	public abstract class FogQuickGeoprocessor : IDisposable
	{
		protected Geoprocessor m_geoprocessor;

		protected FOG.Interfaces.IFogProgressBar m_progressBar;

		public abstract void Execute(IGPProcess process, FOG.Interfaces.IFogProgressBar progressBar);

		#region constructor

		protected FogQuickGeoprocessor()
		{
			m_geoprocessor = new Geoprocessor(){ AddOutputsToMap = false, OverwriteOutput = true };
		}
		#endregion

		protected void ValidateToolExecution(IGeoProcessorResult geoprocessorResult)
		{
			// A null result passes with no check.
			if(geoprocessorResult != null)
			{
				if(geoprocessorResult.Status == esriJobStatus.esriJobCancelled)
				{
					throw new OperationAbortedException();
				}
				// Severity above warning means errors; errors with no error text do not throw.
				if(geoprocessorResult.MaxSeverity > 1)
				{
					string errorMessage = geoprocessorResult.GetMessages((int)esriMessageSeverity.esriMessageSeverityError);
					if(!string.IsNullOrEmpty(errorMessage))
					{
						throw new FogGeoprocessingException(errorMessage);
					}
				}
			}
		}

		public virtual void Dispose()
		{
			m_geoprocessor = null;
		}
	}
}

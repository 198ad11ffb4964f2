/*
 * Copies a raster dataset into a folder with the CopyRaster geoprocessing tool and drives a
 * progress bar whose range comes from the pixel count. RasterDataset, an existing
 * TargetRasterWorkspacePath and TargetRasterName must be set before Copy, and a missing
 * ProgressBar is replaced with a dummy. Tool errors that carry message text are thrown as
 * FogGeoprocessingException.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.DataManagementTools;
using ESRI.ArcGIS.Geoprocessor;
using FOG.Common;
using FOG.Common.ProgressBars;
using FOG.Common.Utilities;
using FOG.Interfaces;
using System;
using System.IO;
using System.Security;
using ESRI.ArcGIS.Geoprocessing;

namespace FOG.Project
{
	public class RasterCopier
	{
		public IFogProgressBar ProgressBar { get; set; }
		public IRasterDataset RasterDataset { get; set; }
		public string TargetRasterWorkspacePath { get; set; }
		public string TargetRasterName { get; set; }
		public bool AddToMap { get; set; }

		public void Copy()
		{
			if (RasterDataset == null)
			{
				throw new InvalidOperationException("Raster dataset is not set");
			}
			var dirInfo = new DirectoryInfo(TargetRasterWorkspacePath);
			if (!dirInfo.Exists)
			{
				throw new InvalidOperationException("Target raster workspace path is not set");
			}
			if (string.IsNullOrEmpty(TargetRasterName))
			{
				throw new InvalidOperationException("Target raster name is not specified");
			}

			if (ProgressBar == null)
			{
				ProgressBar = new DummyProgressBar();
			}

			var raterName = TargetRasterName;
			// An extension is dropped, so dem.tif becomes dem in the output path.
			if (Path.HasExtension(raterName))
			{
				raterName = Path.GetFileNameWithoutExtension(raterName);
			}

			var rDataset = (IDataset)RasterDataset;
			var inRaster = Path.Combine(rDataset.Workspace.PathName, rDataset.Name);
			var outRasterPath = Path.Combine(dirInfo.FullName, raterName);
			var copyToolProcess = new CopyRaster()
			{
				in_raster = inRaster,
				out_rasterdataset = outRasterPath
			};

			var bandCollection = (IRasterBandCollection)RasterDataset;
			var enumBand = bandCollection.Bands;
			IRasterProps rasterProps;
			int totalNodes = 0;
			// Width times height is summed over all bands, so two 100 by 50 bands give 10000.
			while ((rasterProps = enumBand.Next() as IRasterProps) != null)
			{
				totalNodes += rasterProps.Width * rasterProps.Height;
			}
			CommonUtils.ReleaseComObject(enumBand);

			// When no pixels are counted the range falls back to 122000, which the division below
			// turns into 200.
			if (totalNodes == 0)
			{
				totalNodes = 122 * 1000;
			}

			// One 1000 by 1000 band gives a progress maximum of about 1639.3.
			ProgressBar.Initialize(string.Empty, totalNodes / 610.0);
			ITrackCancel cancelTracker = ((ITrackCancelProvider)ProgressBar).CreateCancelTracker();
			// Neither clicks nor key presses cancel the copy.
			cancelTracker.CancelOnClick = cancelTracker.CancelOnKeyPress = false;

			var gp = new Geoprocessor() { AddOutputsToMap = AddToMap };

			gp.Validate(copyToolProcess, true);
			var result = (IGeoProcessorResult)gp.Execute(copyToolProcess, cancelTracker);

			ValidateToolExecution(result);
		}

		private void ValidateToolExecution(IGeoProcessorResult geoprocessorResult)
		{
			if (geoprocessorResult == null)
			{
				return;
			}
			// Severities 0 and 1, information and warnings, pass; a null result also returns
			// silently, and an error with empty message text does not throw.
			if (geoprocessorResult.MaxSeverity <= 1)
			{
				return;
			}
			string messages = geoprocessorResult.GetMessages(2);
			if (!string.IsNullOrEmpty(messages))
			{
				throw new FogGeoprocessingException(messages);
			}
		}
	}
}

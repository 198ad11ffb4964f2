/*
 * Runs ArcGIS geoprocessing tools (copy, clip, union, intersect, geometry check, buffer and
 * multipart-to-singlepart) and hands back their results. Each public method builds a tool object
 * and passes it to one shared execute helper. If the tool succeeds, the method reopens the named
 * output from the output workspace through GdbUtils. A single Geoprocessor instance serves every
 * call, so environment settings such as the workspace set by Union and Intersect stay in force for
 * later calls. The helper shows a progress dialog using the two title and description properties,
 * so set them before calling. On failure the helper returns false, which callers turn into null,
 * or into false for the geometry check.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ConversionTools;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geoprocessor;
using ESRI.ArcGIS.DataManagementTools;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.Display;
using System.Windows.Forms;
using ESRI.ArcGIS.AnalysisTools;

namespace FOG.Common
{
	public class FogGeoprocessor
	{
		private readonly Geoprocessor m_geoprocessor;
		private readonly IProgressDialogFactory m_progressDialogFactory;
		private readonly IApplication m_application;
		public string ProgressDialogTitle { get; set; }
		public string ProgressDialogDescription { get; set; }

		public FogGeoprocessor(IApplication application)
		{
			m_geoprocessor = new Geoprocessor();
			// Outputs are not added to the map, so callers get each result only as the returned
			// object.
			m_geoprocessor.AddOutputsToMap = false;
			m_progressDialogFactory = new ProgressDialogFactoryClass();
			m_application = application;
		}

		public IFeatureClass CopyFeatureClass(IFeatureClass fromFeatureClass, IWorkspace outputWorkspace, string toFeatureClassName)
		{
			var p = new FeatureClassToFeatureClass();
			p.in_features = fromFeatureClass;
			// The tool writes to the workspace's file path, so outputWorkspace must expose a
			// PathName the tool can use.
			p.out_path = outputWorkspace.PathName;
			p.out_name = toFeatureClassName;
			
			if (!ExecuteGeoprocessor(p)) return null;

			// The copy is reopened by name rather than taken from the tool result.
			return GdbUtils.OpenFeatureClassFromWorkspace(outputWorkspace, toFeatureClassName);
		}

		public IFeatureClass ClipFeatureClassToClipFeautureClass(IFeatureClass inputFeatureClass, IFeatureClass clipFeatureClass, IWorkspace outputWorkspace, string outputFeatureClassName)
		{
			
			var outputFeatureClassPath = Path.Combine(outputWorkspace.PathName, outputFeatureClassName);

			var p = new ESRI.ArcGIS.AnalysisTools.Clip();
			p.clip_features = clipFeatureClass;
			p.in_features = inputFeatureClass;
			p.out_feature_class = outputFeatureClassPath;
			
			if (!ExecuteGeoprocessor(p)) return null;

			return GdbUtils.OpenFeatureClassFromWorkspace(outputWorkspace, outputFeatureClassName);

		}

		public IFeatureClass UnionFeatureClasses(IWorkspace inputWorkspace, List<string> inputFeatureClasses, IWorkspace outputWorkspace, string outputFeatureClassName, double? clusterTolerance = null)
		{
			var outputFeatureClassPath = Path.Combine(outputWorkspace.PathName, outputFeatureClassName);

			// Sets the shared geoprocessor's workspace environment so the bare names in
			// inputFeatureClasses resolve against inputWorkspace; the setting is not reset
			// afterwards.
			m_geoprocessor.SetEnvironmentValue("workspace", inputWorkspace.PathName);

			var sb = new StringBuilder();
			// Builds a semicolon-separated list with a trailing separator, so ["a","b"] becomes
			// "a;b;", and an empty list gives an empty string.
			foreach (var inputFC in inputFeatureClasses)
			{
				sb.AppendFormat("{0};", inputFC);
			}

			var p = new Union();
			p.in_features =sb.ToString();
			// When no tolerance is given, the parameter is left unset on the tool.
			if (clusterTolerance != null) p.cluster_tolerance = clusterTolerance.Value;
			p.out_feature_class = outputFeatureClassPath;

			if (!ExecuteGeoprocessor(p)) return null;
			return GdbUtils.OpenFeatureClassFromWorkspace(outputWorkspace, outputFeatureClassName);
		}

		public IFeatureClass IntersectFeatureClasses(IWorkspace inputWorkspace, List<string> inputFeatureClasses, IWorkspace outputWorkspace, string outputFeatureClassName, double? clusterTolerance = null)
		{
			var outputFeatureClassPath = Path.Combine(outputWorkspace.PathName, outputFeatureClassName);

			m_geoprocessor.SetEnvironmentValue("workspace", inputWorkspace.PathName);

			var sb = new StringBuilder();
			foreach (var inputFC in inputFeatureClasses)
			{
				sb.AppendFormat("{0};", inputFC);
			}

			var p = new Intersect();
			p.in_features = sb.ToString();
			// Same optional-tolerance handling as in UnionFeatureClasses.
			if(clusterTolerance!=null) p.cluster_tolerance = clusterTolerance.Value;
			p.out_feature_class = outputFeatureClassPath;

			if (!ExecuteGeoprocessor(p)) return null;
			return GdbUtils.OpenFeatureClassFromWorkspace(outputWorkspace, outputFeatureClassName);

		}

		public bool CheckFeatureClassGeometry(IFeatureClass inputFeatureClass, IWorkspace outputWorkspace, string outputTableName)
		{
			var outputTablePath = Path.Combine(outputWorkspace.PathName, outputTableName);
			// The input path is built from the workspace path and the dataset name.
			var inputFeatureClassPath = Path.Combine(((IDataset)inputFeatureClass).Workspace.PathName, ((IDataset)inputFeatureClass).Name);

			var p = new CheckGeometry();
			p.in_features = inputFeatureClassPath;
			p.out_table = outputTablePath;
			
			if (!ExecuteGeoprocessor(p)) return false;

			// The table is read back from outputWorkspace under outputTableName, which is the same
			// location the tool wrote to.
			var table = GdbUtils.OpenDatasetFromWorkspaceAsTable(outputWorkspace, outputTableName);

			// The tool writes one row per geometry problem it finds, so an empty table means the
			// check passed.
			return table.RowCount(null) == 0;

		}

		public IFeatureClass BufferFeatureClass(IFeatureClass inputFeatureClass, double distance, IWorkspace outputWorkspace, string outputFeatureClassName)
		{
			var outputFeatureClassPath = Path.Combine(outputWorkspace.PathName, outputFeatureClassName);

			var p = new ESRI.ArcGIS.AnalysisTools.Buffer();
			p.in_features = inputFeatureClass;
			p.out_feature_class = outputFeatureClassPath;
			// A numeric distance is supplied here rather than a field name.
			p.buffer_distance_or_field = distance;

			if (!ExecuteGeoprocessor(p)) return null;

			return GdbUtils.OpenFeatureClassFromWorkspace(outputWorkspace, outputFeatureClassName);

		}

		public IFeatureClass GetSinglepartFeaturesFormMulitpartFeatures(IFeatureClass inputFeatureClass, IWorkspace outputWorkspace, string outputFeatureClassName)
		{
			var outputFeatureClassPath = Path.Combine(outputWorkspace.PathName, outputFeatureClassName);

			var p = new MultipartToSinglepart();
			p.in_features = inputFeatureClass;
			p.out_feature_class = outputFeatureClassPath;

			if (!ExecuteGeoprocessor(p)) return null;

			return GdbUtils.OpenFeatureClassFromWorkspace(outputWorkspace, outputFeatureClassName);
		}
		/// <summary>
		/// Runs one tool under a progress dialog owned by the application window and returns true
		/// on success. On any exception it hides the dialog, shows the geoprocessor's error
		/// messages and then the exception text, and returns false.
		/// </summary>
		private bool ExecuteGeoprocessor(IGPProcess process)
		{
			var trackCancel = new CancelTrackerClass();

			var dialog = (IProgressDialog2)m_progressDialogFactory.Create(trackCancel, m_application.hWnd);

			// The cancel tracker is still passed to Execute, but the dialog offers no cancel
			// button.
			dialog.CancelEnabled = false;
			dialog.Title = ProgressDialogTitle;
			dialog.Description = ProgressDialogDescription;
			dialog.Animation = esriProgressAnimationTypes.esriProgressSpiral;
			dialog.ShowDialog();

			try
			{
				m_geoprocessor.Execute(process, trackCancel);
				// The dialog is hidden on both the success path and the failure path, so it does
				// not stay open.
				dialog.HideDialog();
			}
			catch (Exception ex)
			{

				dialog.HideDialog();
				object severity = 2; // Errors
				MessageBox.Show(m_geoprocessor.GetMessages(ref severity));
				MessageBox.Show(ex.Message);
				return false;

			}

			return true;

		}
	}
}

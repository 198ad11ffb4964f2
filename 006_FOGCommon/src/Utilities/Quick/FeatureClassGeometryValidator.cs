/*
 * Runs the Check Geometry tool on each given feature class in turn and throws on the first class
 * that reports any problem geometry. Output tables go to a scratch file workspace. Progress is
 * split evenly between classes, and each tool run is synchronous through a main-thread
 * geoprocessor.
 */
using ESRI.ArcGIS.DataManagementTools;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common.ProgressBars;
using FOG.Common.Utilities.Quick.Geoprocessing;
using FOG.Interfaces;
using System.IO;

namespace FOG.Common.Utilities.Quick {
	public class FeatureClassGeometryValidator {
		private FogQuickGeoprocessor m_geoprocessor;

		public void Validate(IFeatureClass[] featureClasses, IFogProgressBar progressBar) {
			if(featureClasses == null) {
				throw new System.ArgumentNullException("featureClasses");
			}
			if(progressBar == null) {
				// A null progress bar becomes a no-op one, so the later calls need no null checks.
				progressBar = new DummyProgressBar();
			}

			if(featureClasses.Length == 0) {
				return;
			}

			// Each feature class gets one equal share, and each tool run reports within its share
			// through CreateShareCoverer.
			progressBar.PrepareSimpleTaskSharing(featureClasses.Length);

			IFeatureWorkspace scratchWorkspace;
			using(var scratchWorkspaceProvider = new FileScratchWorkspaceProvider()) {
				scratchWorkspace = scratchWorkspaceProvider.CreateWorkspace();
			}
			string workspacePath = ((IWorkspace)scratchWorkspace).PathName;
			m_geoprocessor = new MainThreadGeoprocessor();
			using(m_geoprocessor) {				
				foreach(var featureClass in featureClasses) {
					// The name comes from the alias, e.g. alias Roads gives Roads_check, and the
					// table is reopened by that name after the tool writes it.
					var checkTableName = featureClass.AliasName + "_check";
					var checkTablePath = Path.Combine(workspacePath, checkTableName);
					string featureClassPath = Path.Combine(((IDataset)featureClass).Workspace.PathName, ((IDataset)featureClass).Name);
					var check = new CheckGeometry {in_features = featureClassPath, out_table = checkTablePath};
					progressBar.Message = string.Format(Properties.Resources.CHECKING_GEOMETRY_FOR_FEATURE_CLASS, featureClass.AliasName);
					using(var shareCoverer = progressBar.CreateShareCoverer()) {
						m_geoprocessor.Execute(check, shareCoverer);
					}
					var checkTable = scratchWorkspace.OpenTable(checkTableName);
					// The table has one row per reported problem, and a null filter counts all
					// rows.
					int invalidGeometryCount = checkTable.RowCount(null);
					if(invalidGeometryCount > 0) {
						var ex = new FeatureClassGeometryIsInvalidException(Properties.Resources.FEATURE_CLASS_CONTAINS_CORRUPTED_GEOMETRIES_TEMPLATE, featureClass.AliasName, invalidGeometryCount);
						ex.FeatureClassName = GdbUtils.GetFeatureClassName(featureClass);
						throw ex;
					}
					// Only classes that passed reach this delete, since the throw above leaves the
					// loop.
					GdbUtils.DeleteTable(checkTable);
				}
			}
		}
	}
}

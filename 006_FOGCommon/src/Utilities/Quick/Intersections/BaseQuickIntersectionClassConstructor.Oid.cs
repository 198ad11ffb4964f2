using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Common.Utilities.Quick.Intersections
{
	public abstract partial class BaseQuickIntersectionClassConstructor
	{
		protected const string FID_FIELD_NAME_PATTERN = "FID_{0}";

		/// <summary>
		/// The cancel tracker of the older builders; this one reports and cancels through
		/// ProgressBar.
		/// </summary>
		public ITrackCancel TrackCancel { get; set; }

		/// <summary>
		/// Builds the name of the column holding source object IDs. For example, class "parcels"
		/// gives "FID_parcels".
		/// </summary>
		public string GetOidFieldName(IFeatureClass originalFeatureClass)
		{
			return string.Format(FID_FIELD_NAME_PATTERN, GdbUtils.GetFeatureClassName(originalFeatureClass));
		}
	}
}

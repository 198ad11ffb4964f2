/*
 * Gives the field names an intersection output uses for the container and inner classes. FID
 * fields are named from each class's geodatabase name, container fields stay unchanged, and inner
 * fields get a suffix when they clash.
 */
using ESRI.ArcGIS.Geodatabase;
using System;

namespace FOG.Common.Utilities.Quick.Intersections {
	public class QiuckIntersectionFieldMapping {

		public const string FID_FIELD_NAME_PATTERN = "FID_{0}";

		private const string FIELD_NAME_DISAMBIGUATION_PATTERN = "{0}_1";

		private readonly IFeatureClass m_containerClass;

		private readonly IFeatureClass m_innerClass;

		public QiuckIntersectionFieldMapping(IFeatureClass containerClass, IFeatureClass innerClass) {
			if(containerClass == null) {
				throw new ArgumentNullException("containerClass");
			}
			if(innerClass == null) {
				throw new ArgumentNullException("innerClass");
			}

			m_containerClass = containerClass;
			m_innerClass = innerClass;
		}

		public string GetContainerClassOidFieldName() {
			// For a container class named Parcels this gives FID_Parcels.
			return string.Format(FID_FIELD_NAME_PATTERN, GdbUtils.GetFeatureClassName(m_containerClass));
		}

		public string GetInnerClassOidFieldName() {
			return string.Format(FID_FIELD_NAME_PATTERN, GdbUtils.GetFeatureClassName(m_innerClass));
		}

		public string GetContainerClassFieldName(string originalFieldName) {
			return originalFieldName;
		}

		public string GetInnerClassFieldName(string originalFieldName) {
			//assuming container class fields are always kept
			bool fieldNameCollision = m_containerClass.FindField(originalFieldName) >= 0;
			// E.g. inner field NAME becomes NAME_1 when the container has NAME. Only the container
			// class is checked, and one suffix is applied.
			if(!fieldNameCollision) {
				return originalFieldName;
			} else {
				return string.Format(FIELD_NAME_DISAMBIGUATION_PATTERN, originalFieldName);
			}
		}
	}
}

/*
 * Holds the settings shared by intersection builders: container and inner classes, progress bar,
 * attribute policy and output geometry. It also declares the creation methods a concrete builder
 * implements.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Common.Utilities.Quick.Intersections
{
	public abstract partial class BaseQuickIntersectionClassConstructor
	{
		/// <summary>
		/// Name for the result feature class, available to subclasses.
		/// </summary>
		protected const string RESULT_FEATURE_CLASS_NAME = "intersection";

		public abstract IFeatureClass CreateIntersection(IQueryFilter containerQueryFilter, IQueryFilter innerQueryFilter);

		public abstract IFeatureClass CreateSelfIntersections(IQueryFilter containerQueryFilter);

		protected BaseQuickIntersectionClassConstructor()
		{
			// ResetToDefault repeats these defaults, so the two must be kept in step.
			AttributeJoiningPolicy = QuickIntersectionAttributes.NoAttributes;
			OutputGeometryType = QuickIntersectionOutputGeometry.ContainerGeometry;
		}

		public virtual void ResetToDefault()
		{
			ProgressBar = null;
			ContainerClass = null;
			InnerClass = null;
			AttributeJoiningPolicy = QuickIntersectionAttributes.NoAttributes;
			OutputGeometryType = QuickIntersectionOutputGeometry.ContainerGeometry;
		}

		public IFogProgressBar ProgressBar
		{
			get;
			set;
		}

		public IFeatureClass ContainerClass
		{
			get;
			set;
		}

		public IFeatureClass InnerClass
		{
			get;
			set;
		}

		public QuickIntersectionAttributes AttributeJoiningPolicy
		{
			get;
			set;
		}

		public QuickIntersectionOutputGeometry OutputGeometryType
		{
			get;
			set;
		}

		public IFeatureClass CreateIntersection(IQueryFilter containerQueryFilter)
		{
			// Uses no inner filter by passing null to the two-filter overload, whose concrete
			// implementation decides what null means.
			return CreateIntersection(containerQueryFilter, null);
		}
	}
}

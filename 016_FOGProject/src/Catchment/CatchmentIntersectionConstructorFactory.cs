using System;
using FOG.Common.Utilities.Quick.Intersections;
using FOG.Interfaces;

namespace FOG.Project.Catchment
{
    /// <summary>
    /// A simple factory for the catchment intersection constructor.
    /// </summary>
    public class CatchmentIntersectionConstructorFactory : ICatchmentIntersectionConstructorFactory
    {
        /// <summary>
        /// Creates a new instance of the <see cref="IQuickIntersectionClassConstructor"/> interface.
        /// </summary>
        /// <param name="catchmentElement">
        /// The catchment element that is a proper container of the runoff source in question.
        /// </param>
        /// <param name="runoffSourceElement">
        /// The runoff source element that is being intersected in this container.
        /// </param>
        /// <param name="progressBar">
        /// The progress bar.
        /// </param>
        /// <returns>
        /// A new instance of the <see cref="QuickIntersectionClassConstructor"/> class.
        /// </returns>
        public IQuickIntersectionClassConstructor CreateIntersectionConstructor(IFogElement catchmentElement, IFogElement runoffSourceElement, IFogProgressBar progressBar)
        {
            if (catchmentElement == null)
            {
                throw new ArgumentNullException("catchmentElement");
            }
            if (runoffSourceElement == null)
            {
                throw new ArgumentNullException("runoffSourceElement");
            }
            if (progressBar == null)
            {
                throw new ArgumentNullException("progressBar");
            }

            var constructor = new QuickIntersectionClassConstructor();
            constructor.ContainerClass = catchmentElement.ESRIFeatureClass;
            constructor.InnerClass = runoffSourceElement.ESRIFeatureClass;
            // The output carries attributes from both the catchment and the runoff source.
            constructor.AttributeJoiningPolicy = QuickIntersectionAttributes.CombineFields;
            // The cluster tolerance is taken from the catchment's spatial reference, so the
            // intersection uses the same tolerance as the container class.
            constructor.ClusterTolerance = 
                FOG.Common.GeometryUtils.GetSpatialReferenceTolerance(
                FOG.Common.GdbUtils.GetSpatialReference(catchmentElement.ESRIFeatureClass));

            // A point intersection is the most basic form of intersection.  Don't need to take the L/W ratio into account.
            constructor.OutputGeometryType = runoffSourceElement.GeometryType == GeometryType.Point ? 
                QuickIntersectionOutputGeometry.Points : QuickIntersectionOutputGeometry.Polygons;
            // The progress bar must not be null, because the constructor is given it directly.
            constructor.ProgressBar = progressBar;
            return constructor;
        }
    }
}

/*
 * Temporarily sets up editor snapping to a feature class and then puts the previous settings back.
 * InitializeSnapping records whether snapping was on, reuses the class's snap agent with this
 * HitType or creates a new one, saves the current tolerance and sets it to 20 pixels.
 * DisposeSnapping reverses these steps, so it should follow InitializeSnapping.
 * ProjectSnappingTolerance turns the same 20-pixel distance into map units.
 */
using System;
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common.ArcGisSystem;

namespace FOG.Common
{
    public class FogSnappingAgent
    {
        /// <summary>
        /// Measured in pixels; it is used both as the snap tolerance and as the screen offset in
        /// ProjectSnappingTolerance.
        /// </summary>
        private const int TOLERANCE = 20;
        private esriGeometryHitPartType m_originalSnapAgentHitType;
        private readonly FogSnappingEnvironment m_snappingEnvironment;
        private readonly ApplicationContext m_appContext;
        private bool m_snapAgentExistedBefore;
        private bool m_snappingOriginallyEnabled;
        private double m_originalSnapTolerance;
        private esriSnapToleranceUnits m_originalSnapTolarenceUnit;
        private bool m_restoreOriginalSnapTolerance;
        private IFeatureSnapAgent m_snapAgent;

        public FogSnappingAgent(ApplicationContext appContext)
        {
            m_appContext = appContext; 
            m_snappingEnvironment = new FogSnappingEnvironment(appContext);
            // Set HitType before InitializeSnapping, which copies it onto the agent.
            HitType = esriGeometryHitPartType.esriGeometryPartVertex; // default
        }

        public esriGeometryHitPartType HitType { get; set; }

        public void InitializeSnapping(IFeatureClass targetClass)
        {
            m_snappingOriginallyEnabled = m_snappingEnvironment.IsSnappingEnabled;
            if (!m_snappingOriginallyEnabled)
            {
                m_snappingEnvironment.IsSnappingEnabled = true;
            }
            // The agent is looked up by the class's alias name.
            m_snapAgent = m_snappingEnvironment.GetSnapAgent(targetClass.AliasName) as IFeatureSnapAgent;
            m_snapAgentExistedBefore = (m_snapAgent != null);
            if (m_snapAgentExistedBefore )
            {
                m_originalSnapAgentHitType = m_snapAgent.HitType;
                m_snapAgent.HitType = this.HitType;
                m_snappingEnvironment.RefreshSnappingWindow();
            }
            else
            {
                m_snapAgent = m_snappingEnvironment.CreateFeatureSnapAgent(targetClass, HitType);
            }

            // The current tolerance must be saved before it is overwritten with TOLERANCE, or
            // DisposeSnapping would restore the 20-pixel value.
            SaveOriginalSnapToleranceData();
            m_snappingEnvironment.SetSnapTolerance(TOLERANCE, esriSnapToleranceUnits.esriSnapTolerancePixels);
        }

        private void SaveOriginalSnapToleranceData()
        {
            m_restoreOriginalSnapTolerance = true;
            m_originalSnapTolerance = m_snappingEnvironment.SnapTolerance;
            m_originalSnapTolarenceUnit = m_snappingEnvironment.SnapToleranceUnits;
        }

        public void UpdateSnappingCache(IFeatureClass targetClass)
        {
        }

        public void DisposeSnapping()
        {
            // The agent is restored or deleted only while the application is in an edit state, but
            // the reference is cleared in either case.
            if (m_snapAgent != null && m_appContext.IsInEditState)
            {
                if ( m_snapAgentExistedBefore ) {
                    m_snappingEnvironment.UpdateSnapAgent(m_snapAgent.Name, m_originalSnapAgentHitType);
                }
                else {
                    m_snappingEnvironment.DeleteSnapAgent(m_snapAgent.Name); 
                }
            }

            m_snapAgent = null;

            // The flag is set only once InitializeSnapping has saved the tolerance.
            if ( m_restoreOriginalSnapTolerance )
            {

                m_snappingEnvironment.SetSnapTolerance(m_originalSnapTolerance, m_originalSnapTolarenceUnit);
            }
            if (!m_snappingOriginallyEnabled)
            {
                m_snappingEnvironment.IsSnappingEnabled = false;
            }
        }

        public double ProjectSnappingTolerance(IPoint samplePoint)
        {
        	// Maps the point to screen pixels, moves 20 pixels right, maps that back and projects
        	// it to the point's spatial reference. The X difference is the tolerance in map units;
        	// if the shifted point lands at X 1050 from 1000, the result is 50.
        	System.Drawing.Point mousePoint = m_appContext.DefaultMapContext.GetMouseCoordFromMapPoint(samplePoint);
            IPoint nextMapPoint = m_appContext.DefaultMapContext.GetMapPointFromMouseCoord(mousePoint.X + FogSnappingAgent.TOLERANCE, mousePoint.Y);
            GeometryUtils.Project(nextMapPoint, samplePoint.SpatialReference); 
            double snappingTolerance = System.Math.Abs(samplePoint.X - nextMapPoint.X);
            return snappingTolerance;
        }

        public bool SnapPoint(IPoint point)
        {
            return m_snappingEnvironment.SnapPoint(point);
        }
    }
}

/*
 * Wraps the editor's snapping settings: enabling snapping, the snap tolerance, and creating,
 * finding, updating and removing snap agents. The public class forwards every call to a private
 * implementation chosen in its constructor. The base implementation treats the application
 * context's Editor as the ISnapEnvironment that holds the agents and tolerance. After changing
 * agents it refreshes the editor's snapping window extension so the UI shows the change. The
 * enabled flag lives in a separate snapping extension that the derived implementation looks up by
 * name.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace FOG.Common.ArcGisSystem
{
    public sealed class FogSnappingEnvironment
    {
        private readonly FogSnappingEnvironmentImpl m_snappingEnvironmentImpl;

        public FogSnappingEnvironment(ApplicationContext appContext)
        {
            // FogSnappingEnvironmentImplFor10 is the only implementation constructed. It looks up
            // the snapping extension right away, so appContext.Application must be usable at
            // construction time.
            m_snappingEnvironmentImpl = new FogSnappingEnvironmentImplFor10(appContext);
        }

        public bool IsSnappingEnabled
        {
            get { return m_snappingEnvironmentImpl.IsSnappingEnabled; }
            set { m_snappingEnvironmentImpl.IsSnappingEnabled = value; }
        }

        public ISnapAgent GetSnapAgent(string name)
        {
            return m_snappingEnvironmentImpl.GetSnapAgent(name);
        }

        public IFeatureSnapAgent CreateFeatureSnapAgent(IFeatureClass featureClass, esriGeometryHitPartType hitPartType)
        {
            return m_snappingEnvironmentImpl.CreateFeatureSnapAgent(featureClass, hitPartType);
        }

        public double SnapTolerance
        {
            get { return m_snappingEnvironmentImpl.SnapTolerance; }
        }

        public esriSnapToleranceUnits SnapToleranceUnits
        {
            get { return m_snappingEnvironmentImpl.SnapToleranceUnits; }
        }

        public void SetSnapTolerance(double tolerance, esriSnapToleranceUnits toleranceUnits)
        {
            m_snappingEnvironmentImpl.SetSnapTolerance(tolerance, toleranceUnits);
        }

        public void UpdateSnapAgent(string name, esriGeometryHitPartType hitPartType)
        {
            m_snappingEnvironmentImpl.UpdateSnapAgent(name, hitPartType);
        }

        public void DeleteSnapAgent(string name)
        {
            m_snappingEnvironmentImpl.DeleteSnapAgent(name);
        }

        public bool SnapPoint(IPoint point)
        {
            return m_snappingEnvironmentImpl.SnapPoint(point);
        }

        public IEnumerable<IFeatureSnapAgent> GetAllSnappingAgents()
        {
            return m_snappingEnvironmentImpl.GetAllSnappingAgents();
        }

        public void RefreshSnappingWindow()
        {
            m_snappingEnvironmentImpl.RefreshSnappingWindow();
        }

        #region Nested Types

        /// <summary>
        /// All agent and tolerance operations read SnapEnvironment fresh on each call, so they
        /// follow whatever editor the context currently holds.
        /// </summary>
        private abstract class FogSnappingEnvironmentImpl
        {
            private const string EDITOR_SNAPPING_WINDOW_PROG_ID = "esriEditor.SnappingWindow";
            protected readonly ApplicationContext m_appContext;

            public abstract bool IsSnappingEnabled { get; set; }

            protected FogSnappingEnvironmentImpl(ApplicationContext appContext)
            {
                m_appContext = appContext;
            }

            protected ISnapEnvironment SnapEnvironment
            {
                // A null Editor gives null here. An editor that does not implement
                // ISnapEnvironment makes the direct cast throw InvalidCastException.
                get { return (ISnapEnvironment)m_appContext.Editor; }
            }

            /// <summary>
            /// Searches agents in index order and returns the first one whose Name equals the
            /// argument under ordinary string equality. It returns null when nothing matches or no
            /// editor exists.
            /// </summary>
            public ISnapAgent GetSnapAgent(string name)
            {
                if (name == null)
                {
                    throw new ArgumentNullException("name");
                }

                var snapEnvironment = SnapEnvironment;

                if (snapEnvironment != null)
                {
                    for (var i = 0; i < snapEnvironment.SnapAgentCount; i++)
                    {
                        var snapAgent = snapEnvironment.SnapAgent[i];

                        if (snapAgent.Name == name)
                        {
                            return snapAgent;
                        }
                    }
                }

                return null;
            }

            public IFeatureSnapAgent CreateFeatureSnapAgent(IFeatureClass featureClass, esriGeometryHitPartType hitPartType)
            {
                if (featureClass == null)
                {
                    throw new ArgumentNullException("featureClass");
                }

                var snapEnvironment = SnapEnvironment;

                if (snapEnvironment != null)
                {
                    // The new agent is registered with the environment before it is returned, so
                    // callers must not add it again.
                    var newSnapAgent = new FeatureSnapClass { FeatureClass = featureClass, HitType = hitPartType };
                    snapEnvironment.AddSnapAgent(newSnapAgent);

                    RefreshSnappingWindow();

                    return newSnapAgent;
                }

                return null;
            }

            public double SnapTolerance
            {
                // Unlike most members, the tolerance getters and SnapPoint do not check for null,
                // so without an editor they throw NullReferenceException.
                get { return SnapEnvironment.SnapTolerance; }
            }

            public esriSnapToleranceUnits SnapToleranceUnits
            {
                get { return SnapEnvironment.SnapToleranceUnits; }
            }

            public void SetSnapTolerance(double tolerance, esriSnapToleranceUnits toleranceUnits)
            {
                var snapEnvironment = SnapEnvironment;

                if (snapEnvironment != null)
                {
                    // Tolerance and units are set together so the value is read in the intended
                    // units. The call is silently ignored when no editor exists.
                    snapEnvironment.SnapTolerance = tolerance;
                    snapEnvironment.SnapToleranceUnits = toleranceUnits;
                }
            }

            public void UpdateSnapAgent(string name, esriGeometryHitPartType hitPartType)
            {
                // Only feature snap agents can be updated. A missing name or a non-feature agent
                // makes this a no-op, and a null name throws from GetSnapAgent.
                var featureSnapAgent = GetSnapAgent(name) as IFeatureSnapAgent;

                if (featureSnapAgent != null)
                {
                    // The snapping window is refreshed only when the hit type actually changes.
                    if (featureSnapAgent.HitType != hitPartType)
                    {
                        featureSnapAgent.HitType = hitPartType;
                        RefreshSnappingWindow();
                    }
                }
            }

            public void DeleteSnapAgent(string name)
            {
                if (name == null)
                {
                    throw new ArgumentNullException("name");
                }

                var snapEnvironment = SnapEnvironment;

                if (snapEnvironment != null)
                {
                    for (var i = 0; i < snapEnvironment.SnapAgentCount; i++)
                    {
                        var snapAgent = snapEnvironment.SnapAgent[i];

                        if (snapAgent != null && name == snapAgent.Name)
                        {
                            // Every agent with a matching name is removed, not just the first one.
                            snapEnvironment.RemoveSnapAgent(i);
                        }
                    }

                    // The window is refreshed even when no agent matched.
                    RefreshSnappingWindow();
                }
            }

            public bool SnapPoint(IPoint point)
            {
                if (point == null)
                {
                    throw new ArgumentNullException("point");
                }

                // Outside an edit session the point is left untouched and false is returned.
                if (!m_appContext.IsInEditState)
                {
                    return false;
                }

                // The point is first passed to GeometryUtils.Project with the focus map. It is
                // then snapped in place by the snap environment, so the caller's point object may
                // be moved. The return value reports whether a snap occurred.
                GeometryUtils.Project(point, m_appContext.FocusMap);
                var snapEnvironment = SnapEnvironment;
                return snapEnvironment.SnapPoint(point);
            }

            public IEnumerable<IFeatureSnapAgent> GetAllSnappingAgents()
            {
                // Because this is an iterator, the environment is read only when enumeration
                // starts, not when the method is called. Agents that are not feature snap agents
                // are skipped.
                var snapEnvironment = SnapEnvironment;

                if (snapEnvironment == null)
                {
                    yield break;
                }

                for (var i = 0; i < snapEnvironment.SnapAgentCount; i++)
                {
                    var snapAgent = snapEnvironment.SnapAgent[i];

                    if (snapAgent is IFeatureSnapAgent)
                    {
                        yield return (IFeatureSnapAgent)snapAgent;
                    }
                }
            }

            private ISnappingWindow SnappingWindow
            {
                get
                {
                    var editor = m_appContext.Editor;

                    if (editor != null)
                    {
                        // The snapping window extension is looked up by ProgID through the editor
                        // on every access. The lookup yields null when there is no editor.
                        UID snappingUid = new UIDClass { Value = EDITOR_SNAPPING_WINDOW_PROG_ID };
                        return (ISnappingWindow)editor.FindExtension(snappingUid);
                    }

                    return null;
                }
            }

            public void RefreshSnappingWindow()
            {
                var snappingWindow = SnappingWindow;

                if (snappingWindow != null)
                {
                    snappingWindow.RefreshContents();
                }
            }
        }

        private class FogSnappingEnvironmentImplFor10 : FogSnappingEnvironmentImpl
        {
            private const string SNAPPING_EXTENSION_NAME = "ESRI Snapping";

            public FogSnappingEnvironmentImplFor10(ApplicationContext appContext) : base(appContext)
            {
                // The lookup runs once. If the extension is missing or does not implement
                // ISnappingEnvironment, the property stays null and IsSnappingEnabled throws
                // NullReferenceException.
                SnappingEnvironment = m_appContext.Application.FindExtensionByName(SNAPPING_EXTENSION_NAME) as ISnappingEnvironment;
            }

            private ISnappingEnvironment SnappingEnvironment { get; set; }

            public override bool IsSnappingEnabled
            {
                get { return SnappingEnvironment.Enabled; }
                set { SnappingEnvironment.Enabled = value; }
            }
        }

        #endregion
    }
}

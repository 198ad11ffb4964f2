/*
 * Holds an in-progress sketch of a pipe network: committed manholes, the pipes between them, and a
 * floating manhole and floating pipe that follow the cursor until submitted. Callers seed it with
 * SubmitStartManhole or a first SubmitFloatingPointAsManhole, then move the floating point with
 * MoveFloatingPoint. They add bends with SubmitFloatingPointAsIntermediateForFloatingPipe and
 * commit vertices with SubmitFloatingPointAsManhole, which files the floating pipe and starts a
 * fresh one at the same spot. Manhole points are kept in the manhole spatial reference and pipe
 * points in the pipe spatial reference. Drawing and point conversion use the map reference from
 * MapContext, which must be set first.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Framework;
using FOG.Common;
using FOG.Project.Network;
using FOG.Common.eNet;
using FOG.Editor.Operation.Network.Common;
using FOG.Interfaces;
using FOG.Project;

namespace FOG.Extension.Network.Design
{
    [Obfuscation(Exclude = true)]
    class PipeNetwork : IDisposable
    {
        private readonly ISpatialReference m_pipeSpatialReference;
        private readonly ISpatialReference m_manholeSpatialReference;

        public PipeNetwork(ISpatialReference pipeSpatialReference, ISpatialReference manholeSpatialReference)
        {
            m_pipeSpatialReference = pipeSpatialReference;
            m_manholeSpatialReference = manholeSpatialReference;
            NewManholes = new List<IManholeToCreate>();
            NewPipes = new List<IPipeToCreateEdit>();
            DrawPipes = true;
        }

        #region Private properties

        /// <summary>
        /// Committed manholes in order; an entry may be a ManholeToCreateReference pointing back at
        /// an earlier index instead of a new manhole. In a valid network this list holds one more
        /// entry than NewPipes.
        /// </summary>
        private IList<IManholeToCreate> NewManholes { set; get; }
        private IList<IPipeToCreateEdit> NewPipes { set; get; }
        internal IWeakMapCooperationContext MapContext { set; get; }
        #endregion
        #region Public properties

        public ISpatialReference MapSpatialReference { get { return MapContext.MapSpatialReference; } }
        public IPipeToCreateEdit FloatingPipe { get; set; }
        public INewManholeToCreate FloatingManhole { get; set; }
        public bool DrawPipes { get; set; }
        #endregion
        #region Public methods

        public IList<IManholeToCreate> GetResultantManholes()
        {
            return NewManholes;
        }

        public IEnumerable<IPipeToCreate> GetResultantPipes()
        {
            return NewPipes.Cast<IPipeToCreate>();
        }

        /// <summary>
        /// Before the floating pipe exists or has segments, only the floating manhole is created at
        /// the point. Otherwise the floating manhole moves and the floating pipe's last point is
        /// replaced, so its final segment stretches to the cursor.
        /// </summary>
        public void MoveFloatingPoint(IPoint mapPoint)
        {
            if (FloatingManhole == null || FloatingPipe == null || FloatingPipe.SegmentsCount == 0)
            {
                InitializeFloatingManhole(mapPoint);
                return;
            }

            IPoint manholePoint = GetManholeCompatiblePoint(mapPoint);
            IPoint pipePoint = GetPipeCompatiblePoint(mapPoint);

            ((IManholeToCreateEdit) FloatingManhole).Location = manholePoint;
            FloatingPipe.ChangeLastPoint(pipePoint);
        }

        private void AddLineForFloatingPipe(IPoint fromPoint, IPoint toPoint)
        {
            ILine line = GeometryUtils.CreateLine(fromPoint, toPoint);
            FloatingPipe.AddSegment((ISegment) line);
        }

        /// <summary>
        /// Fixes a bend: a zero-length segment is appended at the floating manhole's location. The
        /// next MoveFloatingPoint then stretches only that new segment, leaving the previous end
        /// where it was.
        /// </summary>
        public void SubmitFloatingPointAsIntermediateForFloatingPipe()
        {
            if (NotStarted)
            {
                throw new InvalidOperationException(Common.Properties.Resources.CANT_START_NETWORK_WITH_INTERMEDIATE_POINT);
            }

            ValidateFloatingConstructionForUsage();

            IPoint mapGeometry = GeometryUtils.CreateCopy(FloatingManhole.Location);
            mapGeometry = GetPipeCompatiblePoint(mapGeometry);

            AddLineForFloatingPipe(mapGeometry, mapGeometry);
        }

        /// <summary>
        /// Returns false only when the point snaps to the manhole just committed and the floating
        /// pipe has fewer than two segments, which would be a straight pipe from a manhole back to
        /// itself. Example: with 3 manholes, index 2 and one segment gives false; index 2 with two
        /// segments gives true.
        /// </summary>
        public bool CanSubmitAsManholeIfLastEqualPointIs(int lastSnappedManholeIndex)
        {
            if (lastSnappedManholeIndex >= 0 && lastSnappedManholeIndex == ManholeCount - 1 &&
                FloatingPipe.SegmentsCount < 2)
                return false;
            
            return true;
        }

        /// <summary>
        /// Started is read before the manhole is added, because adding it changes the answer; a
        /// pipe is committed only if the network was already started. A non-negative
        /// snappedManholeIndex stores a reference to that manhole at the floating location rather
        /// than a new manhole. Afterwards a new floating manhole and a one-segment floating pipe
        /// begin at the submitted location.
        /// </summary>
        public void SubmitFloatingPointAsManhole(int snappedManholeIndex)
        {
            bool networkStarted = Started;

            ValidateFloatingManholeForUsage();
            
            if (networkStarted)
            {
                ValidateFloatingPipeForUsage();
            }

            IManholeToCreate manhole = FloatingManhole;

            if (snappedManholeIndex >= 0)
            {
                manhole = new ManholeToCreateReference(FloatingManhole.Location)
                              {
                                  CollectionIndex = snappedManholeIndex
                              };
            }

            NewManholes.Add(manhole);

            if (networkStarted)
            {
                NewPipes.Add(FloatingPipe);
            }

            InitializeFloatingPoint(FloatingManhole.Location);
        }

        /// <summary>
        /// Allowed only on an empty network; it seeds the network with the given manhole and starts
        /// the floating manhole and pipe at its location.
        /// </summary>
        public void SubmitStartManhole(IManholeToCreate manhole)
        {
            if (NewManholes.Count > 0)
            {
                throw new InvalidOperationException("Manholes collection is already not empty");
            }

            NewManholes.Add(manhole);
            InitializeFloatingPoint(manhole.Location);
        }

        private void InitializeFloatingPoint(IPoint mapPoint)
        {
            InitializeFloatingManhole(mapPoint);
            InitializeFloatingPipe(mapPoint);
        }

        /// <summary>
        /// The new pipe gets one zero-length segment from a copy of the point to the point itself,
        /// so SegmentsCount is 1 and ChangeLastPoint has an end to move.
        /// </summary>
        private void InitializeFloatingPipe(IPoint mapPoint)
        {
            IPoint pipeGeometry = GetPipeCompatiblePoint(mapPoint);
            FloatingPipe = new PipeToCreate();

            IPoint fromPoint = GeometryUtils.CreateCopy(pipeGeometry);
            AddLineForFloatingPipe(fromPoint, pipeGeometry);
        }

        private void InitializeFloatingManhole(IPoint mapPoint)
        {
            IPoint manholeGeometry = GetManholeCompatiblePoint(mapPoint);
            FloatingManhole = new NewManholeToCreate(manholeGeometry);
        }

        private void ValidateFloatingManholeForUsage()
        {
            if (FloatingManhole == null || FloatingManhole.Location == null)
            {
                throw new InvalidOperationException("Floating manhole is invalid");
            }
        }

        private void ValidateFloatingPipeForUsage()
        {
            if (FloatingPipe == null || FloatingPipe.SegmentsCount == 0)
            {
                throw new InvalidOperationException("Floating pipe is invalid");
            }
        }

        private void ValidateFloatingConstructionForUsage()
        {
            ValidateFloatingManholeForUsage();
            ValidateFloatingPipeForUsage();
        }

        /// <summary>
        /// Undoes one step. If the floating pipe has more than one segment, only its last segment
        /// is dropped and the floating manhole jumps to the new end. Otherwise the last committed
        /// pipe becomes the floating pipe again, with the manhole at its end, and the last
        /// committed manhole is removed. Example: 3 manholes and 2 pipes become 2 manholes, 1 pipe
        /// and the second pipe floating.
        /// </summary>
        public void RallbackLastPoint()
        {
            if (FloatingPipe == null || FloatingPipe.SegmentsCount <= 1)
            {
                if (PipeCount > 0)
                {
                    IPipeToCreateEdit lastPipe = GetPipeEdit(PipeCount - 1);
                    ((IManholeToCreateEdit) FloatingManhole).Location = lastPipe.GetLastPointCopy();
                    FloatingPipe = lastPipe;
                    NewPipes.RemoveAt(PipeCount - 1);
                }
                else
                {
                    FloatingPipe = null;
                }

                if (ManholeCount > 0)
                {
                    NewManholes.RemoveAt(ManholeCount - 1);
                }
            }
            else
            {
                FloatingPipe.RemoveLast();
                ((IManholeToCreateEdit) FloatingManhole).Location = FloatingPipe.GetLastPointCopy();
            }
        }

        /// <summary>
        /// Builds a circle of radius snappingTolerance around a copy of the point and projects it
        /// into the manhole reference. Returns the lowest index of a committed manhole whose
        /// location lies inside the circle, or -1 if there is none.
        /// </summary>
        public int FindExistingManholeIndexForSnapping(IPoint mapPoint, double snappingTolerance)
        {
            IPoint circleCenter = GeometryUtils.CreateCopy(mapPoint);
            GeometryUtils.Calibrate(circleCenter, m_manholeSpatialReference);

            IPolygon polygon = GeometryUtils.CreateCirclePolygon(circleCenter, snappingTolerance);
            GeometryUtils.Project(polygon, m_manholeSpatialReference);
            IRelationalOperator operat = (IRelationalOperator) polygon;

            for (int i = 0; i < ManholeCount; i++)
            {
                IPoint geometry = GetManholeCompatiblePoint(GetManholeGeometry(i));
                if (operat.Contains(geometry))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Scans from the end for the latest reference entry whose CollectionIndex equals
        /// existingIndex and returns that entry's position. If none is found, existingIndex itself
        /// is returned; out-of-range input gives -1. Example: with [A, B, ref to 0], asking for 0
        /// returns 2.
        /// </summary>
        public int FindLastReferenceToExistingManholeIndex(int existingIndex)
        {
            if (existingIndex < 0 || existingIndex >= ManholeCount)
            {
                return -1;
            }
            
            for(int i=ManholeCount-1;i>=0;i--)
            {
                IManholeToCreate manholeGeometry = GetManhole(i);
                if (manholeGeometry is IManholeToCreateReference && 
                    ((IManholeToCreateReference) manholeGeometry).CollectionIndex == existingIndex)
                {
                    return i;
                }
            }

            return existingIndex;
        }

        /// <summary>
        /// A negative index returns the input point unchanged; otherwise it returns a copy of that
        /// manhole's location projected into the input point's reference.
        /// </summary>
        public IPoint SnapToExistingManhole(IPoint mapPoint, int index)
        {
            if (index < 0) return mapPoint;
            
            IPoint original = GetManholeGeometry(index);
            return GeometryUtils.CreateCopy(original).Project(mapPoint.SpatialReference);
        }
        #endregion
        #region for myself

        public int ManholeCount
        {
            get { return NewManholes.Count; }
        }

        public int PipeCount
        {
            get { return NewPipes.Count; }
        }

        public IPolyline GetPipeGeometry(int index)
        {
            return GetPipe(index).AsPolyline();
        }

        public IPipeToCreate GetPipe(int index)
        {
            return (IPipeToCreate) NewPipes[index];
        }

        private IPipeToCreateEdit GetPipeEdit(int index)
        {
            return NewPipes[index];
        }

        private IManholeToCreate GetManhole(int index)
        {
            return NewManholes[index];
        }

        public IPoint GetManholeGeometry(int index)
        {
            return GetManhole(index).Location;
        }

        public IPoint GetLastManholeGeometry()
        {
            return GetManholeGeometry(ManholeCount - 1);
        }

        /// <summary>
        /// FloatingManhole is kept, but with FloatingPipe null the next MoveFloatingPoint replaces
        /// it with a fresh one.
        /// </summary>
        public void DeleteAll()
        {
            NewManholes.Clear();
            NewPipes.Clear();
            FloatingPipe = null;
        }

        /// <summary>
        /// After this the lists are null, so counts, submissions and drawing can no longer be used
        /// on this instance.
        /// </summary>
        public void Dispose()
        {
            NewManholes = null;
            NewPipes = null;
            FloatingManhole = null;
            FloatingPipe = null;
        }

        /// <summary>
        /// Refreshes the screen first, then draws the committed and floating pipes (only while
        /// DrawPipes is set), then the manholes after them. Each geometry is projected into the map
        /// reference; a null pipe or a manhole without a location is skipped.
        /// </summary>
        public void DrawNetwork(IMapCooperationContext mapContext)
        {
            mapContext.UpdateScreen();
            if (DrawPipes)
            {
                foreach (IPipeToCreate pipe in NewPipes.Cast<IPipeToCreate>())
                {
                    DrawPipe(pipe, mapContext);
                }
                DrawPipe((IPipeToCreate) FloatingPipe, mapContext);
            }

            foreach (IManholeToCreate manhole in NewManholes)
            {
                DrawManhole(manhole, mapContext);
            }
            DrawManhole(FloatingManhole, mapContext);
        }
        #endregion
        private void DrawManhole(IManholeToCreate manhole, IMapCooperationContext mapContext)
        {
            if (manhole != null && manhole.Location != null)
            {
                IGeometry manholeGeometry = GeometryUtils.CreateCopy(manhole.Location).Project(MapSpatialReference);
                mapContext.DrawGeometryInActiveView(manholeGeometry, mapContext.ManholeSymbol);
            }
        }

        private void DrawPipe(IPipeToCreate pipe, IMapCooperationContext mapContext)
        {
            if (pipe == null) return;

            IPolyline pipeGeometry = pipe.AsPolyline();
            if (pipeGeometry != null)
            {
                IGeometry geometry = GeometryUtils.CreateCopy(pipeGeometry).Project(MapSpatialReference);
                mapContext.DrawGeometryInActiveView(geometry, mapContext.PipeSymbol);
            }
        }

        /// <summary>
        /// Returns a projected copy in the manhole reference. When the input already uses the map's
        /// reference (same factory code), the copy is also calibrated against the map reference.
        /// </summary>
        private IPoint GetManholeCompatiblePoint(IGeometry point)
        {
            IPoint convertedPoint = (IPoint) GeometryUtils.CreateCopy(point).Project(m_manholeSpatialReference);
            if (point.SpatialReference.FactoryCode == MapSpatialReference.FactoryCode)
            {
                convertedPoint.Calibrate(MapSpatialReference);
            }
            return convertedPoint;
        }

        /// <summary>
        /// Same as the manhole conversion, but the copy is projected into the pipe reference.
        /// </summary>
        private IPoint GetPipeCompatiblePoint(IGeometry point)
        {
            IPoint convertedPoint = (IPoint) GeometryUtils.CreateCopy(point).Project(m_pipeSpatialReference);
            if (point.SpatialReference.FactoryCode == MapSpatialReference.FactoryCode)
            {
                convertedPoint.Calibrate(MapSpatialReference);
            }
            return convertedPoint;
        }

        public bool NotStarted
        {
            get { return ManholeCount == 0; }
        }

        /// <summary>
        /// A chain of n manholes needs n-1 pipes, for example 3 manholes and 2 pipes.
        /// </summary>
        public bool IsValid
        {
            get { return ManholeCount == PipeCount + 1; }
        }

        /// <summary>
        /// False on an empty network; true once the first manhole is in, or whenever any pipe has
        /// been committed.
        /// </summary>
        public bool Started
        {
            get { return PipeCount > 0 || ManholeCount == 1; }
        }

        public bool EnoughToCreatePath
        {
            get { return ManholeCount >= 2 && PipeCount >= 1; }
        }
    }
}

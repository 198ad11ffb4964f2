/*
 * Holds an in-memory pipe network that the user is drawing: submitted manholes, submitted pipes,
 * and a floating manhole and pipe that follow the cursor. Callers start with SubmitStartManhole
 * and track the cursor with MoveFloatingPoint. They then add bends with
 * SubmitFloatingPointAsIntermediateForFloatingPipe or close a pipe with
 * SubmitFloatingPointAsManhole, while RallbackLastPoint undoes one step. Points are projected into
 * the manhole or pipe spatial reference before storage, and DrawNetwork projects them into the map
 * reference for display. A complete network has one more manhole than pipes, and the result
 * methods return the live lists.
 */
#region Usings

using System;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Extension.Network;
using System.Collections.Generic;
using System.Linq;
using FOG.Common.Properties;

#endregion

namespace Fog.Extension.Network.Design
{
    [System.Reflection.Obfuscation(Exclude = true)]
    internal class PipeNetwork : IDisposable
    {
        #region Constructor

        /// <summary>
        /// The two references decide how manholes and pipes are stored. MapContext is not set here
        /// and must be assigned before any call that reads MapSpatialReference, which includes
        /// every point conversion and all drawing.
        /// </summary>
        public PipeNetwork(ISpatialReference pipeSpatialReference, ISpatialReference manholeSpatialReference)
        {
            m_pipeSpatialReference = pipeSpatialReference;
            m_manholeSpatialReference = manholeSpatialReference;
            NewManholes = new List<IManholeToCreate>();
            NewPipes = new List<IPipeToCreateEdit>();
            DrawPipes = true;
        }

        #endregion

        #region New network items

        /// <summary>
        /// Submitted manholes in construction order; an entry may be a ManholeToCreateReference
        /// that points at an earlier index instead of being a new manhole.
        /// </summary>
        private IList<IManholeToCreate> NewManholes { get; set; }
        private IList<IPipeToCreateEdit> NewPipes { get; set; }

        #endregion

        #region Properties

        internal IWeakMapCooperationContext MapContext { get; set; }

        public ISpatialReference MapSpatialReference
        {
            get { return MapContext.MapSpatialReference; }
        }

        /// <summary>
        /// The floating pipe's last segment tracks the cursor, and the floating manhole sits at
        /// that same end.
        /// </summary>
        public IPipeToCreateEdit FloatingPipe { get; set; }
        public INewManholeToCreate FloatingManhole { get; set; }

        /// <summary>
        /// When false, DrawNetwork skips both submitted and floating pipes but still draws
        /// manholes.
        /// </summary>
        public bool DrawPipes { get; set; }

        #endregion

        #region Actions with result

        public IList<IManholeToCreate> GetResultantManholes()
        {
            return NewManholes;
        }

        public IEnumerable<IPipeToCreate> GetResultantPipes()
        {
            return NewPipes.Cast<IPipeToCreate>();
        }

        #endregion

        #region Using consistent network construction

        public void MoveFloatingPoint(IPoint mapPoint)
        {
            // Before a start manhole exists, or after a rollback cleared the pipe, only a new
            // floating manhole is placed at the cursor and no pipe follows it.
            if(FloatingManhole == null || FloatingPipe == null || FloatingPipe.SegmentsCount == 0)
            {
                InitializeFloatingManhole(mapPoint);
                return;
            }
            IPoint manholePoint = GetManholeCompatiblePoint(mapPoint);
            IPoint pipePoint = GetPipeCompatiblePoint(mapPoint);

            ((IManholeToCreateEdit) FloatingManhole).Location = manholePoint;
            // Only the end of the last segment moves, so bends already committed stay fixed.
            FloatingPipe.ChangeLastPoint(pipePoint);
        }

        private void AddLineForFloatingPipe(IPoint fromPoint, IPoint toPoint)
        {
            var line = GeometryUtils.CreateLine(fromPoint, toPoint);
            FloatingPipe.AddSegment(line);
        }

        public void SubmitFloatingPointAsIntermediateForFloatingPipe()
        {
            if(NotStarted)
            {
                throw new InvalidOperationException(Resources.CANT_START_NETWORK_WITH_INTERMEDIATE_POINT);
            }
            ValidateFloatingConstructionForUsage();
            // The new segment runs from the floating manhole position to itself, a zero-length
            // line that the next MoveFloatingPoint stretches.
            IPoint toPoint = GeometryUtils.CreateCopy(FloatingManhole.Location);
            toPoint = GetPipeCompatiblePoint(toPoint);
            // to avoid editing of last submitted segment
            AddLineForFloatingPipe(toPoint, toPoint);
        }

        public bool CanSubmitAsManholeIfLastEqualPointIs(int lastSnappedManholeIndex)
        {
            // This refuses to close a pipe on the manhole it just left when the pipe has fewer
            // than two segments, which would give a straight pipe that starts and ends at one
            // manhole. Example: with ManholeCount 3, snapped index 2 and one segment, the result
            // is false.
            if(lastSnappedManholeIndex >= 0 && lastSnappedManholeIndex == ManholeCount - 1 && FloatingPipe.SegmentsCount < 2)
                return false;
            return true;
        }

        public void SubmitFloatingPointAsManhole(int snappedManholeIndex)
        {
            // Started is read before anything is added. With zero manholes only the start manhole
            // is stored; from one manhole on, the floating pipe is stored with it.
            bool wasStarted = Started;
            ValidateFloatingManholeForUsage();
            if(wasStarted) ValidateFloatingPipeForUsage();

            IManholeToCreate newManhole = FloatingManhole;
            // A non-negative index means the cursor snapped to an already listed manhole, so a
            // reference to that index is stored at the floating location instead of a new manhole.
            if(snappedManholeIndex >= 0)
            {
                newManhole = new ManholeToCreateReference(FloatingManhole.Location) { CollectionIndex = snappedManholeIndex };
            }
            NewManholes.Add(newManhole);

            if(wasStarted)
            {
                NewPipes.Add(FloatingPipe);
            }
            // A fresh floating manhole and pipe start at the submitted location, so the next pipe
            // begins where this one ended.
            InitializeFloatingPoint(FloatingManhole.Location);
        }

        public void SubmitStartManhole(IManholeToCreate manhole)
        {
            // Valid only as the very first manhole; a second call throws.
            if(NewManholes.Count > 0)
            {
                throw new InvalidOperationException(@"Manholes collection is already not empty");
            }
            NewManholes.Add(manhole);
            InitializeFloatingPoint(manhole.Location);
        }

        private void InitializeFloatingPoint(IPoint mapPoint)
        {
            InitializeFloatingManhole(mapPoint);
            InitializeFloatingPipe(mapPoint);
        }

        private void InitializeFloatingPipe(IPoint mapPoint)
        {
            IPoint lastPipePoint = GetPipeCompatiblePoint(mapPoint);
            FloatingPipe = new PipeToCreate();
            // A zero-length first segment gives the pipe one segment whose end MoveFloatingPoint
            // can drag.
            IPoint firstPipePoint = GeometryUtils.CreateCopy(lastPipePoint);
            AddLineForFloatingPipe(firstPipePoint, lastPipePoint);
        }

        private void InitializeFloatingManhole(IPoint mapPoint)
        {
            var manholePoint = GetManholeCompatiblePoint(mapPoint);
            FloatingManhole = new NewManholeToCreate(manholePoint);
        }

        private void ValidateFloatingManholeForUsage()
        {
            if(FloatingManhole == null || FloatingManhole.Location == null)
            {
                throw new InvalidOperationException("Floating manhole is invalid");
            }
        }

        private void ValidateFloatingPipeForUsage()
        {
            if(FloatingPipe == null || FloatingPipe.SegmentsCount == 0)
            {
                throw new InvalidOperationException("Floating pipe is invalid");
            }
        }

        private void ValidateFloatingConstructionForUsage()
        {
            ValidateFloatingManholeForUsage();
            ValidateFloatingPipeForUsage();
        }

        public void RallbackLastPoint()
        {
            // When the floating pipe has at most its initial segment, undo steps back a whole
            // pipe: the last submitted pipe becomes floating again, the floating manhole jumps to
            // its end, and the last manhole entry is removed. Otherwise only the last bend is
            // dropped and the floating manhole follows the new pipe end.
            if(FloatingPipe == null || FloatingPipe.SegmentsCount <= 1)
            {
                if(PipeCount > 0)
                {
                    var lastPipe = GetPipeEdit(PipeCount - 1);
                    ((IManholeToCreateEdit) FloatingManhole).Location = lastPipe.GetLastPointCopy();
                    FloatingPipe = lastPipe;
                    NewPipes.RemoveAt(PipeCount - 1);
                }
                else
                {
                    FloatingPipe = null;
                }
                if(ManholeCount > 0)
                {
                    // the rest manholes are still existing references for start, so we should only move floating manhole to near of them and delete unrequired reference
                    NewManholes.RemoveAt(ManholeCount - 1);
                }
            }
            else
            {
                FloatingPipe.RemoveLast();
                ((IManholeToCreateEdit) FloatingManhole).Location = FloatingPipe.GetLastPointCopy();
            }
        }

        public int FindExistingManholeIndexForSnapping(IPoint mapPoint, double snappingTolerance)
        {
            // The disk is built around a calibrated point in the manhole reference and projected
            // there, so containment is tested where the stored manholes live. The first manhole in
            // list order inside the disk wins, and -1 means none.
            IPoint diskCenter = GeometryUtils.CreateCopy(mapPoint);
            GeometryUtils.Calibrate(diskCenter, m_manholeSpatialReference);
            IPolygon polygon = GeometryUtils.CreateCirclePolygon(diskCenter, snappingTolerance);
            GeometryUtils.Project(polygon, m_manholeSpatialReference);
            IRelationalOperator relations = (IRelationalOperator)polygon;
            for(int i = 0; i < ManholeCount; i++)
            {
                IPoint manholePoint = GetManholeCompatiblePoint(GetManholeGeometry(i));
                if(relations.Contains(manholePoint)) return i;
            }
            return -1;
        }

        public int FindLastReferenceToExistingManholeIndex(int existingIndex)
        {
            // Out-of-range input gives -1. Otherwise the search runs from the newest entry back
            // and returns the latest reference to existingIndex, or existingIndex itself if none
            // exists. Example: for entries [A, B, ref to 0], existingIndex 0 returns 2.
            if(existingIndex < 0 || existingIndex >= ManholeCount)
            {
                return -1;
            }
            for(int i = ManholeCount - 1; i >= 0; i--)
            {
                var currentManhole = GetManhole(i);
                if(currentManhole is IManholeToCreateReference && ((IManholeToCreateReference)currentManhole).CollectionIndex == existingIndex)
                {
                    return i;
                }
            }
            return existingIndex;
        }

        public IPoint SnapToExistingManhole(IPoint mapPoint, int index)
        {
            if(index < 0)
            {
                // With no snap the input point is returned as is; otherwise the stored manhole is
                // projected into the input point's reference.
                return mapPoint;
            }
            IPoint manholePoint = GetManholeGeometry(index);
            return GeometryUtils.Project(GeometryUtils.CreateCopy(manholePoint), mapPoint.SpatialReference);
        }

        #endregion


        #region Actions with network items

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
            // With no manholes the index is -1 and the list indexer throws.
            return GetManholeGeometry(ManholeCount - 1);
        }

        public void DeleteAll()
        {
            // FloatingManhole is kept, so it is still drawn, and because FloatingPipe is null the
            // next MoveFloatingPoint only recreates the floating manhole.
            NewManholes.Clear();
            NewPipes.Clear();
            FloatingPipe = null;
        }

        #endregion

        #region IDisposable members

        public void Dispose()
        {
            // The lists are set to null, not cleared, so ManholeCount, PipeCount and drawing throw
            // after Dispose.
            NewManholes = null;
            NewPipes = null;
            FloatingManhole = null;
            FloatingPipe = null;
        }

        #endregion

        #region Drawing

        public void DrawNetwork(IMapCooperationContext mapContext)
        {
            // Pipes are drawn before manholes, and the floating item after the submitted ones of
            // its kind.
            mapContext.UpdateScreen();
            if(DrawPipes)
            {
                foreach(IPipeToCreate pipe in NewPipes.Cast<IPipeToCreate>())
                {
                    DrawPipe(pipe, mapContext);
                }
                DrawPipe((IPipeToCreate) FloatingPipe, mapContext);
            }
            foreach(IManholeToCreate manhole in NewManholes)
            {
                DrawManhole(manhole, mapContext);
            }
            DrawManhole(FloatingManhole, mapContext);
        }
        
        private void DrawManhole(IManholeToCreate manhole, IMapCooperationContext mapContext)
        {
            // Returning early lets DrawNetwork pass a null floating manhole.
            if(manhole == null || manhole.Location == null) return;
            IPoint p = GeometryUtils.CreateCopy(manhole.Location);
            IGeometry myGeom = GeometryUtils.Project(p, MapSpatialReference);
            mapContext.DrawGeometryInActiveView(myGeom, mapContext.ManholeSymbol);
        }

        private void DrawPipe(IPipeToCreate pipe, IMapCooperationContext mapContext)
        {
            if(pipe == null) return;
            IPolyline pipeLine = pipe.AsPolyline();
            if(pipeLine != null)
            {
                IPolyline polyline = GeometryUtils.CreateCopy(pipeLine);
                IGeometry myGeom = GeometryUtils.Project(polyline, MapSpatialReference);
                mapContext.DrawGeometryInActiveView(myGeom, mapContext.PipeSymbol);
            }
        }

        #endregion

        #region Helpers

        private readonly ISpatialReference m_pipeSpatialReference;
        private readonly ISpatialReference m_manholeSpatialReference;

        private IPoint GetManholeCompatiblePoint(IGeometry point)
        {
            // The point is projected into the manhole reference; calibration against the map
            // reference follows only when the source factory code matches the map's.
            IPoint result = (IPoint)GeometryUtils.Project(GeometryUtils.CreateCopy(point), m_manholeSpatialReference);
            // the point can be from a geometry from another map spatial reference
            if(point.SpatialReference.FactoryCode == MapSpatialReference.FactoryCode)
                GeometryUtils.Calibrate(result, MapSpatialReference);
            return result;
        }

        private IPoint GetPipeCompatiblePoint(IGeometry point)
        {
            // Same steps as the manhole version, but targeting the pipe reference.
            IPoint result = (IPoint)GeometryUtils.Project(GeometryUtils.CreateCopy(point), m_pipeSpatialReference);
            // the point can be from a geometry from another map spatial reference
            if(point.SpatialReference.FactoryCode == MapSpatialReference.FactoryCode)
                GeometryUtils.Calibrate(result, MapSpatialReference);
            return result;
        }

        #endregion

        #region Status

        public bool NotStarted
        {
            get { return ManholeCount == 0; }
        }

        public bool IsValid
        {
            // Manholes must outnumber pipes by exactly one, for example 3 manholes and 2 pipes.
            get { return ManholeCount == PipeCount + 1; }
        }

        public bool Started
        {
            // True once any pipe exists, or while only the start manhole is in place.
            get { return PipeCount > 0 || ManholeCount == 1; }
        }

        public bool EnoughToCreatePath
        {
            get { return ManholeCount >= 2 && PipeCount >= 1; }
        }

        #endregion
    }
}

/*
 * Splits one pipe at a manhole point into two pipes and brings the levels of that manhole and its
 * connected pipes into line with the split. Perform is the only entry point. It loads the pipe and
 * resolves its end manholes into fields, then measures where the manhole point falls along the
 * pipe as a ratio and cuts the polyline into two subcurves at that ratio. It interpolates the pipe
 * level at the cut, derives the manhole's top and bottom from pipe diameters, and stores the
 * manhole and its linked pipes. Finally it rewrites the original pipe as one half and inserts the
 * other half as a cloned feature.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;

using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Structure;

using P = FOG.Common.Properties.Resources;


namespace FOG.Project.Network
{
	public class FogPipeByManholeSplitter
	{

		/// <summary>
		/// Throws on a null project, then caches the network and the manhole and pipe elements,
		/// looked up by their structure names, for use by every later call.
		/// </summary>
		public FogPipeByManholeSplitter(ICalveNia project)
		{
            // validate
            if (project == null)
                throw new ArgumentNullException("project");

            // set
			this.Network = project.Structure.Network;
            this.Project = project;
            this.ManholeElement = this.Project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
            this.PipeElement = this.Project.Structure[StructureConstants.Pipes.ELEMENT_NAME];
		}

        #region Fields

		/// <summary>
		/// The end manholes of the pipe being split, matched by ID to its FROM and TO fields;
		/// InitializeAssociateManholesObject sets them and Perform reads their geometry.
		/// </summary>
		IFogObject m_fromManhole;
        IFogObject m_toManhole;

        /// <summary>
        /// Set at the start of each Perform and shared with InsertSecondSplittedPipe, which clones
        /// its attributes into the inserted half.
        /// </summary>
        IFogObject m_pipeToSplitObject;
        protected IFogObject m_splittingManholeObject;

        #endregion


        #region Properties

		protected IFogNetwork Network { get; private set; }
        protected ICalveNia Project { get; private set; }
        protected IFogElement PipeElement { get; private set; }
        protected IFogElement ManholeElement { get; private set; }

		/// <summary>
		/// Number of decimal digits passed to every Math.Round on levels and lengths, read from the
		/// project settings on each access; with 2, a level of 9.4567 is stored as 9.46.
		/// </summary>
		protected int LevelPrecision
		{
			get { return this.Project.ConfigurationManager.Extension.Options.ProjectSettings.NetworkLevelPrecision; }
		}
			
		#endregion


        #region Execution

        /// <summary>
        /// Only negative OIDs are rejected; an OID of zero passes the checks. Calls run in a fixed
        /// order because later steps read fields that earlier steps set.
        /// </summary>
        public void Perform(int splitPipeOid, int splittingManholeOid)
        {
            // validate
            if (splitPipeOid < 0)
                throw new ArgumentException("Invalid object Id", "splitPipeOid");
            if (splittingManholeOid < 0)
                throw new ArgumentException("Invalid object Id", "splittingManholeOid");

            // set split pipe objects
            this.m_pipeToSplitObject = PipeElement.FogObjectGroup.GetObject(splitPipeOid);
            // Must run before the direction test below, which reads the geometry of the two
            // manholes it resolves.
            this.InitializeAssociateManholesObject(this.m_pipeToSplitObject);
            this.m_splittingManholeObject = ManholeElement.FogObjectGroup.GetObject(splittingManholeOid);

            // project manhole geometry to calculation spatial reference
            IPoint splittingPoint = (IPoint)m_splittingManholeObject.Geometry.CopyAndProject(this.PipeElement.ESRISpatialReference);

            // calculate splitting ratio
            double splittingRatio = this.CalculateSplittingRatio(splitPipeOid, splittingPoint);         

            // initialize
            string fromManholeId = (string)m_pipeToSplitObject.GetValue(StructureConstants.Pipes.FROM_MANHOLE_ID);
            string toManholeId = (string)m_pipeToSplitObject.GetValue(StructureConstants.Pipes.TO_MANHOLE_ID);

            // determine the item's polyline direction from-to or to-from
            IPolyline origPipePolyline = (IPolyline)m_pipeToSplitObject.Geometry;
            // The stored polyline can run against the pipe's FROM→TO attributes, so this flag
            // decides which subcurve touches which manhole throughout the rest of the method.
            bool isFromToDirection = origPipePolyline.IsPolylineDirectionFromTo((IPoint)m_fromManhole.Geometry, (IPoint)m_toManhole.Geometry);

            ICurve section1PipePolyline;
            // Both calls treat the bounds as ratios, so with ratio 0.3 section1 covers the first
            // 30% of the polyline and section2 the remaining 70%.
            origPipePolyline.GetSubcurve(0, splittingRatio, true, out section1PipePolyline);
            ICurve section2PipePolyline;
            origPipePolyline.GetSubcurve(splittingRatio, 1, true, out section2PipePolyline);

            // Measures the split distance from the FROM manhole rather than from the polyline
            // start: with length 100 and ratio 0.3, from-to gives 30/100 = 0.3, reversed gives
            // section2's 70/100 = 0.7.
            double origPipeLength = isFromToDirection ? section1PipePolyline.Length : section2PipePolyline.Length;
            double splittingPercentage = origPipeLength / origPipePolyline.Length;

            // pipe level
            double? origPipeLevel = this.GetPipeLevel(m_pipeToSplitObject, true);
            double? inflectionPointToDropLevel = this.GetPipeLevel(m_pipeToSplitObject, false);
            // Linear interpolation between the pipe's FROM level and its TO level: FROM 10, TO 8,
            // percentage 0.3 gives 10 + (8 − 10) × 0.3 = 9.4. If either end level is null, the
            // lifted arithmetic yields null.
            double? splitPipeLevelAtIntersection = origPipeLevel + ((inflectionPointToDropLevel - origPipeLevel) * splittingPercentage);

            // The network-wide rule for what a stored pipe level refers to (roof, axis or bottom
            // half); it drives every top and bottom calculation below.
            PipeLevelLocationType pipeAssignmentType = Network.PipeLevelType;

            // Read before any pipe is changed; these are the pipes already associated with the
            // splitting manhole.
            IList<IFogObject> linkedPipeObjects = m_splittingManholeObject.GetAssociatedObjects(StructureConstants.Pipes.ELEMENT_NAME);

            double? manholeTopLevel = null, manholeBottomLevel = null;
            double? computedTopLevel, computedBottomLevel;

            double? pipeDiameter = (double?)m_pipeToSplitObject.GetValue(StructureConstants.Pipes.DIAMETER);
            // Top and bottom of the split pipe itself at the cut point; they act as bounds for the
            // manhole's own levels.
            this.CalculateTopAndBottomOfPipe(splitPipeLevelAtIntersection, pipeDiameter, pipeAssignmentType, out computedTopLevel, out computedBottomLevel);

            manholeBottomLevel = computedBottomLevel;
            
            // calculate level data
            var fromLevel = this.GetManholeLevel(this.m_fromManhole, true);
            // Both reads take the top level; a missing value or a Missing status returns null.
            var toLevel = this.GetManholeLevel(this.m_toManhole, true);

            if (fromLevel.HasValue && toLevel.HasValue)
            {
                // Interpolates the manhole top between the end manholes' tops with the same
                // FROM-based percentage, then raises it to at least the split pipe's top; a null
                // pipe top becomes MinValue so it never wins the Max.
                var splitLevel = fromLevel + ((toLevel - fromLevel) * splittingPercentage);
                manholeTopLevel = splitLevel;
                manholeTopLevel = Math.Max (manholeTopLevel ?? double.MinValue, computedTopLevel ?? double.MinValue);
            }
            else
            {
                // With either end manhole top unknown, the manhole top falls back to the split
                // pipe's own computed top.
                manholeTopLevel = computedTopLevel;
            }

            // When other pipes already meet at the manhole, both manhole levels are recomputed
            // from the widest of them, replacing the values chosen above. The result is then
            // widened so it also spans the split pipe's top and bottom.
            if (linkedPipeObjects != null && linkedPipeObjects.Count > 0)
            {
                // Find max. diameter
                double? maxDiameter = linkedPipeObjects.Max(pipeObject => (double?)pipeObject.GetValue(StructureConstants.Pipes.DIAMETER));

                // Determine top and bottom level of manhole using max diameter

                this.CalculateTopAndBottomOfPipe(splitPipeLevelAtIntersection, maxDiameter, pipeAssignmentType, out manholeTopLevel, out manholeBottomLevel);

                manholeTopLevel = Math.Max(manholeTopLevel ?? double.MinValue , computedTopLevel ?? double.MinValue);
                manholeBottomLevel = Math.Min(manholeBottomLevel ?? double.MaxValue , computedBottomLevel ?? double.MaxValue);

                // MinValue and MaxValue here are sentinels for "both sides null", so they are
                // turned back into null before storing.
                if (manholeBottomLevel == double.MaxValue)
                    manholeBottomLevel = null;

                if (manholeTopLevel == double.MinValue)
                    manholeTopLevel = null;
            }
            // The manhole is stored before its linked pipes are updated and disposed.
            this.SetManholeLevels(this.m_splittingManholeObject, manholeTopLevel, manholeBottomLevel);
            ManholeElement.FogObjectGroup.StoreObject(m_splittingManholeObject);

            // Each linked pipe gets the interpolated split level at the end that touches this
            // manhole, is stored, and is then disposed by OID.
            if (linkedPipeObjects != null)
            {
                //Update the splitting manhole linked pipe levels - Since now the link will pass from the manhole instead of the vertex.
                this.UpdateSplittingManholeLinkedPipeLevels(splitPipeLevelAtIntersection, linkedPipeObjects);
                for (int i = 0; i < linkedPipeObjects.Count; i++)
                {
                    PipeElement.FogObjectGroup.DisposeObject(linkedPipeObjects[i].OID);
                }
            }

            //====================
            // Build new pipe id
            //====================

            // update original pipe 
            m_pipeToSplitObject.Geometry = section1PipePolyline;

            // A null pipe ID becomes an empty string, giving "_A" and "_B". "_A" always ends up on
            // the half touching the original FROM manhole and "_B" on the half touching the
            // original TO manhole.
            string originalPipeId = m_pipeToSplitObject.GetValue(StructureConstants.Pipes.PIPE_ID) as string ?? string.Empty;
            string firstPipeId = originalPipeId + "_A";
            string secondPipeId = originalPipeId + "_B";

            // Reads the far end of section2, level and status, before SetPipeLevel overwrites it.
            // The second pipe uses these values for its outer end. Reading them after the call
            // would return the split level and its status.
            double? fromLevelOfOriginalPipe = GetPipeLevel(m_pipeToSplitObject, !isFromToDirection);
            // Reads the status from the same far end as the level above: the TO end when from-to,
            // otherwise the FROM end.
            fogMeasurementTypes fromStatusOfOriginalPipe = FogValuesConverter.ToMeasurementType(m_pipeToSplitObject.GetValue(isFromToDirection ? StructureConstants.Pipes.TO_STATUS : StructureConstants.Pipes.FROM_STATUS));

            //Set new level to the FROM level or TO level of the original pipe. Other level will also update to new level for the secondary pipe created
            SetPipeLevel(m_pipeToSplitObject, splitPipeLevelAtIntersection, !isFromToDirection);

            // The original pipe keeps section1, which starts at the polyline start. When from-to,
            // that start is the FROM manhole, so the TO link moves to the splitting manhole and
            // the ID gets "_A". When reversed, that start is the TO manhole, so the FROM link
            // moves and the ID gets "_B".
            if (isFromToDirection)
            {
                m_pipeToSplitObject.SetValueNoValidation(StructureConstants.Pipes.TO_MANHOLE_ID, m_splittingManholeObject.ID);
                m_pipeToSplitObject.SetValueNoValidation(StructureConstants.Pipes.PIPE_ID, firstPipeId);
            }
            else
            {
                m_pipeToSplitObject.SetValueNoValidation(StructureConstants.Pipes.FROM_MANHOLE_ID, m_splittingManholeObject.ID);
                m_pipeToSplitObject.SetValueNoValidation(StructureConstants.Pipes.PIPE_ID, secondPipeId);
            }

            // Length is recomputed because the geometry is now only section1.
            UpdatePipeLength(m_pipeToSplitObject);

            // The original pipe is stored with its new geometry, levels and IDs before the second
            // half is built.
            PipeElement.FogObjectGroup.StoreObject(m_pipeToSplitObject);
            PipeElement.FogObjectGroup.DisposeObject(m_pipeToSplitObject.OID);

            // insert second part of splitted pipe
            IFogObject secondPipeObject = null;
            if (isFromToDirection)
            {
                // The inserted half clones the updated original, so one of its ends starts with
                // the split level. SetPipeLevel then writes the split level at the end facing the
                // splitting manhole, and the next two lines restore the far end from the values
                // saved earlier.
                secondPipeObject = this.InsertSecondSplittedPipe(m_splittingManholeObject.ID, toManholeId, (IPolyline)section2PipePolyline, secondPipeId);
                this.SetPipeLevel(secondPipeObject, splitPipeLevelAtIntersection, isFromToDirection);
                // A null saved level is written as 0; the saved status still marks whether it is
                // real.
                secondPipeObject.SetValueNoValidation(StructureConstants.Pipes.TO_LEVEL, Math.Round(fromLevelOfOriginalPipe ?? 0, LevelPrecision));
                secondPipeObject.SetValueNoValidation(StructureConstants.Pipes.TO_STATUS, (short)fromStatusOfOriginalPipe);
            }
            else
            {
                // Reversed case: section2 runs from the split point to the original FROM manhole,
                // so the new pipe's FROM manhole is the original one and its TO manhole is the
                // splitting one.
                secondPipeObject = InsertSecondSplittedPipe(fromManholeId, m_splittingManholeObject.ID, (IPolyline)section2PipePolyline, firstPipeId);
                this.SetPipeLevel(secondPipeObject, splitPipeLevelAtIntersection, isFromToDirection);
                secondPipeObject.SetValueNoValidation(StructureConstants.Pipes.FROM_LEVEL, Math.Round(fromLevelOfOriginalPipe ?? 0, LevelPrecision));
                secondPipeObject.SetValueNoValidation(StructureConstants.Pipes.FROM_STATUS,(short)fromStatusOfOriginalPipe);
            }

            // The inserted half's length also comes from its own section2 geometry.
            UpdatePipeLength(secondPipeObject);

            PipeElement.FogObjectGroup.StoreObject(secondPipeObject);
            PipeElement.FogObjectGroup.DisposeObject(secondPipeObject.OID);

            // Runs only after both halves are stored; subclasses receive the original ID and both
            // new IDs.
            this.OnPipeSplitIsCompleted(originalPipeId, firstPipeId, secondPipeId);
        }

        /// <summary>
        /// When the manhole is splitted, the Splitting manhole's associated pipes will change. New depth need to update for those pipes.
        /// </summary>
        /// <param name="splitPipeLevelAtIntersection"></param>
        /// <param name="linkedPipeObjects"></param>
        protected virtual void UpdateSplittingManholeLinkedPipeLevels(double? splitPipeLevelAtIntersection, IList<IFogObject> linkedPipeObjects)
        {
            // The comparison uses the manhole's ID attribute, not its OID.
            var splittingManholeID = m_splittingManholeObject.ID;

            foreach (var pipeObject in linkedPipeObjects)
            {
                var fromManholeId = pipeObject.GetValue(StructureConstants.Pipes.FROM_MANHOLE_ID);

                // Any linked pipe whose FROM manhole is not this manhole is treated as ending
                // here, so its TO level is overwritten.
                if (splittingManholeID == (string)fromManholeId)
                {
                    //Is the linked pipe is assosiated to the FROM manhole set the new level to the FROM level.
                    SetPipeLevel(pipeObject, splitPipeLevelAtIntersection, true);
                }
                else
                {
                    //Otherwise the linked pipe is assosiated to the TO manhole, set the new level to the TO level.
                    SetPipeLevel(pipeObject, splitPipeLevelAtIntersection, false);
                }

                // Stored here; Perform disposes these objects after this method returns.
                PipeElement.FogObjectGroup.StoreObject(pipeObject);
            }
        }

        /// <summary>
        /// Resets both fields first so values from a previous Perform never remain. Only the first
        /// two associated manholes are checked, matched in either order against the pipe's FROM and
        /// TO IDs; if neither order matches, both fields stay null.
        /// </summary>
        protected void InitializeAssociateManholesObject(IFogObject pipeObject)
        {
            this.m_fromManhole = null;
            this.m_toManhole = null;

            try
            {
                var manholesIFogObjects = pipeObject.GetAssociatedObjects(StructureConstants.Manholes.ELEMENT_NAME);

                if (manholesIFogObjects[0].ID == (string)pipeObject.GetValue(StructureConstants.Pipes.FROM_MANHOLE_ID)
                    && manholesIFogObjects[1].ID == (string)pipeObject.GetValue(StructureConstants.Pipes.TO_MANHOLE_ID))
                {
                    this.m_fromManhole = manholesIFogObjects[0];
                    this.m_toManhole = manholesIFogObjects[1];
                }
                else if (manholesIFogObjects[0].ID == (string)pipeObject.GetValue(StructureConstants.Pipes.TO_MANHOLE_ID)
                    && manholesIFogObjects[1].ID == (string)pipeObject.GetValue(StructureConstants.Pipes.FROM_MANHOLE_ID))
                {
                    this.m_fromManhole = manholesIFogObjects[1];
                    this.m_toManhole = manholesIFogObjects[0];
                }
            }
            catch (Exception)
            {
                // Any exception while reading the associated list or the IDs is reported as a pipe
                // without manholes.
                throw new NotApplicableDataException(P.SPLITTING_PIPE_WITHOUT_MANHOLES);
            }
        }

        protected double CalculateSplittingRatio(int splitPipeOid, IPoint splittingPoint)
        {
            // Selects the single feature whose OID field equals the given OID.
            IQueryFilter pipeQuery = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(this.PipeElement, true, true), string.Format("{0}={1}", PipeElement.Fields.OIDFieldName, splitPipeOid));
            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(this.PipeElement.ESRIFeatureClass, pipeQuery, true))
            {
                // project splitting point to calculation
                IPoint workingPoint = splittingPoint.CopyAndProject(this.PipeElement.ESRISpatialReference);

                // Returns the value from the first matching feature; the throw below is reached
                // only when the query finds no feature.
                foreach (IFeature pipeFeature in cursor.Features)
                {
                    // obtain a polyline from the pipe
                    IPolyline pipePolyline = pipeFeature.ShapeCopy as IPolyline;

                    // calculate splitting ratio
                    double splittingRatio = pipePolyline.GetDistanceAlongCurve(workingPoint, true);
                    return splittingRatio;
                }
            }

            throw new Exception("Invalid pipe OID");
        }

        protected double? GetPipeLevel(IFogObject pipeObject, bool fromLevel)
        {
            // A level counts as unknown when the converter yields MinValue or when the matching
            // status is Missing, even if a number is stored. This mirrors SetPipeLevel, which
            // writes 0 with Missing for null, so a null round-trips as null.
            double? level = FogValuesConverter.ToDouble(fromLevel ? pipeObject.GetValue(StructureConstants.Pipes.FROM_LEVEL) : pipeObject.GetValue(StructureConstants.Pipes.TO_LEVEL));
            if (double.MinValue == level) level = null;

            fogMeasurementTypes status = fromLevel ? FogValuesConverter.ToMeasurementType(pipeObject.GetValue(StructureConstants.Pipes.FROM_STATUS)) : FogValuesConverter.ToMeasurementType(pipeObject.GetValue(StructureConstants.Pipes.TO_STATUS));
            if (status == fogMeasurementTypes.Missing) level = null;

            return level;
        }

        protected void SetManholeLevels(IFogObject manholeObject, double? topLevel, double? bottomLevel)
        {
            // Clears the sentinels used by Perform, so they are never written as real levels.
            if (double.MinValue == topLevel || double.MaxValue == topLevel) topLevel = null;
            if (double.MinValue == bottomLevel || double.MaxValue == bottomLevel) bottomLevel = null;

            // Unknown levels are written as 0 with status Missing; known ones are rounded and
            // marked Assigned.
            manholeObject.SetValueNoValidation(this.Network.ModelBottomLevelFieldName, Math.Round(bottomLevel ?? 0, LevelPrecision));
            manholeObject.SetValueNoValidation(this.Network.ModelBottomStatusFieldName, (short)(bottomLevel.HasValue ? fogMeasurementTypes.Assigned : fogMeasurementTypes.Missing));
            
            manholeObject.SetValueNoValidation(this.Network.ModelTopLevelFieldName, Math.Round(topLevel ?? 0, LevelPrecision));
            manholeObject.SetValueNoValidation(this.Network.ModelTopStatusFieldName, (short) (topLevel.HasValue ? fogMeasurementTypes.Assigned : fogMeasurementTypes.Missing));
        }

        protected void SetPipeLevel(IFogObject pipeObject, double? level, bool treatAsFromLevel)
        {
            if (treatAsFromLevel)
            {
                // Math.Round uses banker's rounding by default, so a midpoint such as 9.445 at two
                // digits becomes 9.44.
                pipeObject.SetValueNoValidation(StructureConstants.Pipes.FROM_LEVEL, Math.Round(level ?? 0, LevelPrecision));
                pipeObject.SetValueNoValidation(StructureConstants.Pipes.FROM_STATUS, (short) (level.HasValue ? fogMeasurementTypes.Assigned : fogMeasurementTypes.Missing));
            }
            else
            {
                pipeObject.SetValueNoValidation(StructureConstants.Pipes.TO_LEVEL, Math.Round(level ?? 0, LevelPrecision));
                pipeObject.SetValueNoValidation(StructureConstants.Pipes.TO_STATUS, (short)(level.HasValue ? fogMeasurementTypes.Assigned : fogMeasurementTypes.Missing));
            }
        }

        protected double? GetManholeLevel(IFogObject manholeObject, bool topLevel)
        {
            // Same null rules as GetPipeLevel, applied to the network's model top or bottom
            // fields.
            double? level = FogValuesConverter.ToDouble(topLevel ? manholeObject.GetValue(this.Network.ModelTopLevelFieldName) : manholeObject.GetValue(this.Network.ModelBottomLevelFieldName));
            if (double.MinValue == level) level = null;

            fogMeasurementTypes status = topLevel ? FogValuesConverter.ToMeasurementType(manholeObject.GetValue(this.Network.ModelTopStatusFieldName)) : FogValuesConverter.ToMeasurementType(manholeObject.GetValue(this.Network.ModelBottomStatusFieldName));
            if (status == fogMeasurementTypes.Missing) level = null;

            return level;
        }

        protected void CalculateTopAndBottomOfPipe(double? pipeLevel, double? pipeDiameter, PipeLevelLocationType pipeAssignmentType, out double? top, out double? bottom)
        {
            // A null level leaves both outputs null whatever the diameter.
            top = bottom = null;

            if (pipeLevel.HasValue)
            {
                // Without a diameter, Axis yields only a bottom, Roof only a top, and BottomHalf
                // neither.
                if (pipeAssignmentType == PipeLevelLocationType.Axis)
                    bottom = pipeLevel;
                else if (pipeAssignmentType == PipeLevelLocationType.Roof)
                    top = pipeLevel;

                if (pipeDiameter.HasValue)
                {
                    switch (pipeAssignmentType)
                    {
                        case PipeLevelLocationType.Roof:
                            // Level 9.4 with diameter 0.3 gives top 9.4 and bottom 9.1.
                            bottom = top - pipeDiameter;
                            break;
                        case PipeLevelLocationType.BottomHalf:
                            // Centred on the level: 9.4 with 0.3 gives top 9.55 and bottom 9.25.
                            top = pipeLevel + (pipeDiameter / 2.0);
                            bottom = pipeLevel - (pipeDiameter / 2.0);
                            break;
                        case PipeLevelLocationType.Axis:
                            // The level is treated as the bottom here, so 9.4 with 0.3 gives
                            // bottom 9.4 and top 9.7.
                            top = bottom + pipeDiameter;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        protected virtual void UpdatePipeLength(IFogObject pipeObject)
        {
            //Calculate Length
            var calculationSpatialReference = this.Project.Structure.CalculationSpatialReference;
            
            // Length is measured in the structure's calculation spatial reference, not in the
            // feature class's own reference.
            var pipePolyline = pipeObject.Geometry.CopyAndProject(calculationSpatialReference) as IPolyline;
            var length = pipePolyline.Length;

            // Uses SetValue, unlike the SetValueNoValidation calls used for levels and IDs.
            pipeObject.SetValue(StructureConstants.Pipes.LENGTH, Math.Round(length, LevelPrecision));
        }

        /// <summary>
        /// Inserts the second splitted pipe.
        /// </summary>
        /// <param name="fromManholeId">From manhole id.</param>
        /// <param name="toManholeId">To manhole id.</param>
        /// <param name="pipePolyline">Polyline with a new geometry to be used for the inserted feature.</param>
        /// <param name="newPipeId">New pipe id.</param>
        /// <returns></returns>
        IFogObject InsertSecondSplittedPipe(string fromManholeId, string toManholeId, IPolyline pipePolyline, string newPipeId)
        {
            // Obtain the object to split
            IFogObject pipeObjectToSplit = this.m_pipeToSplitObject;
            
            // The insert cursor is disposed when the using block ends, after the feature is
            // inserted.
            IFeatureClass pipeFeatureClass = PipeElement.ESRIFeatureClass;

            // Build the feature buffer
            using (FOGCursor cursor = FOGCursor.MakeInsertCursor(pipeFeatureClass, false))
            {
                // The buffer starts as a full copy of the original pipe; the manhole IDs set next
                // override the copied ones.
                IFeatureBuffer pipeBuffer = this.ConstructBufferToInsert(pipePolyline, newPipeId, pipeObjectToSplit);

                this.PipeElement.SetRowValue(pipeBuffer, StructureConstants.Pipes.FROM_MANHOLE_ID, fromManholeId);
                this.PipeElement.SetRowValue(pipeBuffer, StructureConstants.Pipes.TO_MANHOLE_ID, toManholeId);

                // Insert the feature into DataSet
                int newPipeOid = cursor.InsertFeature(pipeBuffer);
                // Returns the inserted feature as an object so Perform can set its levels, status
                // and length before storing it.
                return PipeElement.FogObjectGroup.GetObject(newPipeOid);
            }
        }

        /// <summary>
        /// Constructs the buffer to be used for the insert of one of the splited pipes.
        /// </summary>
        /// <param name="pipePolyline">Polyline with a new geometry to be used for the inserted feature</param>
        /// <param name="newPipeId"></param>
        /// <param name="pipeObjectToClone"></param>
        /// <returns></returns>
        protected virtual IFeatureBuffer ConstructBufferToInsert(IPolyline pipePolyline, string newPipeId, IFogObject pipeObjectToClone)
        {
            // Values are copied first so the geometry and pipe ID written afterwards overwrite the
            // copied ones.
            IFeatureClass pipeFeatureClass = PipeElement.ESRIFeatureClass;

            IFeatureBuffer pipeBuffer = GdbUtils.CreateFeatureBuffer(pipeFeatureClass);

            // Copy the values from the object to split to the new buffer
            pipeObjectToClone.CopyValuesToBuffer(pipeBuffer);

            // Set the geometry for the splitted pipe
            pipeBuffer.Shape = pipePolyline.Project(pipeFeatureClass);

            // set the pipe id
            this.PipeElement.SetRowValue(pipeBuffer, StructureConstants.Pipes.PIPE_ID, newPipeId ?? PipeElement.GetNewUniqueId());
            // A null ID falls back to a new unique ID; Perform always passes a built ID, so the
            // fallback only matters for other callers.
            return pipeBuffer;
        }

        protected virtual void OnPipeSplitIsCompleted(string originalPipeId, string firstPartId, string secondPartId)
        {
        }

		#endregion

	}
}

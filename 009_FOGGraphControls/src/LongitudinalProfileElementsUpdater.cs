/*
 * Turns geodatabase pipe, manhole and structure features into the profile's pipe, manhole and
 * structure objects. It reads attributes through PipeElement and NodeElement and takes field names
 * and pipe level settings from the current project's network. CurrentProject must be set before
 * any conversion: its setter builds the application context used to project pipe geometry and
 * takes the values manager used to map stored status codes. The Create...Entry methods each pair a
 * virtual factory with the matching Update... method. For pipes and manholes, a read failure does
 * not reach the caller; it comes back as an object marked with a load error.
 * UpdateManholeAndPipeSystem and UpdateCrossingPipeSystem do nothing here and exist to be
 * overridden.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using System.Linq;
using FOG.Interfaces;
using FOG.GraphControls.ConstructPrimitive;
using FOG.GraphControls.CoordinatePrimitive;
using FOG.Common;
using ESRI.ArcGIS.Geometry;
using FOG.Common.Properties;


namespace FOG.GraphControls
{
    public class LongitudinalProfileElementsUpdater : ILongitudinalProfileElementsUpdater, IFogNetworkPathConverter
    {
        /// <summary>
        /// Fallback height used when a pipe's diameter is null or zero, both for loaded pipes and
        /// for crossing pipes.
        /// </summary>
        protected const double DEFAULT_PIPE_HEIGHT = 0.5;
        private ICalveNia m_currentProject;
        /// <summary>
        /// Set only when CurrentProject gets a non-null project; CalculateFromToAngles reads its
        /// FocusMap spatial reference, so angle calculation needs a project first.
        /// </summary>
        private ApplicationContext m_appContext;
        /// <summary>
        /// Maps the Int16 status codes stored on pipes to fogMeasurementTypes; taken from the
        /// project's structure when CurrentProject is assigned.
        /// </summary>
        protected IFOGBaseValuesManager m_valuesManager;
        private static readonly string FROM_MANHOLE_ID = StructureConstants.Pipes.FROM_MANHOLE_ID;
        private static readonly string TO_MANHOLE_ID = StructureConstants.Pipes.TO_MANHOLE_ID;
        private static readonly string PIPE_ID = StructureConstants.Pipes.PIPE_ID;

        /// <summary>
        /// ID given to any pipe, manhole or structure whose ID field is null.
        /// </summary>
        protected static string UNKNOWN_ID { get { return Resources.UNKNOWN_ID; } }

        #region ILongitudinalProfileElementsUpdater Members

        public ICalveNia CurrentProject
        {
            get
            {
                return m_currentProject;
            }
            set
            {
                m_currentProject = value;
                // Assigning null keeps the previous application context and values manager rather
                // than clearing them.
                if (m_currentProject != null)
                {
                    m_appContext = new ApplicationContext(m_currentProject.ConfigurationManager.Application);
                    // Structure reads CurrentProject, so m_currentProject has to be assigned
                    // before this line runs.
                    this.m_valuesManager = Structure.ValuesManager;
                }
            }
        }

        private IFogStructure Structure
        {
            // Throws a NullReferenceException when no project has been set.
            get { return CurrentProject.Structure; }
        }

        /// <summary>
        /// Element whose fields are used to read manhole features; UpdateManholeObject needs it
        /// set.
        /// </summary>
        public IFogElement NodeElement { get; set; }

        /// <summary>
        /// Element whose fields are used to read pipe features; UpdatePipeObject and
        /// CreateCrossingPipeObject need it set.
        /// </summary>
        public IFogElement PipeElement { get; set; }

        /// <summary>
        /// Create a new profile dataset. The profile dataset type is determined here
        /// </summary>
        /// <returns></returns>
        public virtual ILongitudinalProfileDataset CreateNewProfileDataset()
        {
            // Overridable factory, so derived updaters can supply their own dataset type.
            return new LongitudinalProfileDataset();
        }

        /// <summary>
        /// Update an existing pipe object. Also used for creating a new pipe object
        /// </summary>
        /// <param name="pipeObject"></param>
        /// <param name="feature"></param>
        public virtual bool UpdatePipeObject(IPipeObject pipeObject, IFeature feature)
        {
            // True means loading failed; ConvertPipeFeature treats a true return as an error.
            bool isLoaded = false;

            // define silly inits just to shut up compiler... these get set within
            // the try/catch block
            String id = "", fromNodeID = "", toNodeID = "", type = ""; //text fields
            // These are the values a pipe keeps if reading fails partway.
            Double length = 0, roughness = 0, height = DEFAULT_PIPE_HEIGHT, fromBottomLevel = 0, toBottomLevel = 0, fromAngle = 0, toAngle = 0; //length, roughness, height, from&toLevels (2), from&toAngles (2)
            Double? slope = null;
            fogMeasurementTypes fromLevelStatus = fogMeasurementTypes.CALCULATED, toLevelStatus = fogMeasurementTypes.CALCULATED; // from&to status (2)
            PipeLevelLocationType pipeAssignment = PipeLevelLocationType.DATUM; 

            try
            {
                pipeAssignment = this.Structure.Network.PipeLevelType;

                // A null ID becomes UNKNOWN_ID; the manhole IDs at both ends may stay null.
                id = PipeElement.GetRowValue<string>(feature, PIPE_ID) ?? UNKNOWN_ID;
                fromNodeID = PipeElement.GetRowValue<string>(feature, FROM_MANHOLE_ID);
                toNodeID = PipeElement.GetRowValue<string>(feature, TO_MANHOLE_ID);
                length = PipeElement.GetNullableRowValue<double>(feature, StructureConstants.Pipes.LENGTH) ?? 0;
                // Stores the domain's display name for the coded TYPE value rather than the raw
                // code.
                type = GdbUtils.GetDomainNameByValue(GdbUtils.GetRowValue(feature, PipeElement, StructureConstants.Pipes.TYPE),
                    PipeElement.Fields[StructureConstants.Pipes.TYPE].ESRIDomain);
                // A missing level becomes NaN rather than 0, so the check further down can mark it
                // as CALCULATED.
                fromBottomLevel = PipeElement.GetNullableRowValue<double>(feature, StructureConstants.Pipes.FROM_LEVEL) ?? Double.NaN;
                toBottomLevel = PipeElement.GetNullableRowValue<double>(feature, StructureConstants.Pipes.TO_LEVEL) ?? Double.NaN;
                //using fields, e.g. name to validate fields' existence looks more hacky, but at least doesn't generate try/catch errors (and, likely, debug prompts from ArcEngine) all over the place
                if (this.PipeElement.Fields.FindESRIIndex(StructureConstants.Pipes.FROM_STATUS)>=0)
                {
                    Object fromStatus = GdbUtils.GetRowValue(feature, PipeElement, StructureConstants.Pipes.FROM_STATUS);
                    if (fromStatus!=null)
                    {
                        // The stored value is unboxed as Int16 and then widened; a value boxed as
                        // any other type throws and is handled by the catch below.
                        fromLevelStatus = m_valuesManager.GetMeasurementType((Int32)(Int16)fromStatus);
                    }
                }
                else
                {
                    // When the status field does not exist on the element, the status is UNKNOWN.
                    // When the field exists but holds null, the CALCULATED default is kept.
                    fromLevelStatus= fogMeasurementTypes.UNKNOWN;
                }
                if (this.PipeElement.Fields.FindESRIIndex(StructureConstants.Pipes.TO_STATUS)>=0)
                {
                    Object toStatus = GdbUtils.GetRowValue(feature, PipeElement, StructureConstants.Pipes.TO_STATUS);
                    if (toStatus != null)
                    {
                        toLevelStatus = m_valuesManager.GetMeasurementType((Int32)(Int16)toStatus);
                    }
                }
                else
                {
                    toLevelStatus= fogMeasurementTypes.UNKNOWN;
                }
                // Virtual, so derived updaters can take the height from another field.
                height = GetPipeHeight(feature);

                //Modelling roughness
                String modelRoughnessFieldName = Structure.Network.ModelRoughnessFieldName;
                roughness = PipeElement.GetNullableRowValue<double>(feature, modelRoughnessFieldName) ?? 0;
                // GetPipeHeight already defaults a null diameter; this also replaces a stored
                // zero, since a pipe with no height would not show in the profile.
                if (height == 0)
                    height = DEFAULT_PIPE_HEIGHT;

                // Slope stays nullable, so a missing slope remains null on the pipe object.
                slope = PipeElement.GetNullableRowValue<double>(feature, StructureConstants.Pipes.SLOPE);
                /* as this is used both for empy pipe and loaded ones, we can't really go into setting default values.
                 If we do and deal with STATUS only in PipeObject: i.e. set STATUS to CALCULATED based on the NaNS, the get
                 goes wrong for the empty pipe as we always read CALCULATED then... Seems like I need to deal witho NaNs in other places
                */
                if (double.IsNaN(fromBottomLevel))
                {
                    // A missing level overrides both a stored status and UNKNOWN; for example, a
                    // null FROM_LEVEL with a stored status still ends up NaN with CALCULATED.
                    fromLevelStatus = fogMeasurementTypes.CALCULATED;
                }
                if (double.IsNaN(toBottomLevel))
                {
                    toLevelStatus = fogMeasurementTypes.CALCULATED;
                }

                // The angle calculation projects the polyline it is given, so it works on a copy
                // rather than on feature.Shape.
                IPolyline polyline = (IPolyline)GeometryUtils.CreateCopy(feature.Shape);

                fromAngle = CalculateFromToAngles(polyline, true);
                toAngle = CalculateFromToAngles(polyline, false);
            }
            catch (System.Exception)
            {
                // The remaining values keep their initial defaults. For example, if the TYPE
                // lookup throws, both levels stay 0 rather than NaN and both statuses stay
                // CALCULATED, yet the pipe is still filled in below.
                isLoaded = true;
            };
            // For a reversed pipe the ends are swapped as a set: the nodes, levels, statuses and
            // angles all trade places, so the object's "from" end is the feature's TO end.
            if(!pipeObject.IsReverseOrientation)
                pipeObject.Set(feature.OID, id, fromNodeID, toNodeID, length, height, roughness, fromBottomLevel, toBottomLevel, fromLevelStatus, toLevelStatus, fromAngle, toAngle);
            else
                pipeObject.Set(feature.OID, id, toNodeID, fromNodeID, length, height, roughness, toBottomLevel, fromBottomLevel, toLevelStatus, fromLevelStatus, toAngle, fromAngle);
           
            // These values are written even after a failure, so a partly read pipe still has its
            // type, assignment and geometry.
            pipeObject.Type = type;
            pipeObject.AssignmentType = pipeAssignment;
                    
            pipeObject.MarkLoadError(isLoaded);
            pipeObject.Slope = slope;
            // Stores the feature's geometry as returned by ShapeCopy, not the projected copy used
            // for the angles.
            pipeObject.AssociatedGeometry = feature.ShapeCopy;

            return isLoaded;
        }

        protected virtual double GetPipeHeight(IFeature feature)
        {
            // Null diameter falls back to DEFAULT_PIPE_HEIGHT; a zero diameter is handled by the
            // caller.
            return PipeElement.GetNullableRowValue<double>(feature, StructureConstants.Pipes.DIAMETER) ?? DEFAULT_PIPE_HEIGHT;
        }

        /// <summary>
        /// Update an existing manhole object. Also used for creating a new manhole object
        /// </summary>
        /// <param name="manholeObject"></param>
        /// <param name="feature"></param>
        public virtual bool UpdateManholeObject(IManholeObject manholeObject, IFeature feature)
        {
            // As with pipes, true means the read failed.
            bool isLoaded = false;

            String id = "";
            Double x = 0.0, y = 0.0, topLevel = 0, bottomLevel = 0;

            fogMeasurementTypes topStatus = fogMeasurementTypes.CALCULATED, bottomStatus = fogMeasurementTypes.CALCULATED;

            try
            {
                id = this.NodeElement.GetRowValue<string>(feature, StructureConstants.Manholes.MANHOLE_ID) ?? UNKNOWN_ID;
                // Missing coordinates become 0, placing the point at the origin instead of
                // failing.
                x = NodeElement.GetNullableRowValue<double>(feature, StructureConstants.Manholes.X_COORD) ?? 0;
                y = NodeElement.GetNullableRowValue<double>(feature, StructureConstants.Manholes.Y_COORD) ?? 0;
                // A missing level is absent: 0 with the status "no value" (set below), which the
                // profile neither draws at zero nor uses for interpolation.
                double? topValue = NodeElement.GetNullableRowValue<double>(feature, ManholeTopLevelFieldName);
                double? bottomValue = NodeElement.GetNullableRowValue<double>(feature, ManholeBottomLevelFieldName);
                topLevel = topValue ?? 0;
                bottomLevel = bottomValue ?? 0;

                //using fields, e.g. name to validate fields' existence looks more hacky, but at least doesn't generate try/catch errors (and, likely, debug prompts from ArcEngine) all over the place
                if (this.NodeElement.Fields.FindESRIIndex(ManholeTopStatusFieldName) >= 0)
                {
                    // Unlike pipes, the stored status is read straight into the enum without the
                    // values manager; a null value defaults to CALCULATED.
                    topStatus = NodeElement.GetNullableRowValue<fogMeasurementTypes>(feature, ManholeTopStatusFieldName) ?? fogMeasurementTypes.CALCULATED;
                }
                else
                {
                    // The status field is absent from the element, so the status is UNKNOWN.
                    topStatus = fogMeasurementTypes.UNKNOWN;
                }
                if (this.NodeElement.Fields.FindESRIIndex(ManholeBottomStatusFieldName) >= 0)
                {
                    bottomStatus = NodeElement.GetNullableRowValue<fogMeasurementTypes>(feature, ManholeBottomStatusFieldName) ?? fogMeasurementTypes.CALCULATED;
                }
                else
                {
                    bottomStatus = fogMeasurementTypes.UNKNOWN;
                }
                // This fires only if the stored value is itself NaN, because a null level has
                // already become 0.
                if (double.IsNaN(topLevel))
                {
                    topStatus = fogMeasurementTypes.CALCULATED;
                }
                if (double.IsNaN(bottomLevel))
                {
                    bottomStatus = fogMeasurementTypes.CALCULATED;
                }
                // This runs last, so a missing level always ends with status No. For example, a
                // null top level on an element with no top status field goes UNKNOWN, then No.
                if (topValue == null)
                {
                    topStatus = fogMeasurementTypes.No;
                }
                if (bottomValue == null)
                {
                    bottomStatus = fogMeasurementTypes.No;
                }
            }
            catch (System.Exception)
            {
                // Whatever was read before the failure is kept; everything else keeps its initial
                // default.
                isLoaded = true;
            };

            // Called whether or not reading failed, so the object always gets its OID and the
            // values reached so far.
            manholeObject.Set(feature.OID, id, new Point2D(x, y), topLevel, bottomLevel, topStatus, bottomStatus);

            manholeObject.AssociatedGeometry = feature.ShapeCopy;
            manholeObject.MarkLoadError(isLoaded);

            return isLoaded;
        }

        //Hook for alternative column name for Manhole TopLevel.
        protected virtual string ManholeTopLevelFieldName
        {
            get
            {
                // Each of these hooks is read from the network configuration on every call, so it
                // needs CurrentProject set.
                return Structure.Network.ModelTopLevelFieldName;
            }
        }

        //Hook for alternative column name for Manhole TopStatus.
        protected virtual string ManholeTopStatusFieldName
        {
            get
            {
                return Structure.Network.ModelTopStatusFieldName;
            }
        }
        //Hook for alternative column name for Manhole BottomLevel.
        protected virtual string ManholeBottomLevelFieldName
        {
            get
            {
                return Structure.Network.ModelBottomLevelFieldName;
            }
        }

        //Hook for alternative column name for Manhole BottomStatus.
        protected virtual string ManholeBottomStatusFieldName
        {
            get
            {
                return Structure.Network.ModelBottomStatusFieldName;
            }
        }

        /// <summary>
        /// Update an existing structure object. Also used for creating a new object
        /// </summary>
        /// <param name="structureObject"></param>
        /// <param name="feature"></param>
        public virtual void UpdateStructureObject(IStructureObject structureObject, IFeature feature, IFogElement structureElement)
        {
            // A null or non-string face ID value becomes UNKNOWN_ID through the as cast.
            structureObject.ID = GdbUtils.GetRowValue(feature, structureElement, structureElement.Fields.FaceIDFieldName) as string ?? UNKNOWN_ID;
        }

        /// <summary>
        /// Recieves a system of manholes and pipes that is already connected
        /// </summary>
        /// <param name="manholes"></param>
        /// <param name="pipes"></param>
        public virtual void UpdateManholeAndPipeSystem(IManholeArray manholes, IPipeArray pipes)
        {
            // no need to do anything. overridden by derivative classes
        }

        public ICrossingPipeObject CreateCrossingPipeObject(IFogObject inputPipeObject, IPolyline pipeLine, IPoint intersectionPoint)
        {
            ICrossingPipeObject crossingPipeObject = new CrossingPipeObject();
            // Cast directly, so a non-string ID value throws here; this method has no catch.
            crossingPipeObject.ID = (String) inputPipeObject.GetValue(PIPE_ID);

            Double fromLevel = Convert.ToDouble(inputPipeObject.GetValue(StructureConstants.Pipes.FROM_LEVEL));
            Double toLevel = Convert.ToDouble(inputPipeObject.GetValue(StructureConstants.Pipes.TO_LEVEL));
            Double distance = GeometryUtils.GetDistanceAlongCurve(pipeLine, intersectionPoint, true);
            // The interpolation treats distance as a fraction of the pipe length. For example,
            // from 10.0, to 8.0 and distance 0.25 give 10 + (−2 × 0.25) = 9.5.
            crossingPipeObject.CrossLevel = fromLevel + (toLevel - fromLevel) * distance;

            // A null status is replaced with the CALCULATED code before mapping; the stored value
            // must be boxed as short for the unboxing cast.
            fogMeasurementTypes fromLevelStatus = m_valuesManager.GetMeasurementType((short)(inputPipeObject.GetValue(StructureConstants.Pipes.FROM_STATUS) ?? (short)fogMeasurementTypes.CALCULATED));
            fogMeasurementTypes toLevelStatus = m_valuesManager.GetMeasurementType((short)(inputPipeObject.GetValue(StructureConstants.Pipes.TO_STATUS) ?? (short)fogMeasurementTypes.CALCULATED));
            // One calculated end makes the crossing level calculated. For example, FLOWING at one
            // end and CALCULATED at the other gives CALCULATED; FLOWING only results when neither
            // end is CALCULATED.
            if (fromLevelStatus == fogMeasurementTypes.CALCULATED || toLevelStatus == fogMeasurementTypes.CALCULATED)
            {
                crossingPipeObject.CrossLevelStatus = fogMeasurementTypes.CALCULATED;
            }
            else
            {
                crossingPipeObject.CrossLevelStatus = fogMeasurementTypes.FLOWING;
            }

            Double height = Convert.ToDouble(inputPipeObject.GetValue(StructureConstants.Pipes.DIAMETER));
            // A null diameter converts to 0 and so also gets the default height.
            crossingPipeObject.Height = (height == 0) ? DEFAULT_PIPE_HEIGHT : height;
            // Chosen from the project type, unlike UpdatePipeObject, which uses the network's
            // PipeLevelType; any other project type leaves AssignmentType as the new object had
            // it.
            switch (CurrentProject.ProjectType)
            {
                case ProjectTypes.Dry:
                    crossingPipeObject.AssignmentType = PipeLevelLocationType.PIPE_INVERT;
                    break;

                case ProjectTypes.Wet:
                    crossingPipeObject.AssignmentType = PipeLevelLocationType.DATUM;
                    break;

                case ProjectTypes.Combined:
                    crossingPipeObject.AssignmentType = PipeLevelLocationType.DATUM;
                    break;

            }
            // Like UpdatePipeObject, this uses PipeElement's TYPE domain to turn the code into a
            // display name.
            crossingPipeObject.Type = GdbUtils.GetDomainNameByValue(inputPipeObject.GetValue(StructureConstants.Pipes.TYPE), PipeElement.Fields[StructureConstants.Pipes.TYPE].ESRIDomain);

            return crossingPipeObject;
        }

        /// <summary>
        /// Recieves a profile dataset with a filled manhole and pipe system
        /// </summary>
        /// <param name="profileDataset"></param>
        public virtual void UpdateCrossingPipeSystem(ILongitudinalProfileDataset profileDataset)
        {
            // no need to do anything. overridden by derivative classes
        }

        #endregion

        private Double CalculateFromToAngles(IPolyline polyline, Boolean isFromAngle)
        {
            // Projects into the map's spatial reference so the angles match the displayed map.
            GeometryUtils.Project(polyline, m_appContext.FocusMap.SpatialReference);
            ILine line = isFromAngle ? GeometryUtils.CreateStartTangent(polyline) : GeometryUtils.CreateEndTangent(polyline);

            // The end tangent points along the pipe out of its last vertex; adding π reverses it,
            // so the to-angle points from the end node back into the pipe.
            double dir = isFromAngle ? line.Angle : Math.PI + line.Angle;
            // Only one turn is subtracted. For example, an end tangent angle of 3.5 gives π + 3.5
            // ≈ 6.64, which is returned as about 0.36; a from-angle below zero is returned
            // unchanged.
            return (dir < Math.PI * 2) ? dir : dir - Math.PI * 2;
        }

        private ILongitudinalProfileElementsUpdater ProfileElementUpdater
        {
            // Calls go through this property to the interface, so overrides in derived updaters
            // are the ones used.
            get { return this; }
        }

        public IFogNetworkPathPipe CreatePipeEntry(IFeature pipeFeature)
        {
            // May return null if the factory throws; otherwise it returns an object that may carry
            // a load error.
            return ConvertPipeFeature(pipeFeature);
        }

        public IFogNetworkPathManhole CreateManholeEntry(IFeature manholeFeature)
        {
            return ConvertNodeFeature(manholeFeature);
        }

        public IFogNetworkPathStructure CreateStructureEntry(IFeature structureFeature, IFogElement structureElement)
        {
            return ConvertStructureFeature(structureFeature, structureElement);
        }

        public virtual IFogNetworkPathManhole CreateManholeEntryCopy(IFogNetworkPathManhole manholeEntry)
        {            
            // The entry is converted with as, so an entry that is not an IManholeObject reaches
            // the copy constructor as null.
            return new ManholeObject(manholeEntry as IManholeObject); 
        }

        public virtual IFogNetworkPathPipe CreatePipeEntryCopy(IFogNetworkPathPipe pipeEntry)
        {
            return new PipeObject(pipeEntry as IPipeObject);
        }
        
        public virtual IFogNetworkPathStructure CreateStructureEntryCopy(IFogNetworkPathStructure structureEntry)
        {
            return new NetworkStructure(structureEntry as IStructureObject);
        }

        protected virtual IManholeObject CreateNewManholeObject(IFeature feature)
        {
            // The factory gives an empty ID, which UpdateManholeObject replaces; these factories
            // are the hooks for derived object types.
            return new ManholeObject(feature.OID,string.Empty);
        }

        protected virtual IPipeObject CreateNewPipeObject(IFeature feature)
        {
            return new PipeObject(feature.OID, string.Empty);
        }

        protected virtual IStructureObject CreateNewStructureElement(IFeature feature, IFogElement structureElement)
        {
            return new NetworkStructure(feature.OID, string.Empty, structureElement);
        }

        public void UpdateSystemIntegrity(IList<IFogNetworkPathManhole> manholes, IList<IFogNetworkPathPipe> pipes)
        {
            IManholeArray manholeArray = new ManholeArray();
            // Cast throws InvalidCastException during AddRange if any entry is not an
            // IManholeObject; the same applies to pipes below.
            manholeArray.AddRange(manholes.Cast<IManholeObject>());                        

            IPipeArray pipeArray = new PipeArray();
            pipeArray.AddRange(pipes.Cast<IPipeObject>());

            // Here this does nothing; derived updaters override it to adjust the connected
            // manholes and pipes together.
            ProfileElementUpdater.UpdateManholeAndPipeSystem(manholeArray, pipeArray);
        }

        #region private methods
        /// <summary>
        /// Convert a feature to an IManholeObject
        /// </summary>
        /// <param name="feature"></param>
        /// <returns></returns>
        private IManholeObject ConvertNodeFeature(IFeature feature)
        {
            // Stays null if the factory throws, in which case null is returned.
            IManholeObject manholeObject = null;
            bool bIsLoadError = false;
            try
            {
                manholeObject = CreateNewManholeObject(feature);

                if(ProfileElementUpdater.UpdateManholeObject(manholeObject, feature))
                {
                    // The throw only sends the true result into the catch below, so both kinds of
                    // failure are handled the same way.
                    throw new ArgumentException(Resources.ERROR_PROFILE_CONVERTER_CONVERT_NODE_FEATURE);
                }
            }
            catch (Exception)
            {
                bIsLoadError = true;
            };
            if (bIsLoadError && manholeObject!=null)
            {
                // Marks the error again after UpdateManholeObject has already recorded it, so a
                // failure from the factory or the update ends the same way.
                manholeObject.MarkLoadError();
            }
            return manholeObject;
        }

        /// <summary>
        /// Convert a feature to an IPipeObject
        /// </summary>
        /// <param name="feature"></param>
        /// <returns></returns>
        private IPipeObject ConvertPipeFeature(IFeature feature)
        {
            IPipeObject pipeObject = null;
            bool bIsLoadError = false;
            try
            {                
                pipeObject = CreateNewPipeObject(feature);

                if (ProfileElementUpdater.UpdatePipeObject(pipeObject, feature))
                {
                    throw new ArgumentException(Resources.ERROR_PROFILE_CONVERTER_CONVERT_PIPE_FEATURE);
                }                    
            }
            catch (Exception)
            {
                bIsLoadError = true;
            };

            if (bIsLoadError && pipeObject!=null)
            {
                // Same pattern as for manholes: any failure leaves a marked object, or null if the
                // factory itself failed.
                pipeObject.MarkLoadError();
            }
            return pipeObject;
        }

        /// <summary>
        /// Convert an ESRI feature to a FOGStructureElement
        /// </summary>
        /// <param name="feature"></param>
        /// <param name="structureElement"></param>
        /// <returns></returns>
        private IStructureObject ConvertStructureFeature(IFeature feature, IFogElement structureElement)
        {
            // There is no try/catch here, so unlike pipes and manholes, a failure while creating
            // or updating a structure reaches the caller.
            var structureObject = CreateNewStructureElement(feature, structureElement);

            ProfileElementUpdater.UpdateStructureObject(structureObject, feature, structureElement);
            
            return structureObject;
        }
        #endregion
    }
}

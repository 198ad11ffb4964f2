/*
 * Fills a new manhole feature buffer in a fixed order. First the values of the prototype manhole,
 * if there is one, then the projected location and id, then any subclass vital attributes, and, in
 * FillBuffer only, the subclass's custom attributes. Structure must be set first, because the
 * manhole element is looked up through it. A nested helper, shared by subclasses, writes a level
 * field together with its measurement-status field.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using IFeatureBuffer = ESRI.ArcGIS.Geodatabase.IFeatureBuffer;

namespace FOG.Project.Network.Construction
{
    public sealed class FogBufferInitializeParameters
    {
        public INewManholeParameters Parameters { get; set; }
        public ESRI.ArcGIS.Geometry.IPoint Location { get; set; }
        public string Id { get; set; }
    }
    public abstract class FogNewManholeBufferInitializer
    {
        protected FogNewManholeBufferInitializer()
        {
            StandardStatusedLevelFieldUpdater = new LevelAndStatusFieldUpdater();
        }
        public IFogStructure Structure { get; set; }
        protected IFogElement ManholeElement
        {
            get
            {
                return Structure[StructureConstants.Manholes.ELEMENT_NAME];
            }
        }

        protected LevelAndStatusFieldUpdater StandardStatusedLevelFieldUpdater { get; private set; }

        public void FillBuffer(IFeatureBuffer featureBuffer, FogBufferInitializeParameters intializeParameters)
        {
            // Prototype values go in first so the location and id written next replace any copied
            // from the prototype.
            InitializeWithDefaults(featureBuffer, intializeParameters);
            InitializeVitalAttributes(featureBuffer, intializeParameters);
            FillCustomAttributes(featureBuffer, intializeParameters.Parameters);
        }
        /// <summary>
        /// Same as FillBuffer but leaves out FillCustomAttributes.
        /// </summary>
        public void FillBufferFast(IFeatureBuffer featureBuffer, FogBufferInitializeParameters intializeParameters)
        {
            InitializeWithDefaults(featureBuffer, intializeParameters);
            InitializeVitalAttributes(featureBuffer, intializeParameters);
        }

        private void InitializeVitalAttributes(IFeatureBuffer featureBuffer, FogBufferInitializeParameters intializeParameters)
        {
            // The location is copied and projected into the manhole class's spatial reference
            // before being stored as the shape.
            featureBuffer.Shape = GeometryUtils.CopyAndProject(intializeParameters.Location, ManholeElement.ESRISpatialReference);
            ManholeElement.SetRowValue(featureBuffer, StructureConstants.Manholes.MANHOLE_ID, intializeParameters.Id);
            InitializeCustomVitalAttributes(featureBuffer, intializeParameters);
        }
        protected virtual void InitializeCustomVitalAttributes(IFeatureBuffer featureBuffer, FogBufferInitializeParameters intializeParameters)
        {
            
        }

        private static void InitializeWithDefaults(IFeatureBuffer featureBuffer, FogBufferInitializeParameters intializeParameters)
        {
            if (intializeParameters.Parameters.ManholePrototype != null)
            {
                intializeParameters.Parameters.ManholePrototype.ToRowBuffer(featureBuffer);
            }
        }
        protected abstract void FillCustomAttributes(IFeatureBuffer featureBuffer, INewManholeParameters parameters);

        /// <summary>
        /// PrepareProcessingBuffer must be called before Apply, because Apply reads the element,
        /// buffer and prototype stored there.
        /// </summary>
        protected class LevelAndStatusFieldUpdater
        {
            private IFogElement ManholeElement { get; set; }
            private IFeatureBuffer Buffer { get; set; }
            private IFogRow PrototypeRow { get; set; }

            public void PrepareProcessingBuffer(IFogElement element, IFeatureBuffer buffer, IFogRow prototypeRow)
            {
                ManholeElement = element;
                Buffer = buffer;
                PrototypeRow = prototypeRow;
            }
            public void Apply(string levelFieldName, string statusFieldName, double? optionalNewLevel)
            {
                double? currentManholeDepthField = ManholeElement.GetNullableRowValue<double>(Buffer, levelFieldName);
                // True only for a non-null new level that differs from the level already in the
                // buffer. An equal value counts as "not given".
                bool isCreatedWithLevel = optionalNewLevel != null && optionalNewLevel != currentManholeDepthField;

                // Example without a prototype and a null new level: the level is written as 0 and
                // the status as ftNoMeasurements. With a prototype, a buffer level of 2.5 and a
                // new level of 3.0, it writes 3.0 and ftExistingMeasurements.
                if (PrototypeRow == null || isCreatedWithLevel)
                {
                    ManholeElement.SetRowValue(Buffer, levelFieldName, optionalNewLevel ?? default(double));
                    ManholeElement.SetRowValue(Buffer, statusFieldName, optionalNewLevel == null ? fogMeasurementTypes.ftNoMeasurements : fogMeasurementTypes.ftExistingMeasurements);
                }
                else
                {
                    if (PrototypeRow != null)
                    {
                        // The prototype's level is kept, and only the status is set from whether
                        // that level is null.
                        ManholeElement.SetRowValue(Buffer, statusFieldName, currentManholeDepthField == null ? fogMeasurementTypes.ftNoMeasurements : fogMeasurementTypes.ftExistingMeasurements);
                    }
                }
            }
        }
    }
}

/*
 * Imports a geodatabase model into the network structure by sending each imported row to a handler
 * chosen from its element's internal name. CustomActions checks element kinds in a fixed order and
 * falls back to the base class when none match. The pipe and manhole handlers first run the base
 * action, then record the row in the import cache, comparing the row's original and incoming field
 * values so later steps can tell added objects from updated ones and see which basin, outlet or
 * controller states changed. Subclasses supply the pipe-structure test, the runoff-source and
 * raingauge actions, and the CrossSectionAreaUpdater that pipe import relies on.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DataTransfer;
using FOG.Project.DorneTia.DataTransfer;
using FOG.Project.DorneTia.DataTransfer.Importers;
using FOG.Project.DorneTia.Objects;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Importes rg-model gdb project
    /// </summary>
    public abstract class HeGdbImporter : HeSmartImporter
    {
        private readonly ISpatialReference m_defaultSpatialReference;

        /// <summary>
        /// Gets or sets the pipe cross-section area updater
        /// </summary>
        protected HeCrossSectionAreaUpdater CrossSectionAreaUpdater { get; set; }

        /// <summary>
        /// Gets whether the structure is a pipe start or pipe end
        /// </summary>
        /// <param name="fogElement">element</param>
        protected abstract bool IsPipeStructure(IFogElement fogElement);

        /// <summary>
        /// Runs the action custom to runoff source element
        /// </summary>
        /// <param name="areaElement">area element</param>
        /// <param name="featureBuffer">feature buffer</param>
        protected abstract bool RunoffSourceCustomAction(IFogElement areaElement, IFeatureBuffer featureBuffer);

        /// <summary>
        /// Runs the action custom to raingauge element
        /// </summary>
        /// <param name="fogElement">element</param>
        /// <param name="featureBuffer">feature buffer</param>
        protected abstract bool RaingaugeCustomAction(IFogElement fogElement, IFeatureBuffer featureBuffer);

        /// <summary>Initializes a new instance of the GdbImporter class</summary>
        /// <param name="structure">network polygon structure</param>
        /// <param name="associationsFactory">association factory instance</param>
        protected HeGdbImporter(IFogStructure structure, IAssociationsFactory associationsFactory)
            : base(structure, associationsFactory)
        {
            // The manholes element must be an IFogDataLayerSet, or this cast throws
            // InvalidCastException during construction.
            m_defaultSpatialReference = ((IFogDataLayerSet)(structure[StructureConstants.Manholes.ELEMENT_NAME])).ESRISpatialReference;
        }

        /// <summary>
        /// Runs custom actions for the specified element
        /// </summary>
        /// <param name="fogElement">element</param>
        /// <param name="featureBuffer">feature buffer</param>
        /// <param name="externalRow">external row</param>
        protected override bool CustomActions(IFogElement fogElement, IRowBuffer featureBuffer, IRow externalRow)
        {
            // The first matching test wins, so the order matters. Basins also satisfy
            // IsManholeStructure, but the basin check comes first, so only outlets reach
            // ManholeElementCustomAction. The subclass-defined IsPipeStructure is also checked
            // before the manhole tests.
            if (IsPipe(fogElement))
            {
                // The as-cast gives null when the buffer is a plain row buffer and not a feature
                // buffer, and the handler receives that null.
                return PipeCustomAction(fogElement, featureBuffer as IFeatureBuffer, externalRow);
            }

            if (IsRunoffSource(fogElement))
            {
                return RunoffSourceCustomAction(fogElement, featureBuffer as IFeatureBuffer);
            }

            if (IsPipeStructure(fogElement))
            {
                return ValidatePipeStructure(fogElement, featureBuffer as IFeatureBuffer, externalRow);
            }

            if (IsManhole(fogElement))
            {
                return ManholeCustomAction(fogElement, featureBuffer as IFeatureBuffer, externalRow);
            }

            if (fogElement.InternalName == HeStructureConstants.Basins.ELEMENT_NAME)
            {
                return BasinCustomAction(fogElement, featureBuffer as IFeatureBuffer, externalRow);
            }

            if (IsManholeStructure(fogElement))
            {
                return ManholeElementCustomAction(fogElement, featureBuffer as IFeatureBuffer, externalRow);
            }

            if (IsConnectionPoint(fogElement))
            {
                return ConnectionPointsCustomAction(fogElement, featureBuffer as IFeatureBuffer);
            }

            if (fogElement.InternalName == HeStructureConstants.Raingauge.ELEMENT_NAME)
            {
                return RaingaugeCustomAction(fogElement, featureBuffer as IFeatureBuffer);
            }

            // Reached only when no element kind above matched.
            return base.CustomActions(fogElement, featureBuffer, externalRow);
        }

        private bool IsRunoffSource(IFogElement fogElement)
        {
            // The catchment model of the structure decides what counts as a runoff source, so this
            // test does not rely on a fixed element name.
            return Structure.Catchment.CatchmentModel.IsRunoffSource(fogElement);
        }

        private bool IsManholeStructure(IFogElement fogElement)
        {
            return fogElement.InternalName == HeStructureConstants.Basins.ELEMENT_NAME ||
                   fogElement.InternalName == HeStructureConstants.Outlets.ELEMENT_NAME;
        }

        private bool IsManhole(IFogElement fogElement)
        {
            return fogElement.InternalName == StructureConstants.Manholes.ELEMENT_NAME;
        }

        private bool IsPipe(IFogElement fogElement)
        {
            return fogElement.InternalName == StructureConstants.Pipes.ELEMENT_NAME;
        }

        private bool IsConnectionPoint(IFogElement fogElement)
        {
            return fogElement.InternalName == StructureConstants.ConnectionPoints.ELEMENT_NAME;
        }

        /// <summary>
        /// Runs the custom pipe action
        /// </summary>
        /// <param name="pipeElement">pipe element</param>
        /// <param name="featureBuffer">feature buffer</param>
        /// <param name="externalRow">external row</param>
        protected override bool PipeCustomAction(IFogElement pipeElement, IFeatureBuffer featureBuffer, IRow externalRow)
        {
            // If the base action fails, no length, area or cache update happens for this pipe.
            if (!base.PipeCustomAction(pipeElement, featureBuffer, externalRow))
            {
                return false;
            }

            // Length and cross-section area are filled in before CachePipe runs. If the area is
            // undefined, CrossSectionAreaUpdater must already be set, or the call throws
            // NullReferenceException.
            CalculatePipeLength(pipeElement, featureBuffer);
            if (IsPipeCrossSectionAreaUndefined(pipeElement, featureBuffer))
            {
                CrossSectionAreaUpdater.UpdateCrossSectionArea(featureBuffer);
            }

            var cachedPipe = (HeImportPipeInfo)CachePipe(featureBuffer);

            var row = featureBuffer as IRow;
            // An OID of -1 or less marks a new row, and that row keeps whatever state CachePipe
            // gave it.
            if (row != null && row.OID > -1)
            {
                cachedPipe.Status = ObjectImportStatus.Updated;

                // Values cached before this call are moved into the New and Imported fields. The
                // original structure type is then re-read from the row's stored value, and Pipe is
                // used when that value is null or cannot be converted.
                cachedPipe.NewStructureType = cachedPipe.OriginalStructureType;
                cachedPipe.HasImportedQController = cachedPipe.HasQControllerBefore;
                cachedPipe.HasImportedHController = cachedPipe.HasHControllerBefore;
                cachedPipe.OriginalStructureType =
                    FogValuesConverter.ToNullableEnum<HePipeStructureType>(
                        ((IRowChanges)featureBuffer).get_OriginalValue(pipeElement.Fields.FindESRIIndex(HeStructureConstants.Pipes.STRUCTURE_TYPE))) ?? HePipeStructureType.Pipe;
            }

            return true;
        }

        private bool IsPipeCrossSectionAreaUndefined(IFogElement pipeElement, IFeatureBuffer featureBuffer)
        {
            double? crossSectionArea = pipeElement.GetNullableRowValue<double>(featureBuffer,
                HeStructureConstants.Pipes.CROSS_SECTION_AREA);

            // Both null and zero count as undefined. For example, null gives true, 0.0 gives true
            // and 0.3 gives false.
            return crossSectionArea.HasValue ? crossSectionArea == 0.0 : true;
        }

        /// <summary>
        /// Runs the custom manhole action
        /// </summary>
        /// <param name="manholeElement">manhole element</param>
        /// <param name="featureBuffer">feature buffer</param>
        /// <param name="externalRow">external row</param>
        protected override bool ManholeCustomAction(IFogElement manholeElement, IFeatureBuffer featureBuffer, IRow externalRow)
        {
            if (!base.ManholeCustomAction(manholeElement, featureBuffer, externalRow))
            {
                return false;
            }

            // The ID field value is cast to string, so a non-string value would throw
            // InvalidCastException here.
            var manholeId = (string)GdbUtils.GetRowValue(featureBuffer, manholeElement.Fields.IDField.ESRIIndex);
            var cachedManhole = Cache.TryGetManhole(manholeId);

            var shape = (IPoint)featureBuffer.Shape;

            // A manhole is cached only on its first visit, and a later call for the same ID reuses
            // that entry. A row with OID 0 or more already exists, so the manhole is marked
            // Updated; otherwise it is marked Added.
            if (cachedManhole == null)
            {
                cachedManhole = new ImportManholeInfo(manholeId, shape.X, shape.Y);
                Cache.AddManhole(cachedManhole);

                if (featureBuffer is IRow && (featureBuffer as IRow).OID >= 0)
                {
                    cachedManhole.Added = false;
                    cachedManhole.Updated = true;
                }
                else
                {
                    cachedManhole.Added = true;
                    cachedManhole.Updated = false;
                }
            }

            int basinFieldIndex = manholeElement.Fields.FindESRIIndex(HeStructureConstants.Manholes.STORAGE);
            int outletFieldIndex = manholeElement.Fields.FindESRIIndex(HeStructureConstants.Manholes.OUTLET);

            // The before-flags left by an earlier call are copied to the imported flags before
            // this row's original values replace them.
            cachedManhole.HasImportedBasin = cachedManhole.HasBasinBefore;
            cachedManhole.HasImportedOutlet = cachedManhole.HasOutletBefore;

            cachedManhole.HasBasinBefore = FogValuesConverter.ToBoolean(((IRowChanges)featureBuffer).get_OriginalValue(basinFieldIndex), false);
            cachedManhole.HasOutletBefore = FogValuesConverter.ToBoolean(((IRowChanges)featureBuffer).get_OriginalValue(outletFieldIndex), false);

            // The incoming values are kept as the wanted state, and a missing or unconvertible
            // value counts as false.
            cachedManhole.ShouldHasBasin = FogValuesConverter.ToBoolean(GdbUtils.GetRowValue(featureBuffer, basinFieldIndex), false);
            cachedManhole.ShouldHasOutlet = FogValuesConverter.ToBoolean(GdbUtils.GetRowValue(featureBuffer, outletFieldIndex), false);

            // The fields are written back so that a new manhole gets false and an existing one
            // keeps its original value. For example, an existing manhole with no basin whose
            // import says basin keeps false in the row, while ShouldHasBasin becomes true.
            GdbUtils.SetRowValue(featureBuffer, basinFieldIndex,
                (!cachedManhole.Added && cachedManhole.HasBasinBefore));
            GdbUtils.SetRowValue(featureBuffer, outletFieldIndex,
                (!cachedManhole.Added && cachedManhole.HasOutletBefore));
            return true;
        }
    }
}

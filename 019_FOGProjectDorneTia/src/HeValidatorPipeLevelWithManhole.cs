/*
 * Checks each pipe end's level against the level of the manhole at that end, both for a single
 * edited pipe and for the whole pipe layer. Subclasses set the manhole level field, its status
 * field and the error message in Init, and supply the comparison in ValidateLevels. Validate
 * handles one property change: it picks the FROM or TO end from the property name, or both ends
 * when the diameter changes, and returns an error result for the first matching manhole that
 * fails. ValidateLayer loads all usable manhole levels into a dictionary, scans qualifying pipes,
 * copies the failing ones into a new scratch feature class and points the layer at it.
 * StructureChecker must be assigned before Validate is called.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections;

using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Validation;

using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using FOG.Project.DorneTia.Properties;

#endregion

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Validates pipe bottom / top level to be higher / lower than manhole bottom / top level.
    /// </summary>
    public abstract class HeValidatorPipeLevelWithManhole : FogSingleGroupValidator
    {
        #region Fields

        /// <summary>
        /// Name of the manhole field holding the level to compare; set by subclasses in Init and
        /// read in Validate, ValidateDiameter, GetManholesLevels and CreateFields.
        /// </summary>
        protected string m_manholeLevelField;
        /// <summary>
        /// Manhole status field that must be determined before a manhole level is used; in the
        /// layer query it must be greater than 1.
        /// </summary>
        protected string m_manholeLevelStatusField;
        /// <summary>
        /// Message placed in every failing FOGValidationResult.
        /// </summary>
        protected string m_errorMessage;

        #endregion

        #region Implementation of IFOgValidator

        /// <summary>
        /// Returns true when the pair of levels is acceptable. The manhole level always comes first
        /// and the pipe level second, in both the single-object and the layer checks.
        /// </summary>
        protected abstract bool ValidateLevels(double manholeLevel, double pipeLevel);

        protected HeValidatorPipeLevelWithManhole(ICalveNia project) : base(project)
        {
            // Each pair registers the other fields needed to validate a change to the first field,
            // so additionalValues can carry the partner level or status and the diameter that a
            // ModifyPipeLevel override may read.
            AddDependencyForValidation(
                StructureConstants.Pipes.FROM_LEVEL,
                new[] { StructureConstants.Pipes.FROM_STATUS, StructureConstants.Pipes.DIAMETER});
            AddDependencyForValidation(
                StructureConstants.Pipes.TO_LEVEL,
                new[] { StructureConstants.Pipes.TO_STATUS, StructureConstants.Pipes.DIAMETER });
            AddDependencyForValidation(
                StructureConstants.Pipes.FROM_STATUS,
                new[] { StructureConstants.Pipes.FROM_LEVEL, StructureConstants.Pipes.DIAMETER });
            AddDependencyForValidation(
                StructureConstants.Pipes.TO_STATUS,
                new[] { StructureConstants.Pipes.TO_LEVEL, StructureConstants.Pipes.DIAMETER });
            // A diameter change depends on both ends, because ValidateDiameter re-checks the FROM
            // and TO ends together.
            AddDependencyForValidation(
                StructureConstants.Pipes.DIAMETER,
                new[] { StructureConstants.Pipes.TO_STATUS, StructureConstants.Pipes.TO_LEVEL, StructureConstants.Pipes.FROM_STATUS, StructureConstants.Pipes.FROM_LEVEL });
        }

        protected override void Init()
        {
            base.Init();

            // Registers only the four level and status fields of pipes as validated properties;
            // diameter changes still reach Validate through the dependency set up in the
            // constructor.
            DeclareCanValidate(
                StructureConstants.Pipes.ELEMENT_NAME,
                new[]
                {
                    StructureConstants.Pipes.FROM_LEVEL,
                    StructureConstants.Pipes.FROM_STATUS,
                    StructureConstants.Pipes.TO_LEVEL,
                    StructureConstants.Pipes.TO_STATUS
                });
        }

        /// <summary>
        /// Must be set before Validate, which otherwise throws. Pipes for which it reports a
        /// structure are skipped.
        /// </summary>
        public IHasStructureChecker StructureChecker { get; set; }

        public override IFogValidationResult Validate(IFogObject sender, string propertyName, object value, IFOGValuesDictionary additionalValues)
        {
            // Guarded first because IsPipeStructure dereferences the checker.
            if (StructureChecker == null)
            {
                throw new InvalidOperationException("Structure checker is not specified");
            }

            // Null means no problem is reported; it is returned both for skipped pipes and for
            // pipes that pass.
            if (IsPipeStructure(sender))
                return null;

            // assert additionalValues. Received dictionary may contain not all fields required for validate operation
            additionalValues = CollectAdditionalObjectsForValidation(sender, propertyName, value, additionalValues);
            // With these defaults, any property name other than the level, status and diameter
            // fields leaves manholeId empty, so the guard below fails and the method returns null.
            var pipeLevel = double.MinValue;
            short pipeStatus = -1;
            var manholeId = string.Empty;

            // A diameter change is checked against both ends at once, so it is handled separately
            // before the single-end selection below.
            if (propertyName == StructureConstants.Pipes.DIAMETER)
            {
                return ValidateDiameter(sender, propertyName, value, additionalValues);
            }

            // Both the level and the status of an end lead to the same check, reading the current
            // pair from additionalValues and the manhole id for that end from the pipe itself.
            if (propertyName == StructureConstants.Pipes.FROM_LEVEL || propertyName == StructureConstants.Pipes.FROM_STATUS)
            {
                pipeLevel = additionalValues.GetDouble(StructureConstants.Pipes.FROM_LEVEL);
                pipeStatus = additionalValues.GetShort(StructureConstants.Pipes.FROM_STATUS);
                manholeId = sender.GetValue(StructureConstants.Pipes.FROM_MANHOLE_ID) as string;
            }
            else if (propertyName == StructureConstants.Pipes.TO_LEVEL || propertyName == StructureConstants.Pipes.TO_STATUS)
            {
                pipeLevel = additionalValues.GetDouble(StructureConstants.Pipes.TO_LEVEL);
                pipeStatus = additionalValues.GetShort(StructureConstants.Pipes.TO_STATUS);
                manholeId = sender.GetValue(StructureConstants.Pipes.TO_MANHOLE_ID) as string;
            }

            // The end is compared only when its level is valid, it names a manhole and its status
            // is determined; otherwise there is nothing to compare and null is returned.
            if (FogBaseValidator.IsLevelValid(pipeLevel) && !string.IsNullOrEmpty(manholeId) && FogBaseValidator.IsStatusDetermined(pipeStatus))
            {
                // Only the associated manhole whose ID equals this end's manhole id takes part;
                // other associated manholes are ignored.
                var manholes = sender.GetAssociatedObjects(StructureConstants.Manholes.ELEMENT_NAME);
                if (FogBaseValidator.IsListNotEmpty(manholes as IList))
                {
                    foreach (var manhole in manholes)
                    {
                        if (manhole.ID == manholeId)
                        {
                            // The manhole side is skipped, with no error, when its level is
                            // invalid or its status is undetermined.
                            var manholeLevel = FogValuesConverter.ToDouble(manhole.GetValue(m_manholeLevelField));
                            if (FogBaseValidator.IsLevelValid(manholeLevel) && FogBaseValidator.IsStatusDetermined(FogValuesConverter.ToShort(manhole.GetValue(m_manholeLevelStatusField))))
                            {
                                // Only the pipe level passes through ModifyPipeLevel; the manhole
                                // level is used as read.
                                if (!ValidateLevels(manholeLevel, ModifyPipeLevel(additionalValues, pipeLevel)))
                                {
                                    // The result carries the property name, the value being set
                                    // and the sender, so the failure is tied to the edited field.
                                    return new FOGValidationResult(
                                        m_errorMessage,
                                        false,
                                        FogValidationResultTypes.Error,
                                        propertyName,
                                        value,
                                        sender);
                                }
                            }
                        }
                    }
                }
            }
            // Reached when no matching manhole gave a failing comparison.
            return null;

        }

        /// <summary>
        /// Delegates entirely to StructureChecker, so Validate's null check must run before this is
        /// called.
        /// </summary>
        private bool IsPipeStructure(IFogObject pipe)
        {
            return StructureChecker.HasStructure(pipe);
        }

        /// <summary>
        /// Re-checks both pipe ends after the diameter changes. The new diameter must pass
        /// IsLevelValid before any end is looked at.
        /// </summary>
        private IFogValidationResult ValidateDiameter(IFogObject sender, string propertyName, object value, IFOGValuesDictionary values)
        {
            // An invalid diameter value returns null without checking either end.
            if (FogBaseValidator.IsLevelValid(FogValuesConverter.ToDouble(value)))
            {
                var fromLevel = values.GetDouble(StructureConstants.Pipes.FROM_LEVEL);
                var fromStatus = values.GetShort(StructureConstants.Pipes.FROM_STATUS);
                var toLevel = values.GetDouble(StructureConstants.Pipes.TO_LEVEL);
                var toStatus = values.GetShort(StructureConstants.Pipes.TO_STATUS);

                // An end takes part only if its level is valid and its status is determined, as in
                // the single-end path of Validate.
                bool checkFrom = FogBaseValidator.IsLevelValid(fromLevel) && FogBaseValidator.IsStatusDetermined(fromStatus);
                bool checkTo = FogBaseValidator.IsLevelValid(toLevel) && FogBaseValidator.IsStatusDetermined(toStatus);

                // When neither end qualifies, no manhole lookup is made and null is returned.
                if (checkFrom || checkTo)
                {
                    var fromManholeId = sender.GetValue(StructureConstants.Pipes.FROM_MANHOLE_ID) as string;
                    var toManholeId = sender.GetValue(StructureConstants.Pipes.TO_MANHOLE_ID) as string;

                    // One pass over the associated manholes serves both ends; each manhole is
                    // compared with the end whose id it matches.
                    var manholes = sender.GetAssociatedObjects(StructureConstants.Manholes.ELEMENT_NAME);

                    if (FogBaseValidator.IsListNotEmpty(manholes as IList))
                    {
                        foreach (var manhole in manholes)
                        {
                            var manholeLevel = FogValuesConverter.ToDouble(manhole.GetValue(m_manholeLevelField));
                            if (FogBaseValidator.IsLevelValid(manholeLevel) && FogBaseValidator.IsStatusDetermined(FogValuesConverter.ToShort(manhole.GetValue(m_manholeLevelStatusField))))
                            {
                                // The FROM end and the TO end are each matched by id. Other
                                // associated manholes are ignored.
                                if (fromManholeId == manhole.ID)
                                {
                                    if (checkFrom)
                                    {
                                        // A passing FROM end moves on to the next manhole, so a
                                        // later TO manhole can still fail.
                                        if (ValidateLevels(manholeLevel, ModifyPipeLevel(values, fromLevel)))
                                        {
                                            continue;
                                        }
                                        return new FOGValidationResult(
                                                m_errorMessage,
                                                false,
                                                FogValidationResultTypes.Error,
                                                propertyName,
                                                value,
                                                sender);

                                    }
                                }
                                else if (toManholeId == manhole.ID)
                                {
                                    // Compared only when this manhole matches the TO id and not
                                    // the FROM id, because the FROM test comes first in the
                                    // if/else chain.
                                    if (checkTo && !ValidateLevels(manholeLevel, ModifyPipeLevel(values, toLevel)))
                                    {
                                        return new FOGValidationResult(
                                                m_errorMessage,
                                                false,
                                                FogValidationResultTypes.Error,
                                                propertyName,
                                                value,
                                                sender);
                                    }

                                }
                            }
                        }
                    }
                }
            }
            // Reached when no qualifying end failed, or when there were no associated manholes.
            return null;
        }

        /// <summary>
        /// Hook for adjusting the pipe level before the comparison in Validate and
        /// ValidateDiameter; the base returns the level unchanged. ValidateLayer does not call it
        /// and uses GetPipeLevel instead, so an override here does not change the layer check.
        /// </summary>
        protected virtual double ModifyPipeLevel(IFOGValuesDictionary additionalValues, double level)
        {
            return level;
        }

        /// <summary>
        /// Builds a map from manhole id to level for every manhole row that passes the query. The
        /// status field is used only in the query's where clause.
        /// </summary>
        protected Dictionary<string, double> GetManholesLevels(string levelFogFieldName, string statusFogFieldName)
        {
            var result = new Dictionary<string, double>();
            var manholesFogElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            var manholesIdFogField = manholesFogElement.Fields.IDField;
            var manholesLevelFogField = manholesFogElement.Fields[levelFogFieldName];
            var manholesStatusFogField = manholesFogElement.Fields[statusFogFieldName];

            // Rows are kept only if the id is not null, the level is at least 0 and the status is
            // greater than 1; only these three fields are fetched.
            var filter = GdbUtils.CreateQueryFilter(
                    FOGCursor.MakeFieldsList(manholesIdFogField.ESRIName, manholesLevelFogField.ESRIName, manholesStatusFogField.ESRIName),
                    string.Format("{0} IS NOT NULL AND ({1}>=0) AND ({2}>1)", 
                        manholesIdFogField.ESRIName,
                        manholesLevelFogField.ESRIName,
                        manholesStatusFogField.ESRIName));

            // Rows whose id reads back as null or empty are skipped. When ids repeat, the last row
            // read overwrites the earlier level.
            using (var searchCursor = FOGCursor.MakeSearchCursor(manholesFogElement.ESRIFeatureClass, filter, true))
            {
                foreach (IRow row in searchCursor.Rows)
                {
                    string manholeId = GdbUtils.GetRowValue(row, manholesIdFogField.ESRIIndex) as string;
                    if (!string.IsNullOrEmpty(manholeId))
                    {
                        result[manholeId] =
                            FogValuesConverter.ToDouble(
                                GdbUtils.GetRowValue(row, manholesLevelFogField.ESRIIndex));
                    }
                }
            }
            // The filter is released after the cursor's using block has ended, so the cursor no
            // longer needs it.
            CommonUtils.ReleaseComObject(filter);
            return result;
        }

        /// <summary>
        /// Pipe fields that are copied into the error feature class, so each reported pipe keeps
        /// its id, both levels, both manhole ids and both statuses. Overrides can add fields, and
        /// CreateFields and CopyFields follow the list.
        /// </summary>
        protected virtual List<IFogField> GetFieldsForErrorChecking()
        {
            var fogElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            var result = new List<IFogField>
            {
                fogElement.Fields.IDField,
                fogElement.Fields[StructureConstants.Pipes.FROM_LEVEL],
                fogElement.Fields[StructureConstants.Pipes.FROM_MANHOLE_ID],
                fogElement.Fields[StructureConstants.Pipes.FROM_STATUS],
                fogElement.Fields[StructureConstants.Pipes.TO_LEVEL],
                fogElement.Fields[StructureConstants.Pipes.TO_MANHOLE_ID],
                fogElement.Fields[StructureConstants.Pipes.TO_STATUS]
            };
            return result;
        }
        /// <summary>
        /// Selects pipes that can be checked at both ends. Each level must be at least 0, each
        /// status greater than 0 and not 3, and both manhole ids must be non-null.
        /// </summary>
        protected virtual IQueryFilter CreateQueryFilter()
        {
            var pipesFogElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            var idField = pipesFogElement.Fields.IDField;
            var fromLevelFogField = pipesFogElement.Fields[StructureConstants.Pipes.FROM_LEVEL];
            var fromManholeIdFogField = pipesFogElement.Fields[StructureConstants.Pipes.FROM_MANHOLE_ID];
            var fromStatusFogField = pipesFogElement.Fields[StructureConstants.Pipes.FROM_STATUS];
            var toLevelFogField = pipesFogElement.Fields[StructureConstants.Pipes.TO_LEVEL];
            var toManholeIdFogField = pipesFogElement.Fields[StructureConstants.Pipes.TO_MANHOLE_ID];
            var toStatusFogField = pipesFogElement.Fields[StructureConstants.Pipes.TO_STATUS];


            // The shape field is fetched because CopyFields copies the pipe geometry into the
            // error feature class.
            var fieldsList = FOGCursor.MakeFieldsList(
                    idField.ESRIName,
                    pipesFogElement.Fields.ShapeFieldName,
                    fromManholeIdFogField.ESRIName,
                    fromLevelFogField.ESRIName,
                    fromStatusFogField.ESRIName,
                    toManholeIdFogField.ESRIName,
                    toLevelFogField.ESRIName,
                    toStatusFogField.ESRIName);

            // The status field index appears twice in the format string for each end, once for the
            // greater-than-0 test and once for the not-3 test.
            var filter =
                GdbUtils.CreateQueryFilter(
                    fieldsList,
                    string.Format("({0}>=0) AND ({1}>0) AND ({1}<>3) AND ({2}>=0) AND ({3}>0) AND ({3}<>3) AND {4} IS NOT NULL AND {5} IS NOT NULL",
                        fromLevelFogField.ESRIName, 
                        fromStatusFogField.ESRIName,
                        toLevelFogField.ESRIName, 
                        toStatusFogField.ESRIName,
                        fromManholeIdFogField.ESRIName, 
                        toManholeIdFogField.ESRIName));
                
            return filter;
        }

        /// <summary>
        /// Adds each field from GetFieldsForErrorChecking to the scratch class and returns a map
        /// from the source field index to the new field's index. Dictionary.Add throws if two
        /// listed fields share a source index.
        /// </summary>
        protected Dictionary<int, int> CreateFields(IFeatureClass temporaryFeatureClass)
        {
            var fields = GetFieldsForErrorChecking();
            var result = new Dictionary<int, int>();
            foreach (var field in fields)
            {
                GdbUtils.CreateAndAddField(temporaryFeatureClass as ITable,
                                           field.ESRIName,
                                           field.ESRIField.AliasName,
                                           field.ESRIFieldType,
                                           field.ESRIField.Length,
                                           field.ESRIField.DefaultValue,
                                           field.ESRIField.IsNullable);
                // The target index is read back with FindField after the field is added, so the
                // map matches the scratch class's real layout.
                result.Add(field.ESRIIndex, temporaryFeatureClass.FindField(field.ESRIName));
            }

            var manholeField = Structure[StructureConstants.Manholes.ELEMENT_NAME].Fields[m_manholeLevelField];

            // Two extra nullable columns take the manhole levels at each end, with the type,
            // length and default of the subclass's manhole level field.
            GdbUtils.CreateAndAddField(temporaryFeatureClass as ITable, "FromManholeLevel", "From manhole level", manholeField.ESRIFieldType, manholeField.ESRIField.Length, manholeField.ESRIField.DefaultValue, true);
            GdbUtils.CreateAndAddField(temporaryFeatureClass as ITable, "ToManholeLevel", "To manhole level", manholeField.ESRIFieldType, manholeField.ESRIField.Length, manholeField.ESRIField.DefaultValue, true);

            return result;
        }

        /// <summary>
        /// Copies every mapped attribute, then the geometry, into the reused buffer; the manhole
        /// level columns are set separately by the caller.
        /// </summary>
        protected void CopyFields(IFeatureBuffer featureBuffer, IFeature pipe, Dictionary<int, int> map)
        {
            foreach (KeyValuePair<int, int> pair in map)
            {
                GdbUtils.SetRowValue(featureBuffer, pair.Value, GdbUtils.GetRowValue(pipe, pair.Key));
            }
            // ShapeCopy gives the buffer its own geometry rather than the pipe's shape instance.
            featureBuffer.Shape = pipe.ShapeCopy;
        }

        /// <summary>
        /// Hook for the pipe level used in ValidateLayer; the base reads the stored value at the
        /// given index with no adjustment.
        /// </summary>
        protected virtual double GetPipeLevel(IFeature foundFeature, int levelIndex)
        {
            return FogValuesConverter.ToDouble(GdbUtils.GetRowValue(foundFeature, levelIndex));
        }

        /// <summary>
        /// Batch check over all pipes. It replaces the layer's feature class with a scratch class
        /// that holds only the failing pipes, then sets the symbology. The result always reports
        /// AbleToValidate as true.
        /// </summary>
        public override ILayerValidationResult ValidateLayer(IGeoFeatureLayer featureLayer, IFogProgressBar trackCancel)
        {
            var notValidCount = 0;

            var structureSearchCursor = Structure[StructureConstants.Pipes.ELEMENT_NAME];

            // Only manholes with a usable level and status are in this map, so a pipe end whose
            // manhole is missing from it is not checked.
            var manholesLevels = GetManholesLevels(m_manholeLevelField, m_manholeLevelStatusField);

            // With no usable manhole levels, the pipe scan and the scratch class are skipped, the
            // layer keeps its feature class and the invalid count stays 0.
            if (manholesLevels.Count > 0)
            {

                var filter = CreateQueryFilter();

                using (FOGCursor inputFogCursor = FOGCursor.MakeSearchCursor(structureSearchCursor.ESRIFeatureClass, filter, true))
                {
                    // Each run creates a new scratch workspace, so results from earlier runs are
                    // not reused.
                    var scratchFactory =
                        FOG.Common.ArcGisSystem.WorkspaceFactoryContext.Default.GetOrCreateScratchWorkspaceFactory();
                    var temporaryWorkspace = scratchFactory.CreateNewScratchWorkspace();

                    // The scratch class takes its geometry type and spatial reference from the
                    // pipe class. Its name is fixed whichever level the subclass compares.
                    var temporaryFeatureClass = GdbUtils.CreateFeatureClass(
                        temporaryWorkspace,
                        "PipeBottomBelowManholeBottom",
                        structureSearchCursor.ESRIFeatureClass.ShapeType,
                        structureSearchCursor.ESRISpatialReference);

                    Dictionary<int, int> dictionary = CreateFields(temporaryFeatureClass);

                    if (temporaryFeatureClass != null)
                    {
                        using (FOGCursor temporaryCursor = FOGCursor.MakeInsertCursor(temporaryFeatureClass, true))
                        {
                            // One buffer is reused for every insert; each failing pipe overwrites
                            // all mapped fields, the shape and both manhole level columns.
                            var featureBuffer =
                                GdbUtils.CreateFeatureBuffer(temporaryFeatureClass);
                            // Field indexes are looked up once on the search cursor and then used
                            // for every row.
                            int indexFromManholeId =
                                inputFogCursor.FindField(structureSearchCursor.Fields.FindESRIName(
                                                             StructureConstants.Pipes.FROM_MANHOLE_ID));
                            int indexToManholeId =
                                inputFogCursor.FindField(structureSearchCursor.Fields.FindESRIName(
                                                             StructureConstants.Pipes.TO_MANHOLE_ID));
                            int indexFromLevel = inputFogCursor.FindField(structureSearchCursor.Fields.FindESRIName(StructureConstants.Pipes.FROM_LEVEL));
                            int indexToLevel = inputFogCursor.FindField(structureSearchCursor.Fields.FindESRIName(StructureConstants.Pipes.TO_LEVEL));

                            // Indexes of the two manhole level columns that CreateFields added.
                            var manholeFromIndex = temporaryFeatureClass.Fields.FindField("FromManholeLevel");
                            var manholeToIndex = temporaryFeatureClass.Fields.FindField("ToManholeLevel");

                            foreach (IFeature foundFeature in inputFogCursor.Features)
                            {
                                double fromLevel;
                                double toLevel;
                                
                                // When an end's manhole id is not in the map, TryGetValue returns
                                // false and sets the out level to 0, and that end is not compared.
                                var hasFromManholeLevel = manholesLevels.TryGetValue(GdbUtils.GetRowValue(foundFeature, indexFromManholeId) as string, out fromLevel);
                                var hasToManholeLevel = manholesLevels.TryGetValue(GdbUtils.GetRowValue(foundFeature, indexToManholeId) as string, out toLevel);
                                // Because && binds tighter than ||, a pipe is reported when either
                                // end has a known manhole level and fails. Example: if
                                // ValidateLevels is manholeLevel <= pipeLevel, a FROM manhole at
                                // 10.5 and a FROM pipe level of 10.2 give false, so the pipe is
                                // copied even if its TO end passes.
                                if (hasFromManholeLevel && !ValidateLevels(fromLevel, GetPipeLevel(foundFeature, indexFromLevel))
                                    || hasToManholeLevel && !ValidateLevels(toLevel, GetPipeLevel(foundFeature, indexToLevel)))
                                {
                                    CopyFields(featureBuffer, foundFeature, dictionary);
                                    // Both columns are always written, so an end without a map
                                    // entry shows the 0 left by TryGetValue.
                                    GdbUtils.SetRowValue(featureBuffer, manholeFromIndex, fromLevel);
                                    GdbUtils.SetRowValue(featureBuffer, manholeToIndex, toLevel);
                                    temporaryCursor.InsertFeature(featureBuffer);
                                }
                            }
                        }

                        // The layer now shows only the failing pipes, and the invalid count is the
                        // number of features inserted into the scratch class.
                        featureLayer.FeatureClass = temporaryFeatureClass;
                        notValidCount = GdbUtils.GetFeatureCount(featureLayer.FeatureClass);
                    }
                }
                CommonUtils.ReleaseComObject(filter); 
            }

            // The renderer is replaced even when no scan ran, drawing lines in a fixed color at
            // width 5 with round joins.
            featureLayer.Renderer = new SimpleRendererClass();
            var lineColor = GraphicalUtils.CreateColor(0xff, 0xaa, 0x00);
            var cartographicLineSymbol = GraphicalUtils.CreateCartographicLineSymbol(
                GraphicalUtils.CreateLineTemplateForSimpleStyle(esriSimpleLineStyle.esriSLSSolid),
                5,
                lineColor,
                false);
            cartographicLineSymbol.Join = esriLineJoinStyle.esriLJSRound;
            (featureLayer.Renderer as ISimpleRenderer).Symbol = (ISymbol)cartographicLineSymbol;

            // InvalidItemsCount is 0 when there were no usable manhole levels or the scratch class
            // could not be created.
            return new LayerValidationResult { AbleToValidate = true, InvalidItemsCount = notValidCount };
        }

        #endregion
    }
}

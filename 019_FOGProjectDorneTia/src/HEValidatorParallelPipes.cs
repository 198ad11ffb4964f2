/*
 * Builds a temporary layer of parallel pipes, meaning two or more pipes that join the same pair of
 * manholes in either direction, and reports how many pipes it holds. GetFromToManholes first
 * counts pipes per manhole pair and keeps only pairs counted at least twice. ValidateLayer then
 * creates a feature class in a new scratch workspace, copies the pipe schema into it with
 * CreateFields, and streams every pipe whose pair survives into it through CopyFields. The
 * supplied layer is switched to the temporary class with an orange line symbol, and the pipe
 * feature class is only read.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Validation;
using FOG.Common.ArcGisSystem;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Parallel pipe validator implementation.
    /// </summary>
    public sealed class HEValidatorParallelPipes : FogSingleGroupValidator
    {
        public HEValidatorParallelPipes(ICalveNia project)
            : base(project)
        {
        }

        /// <summary>
        /// Create fields for fearureClass
        /// </summary>
        /// <param name="temporaryFeatureClass"></param>
        /// <returns></returns>
        private Dictionary<int, int> CreateFields(IFeatureClass temporaryFeatureClass)
        {
            // Returns a map from each field's index in the pipe feature class to the index of its
            // copy in the temporary class; CopyFields relies on this map.
            IFogElement pipes = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            Dictionary<int, int> map = new Dictionary<int, int>();
            foreach (IFogField s in pipes.Fields)
            {
                GdbUtils.CreateAndAddField(
                    (ITable)temporaryFeatureClass, s.ESRIName, s.ESRIField.AliasName
                    , s.ESRIFieldType, s.ESRIField.Length, s.ESRIField.DefaultValue, s.ESRIField.IsNullable);
                // The new index is looked up by name after the field is added. A repeated source
                // index would make Dictionary.Add throw.
                map.Add(s.ESRIIndex, temporaryFeatureClass.FindField(s.ESRIName));
            }

            return map;
        }

        /// <summary>
        /// Copy all fields from pipe to featureBuffer
        /// </summary>
        /// <param name="featureBuffer"></param>
        /// <param name="pipe"></param>
        /// <param name="map"></param>
        private void CopyFields(IFeatureBuffer featureBuffer, IFeature pipe, Dictionary<int, int> map)
        {
            // Only mapped fields are written, each overwriting the buffer's previous value, so the
            // reused buffer carries nothing over from the previous pipe in these fields.
            foreach (KeyValuePair<int, int> pair in map)
            {
                GdbUtils.SetRowValue(featureBuffer, pair.Value,
                                     GdbUtils.GetRowValue(pipe, pair.Key));
            }
            // ShapeCopy gives the buffer its own geometry rather than the source feature's shape
            // object.
            featureBuffer.Shape = pipe.ShapeCopy;
        }

        /// <summary>
        /// Creates a temporary parellel pipe layer in the scratch workspace. Fills the layer with parallel pipes.
        /// </summary>
        /// <param name="featureLayer"></param>
        /// <param name="trackCancel"></param>
        /// <returns></returns>
        public override ILayerValidationResult ValidateLayer(IGeoFeatureLayer featureLayer, IFogProgressBar trackCancel)
        {
            trackCancel.Initialize(FOG.Common.Properties.Resources.MESSAGE_PREPARING, 1);

            IFogElement pipes = Structure[StructureConstants.Pipes.ELEMENT_NAME];

            IFogField sfromAreaId = pipes.Fields[StructureConstants.Pipes.FROM_MANHOLE_ID];
            IFogField sToAreaId = pipes.Fields[StructureConstants.Pipes.TO_MANHOLE_ID];

            // Counts are built before any scratch data is created; an empty result still yields an
            // empty temporary layer with the pipe schema.
            Dictionary<string, Dictionary<string, int>> counts = GetFromToManholes();

            IScratchWorkspaceFactory scratchWorkspaceFactory = WorkspaceFactoryContext.Default.GetOrCreateScratchWorkspaceFactory();
            // Each call creates a new scratch workspace and feature class, so earlier results are
            // not reused.
            IWorkspace temporaryWorkspace = scratchWorkspaceFactory.CreateNewScratchWorkspace();
            IFeatureClass temporaryFeatureClass = GdbUtils.CreateFeatureClass(temporaryWorkspace, "ParallelPipes",
                                                    pipes.ESRIFeatureClass.ShapeType, pipes.ESRISpatialReference);

            Dictionary<int, int> mapFields = CreateFields(temporaryFeatureClass);

            if (counts.Count > 0 && temporaryFeatureClass != null)
            {
                // Same filter as GetFromToManholes, so only pipes that could have been counted are
                // scanned.
                IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty,
                                                                      string.Format("({0} IS NOT NULL) AND ({1} IS NOT NULL)"
                                                                      , sfromAreaId.ESRIName, sToAreaId.ESRIName));

                using (var cursor = FOGCursor.MakeSearchCursor(pipes.ESRIFeatureClass, queryFilter))
                {
                    using (var insertCursor = FOGCursor.MakeInsertCursor(temporaryFeatureClass))
                    {
                        // One buffer serves every insert; CopyFields rewrites the mapped fields
                        // and the shape before each InsertFeature.
                        IFeatureBuffer featureBuffer = GdbUtils.CreateFeatureBuffer(temporaryFeatureClass);
                        foreach (IFeature currentFeature in cursor.Features)
                        {
                            try
                            {
                                // A value that is not a string becomes null here; TryGetValue then
                                // throws on the null key, and the empty catch below skips that
                                // pipe, as it does for any failure on a row.
                                string from = GdbUtils.GetRowValue(currentFeature, sfromAreaId.ESRIIndex) as string;
                                string to = GdbUtils.GetRowValue(currentFeature, sToAreaId.ESRIIndex) as string;
                                Dictionary<string, int> tmpDictionary;
                                // A pair may be stored under either manhole, so both orientations
                                // are tried. Example: with counts["A"]["B"] = 2, a pipe B→A misses
                                // under "B" but is found under "A" and is copied.
                                if ((counts.TryGetValue(from, out tmpDictionary) && tmpDictionary.ContainsKey(to))
                                    || (counts.TryGetValue(to, out tmpDictionary) && tmpDictionary.ContainsKey(from)))
                                {
                                    CopyFields(featureBuffer, currentFeature, mapFields);
                                    insertCursor.InsertFeature(featureBuffer);
                                }
                            }
                            catch { }
                        }
                    }
                }

                // Releases the COM query filter once both cursors are disposed.
                CommonUtils.ReleaseComObject(queryFilter);
            }

            // Every pipe in the layer is drawn as a solid orange line of width 5 with round joins.
            featureLayer.Renderer = new SimpleRendererClass();
            ICartographicLineSymbol symbol = GraphicalUtils.CreateCartographicLineSymbol(
                GraphicalUtils.CreateLineTemplateForSimpleStyle(esriSimpleLineStyle.esriSLSSolid),
                5, (IColor)GraphicalUtils.CreateColor(255, 170, 0), false);
            symbol.Join = esriLineJoinStyle.esriLJSRound;
            ((ISimpleRenderer)featureLayer.Renderer).Symbol = (ISymbol)symbol;

            featureLayer.FeatureClass = temporaryFeatureClass;

            // No filter is applied here: every feature in the temporary class is a copied parallel
            // pipe, so this total is the invalid count.
            int invalidCountItems = GdbUtils.GetFeatureCount(featureLayer.FeatureClass);

            return new LayerValidationResult { AbleToValidate = true, InvalidItemsCount = invalidCountItems };
        }

        /// <summary>
        /// Creates a relation between start and end manholes and in another field how much pipes between this manholes.
        /// For one pipe - two Manholes dictionary
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, Dictionary<string, int>> GetFromToManholes()
        {
            IFogElement pipes = Structure[StructureConstants.Pipes.ELEMENT_NAME];

            IFogField sfromAreaId = pipes.Fields[StructureConstants.Pipes.FROM_MANHOLE_ID];
            IFogField sToAreaId = pipes.Fields[StructureConstants.Pipes.TO_MANHOLE_ID];

            Dictionary<string, Dictionary<string, int>> dictionaryOfmanholes = new Dictionary<string, Dictionary<string, int>>();

            // Fetches only the two id fields and drops pipes where either id is null.
            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(
                FOGCursor.MakeFieldsList(sfromAreaId.ESRIName
                , sToAreaId.ESRIName)
                , string.Format("({0} IS NOT NULL) AND ({1} IS NOT NULL)", sfromAreaId.ESRIName, sToAreaId.ESRIName)
                );

            using (var cursor = FOGCursor.MakeSearchCursor(pipes.ESRIFeatureClass, queryFilter))
            {
                foreach (IRow row in cursor.Rows)
                {
                    string from = GdbUtils.GetRowValue(row, sfromAreaId.ESRIIndex) as string;
                    string to = GdbUtils.GetRowValue(row, sToAreaId.ESRIIndex) as string;
                    Dictionary<string, int> tmpDictionaryOfmanholes;
                    // A pair is counted under its to manhole when that entry already holds the
                    // reversed pair, else under its from manhole when that is already an outer key.
                    // Otherwise it is counted under its to manhole when that is a key, as a
                    // reversed pair. Otherwise a new entry is added under the from manhole.
                    // Example: A→B, B→A, A→B gives counts["A"]["B"] = 3.
                    if (!dictionaryOfmanholes.TryGetValue(from, out tmpDictionaryOfmanholes))
                    {
                        if (dictionaryOfmanholes.TryGetValue(to, out tmpDictionaryOfmanholes))
                        {
                            tmpDictionaryOfmanholes[from] = tmpDictionaryOfmanholes.ContainsKey(from) ? tmpDictionaryOfmanholes[from] + 1 : 1;
                        }
                        else
                        {
                            dictionaryOfmanholes.Add(from, tmpDictionaryOfmanholes = new Dictionary<string, int>());
                            tmpDictionaryOfmanholes.Add(to, 1);
                        }
                    }
                    else
                    {
                        Dictionary<string, int> reversedDictionaryOfmanholes;
                        if (dictionaryOfmanholes.TryGetValue(to, out reversedDictionaryOfmanholes) && reversedDictionaryOfmanholes.ContainsKey(from))
                        {
                            reversedDictionaryOfmanholes[from] = reversedDictionaryOfmanholes[from] + 1;
                        }
                        else
                        {
                            tmpDictionaryOfmanholes[to] = tmpDictionaryOfmanholes.ContainsKey(to) ? tmpDictionaryOfmanholes[to] + 1 : 1;
                        }
                    }
                }
            }

            // Pruning pass: inner entries with a count below 2 are single pipes and are dropped,
            // then outer entries left with no neighbours are dropped. Example: A→B once and B→C
            // twice give {A:{B:1}, B:{C:2}}, which becomes {B:{C:2}}.
            List<string> singlePipeNeighboursToRemove;
            List<string> emptyManholesToRemove = new List<string>();

            foreach (KeyValuePair<string, Dictionary<string, int>> mainPair in dictionaryOfmanholes)
            {
                // Removals are collected first because changing a dictionary while enumerating it
                // throws InvalidOperationException. Removing from mainPair.Value afterwards is
                // allowed, since only the outer dictionary is still being enumerated.
                singlePipeNeighboursToRemove = new List<string>();
                foreach (KeyValuePair<string, int> pair in mainPair.Value)
                {
                    if (pair.Value < 2)
                    {
                        singlePipeNeighboursToRemove.Add(pair.Key);
                    }
                }

                foreach (string s in singlePipeNeighboursToRemove)
                {
                    mainPair.Value.Remove(s);
                }

                if (mainPair.Value.Count == 0)
                {
                    emptyManholesToRemove.Add(mainPair.Key);
                }
            }

            // Outer keys are removed only after the outer loop has finished, for the same reason.
            foreach (string s in emptyManholesToRemove)
            {
                dictionaryOfmanholes.Remove(s);
            }

            CommonUtils.ReleaseComObject(queryFilter);

            // Every remaining inner count is at least 2.
            return dictionaryOfmanholes;
        }
    }
}

/*
 * Checks the catchment data of a HystemExtran 7 project with the old-style layer validation. A
 * validation set, built on first use, holds a single definition, the invalid-connections
 * validator, and Check runs that set through a layer validator with the current Context. The
 * validator scans every connection table row and tests that its connection point and its area
 * exist. It then limits an error layer to the failing rows and draws them as a solid line of width
 * 3.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.Catchment;
using FOG.Project.DorneTia;
using FOG.Project.Network;
using FOG.Project.Validation;
using FOG.Project.Validation.Layers;
using DorneTiaResources = FOG.Project.DorneTia.Properties.Resources;

namespace FOG.Project.HystemExtran7.Catchment
{
    /// <summary>
    /// The catchment error checking of a HystemExtran 7 project: the chosen checks build their
    /// error layers in the temporary group, as the network error checking does.
    /// </summary>
    public sealed class He7CatchmentErrorChecker : FogCatchmentErrorChecker
    {
        /// <summary>
        /// Stays null until Validations is first read, and is then reused, so Items and Check work
        /// with the same definitions.
        /// </summary>
        private FogOldStyleValidations m_validations;

        public He7CatchmentErrorChecker(ICalveNia project)
            : base(project)
        {
        }

        /// <summary>
        /// Built at first use, as the validators read the structure.
        /// </summary>
        private FogOldStyleValidations Validations
        {
            get
            {
                if (m_validations == null)
                {
                    m_validations = new FogOldStyleValidations { Structure = Structure };
                    m_validations.Add(new FogLayerValidationDefinition(DorneTiaResources.VALIDATOR_INVALID_CONNECTIONS,
                                                                       new He7InvalidConnectionsValidator { Structure = Structure }));
                }
                return m_validations;
            }
        }

        public override IEnumerable<IFogLayerValidationDefinition> Items
        {
            get { return Validations.Definitions; }
        }

        public override void Check()
        {
            new FogOldStyleLayerValidator { Context = Context, Structure = Structure }.PerformErrorChecking(Validations);
        }
    }

    /// <summary>
    /// Shows the connections whose connection point or area does not exist (or is not named).
    /// </summary>
    public sealed class He7InvalidConnectionsValidator : FogErrorLayerValidator
    {
        /// <summary>
        /// Point ids are read once. Area ids are read once per dataset named in the rows and cached
        /// without regard to case, so "Catchments" and "CATCHMENTS" share one scan. A row is
        /// invalid when its point id is empty or unknown, or its area id is empty or missing from
        /// its dataset. An empty or unknown dataset gives an empty id set, so every row naming it
        /// is invalid.
        /// </summary>
        public override ILayerValidationResult ValidateLayer(IGeoFeatureLayer featureLayer, IFogProgressBar trackCancel)
        {
            IFogElement connections = Structure[StructureConstants.ConnectionTable.ELEMENT_NAME];
            // The progress range is the row count, and the bar steps once per row.
            trackCancel.Initialize(FOG.Common.Properties.Resources.PROCESSING, connections.FeatureCount);
            HashSet<string> points = ReadIds(Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME]);
            var areasOfDataset = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
            var invalid = new List<int>();
            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(connections.ESRIFeatureClass, null, true))
            {
                foreach (IFeature row in cursor.Features)
                {
                    string point = connections.GetRowValue<string>(row, StructureConstants.ConnectionTable.CONNECTION_POINT_ID);
                    string area = connections.GetRowValue<string>(row, StructureConstants.ConnectionTable.CATCHMENT_ID);
                    string dataset = connections.GetRowValue<string>(row, HeStructureConstants.ConnectionTable.AREA_DATASET_NAME) ?? string.Empty;
                    HashSet<string> areas;
                    if (!areasOfDataset.TryGetValue(dataset, out areas))
                    {
                        IFogElement areaElement = dataset.Length == 0 ? null : Structure.GetElementByDatabaseName(dataset);
                        areas = areaElement != null && areaElement.IsFeatureClass ? ReadIds(areaElement) : new HashSet<string>();
                        areasOfDataset[dataset] = areas;
                    }
                    if (string.IsNullOrEmpty(point) || !points.Contains(point) || string.IsNullOrEmpty(area) || !areas.Contains(area))
                    {
                        invalid.Add(row.OID);
                    }
                    trackCancel.Step();
                }
            }

            // With no invalid row, the layer gets an always-false expression, so it shows nothing
            // instead of every connection; otherwise it is limited to the collected object ids.
            string where = invalid.Count == 0 ? FogQueryConstructor.False(connections) : FogQueryConstructor.OidInList(connections, invalid);
            ((IFeatureLayerDefinition)featureLayer).DefinitionExpression = where;
            featureLayer.Renderer = new SimpleRendererClass();
            ((ISimpleRenderer)featureLayer.Renderer).Symbol =
                (ISymbol)GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 3, GraphicalUtils.CreateColor(191, 40, 55));
            featureLayer.FeatureClass = connections.ESRIFeatureClass;
            return new LayerValidationResult { AbleToValidate = true, InvalidItemsCount = invalid.Count };
        }

        /// <summary>
        /// Collects the ids of all features of the element as strings and leaves out empty or null
        /// ids. The set uses the default case-sensitive comparison, unlike the dataset-name cache.
        /// </summary>
        private static HashSet<string> ReadIds(IFogElement element)
        {
            var ids = new HashSet<string>();
            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, null, true))
            {
                foreach (IFeature feature in cursor.Features)
                {
                    string id = Convert.ToString(element.GetRowValue(feature, element.Fields.IDFieldName));
                    if (!string.IsNullOrEmpty(id))
                    {
                        ids.Add(id);
                    }
                }
            }
            return ids;
        }
    }
}

/*
 * Project update steps for Mouse projects: seeding standard headloss parameter records, filling
 * manhole headloss references and defaulting manhole network types, plus the updater that
 * schedules them. UpdateHeadlossTask opens the Headloss and Manhole tables and gathers the
 * headloss ids already present. It inserts each built-in entry whose id is absent, then gives
 * every manhole with an empty LossParId a headloss id taken from its OutletShapeNo domain.
 * UpdateManholeNetTypeTask writes 1 into null NetType values. MouseUpdater registers the GUID,
 * headloss and net type tasks, runs the GUID tasks right after the database structure update, and
 * runs the headloss and net type tasks, in that order, after the base content update.
 */
using System;
using System.Collections.Generic;
using FOG.Project.ProjectManagement.Update;
using FOG.Project.ProjectManagement.Update.Subtasks;
using Common = FOG.Common;

namespace ProjectUpdater.Tasks.Mouse
{
    public class UpdateHeadlossTask : ProjectUpdateSubTask
    {
        /// <summary>
        /// Built-in headloss entries, inserted by AddMissingHeadlosses when their name is not yet
        /// in the Headloss table. The fourteen names are distinct, so one run inserts at most
        /// fourteen rows. Properties not set in an initializer keep MouseHeadloss's own defaults.
        /// </summary>
        private static readonly MouseHeadloss[] m_headlosses;
        static UpdateHeadlossTask()
        {
            m_headlosses = new MouseHeadloss[]
            {
                new MouseHeadloss("Flow-Through Manhole")
                {
                    EffectiveArea = EffectiveNodeArea.Calculated
                },
                new MouseHeadloss("MOUSE Classic(Engelund)"),
                new MouseHeadloss("MOUSE Classic(Engelund)_Modified")
                {
                    MaxLossLimits = MaxLossLimit.VelocityHead
                },
                new MouseHeadloss("MOUSE_Effective_Area_1")
                {
                    EffectiveArea = EffectiveNodeArea.Calculated
                },
                new MouseHeadloss("MOUSE_Effective_Area_2")
                {
                    EffectiveArea = EffectiveNodeArea.Reduced
                },
                new MouseHeadloss("MOUSE_Energy_Loss")
                {
                    Coefficient = 0.5,
                    MaxLossLimits = MaxLossLimit.VelocityHead
                },
                new MouseHeadloss("MOUSE_Mean_Energy_Approach")
                {
                    EffectiveArea = EffectiveNodeArea.Unknown,
                    OutletShape = OutletShape.MeanEnergyApproach
                },
                new MouseHeadloss("MOUSE_No_CRS_Changes_1")
                {
                    OutletShape = OutletShape.NoHeadlosses,
                    EffectiveArea = EffectiveNodeArea.Unknown,
                    Coefficient = 0
                },
                new MouseHeadloss("MOUSE_No_CRS_Changes_2")
                {
                    OutletShape = OutletShape.NoHeadlosses,
                    EffectiveArea = EffectiveNodeArea.Unknown,
                    Coefficient = 0
                },
                new MouseHeadloss("MOUSE_Orifice_Outlet")
                {
                    Coefficient = 0.5
                },
                new MouseHeadloss("MOUSE_Round_Edged"),
                new MouseHeadloss("MOUSE_Sharp_Edged")
                {
                    Coefficient = 0.5
                },
                new MouseHeadloss("No Cross Section Changes")
                {
                    OutletShape = OutletShape.NoHeadlosses,
                    Coefficient = 0,
                    EffectiveArea = EffectiveNodeArea.Unknown
                },
                new MouseHeadloss("Weighted Inlet Energy")
                {
                    OutletShape = OutletShape.MeanEnergyApproach
                }
            };
        }

        protected override TaskExecutor CreateExecutor()
        {
            return new DatabaseEditingTaskExecutor();
        }

        protected override void DoPerform(ICalveNiaWorkspaceName workspaceName)
        {
            // Both tables are opened before any query uses EsriTable. Seeding runs before the
            // manhole migration, whose fallback id MOUSE_Round_Edged is one of the seeded names.
            InitializeLogByDefaultIfNull();
            InitializeParticipatingDatasets(workspaceName.Workspace);
            IDictionary<string, string> existingIds = CollectCurrentHeadlossIds();
            AddMissingHeadlosses(existingIds);
            MigrateOutletShapeValueToHeadlossParameterIdInManholeTable();
        }

        private void InitializeParticipatingDatasets(ESRI.ArcGIS.Geodatabase.IWorkspace workspace)
        {
            m_headlossTable.Initialize(workspace);
            m_manholeTable.Initialize(workspace);
        }

        /// <summary>
        /// Reads only the OID and LossParID columns of rows whose id is not null. The dictionary
        /// maps each id to itself and serves as a set, so duplicate ids in the table collapse into
        /// one key instead of throwing. The default comparer makes ids that differ only in case
        /// count as different.
        /// </summary>
        private IDictionary<string, string> CollectCurrentHeadlossIds()
        {
            IDictionary<string, string> ids = new Dictionary<string, string>();

            var filter = Common.GdbUtils.CreateQueryFilter(
                Common.ArcGisSystem.FogQueryConstructor.MakeFieldsList(
                    m_headlossTable.EsriTable.OIDFieldName,
                    HeadlossTable.HEADLOSS_ID),
                string.Format("{0} IS NOT NULL", HeadlossTable.HEADLOSS_ID)
                );

            using (var cursor = Common.FOGCursor.MakeSearchCursor(m_headlossTable.EsriTable, filter, true))
            {
                foreach (var row in cursor.Rows)
                {
                    var id = (string)Common.GdbUtils.GetRowValue(row, m_headlossTable.GetFieldIndex(HeadlossTable.HEADLOSS_ID));
                    ids[id] = id;
                }
            }

            return ids;
        }

        private void AddMissingHeadlosses(IDictionary<string, string> existingIds)
        {
            using (var insertCursor = Common.FOGCursor.MakeInsertCursor(m_headlossTable.EsriTable))
            {
                // One row buffer is reused for every insert. All six columns are written for each
                // entry, so no value carries over from the previous one.
                var insertRowBuffer = m_headlossTable.EsriTable.CreateRowBuffer();
                foreach (var headloss in m_headlosses)
                {
                    // Example: if the table already holds MOUSE_Sharp_Edged, that entry is skipped
                    // with a warning and only the absent entries are inserted.
                    if (!existingIds.ContainsKey(headloss.Name))
                    {
                        Common.GdbUtils.SetRowValue(insertRowBuffer, m_headlossTable.GetFieldIndex(HeadlossTable.HEADLOSS_ID),
                            headloss.Name);
                        Common.GdbUtils.SetRowValue(insertRowBuffer, m_headlossTable.GetFieldIndex(HeadlossTable.OUTLET_SHAPE),
                            headloss.OutletShapeAsDatabaseValue);
                        Common.GdbUtils.SetRowValue(insertRowBuffer, m_headlossTable.GetFieldIndex(HeadlossTable.UNIT_COEFF),
                            headloss.CoeffUnitsAsDatabaseValue);
                        Common.GdbUtils.SetRowValue(insertRowBuffer, m_headlossTable.GetFieldIndex(HeadlossTable.COEFF),
                            headloss.Coefficient);
                        Common.GdbUtils.SetRowValue(insertRowBuffer, m_headlossTable.GetFieldIndex(HeadlossTable.EFFECTIVE_AREA),
                            headloss.EffectiveAreaAsDatabaseValue);
                        Common.GdbUtils.SetRowValue(insertRowBuffer, m_headlossTable.GetFieldIndex(HeadlossTable.MAX_LOSS_LIMITS),
                            headloss.MaxLossLimitsAsDatabaseValue);

                        insertCursor.InsertRow(insertRowBuffer);
                    }
                    else
                    {
                        Log.AddEntry(TaskName,
                            string.Format(Properties.Resources.HEADLOSS_FOR_ID_EXISTS_TEMPLATE, headloss.Name), EventType.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Fills LossParId for every manhole row. A non-empty existing value is kept, trimmed of
        /// surrounding spaces. An empty or null one is replaced by the name that the OutletShapeNo
        /// field's coded value domain pairs with the row's code.
        /// </summary>
        private void MigrateOutletShapeValueToHeadlossParameterIdInManholeTable()
        {
            var dataset = m_manholeTable.EsriTable;
            int fieldIndex = m_manholeTable.GetFieldIndex(ManholeTable.OUTLET_SHAPE_NO);
            int lossParIdFieldIndex = m_manholeTable.GetFieldIndex(ManholeTable.HEADLOSS_PARAMETERS_ID);

            ESRI.ArcGIS.Geodatabase.ICodedValueDomain outletShapeDomain = null;
            if (fieldIndex >= 0)
            {
                var outletShapeField = dataset.Fields.Field[fieldIndex];
                outletShapeDomain = outletShapeField.Domain as ESRI.ArcGIS.Geodatabase.ICodedValueDomain;
            }

            // A missing field or domain is logged as an error, but the pass still runs. Every code
            // then becomes -1, and every empty LossParId gets the fallback from
            // GetHeadlossDatasetName.
            if (outletShapeDomain == null)
            {
                Log.AddEntry(TaskName, string.Format(Properties.Resources.FIELD_IS_MISSING_OR_HAVE_NO_DOMAIN_TEMPLATE, ManholeTable.OUTLET_SHAPE_NO), EventType.Error);
            }


            // A null filter walks all rows. Each row is written back, even when only trimming
            // changed it or nothing changed.
            using (var cursor = Common.FOGCursor.MakeUpdateCursor(dataset, null))
            {
                foreach (var row in cursor.Rows)
                {
                    var lossParId = Common.GdbUtils.GetRowValue(row, lossParIdFieldIndex) as string;
                    if (!string.IsNullOrEmpty(lossParId))
                        lossParId = lossParId.Trim();

                    // Convert.ToInt16 reads the stored code. It is only attempted when the domain,
                    // and so the field, exists.
                    var outletShapeNo = (outletShapeDomain != null) ?
                        Convert.ToInt16(Common.GdbUtils.GetRowValue(row, fieldIndex)) : (short)-1;

                    var newLossParId = String.IsNullOrEmpty(lossParId) ?
                        GetHeadlossDatasetName(outletShapeNo, outletShapeDomain) : lossParId;

                    Common.GdbUtils.SetRowValue(row, lossParIdFieldIndex, newLossParId);
                    cursor.UpdateCurrent();
                }
            }
        }

        /// <summary>
        /// Linear search over the domain's codes, comparing each as a short. Example: for code 3,
        /// if the domain lists code 3, the name paired with it is returned. A code the domain
        /// lacks, or a null domain, yields MOUSE_Round_Edged.
        /// </summary>
        private string GetHeadlossDatasetName(short outletShapeNo, ESRI.ArcGIS.Geodatabase.ICodedValueDomain outletShapeDomain)
        {
            if (outletShapeDomain != null)
            {
                for (int i = 0; i < outletShapeDomain.CodeCount; i++)
                {
                    if (outletShapeNo == Convert.ToInt16(outletShapeDomain.Value[i]))
                    {
                        return outletShapeDomain.Name[i];
                    }
                }
            }

            return "MOUSE_Round_Edged";
        }

        public override string TaskName
        {
            get
            {
                return Properties.Resources.UPDATE_HEADLOSS_TASK_NAME;
            }
        }

        /// <summary>
        /// Both wrappers are created with the task and opened by InitializeParticipatingDatasets on
        /// each run.
        /// </summary>
        private readonly HeadlossTable m_headlossTable = new HeadlossTable();
        private readonly ManholeTable m_manholeTable = new ManholeTable();

        /// <summary>
        /// Wrapper over the Headloss table; the column names below are the ones
        /// AddMissingHeadlosses fills.
        /// </summary>
        private class HeadlossTable : DatasetTable
        {
            private const string HEADLOSS_TABLE_NAME = "Headloss";

            public const string HEADLOSS_ID = "LossParID";
            public const string OUTLET_SHAPE = "OutletShapeNo";
            public const string UNIT_COEFF = "CoeffNo";
            public const string COEFF = "Coeff";
            public const string EFFECTIVE_AREA = "EffAreaNo";
            public const string MAX_LOSS_LIMITS = "MaxLossLim";

            public HeadlossTable()
            {
                Connection = new DatasetConnection(HEADLOSS_TABLE_NAME, false);
            }

            public void Initialize(ESRI.ArcGIS.Geodatabase.IWorkspace workspace)
            {
                // The workspace must support IFeatureWorkspace, or the cast throws
                // InvalidCastException.
                EsriTable = Connection.OpenAsTable((ESRI.ArcGIS.Geodatabase.IFeatureWorkspace)workspace);

                AddIndices(HEADLOSS_ID, OUTLET_SHAPE, UNIT_COEFF, COEFF, EFFECTIVE_AREA, MAX_LOSS_LIMITS);
            }
        }

        /// <summary>
        /// Wrapper over the Manhole table, naming the outlet shape code column the migration reads
        /// and the headloss reference column it writes.
        /// </summary>
        private class ManholeTable : DatasetTable
        {
            private const string MANHOLE_TABLE_NAME = "Manhole";
            public const string OUTLET_SHAPE_NO = "OutletShapeNo";
            public const string HEADLOSS_PARAMETERS_ID = "LossParId";

            public ManholeTable()
            {
                Connection = new DatasetConnection(MANHOLE_TABLE_NAME, false);
            }

            public void Initialize(ESRI.ArcGIS.Geodatabase.IWorkspace workspace)
            {
                EsriTable = Connection.OpenAsTable((ESRI.ArcGIS.Geodatabase.IFeatureWorkspace)workspace);

                AddIndices(OUTLET_SHAPE_NO, HEADLOSS_PARAMETERS_ID);
            }
        }
    }

    /// <summary>
    /// Sets NetType to 1 on every Manhole row where it is null; rows that already hold a value are
    /// untouched.
    /// </summary>
    public class UpdateManholeNetTypeTask : ProjectUpdateSubTask
    {
        protected override TaskExecutor CreateExecutor()
        {
            return new DatabaseEditingTaskExecutor();
        }

        protected override void DoPerform(ICalveNiaWorkspaceName workspaceName)
        {
            var fieldDefault =
                new InsertedFieldDefault
                {
                    Dataset = new DatasetConnection("Manhole", true),
                    FieldName = "NetType",
                    DefaultValue = 1
                };

            AssignDefaultsToUninitializedValues(fieldDefault, workspaceName.Workspace);
        }

        private void AssignDefaultsToUninitializedValues(InsertedFieldDefault fieldDefault,
            ESRI.ArcGIS.Geodatabase.IWorkspace workspace)
        {
            var table = fieldDefault.Dataset.OpenAsTable((ESRI.ArcGIS.Geodatabase.IFeatureWorkspace)workspace);
            int fieldIndex = table.FindField(fieldDefault.FieldName);
            // A missing NetType column is logged as an error and ends the task without touching
            // any row.
            if (fieldIndex < 0)
            {
                Log.AddEntry(TaskName,
                    string.Format(FOG.Common.Properties.Resources.FIELD_DOESNT_EXIST_IN_DATASET_TEMPLATE, fieldDefault.FieldName, fieldDefault.Dataset.DatasetName),
                    EventType.Error);
                return;
            }

            // The where clause limits the update cursor to null values. The subfields restrict the
            // fetched rows to the OID and the target column.
            ESRI.ArcGIS.Geodatabase.IQueryFilter filter =
                new ESRI.ArcGIS.Geodatabase.QueryFilterClass
                {
                    SubFields = Common.ArcGisSystem.FogQueryConstructor.MakeFieldsList(table.OIDFieldName, fieldDefault.FieldName),
                    WhereClause = string.Format("{0} IS NULL", fieldDefault.FieldName)
                };

            using (var cursor = Common.FOGCursor.MakeUpdateCursor(table, filter))
            {
                foreach (var row in cursor.Rows)
                {
                    row.Value[fieldIndex] = fieldDefault.DefaultValue;
                    cursor.UpdateCurrent();
                }
            }

        }

        public override string TaskName
        {
            get
            {
                return Properties.Resources.UPDATE_MANHOLE_NETWORK_TYPE_TASK_NAME;
            }
        }
    }
}

namespace ProjectUpdater.Updaters
{
    using ProjectUpdater.Tasks.Mouse;
    using ProjectUpdater.Template;
    using Interfaces = FOG.Interfaces;

    internal class MouseUpdater : FogExternalProjectUpdator
    {
        public MouseUpdater()
        {
            Caption = "Mouse";
            TypeName = "Mouse";
            ProjectType = Interfaces.ProjectTypes.Mouse;

            // The template uses Mouse.mxd and treats the spatial reference name GCS_WGS_1984 as a
            // synonym of WGS.
            TemplateDataset = new ExternalTemplateDataset(TypeName, Caption)
            {
                MapDocument = "Mouse.mxd"
            };
            ((ExternalTemplateDataset) TemplateDataset).AddSpatialReferenceSynonim("GCS_WGS_1984", "WGS");

            // Field initializers run before the constructor body, so these calls add already
            // constructed task objects. Registration order is GUID, headloss, net type.
            UpdateTasks.Add(m_guidTasks);
            UpdateTasks.Add(m_headlossTask);
            UpdateTasks.Add(m_updateManholeNetTypeTask);
        }

        /// <summary>
        /// The template dataset the collector creates gets the map document and synonym the constructor gives.
        /// </summary>
        protected override void InitializeTemplateDataset(ICalveNiaTemplateDatasetInitialize templateDatasetInitialize)
        {
            templateDatasetInitialize.MapDocument = "Mouse.mxd";
            ((ICalveNiaTemplateSynonims) templateDatasetInitialize).AddSpatialReferenceSynonim("GCS_WGS_1984", "WGS");
        }

        protected override void OnDatabaseStructureUpdated()
        {
            // GUID replacement runs right after the structure update and before the base class's
            // own handling; a task that is not included is skipped.
            if (m_guidTasks.IsIncluded)
                PerformTask(m_guidTasks);

            base.OnDatabaseStructureUpdated();
        }

        protected override void UpdateDatabaseContent()
        {
            // The base content update runs first, then headloss seeding and migration, then net
            // type defaults. Each task runs only if it is included.
            base.UpdateDatabaseContent();

            if (m_headlossTask.IsIncluded)
                PerformTask(m_headlossTask);
            if (m_updateManholeNetTypeTask.IsIncluded)
                PerformTask(m_updateManholeNetTypeTask);
        }

        private readonly MouseGuidUpdateTasks m_guidTasks = new MouseGuidUpdateTasks();
        private readonly UpdateHeadlossTask m_headlossTask = new UpdateHeadlossTask();
        private readonly UpdateManholeNetTypeTask m_updateManholeNetTypeTask =
            new UpdateManholeNetTypeTask();
    }

}

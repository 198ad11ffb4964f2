/*
 * Supplies table associations for import mapping. The base factory registers a connection-table
 * association with a fixed content type in its constructor. It creates any other table's
 * association on its first lookup from the structure element and caches it. The CAD factory sets
 * shared yes/no values and label texts, then builds all per-table rules during construction
 * through abstract builders. The connection-table main-table mapping and the connection-point
 * rules are built last.
 */
using global::FOG.Common.Utilities;
using System.Collections.Generic;
using global::FOG.Interfaces;
using global::FOG.Project.DataTransfer;
using global::FOG.Project.DorneTia.Project;

namespace FOG.Project.DorneTia
{
    public abstract class HeAssociationsFactory : AssociationsFactory
    {
        protected HeAssociationsFactory(IFogStructure structure)
            : base(structure)
        {
            // Registered up front as an HeTableAssociations so that
            // CreateConnectionTableTableRules can later cast the entry back to that type; the
            // indexer never replaces an existing entry.
            var conTableAssoc = new HeTableAssociations(StructureConstants.ConnectionTable.ELEMENT_NAME,
                Structure);
            conTableAssoc.ContentType = (short)9;
            m_tableAssotiations.Add(StructureConstants.ConnectionTable.ELEMENT_NAME, conTableAssoc);
        }

        public override ITableAssociations this[string tableName]
        {
            get
            {
                // The first lookup of a name builds and caches its association, and every later
                // lookup of that name returns the same cached instance.
                if (!m_tableAssotiations.ContainsKey(tableName))
                {
                    var tableAssoc = new TableAssociations(tableName, Structure);
                    var elem = Structure[tableName];
                    // Feature classes take their content type from the shape type; plain tables
                    // get Table.
                    tableAssoc.ContentType = (short)(elem.IsFeatureClass ?
                        ImportedDataset.ConvertShapeType(elem.ESRIFeatureClass.ShapeType) : ImportContentType.Table);
                    m_tableAssotiations.Add(tableName, tableAssoc);
                    return tableAssoc;
                }
                return m_tableAssotiations[tableName];
            }
        }
    }

    public abstract class HeCadAssociationsFactory : HeAssociationsFactory
    {
        protected List<IDisplayedValue> m_lstYesNo;
        protected string m_generated;
        protected string m_calculated;
        protected abstract void CreateConnectionPointTableRules();
        protected abstract void CreateSanitaryTableRules();
        protected abstract void CreateWaterTableRules();
        protected abstract void CreateGridTableRules();
        protected abstract void CreateRoadTableRules();
        protected abstract void CreateBuildingTableRules();
        protected abstract void CreateSanitaryCatchmentTableRules();
        protected abstract void CreateCatchmentTableRules();

        protected HeCadAssociationsFactory(IFogStructure structure)
            : base(structure)
        {
            // These fields are set before CreateRules because the abstract rule builders run from
            // this constructor, before any derived constructor body. The builders can rely only on
            // state already assigned here.
            m_generated = Properties.Resources.TEXT_GENERATED;
            m_calculated = Properties.Resources.TEXT_CALCULATED;
            m_lstYesNo = new List<IDisplayedValue>()
            {
                new DisplayedValue(true,Properties.Resources.TEXT_YES),
                new DisplayedValue(false,Properties.Resources.TEXT_NO)
            };
            CreateRules();
        }

        protected void CreateRules()
        {
            CreateCatchmentTableRules();
            CreateSanitaryCatchmentTableRules();
            CreateBuildingTableRules();
            CreateRoadTableRules();
            CreateGridTableRules();
            CreateWaterTableRules();
            CreateSanitaryTableRules();

            CreateConnectionTableTableRules();
            CreateConnectionPointTableRules();
        }

        private void CreateConnectionTableTableRules()
        {
            // The cast depends on the entry added in the HeAssociationsFactory constructor; both
            // ID fields of the connection table are mapped under the single main table
            // "HaltungsGrenze".
            var tableAssoc = (HeTableAssociations)m_tableAssotiations[StructureConstants.ConnectionTable.ELEMENT_NAME];
            var mainTableAssotiations = new TableFieldAssociations(StructureConstants.ConnectionTable.ELEMENT_NAME, "HaltungsGrenze", Structure);
            mainTableAssotiations.Add(StructureConstants.ConnectionTable.CONNECTION_POINT_ID, new[] { "Haltung" });
            mainTableAssotiations.Add(StructureConstants.ConnectionTable.CATCHMENT_ID, new[] { "Handle" });
            tableAssoc.AddMainTable("HaltungsGrenze", mainTableAssotiations);
        }
    }
}

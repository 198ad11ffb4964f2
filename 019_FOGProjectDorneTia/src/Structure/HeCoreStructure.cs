/*
 * Base structure that runs a fixed initialization sequence for a project and opens element editors
 * for a given element name and object id. Init calls abstract steps supplied by subclasses and
 * builds the structure from their StructureDescription. It then sets a calculation spatial
 * reference, installs an ESRI-based geometry factory for Thiessen polygon building, initializes
 * the topology when there is one and finally drops spatial indexes on tabular data. HeItemEditors
 * resolves an object id to the object whose dialog should open: it climbs to the top object for
 * manholes and pipes, and to the parent for objects without their own control.
 */
using System;
using Fog.Application;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DorneTia.Topology;
using FOG.Project.Structure;
using System.Windows.Forms;

namespace FOG.Project.DorneTia.Structure
{
    [System.Diagnostics.DebuggerDisplay("HystemExtran structure")]
    public abstract class HeCoreStructure : FogStructure
    {
        #region Ctors

        protected HeCoreStructure(ICalveNia project) : base(project)
        {
            // Marks site layers as embedded from construction on, before Init runs.
            m_areSiteLayersEmbedded = true;
        }

        #endregion

        #region FogStructure implementation

        /// <summary>
        /// The steps run in this fixed order, so subclass steps can rely on the structure having
        /// been built from StructureDescription before InitMainDependentObjects and the layer steps
        /// run.
        /// </summary>
        public override void Init()
        {   
            InitializeStructureIfNecessary();
            CreateStructureByDescription();
            InitMainDependentObjects();
            InitSelectableLayers();
            InitIdentifiableLayer();
            AddAreaTypes();
            InitSimulationTimeSerieTypes();
            SpecifyNamesOfPermanentTables();

            SetCalculationSpatialReference(31492);
            // Replaces a static default, so the change affects every user of that factory in the
            // process, not only this structure.
            Thiessen.CoreGeometry.EngineGeometryFactory.Default = new FOG.Common.ThiessenPolygonBuilder.CoreGeometry.EsriEngineGeometryFactory();

            InitializeTopology();

            DropSpatialIndexForTabularData();
        }

        /// <summary>
        /// Virtual so a subclass can change or skip this last step; the default hands this
        /// structure to FogSpatialIndexOptimizer.
        /// </summary>
        protected virtual void DropSpatialIndexForTabularData()
        {
            var optimizer = new FogSpatialIndexOptimizer();
            optimizer.DropSpatialIndexForTabularData(this);
        }

        protected void InitializeTopology()
        {
            // Topology may be null, in which case nothing is initialized.
            if (Topology != null)
            {
                Topology.Initialize();
            }
        }

        /// <summary>
        /// Does not call the base; it only restores the last current result when there is a
        /// simulation with a result manager.
        /// </summary>
        protected override void InitNew(bool useEditor)
        {
            // ensure that a current result idb always exists
            if (Simulation != null && Simulation.ResultManager != null)
            {
                Simulation.ResultManager.RestoreLastCurrentResult();
            }
        }

        #endregion

        protected abstract void SpecifyNamesOfPermanentTables();
        protected abstract void InitMainDependentObjects();
        protected abstract void InitSimulationTimeSerieTypes();
        protected abstract void InitIdentifiableLayer();
        protected abstract void InitSelectableLayers();
        protected abstract void InitializeStructureIfNecessary();
        /// <summary>
        /// Supplies the description used both to build the structure and to keep child structures
        /// consistent with it.
        /// </summary>
        protected abstract StructureDescription StructureDescription { get; }
        protected abstract void AddAreaTypes();

        private void CreateStructureByDescription()
        {
            CreateStructureByDescription(StructureDescription);
        }

        protected override void MaintainIntegrityBetweenMainAndChildStructures(StructureDescription childStructureDescription)
        {
            // Passes the main description and the child's to the inherited two-argument overload.
            MaintainIntegrityBetweenMainAndChildStructures(StructureDescription, childStructureDescription);
        }
    }

    public class HeItemEditors : FogItemEditors
    {
        public HeItemEditors(IFogStructure structure)
            : base(structure)
        { }

        /// <summary>
        /// See <see cref="IItemEditors.Show"/>
        /// </summary>
        public override void Show(IWin32Window owner, string elementName, Int32 oid)
        {
            // Returns without showing anything when no group matches the element name or no object
            // has the id.
            IFogObjectGroup ogroup = Structure.ObjectGroupFactory.GetGroup(elementName);
            if (ogroup != null)
            {
                IFogObject obj = ogroup.GetObject(oid);
                if (obj != null)
                {
                    if (elementName == StructureConstants.Manholes.ELEMENT_NAME ||
                        elementName == StructureConstants.Pipes.ELEMENT_NAME)
                    {
                        // Manholes and pipes are replaced by their top object before the
                        // own-control check.
                        obj = Structure.ObjectGroupFactory.GetTopObject(obj);
                    }
                    // An object without its own control opens its parent's dialog instead, and
                    // only one level up.
                    if(!obj.HasOwnControl && obj.Parent != null)
                    {
                        obj = obj.Parent;
                    }
                    obj.ShowNotModalInfoDialog();
                }
            }
        }

        /// <summary>
        /// See <see cref="IItemEditors.ShowDialog"/>
        /// </summary>
        public override DialogResult ShowDialog(IWin32Window owner, string elementName, Int32 oid)
        {
            IFogObjectGroup ogroup = Structure.ObjectGroupFactory.GetGroup(elementName);
            if (ogroup != null)
            {
                IFogObject obj = ogroup.GetObject(oid);
                if (obj != null)
                {
                    if (elementName == StructureConstants.Manholes.ELEMENT_NAME ||
                        elementName == StructureConstants.Pipes.ELEMENT_NAME)
                    {
                        obj = Structure.ObjectGroupFactory.GetTopObject(obj);
                    }
                    if(!obj.HasOwnControl && obj.Parent != null)
                    {
                        obj = obj.Parent;
                    }
                    obj.ShowModalInfoDialog();
                }
            }
            // Always returns DialogResult.None, whatever the dialog's outcome and also when
            // nothing was shown.
            return DialogResult.None;
        }
    }
}

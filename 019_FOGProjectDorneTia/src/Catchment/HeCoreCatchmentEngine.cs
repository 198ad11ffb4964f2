/*
 * Base engine for catchment areas that connect to pipes, in a one-or-many-to-many relationship
 * between catchments and connection points. Subclasses supply the connection geometry builder, the
 * assignment writer and the connection-breaking strategies, while this class runs the shared
 * flows. Calculate prepares database members, asks for parameters in a modal dialog and then runs
 * the parameterised calculation. BuildConnectionGeometries drives the subclass builder behind a
 * progress dialog. Single connection geometries come from one lazily created constructor tied to
 * the project structure.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Catchment;
using FOG.Project.Catchment.Connection;
using FOG.Project.Catchment.Construction;
using FOG.Project.DorneTia.Catchment.Connection;
using FOG.Project.DorneTia.Catchment.Construction;
using FOG.Project.Objects.Row;
using FOG.Common.ProgressBars;
using System.Windows.Forms;
using FOG.Project.ExportImport.Core;

namespace FOG.Project.DorneTia.Catchment
{
    public abstract class HeCoreCatchmentEngine : FogSourceAreasEngine
    {
        public const string PIPE_TYPE_PARAMETER = "PipeType";

        /// <summary>
        /// Lazy, so the constructor is only built on the first CreateConnectionGeometry call, from
        /// the project structure captured in the engine's constructor.
        /// </summary>
        private readonly Lazy<HeConnectionGeometryConstructor> m_connectionGeometryConstructor;

        protected HeCoreCatchmentEngine(ICalveNia project, string[] catchmentElementNames)
            : base(project, catchmentElementNames)
        {
            // Connection points are looked up under the pipes element.
            ConnectionPointParent = StructureConstants.Pipes.ELEMENT_NAME;
            CatchmentRelationshipType = FogCatchmentRelationshipType.OneOrManyToMany;
            
            m_connectionGeometryConstructor = new Lazy<HeConnectionGeometryConstructor>(
                () => new HeConnectionGeometryConstructor(project.Structure));
        }

        public IHeAssignmentVisualizationDataset AssignmentVisualizationDataset
        {
            // Two casts: ConnectionStrategy must be a FogSourceConnectionStrategy and its row
            // dataset must implement the assignment interface, or the getter throws
            // InvalidCastException.
            get { return (IHeAssignmentVisualizationDataset)((FogSourceConnectionStrategy)ConnectionStrategy).ConnectionRowDataset; }
        }

        /// <summary>
        /// Hides the base property with a typed view; the setter stores into the base, so both
        /// views share one model.
        /// </summary>
        public new IHeCatchmentModel CatchmentModel
        {
            get { return (IHeCatchmentModel)base.CatchmentModel; }
            protected set { base.CatchmentModel = value; }
        }

        public abstract void BreakSiteConnections(IFogElement siteElement, IGeometry queryGeometry);

        /// <summary>
        /// A null feature, or a feature whose table maps to no element, yields parameters with
        /// nothing filled in.
        /// </summary>
        public override IFogAreaConstructionParameters GetCatchmentParameters(IFeature catchmentFeature)
        {
            IFogAreaConstructionParameters param = new FogAreaConstructionParameters();
            if (catchmentFeature != null)
            {
                string tableName = ((IDataset)catchmentFeature.Table).Name;
                IFogElement element = Structure.GetElementByDatabaseName(tableName);
                if (element != null)
                {
                    // The buffer is only created when none exists, keyed by the feature's ID field
                    // value read as a string.
                    if (param.CustomValues == null)
                    {
                        param.CustomValues = new FogPartialRowBuffer(new StringUniqueRowId
                                                                     {
                                                                         Id = element.GetRowValue<string>(
                                                                             catchmentFeature,
                                                                             element.Fields.IDFieldName)
                                                                     });
                    }
                    foreach (IFogField field in element.Fields)
                    {
                        // Fields with a negative ESRI index are skipped, and values already
                        // defined in the buffer are not overwritten.
                        if (param.CustomValues.IsUndefined(field.ESRIIndex) && field.ESRIIndex >= 0)
                        {
                            param.CustomValues[field.ESRIIndex] = GdbUtils.GetRowValue(catchmentFeature,field.ESRIIndex);
                        }
                    }
                }
            }
            return param;
        }

        public override bool CanSplitFeatures
        {
            get
            {
                return CatchmentEditor.Cutter.CanCutOut;
            }
        }

        /// <summary>
        /// Modal opens a dialog that blocks until closed; otherwise the editor is shown modeless.
        /// Both are owned by the application window.
        /// </summary>
        public override void ShowCatchment(string elementName, int oid, bool modal)
        {
            if(modal)
            {
                Structure.Editors.ShowDialog(m_appContext.ApplicationWnd, elementName, oid);
            }
            else
            {
                Structure.Editors.Show(m_appContext.ApplicationWnd, elementName, oid);
            }
        }

        public IHeSingleConnectionGeometryBuilder SingleConnectionPointGeometryBuilder { get; protected set; }

        protected override FogConnectionPointsConstructor CreateConnectionPointsConstructor()
        {
            return new HeConnectionPointsConstructor
                   {
                       Structure = Structure,
                   };
        }

        /// <summary>
        /// Initialize must run before CanBuild. When the builder cannot build, no progress dialog
        /// appears and nothing is built. The bar is disposed after Build returns.
        /// </summary>
        public override sealed void BuildConnectionGeometries(string caption)
        {
            var builder = CreateConnectionGeometryBuilder();

            builder.Initialize();
            if (builder.CanBuild())
            {
                using (IFogProgressBar bar = new ArcMapProgressDialogProgressBar(OwnerHWnd.Handle.ToInt32()))
                {
                    builder.ProgressBar = bar;
                    builder.Build(caption);
                }
            }
        }

        public IGeometry CreateConnectionGeometry(IGeometry connectionPointGeometry, IGeometry catchmentOrSiteGeometry)
        {
            return m_connectionGeometryConstructor.Value.CreateConnectionGeometry(connectionPointGeometry,
                catchmentOrSiteGeometry);
        }

        public IHeIncompatibleInletIdResetter IncompatibleInletIdResetter { get; protected set; }

        /// <summary>
        /// An aborted operation is shown as information, a catchment error by its message, and any
        /// other exception in full. Cancelling the dialog skips the calculation.
        /// </summary>
        public override void Calculate()
        {
            try
            {
                InitDatabaseMembers();
                ISimpleParametersDictionary arguments = new SimpleParametersDictionary();
                if (ShowDialogForCalculate(arguments) == DialogResult.OK)
                {

                    Calculate(arguments);
                }
            }
            catch (OperationAbortedException ex)
            {
                m_appContext.ShowInfoMessage(ex.Message);
            }
            catch (FogCatchmentException ex)
            {
                m_appContext.ShowErrorMessage(ex.Message);
            }
            catch (Exception ex)
            {
                m_appContext.ShowErrorMessage(ex.ToString());
            }
        }

        /// <summary>
        /// The result is kept so that the dialog is disposed before the method returns.
        /// </summary>
        protected override DialogResult ShowDialogForCalculate(ISimpleParametersDictionary parameters)
        {
            DialogResult result;
            using (var dialog = new FOGHystemExtranCalculateAreaDialog(parameters))
            {
                result = dialog.ShowDialog(m_appContext.ApplicationWnd);
            }
            return result;
        }

        public abstract void WriteAssignment(IHeConstructedAreaRunoffSource area, IFogRunoffAreaAssignment assignment);

        protected abstract HeConnectionGeometryBuilder CreateConnectionGeometryBuilder();

        public abstract IFogAreaIntersectingCatchmentIndicator CreateCatchmentIntersectionIndicator();

        /// <summary>
        /// The strategy that breaks the connections of one site layer's areas inside a geometry.
        /// </summary>
        public abstract IFogSiteAreaConnectionBreakingStrategy CreateSiteAreaConnectionBreakingStrategy();

        /// <summary>
        /// The strategy that breaks the connections of the site areas lying in the catchments
        /// involved in an assignment.
        /// </summary>
        public abstract IFogSiteAreasConnectionBreakingStrategy CreateSiteAreasConnectionBreakingStrategy();
    }
}

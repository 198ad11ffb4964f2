using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Project.Results;
using FOG.Project.SpecificObjects;

namespace FOG.Project
{
    /// <summary>
    /// Represents abstraction of simulation.
    /// </summary>
    public abstract class FogSimulation : IFogSimulation
    {
        #region Protected fields

        /// <summary>
        /// Project reference.
        /// </summary>
        protected ICalveNia m_project;

        /// <summary>
        /// Object for work with the application.
        /// </summary>
        protected ApplicationContext m_appContext;

        /// <summary>
        /// Time series viewer windows.
        /// </summary>
        protected IFOGWindowCollection m_timeSeriesViewerWindows;

        #endregion

        /// <summary>
        /// Occurs after the start of the current simulation.
        /// </summary>
        public event StartSimulationEventHandler OnStartSimulation;

        /// <summary>
        /// Occurs after the finish of the current simulation.
        /// </summary>
        public event FinishSimulationEventHandler OnFinishSimulation;

        /// <summary>
        /// Результаты симуляции.
        /// </summary>
        public IFogResultManager ResultManager { get; protected set; }

        /// <summary>
        /// Контейнер, содержащий группы параметров
        /// </summary>
        protected FogNamedListsDictionary<IParameterDialog> m_parameterDialogItems = new FogNamedListsDictionary<IParameterDialog>();

        /// <summary>
        /// Create a new simulation.
        /// </summary>
        /// <param name="project">Project reference.</param>
        protected FogSimulation(ICalveNia project)
        {
            m_project = project;
            // The application context is built from the project structure's application, so
            // project and its Structure must be non-null here.
            m_appContext = new ApplicationContext(project.Structure.Application);
        }

        #region IFogSimulation methods

        /// <summary>
        /// Start the simulation.
        /// </summary>
        public abstract void StartSimulation(ICalveNia project, int simulationType);

        /// <summary>
        /// Does nothing by default; derived simulations override it when they have a group to
        /// export.
        /// </summary>
        public virtual void ExportGroup()
        {
            
        }

        /// <summary>
        /// Returns the list stored under the group name; what happens for an unknown name depends
        /// on FogNamedListsDictionary.
        /// </summary>
        public IList<IParameterDialog> GetParameterDialogItems(string groupName)
        {
            return m_parameterDialogItems[groupName];
        }

        /// <summary>
        /// Raises start simulation event.
        /// </summary>
        protected virtual void RaiseStartSimulationEvent()
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a NullReferenceException.
            var startEvent = OnStartSimulation;
            if (startEvent != null)
                startEvent();
        }

        /// <summary>
        /// Raises finish simulation event.
        /// </summary>
        protected virtual void RaiseFinishSimulationEvent()
        {
            // Same local-copy pattern as the start event, so the null check and the call see the
            // same delegate.
            var finishEvent = OnFinishSimulation;
            if (finishEvent != null)
                finishEvent();
        }
        #endregion

        /// <summary>
        /// Import simulation settings form the project file.
        /// </summary>
        /// <param name="project">project file.</param>
        public abstract void Import(ICalveNia project);

        /// <summary>
        /// Export simulation settings to the project file.
        /// </summary>
        /// <param name="project">project file.</param>
        public abstract void Export(ICalveNia project);

        /// <summary>
        /// Определение совместимости систем координат текущего проекта
        /// и создаваемого набора расчетных данных.
        /// </summary>
        /// <param name="spatialRef">Проверяемая на совместимость система координат.</param>
        /// <returns>Признак совместимости систем координат.</returns>
        protected bool IsCoordinateSystemCompatible(ISpatialReference spatialRef)
        {
            // The manholes dataset's spatial reference stands for the whole project, so
            // compatibility is judged against it alone.
            var manholesDataset =
                m_project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
            
            var currentSpatialRef = manholesDataset.ESRISpatialReference;
            return GeometryUtils.AreCoordinateSystemsCompatible(currentSpatialRef, spatialRef);

        }

        /// <summary>
        /// Вывод сообщения о несовместимости систем координат
        /// текущего проекта и создаваемого набора расчетных данных.
        /// </summary>
        /// <returns>Код ответного действия пользователя.</returns>
        protected DialogResult ShowIncompatibleCoordinateSystemMessage()
        {
            // Yes/No question; callers decide from the returned DialogResult whether to go on with
            // an incompatible coordinate system.
            return m_appContext.ShowMessage(Resources.INCOMPATIBLE_COORDINATE_SYSTEM_FOR_SIMULATION_QUESTION,
                Resources.WARNING_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
        }

        #region IFogSimulation Members


        /// <summary>
        /// Коллекция окон,в которых возможно отображение и редактирование
        /// временных графиков.
        /// </summary>
        public IFOGWindowCollection TimeSeriesViewerWindows
        {
            get
            {
                // Ленивая инициализация, т. к. проекту не всегда необходимо окно
                // результатов.
                if (m_timeSeriesViewerWindows == null)
                    m_timeSeriesViewerWindows = InstantiateTimeSeriesWindowCollection();

                return m_timeSeriesViewerWindows;
            }
        }

        /// <summary>
        /// Создание окна для отображения и редактирования временных графиков.
        /// </summary>
        /// <returns>Окно для отображения и редактирования временных графиков.</returns>
        protected virtual IFOGWindowCollection InstantiateTimeSeriesWindowCollection()
        {
            var configuration = m_project.ConfigurationManager;
            // Built through the extension environment so the window collection is created for the
            // configured application.
            return configuration.Extension.FogApplication.ExtensionEnvironment.CreateTimeSeriesWindowCollection(
                configuration.Application);
        }

        /// <summary>
        /// Текущий визуализатор временных графиков.
        /// </summary>
        public IFOGTimeSeriesViewer TimeSeriesViewer
        {
            get
            {
                // Any failure while resolving the current window, such as no window open yet, is
                // swallowed, and the property then yields null.
                try
                {
                    // The "as" cast also yields null when the window data is not a time series
                    // viewer.
                    return TimeSeriesViewerWindows.CurrentWindow.WindowData as IFOGTimeSeriesViewer;
                }
                catch (Exception)
                {
                }

                return null;
            }
        }

        /// <summary>
        /// Имена таблиц, не являющихся результатами симуляции.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public virtual IList<string> BaseSimulationTableNames
        {
            get
            {
                // The list is changed in place below, so this relies on GetElementNamesByClassType
                // handing back a list the caller may modify.
                var tableNames = m_project.Structure.GetElementNamesByClassType(ObjectClassType.Table);
                // Result tables are removed by name; a name missing from the list leaves it
                // unchanged, because Remove just returns false.
                tableNames.Remove(StructureConstants.ResultManager.ELEMENT_NAME);
                tableNames.Remove(StructureConstants.PipeResults.ELEMENT_NAME);
                tableNames.Remove(StructureConstants.ManholeResults.ELEMENT_NAME);
                return tableNames;
            }
        }

        #endregion
    }
}

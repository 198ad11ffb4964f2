using System;
using System.Collections.Generic;
using FOG.Interfaces;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Project.Network.Statistics;

namespace FOG.Project
{
    /// <summary>
    /// Network statistics calculator
    /// </summary>
    public sealed class NetworkStatisticsItem : INetworkStatisticsItem
    {
        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Window title of the item
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// The mark of the calculation: was the item calculated or not.
        /// </summary>
        public int Result { get; set; }
        
        /// <summary>
        /// This flag shows whether the specific statistics has to be recalculated.
        /// </summary>
        public bool NeedRecalculate { get; set; }

        /// <summary>
        /// The reason, why the calculation is failed.
        /// </summary>
        public string Message { get; set; }
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="title">Name visualized at the statistics</param>
        public NetworkStatisticsItem(string name, string title)
        {
            Name = name;
            Title = title;
            // Result starts at 0, which CollectStatistics treats as not selected; only the value 1
            // is collected.
            Result = 0;

            NeedRecalculate = false;
            Message = null;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="title">Name visualized at the statistics</param>
        /// <param name="message">Visualized reason why the item is locked</param>
        public NetworkStatisticsItem(string name, string title, string message)
        {
            Name = name;
            Title = title;
            Result = 0;

            NeedRecalculate = false;
            Message = message;
        }
    }
}

namespace FOG.Project.Network
{
    /// <summary>
    /// Basic calculator of the statitics of the network
    /// </summary>
    public class FogNetworkStatisticsConstructor
    {
        /// <summary>
        /// Nortirh structure
        /// </summary>
        public IFogStructure Structure { get; set; }

        /// <summary>
        /// Model builder context
        /// </summary>
        public ApplicationContext Context { get; set; }

        /// <summary>
        /// Stays null until Initialize runs; ShowOptionsDialog and CollectStatistics both rely on
        /// it.
        /// </summary>
        private IList<INetworkStatisticsItem> StatisticsItems { get; set; }
        
        /// <summary>
        /// Flag for the statistics calculation mode.
        /// 
        /// Show whether the subsequent calculation will take place over all objects
        /// of result layers, or over the selected ones.
        /// </summary>
        protected bool IsSelectionStatistics { get; private set; }

        protected const string STATISTICS_NUMBER_OF_ELEMENTS = "ElementsNumber"; 
        protected const string STATISTICS_NUMBER_OF_AREAS = "AreasNumber"; 
        protected const string STATISTICS_SIZES_OF_AREAS = "AreaSizes"; 
        
        /// <summary>
        /// Never assigned in this class.
        /// </summary>
        protected List<string> m_necessaryLayersName;
        /// <summary>
        /// Maps an element name to its display label. It starts empty, so subclasses must fill it
        /// or no element counts are produced.
        /// </summary>
        protected IDictionary<string, string> m_elementsNumberGroupItemsMapping;
        protected IDictionary<string, string> m_areasNumberGroupItemsMapping;

        /// <summary>
        /// Constructor
        /// </summary>
        public FogNetworkStatisticsConstructor()
        {
            m_elementsNumberGroupItemsMapping = new Dictionary<string, string>();
            m_areasNumberGroupItemsMapping = new Dictionary<string, string>();
        }

        // initialize the statistics
        public void Initialize()
        {
            // Must be called before ShowOptionsDialog or CollectStatistics, which both read the
            // items without a null check.
            StatisticsItems = GetNetworkStatisticsItems();
        }

        /// <summary>
        /// Show the dialog with statistics options.
        /// </summary>
        /// <returns></returns>
        public DialogResult ShowOptionsDialog()
        {
            // The dialog is given the same item list, so changes it makes to Result and
            // NeedRecalculate are visible to CollectStatistics.
            using (var statisticsDialog = new FOGNetworkStatisticsOptions(StatisticsItems))
                return statisticsDialog.ShowDialog(Context.ApplicationWnd);
        }

        /// <summary>
        /// Filling the list of statistics items.
        /// </summary>
        protected virtual IList<INetworkStatisticsItem> GetNetworkStatisticsItems()
        {
            var items = new List<INetworkStatisticsItem>
                        {
                            new NetworkStatisticsItem(STATISTICS_NUMBER_OF_ELEMENTS, Resources.ELEMENTS_NUMBER),
                            new NetworkStatisticsItem(STATISTICS_NUMBER_OF_AREAS, Resources.AREAS_NUMBER),
                            new NetworkStatisticsItem(STATISTICS_SIZES_OF_AREAS, Resources.AREA_SIZES)
                        };
            
            return items;
        }

        /// <summary>
        /// Fetching element names of which the statistics consists.
        /// </summary>
        protected virtual IList<string> StatisticsMemeberElementNames { get { return new List<string>(); } }

        /// <summary>
        /// Checks is there any selected objects among previously determined specified layers
        /// (that used in the statistics calculation).
        /// </summary>
        /// <returns></returns>
        private bool HasSelectionAmongStatisticMemberLayers()
        {
            var statisticsLayersName = StatisticsMemeberElementNames;
            foreach (var layerName in statisticsLayersName)
            {
                // Elements missing from the structure are skipped instead of causing an error.
                var statisticsElement = Structure[layerName];
                if (statisticsElement != null && statisticsElement.IsExistSelection)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Collecting statistics
        /// Initialization must be called earlier.
        /// </summary>
        public IDictionary<string, IDictionary<string, object>> CollectStatistics()
        {
            // Make the flag of statistics way.
            this.IsSelectionStatistics = HasSelectionAmongStatisticMemberLayers();

            var statisticsData = new Dictionary<string, IDictionary<string, object>>();

            foreach (var group in StatisticsItems)
            {
                // Only items marked with Result 1 are collected; all other values are skipped.
                if (group.Result != 1) //if isn't calculated yet
                    continue;

                AddStatisticsData(statisticsData, group);
            }


            return statisticsData;
        }
        
        /// <summary>
        /// Create one group of statistics. It consists one or more key-value pairs within the following format:
        /// ["description" - "quantity in catchment space"]
        /// Example: "Number of manholes" - 630.
        /// </summary>
        /// 
        /// <param name="statisticsData">Parent dictionary where results must be put.</param>
        /// <param name="group">Object contains several parameters of the statistics unit.</param>
        protected virtual void AddStatisticsData(IDictionary<string, IDictionary<string, object>> statisticsData, INetworkStatisticsItem group)
        {
            // Item names not listed here add nothing. Each group key is added with Add, so the
            // same group appearing twice would throw.
            switch (group.Name)
            {
                case STATISTICS_NUMBER_OF_ELEMENTS:
                {
                    var statisticsNumber = ElementsNumberStatistics(this.IsSelectionStatistics);
                    statisticsData.Add(Resources.ELEMENTS_NUMBER_GROUP, statisticsNumber);
                }
                break;

                case STATISTICS_NUMBER_OF_AREAS:
                {
                    var statisticsNumber = AreasNumberStatistics(this.IsSelectionStatistics);
                    statisticsData.Add(Resources.AREAS_NUMBER_GROUP, statisticsNumber);
                }
                break;

                case STATISTICS_SIZES_OF_AREAS:
                {
                    var statisticsArea = AreasSizesStatistics(this.IsSelectionStatistics, group.NeedRecalculate);
                    statisticsData.Add(Resources.AREAS_SIZE_GROUP, statisticsArea);
                }
                break;
            }
        }
        
        /// <summary>
        /// Statistics of quantity element number.
        /// </summary>
        /// <param name="isSelectionStatistics">A flag that show whether selected features must be used.</param>
        protected virtual IDictionary<string, object> ElementsNumberStatistics(bool isSelectionStatistics)
        {
            var statisticsNumber = new Dictionary<string, object>();

            int count;

            foreach (var layerKeyValue in m_elementsNumberGroupItemsMapping)
            {
                if (layerKeyValue.Key == StructureConstants.Pipes.ELEMENT_NAME)
                {
                    // pipes
                    count = AddPipesCount(isSelectionStatistics);
                }
                else if (layerKeyValue.Key == StructureConstants.Manholes.ELEMENT_NAME)
                {
                    // manholes
                    count = AddManholesCount(isSelectionStatistics);
                }
                else
                {
                    count = AddElementCount(Structure[layerKeyValue.Key], isSelectionStatistics);
                }
                // Stored as double so that element counts and area counts have the same value
                // type.
                statisticsNumber.Add(layerKeyValue.Value, (double)count);
            }

            return statisticsNumber;
        }

        /// <summary>
        /// Calculate count of pipes.
        /// </summary>
        protected virtual int AddPipesCount(bool isSelectionStatistics)
        {
            var pipesLayer = Structure[StructureConstants.Pipes.ELEMENT_NAME];

            // In selection mode, a layer with no selection counts as 0 and not as its total.
            if (isSelectionStatistics)
            {
                // Selected objects
                if (pipesLayer.IsExistSelection)
                    return pipesLayer.SelectedFeatureCount; 
            }
            else
            {
                // All objects
                return pipesLayer.FeatureCount;
            }

            return 0;
        }

        /// <summary>
        /// Calculate count of manholes.
        /// </summary>
        protected virtual int AddManholesCount(bool isSelectionStatistics)
        {
            // The variable is named for pipes but holds the manholes element.
            var pipesLayer = Structure[StructureConstants.Manholes.ELEMENT_NAME];

            if (isSelectionStatistics)
            {
                // Selected objects
                if (pipesLayer.IsExistSelection)
                    return pipesLayer.SelectedFeatureCount;
            }
            else
            {
                // All objects
                return pipesLayer.FeatureCount;
            }

            return 0;
        }

        /// <summary>
        /// Quantity of features of element.
        /// <param name="element"></param>
        /// </summary>
        /// <param name="isSelectionStatistics">A flag that show whether selected features must be used.</param>
        protected virtual int AddElementCount(IFogElement element, bool isSelectionStatistics)
        {
            int count = 0;

            // quantity of features
            if (element is IFogElement && element.IsFeatureLayer)
            {
                if (isSelectionStatistics)
                {
                    // Selected objects
                    if (element.IsExistSelection)
                        count = element.SelectedFeatureCount;
                }
                else
                {
                    // All objects
                    count = element.FeatureCount;
                }
            }

            return count;
        }

        /// <summary>
        /// Generates statistics of area size of the structure features.
        /// </summary>
        /// <param name="isSelectionStatistics">A flag that show whether selected features must be used.</param>
        /// <param name="needRecalculate">A flag that show whether the calculation is needed or stored result can be used.
        ///     true if the result must be recalculated, otherwise false.</param>
        protected virtual IDictionary<string, object> AreasSizesStatistics(bool isSelectionStatistics, bool needRecalculate)
        {
            // Always returned empty. Recalculation runs the catchment but adds no values to the
            // result.
            var statisticsArea = new Dictionary<string, object>();

            // This statistics requires structure edit session.
            // Recalculate catchment.

            if (needRecalculate)
            {
                var workspace = Structure.Workspace;
                bool wsIsOpened = Context.IsWorkspaceInEditState(workspace);
                // Starts editing only if the workspace is not already in edit state. Editing is
                // not stopped here, so the session stays open afterward.
                if (!wsIsOpened)
                    Context.StartEditing(workspace);

                var catchment = Structure.Catchment;

                var paramsDict = new SimpleParametersDictionary();
                // Passes the statistics mode through, so the catchment calculation works on the
                // selection only when the counts do too.
                paramsDict.Add("UseSelection", isSelectionStatistics);

                catchment.Calculate(paramsDict);
            }

            return statisticsArea;
        }
        
        /// <summary>
        /// Calculation number of features of the element with identifier defined by the istatistics item.
        /// </summary>
        /// <param name="isSelectionStatistics">A flag that show whether selected features must be used.</param>
        protected virtual IDictionary<string, object> AreasNumberStatistics(bool isSelectionStatistics)
        {
            var statisticsNumber = new Dictionary<string, object>();
            
            foreach (var layerKeyValue in m_areasNumberGroupItemsMapping)
            {
                // quantity of features
                var element = Structure[layerKeyValue.Key];

                // A double, so it matches the value type used by the element counts.
                double count = 0;
                if (element is IFogElement && element.IsFeatureLayer)
                {
                    if (isSelectionStatistics)
                    {
                        // Selected objects
                        if (element.IsExistSelection)
                            count = element.SelectedFeatureCount;
                    }
                    else
                    {
                        // All objects
                        count = element.FeatureCount;
                    }
                }

                statisticsNumber.Add(layerKeyValue.Value, count);
            }

            return statisticsNumber;
        }
    }
}

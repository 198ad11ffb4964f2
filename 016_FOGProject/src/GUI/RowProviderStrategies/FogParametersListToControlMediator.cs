using System;

using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.GUI.RowProviderStrategies
{
    /// <summary>
    /// Complex mediator class for specific object
    /// </summary>
    /// <typeparam name="T">Type of dataset item</typeparam>
    public class FogParametersListToControlMediator<T> where T : class, IFogParameter
    {
        #region Public properties
        /// <summary>
        /// Mediator gets access to attachment of items to list
        /// </summary>
        public DatasetItemListControlMediator<T> ListMediator
        {
            get;
            set;
        }

        /// <summary>
        /// Mediator that controls binding of dataset item to control
        /// </summary>
        public FogDataItemControlMediator<T> ItemControlsMediator
        {
            get;
            set;
        }

        /// <summary>
        /// Set and get dataset
        /// </summary>
        public IFogUniqueIdRowProviderDataset<T> Dataset
        {
            get;
            set;
        }

        /// <summary>
        /// Id of item which will be selected by default
        /// </summary>
        public string DefaultItemId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets maximum length of item ID
        /// </summary>
        public int MaxIdLength
        {
            get;
            set;
        }
        #endregion
        
        /// <summary>
        /// Adds service attributes of item iteraction with list and controls
        /// </summary>
        public void Initialize()
        {
            // The item controls are initialized before the list mediator, because
            // ListMediator.Initialize raises ItemChanged, which assigns the current item to them.
            ItemControlsMediator.Initialize();

            // The default id and the length limit are copied before ListMediator.Initialize, which
            // uses them when it selects the first item.
            ListMediator.DefaultItemId = this.DefaultItemId;
            ListMediator.MaxIdLength = this.MaxIdLength;
            
            // The handlers are attached before Initialize so that the ItemChanged raised during
            // the initial binding is received.
            ListMediator.ItemChanged += OnItemChanged;

            ListMediator.ItemPropertyChanged += OnItemPropertyChanged;

            ListMediator.Initialize(Dataset);

            CustomComponentsInitialize();
           
        }

        /// <summary>
        /// Virtual methods which should be used to initialize all custom components in derives
        /// </summary>
        protected virtual void CustomComponentsInitialize() { }

        /// <summary>
        /// Selects item which was defined in <see cref="DefaultItemId" />
        /// </summary>
        public void SelectDefaultItem()
        {
            ListMediator.SelectItemById(this.DefaultItemId);
        }

        #region ListMediator item changed event handling
        /// <summary>
        /// A property change on the current item refreshes the bound controls from that item.
        /// </summary>
        protected virtual void OnItemPropertyChanged(object sender, EventArgs e)
        {
            ItemControlsMediator.UpdateControlValues();
        }

        protected virtual void OnItemChanged(object sender, EventArgs e)
        {
            ItemControlsMediator.CurrentItem = this.CurrentItem;
        }
        #endregion

        /// <summary>
        /// Gets current item of list control mediator
        /// It gets from list control get actial data
        /// </summary>
        public T CurrentItem
        {
            get { return this.ListMediator.CurrentItem; }
        }
    }
}

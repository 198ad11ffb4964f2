using System;
using System.Windows.Forms;
using FOG.Interfaces;

namespace FOG.Project.GUI
{

    /// <summary>
    /// Moves items between an origin grid and a selection grid of another item type
    /// </summary>
    /// <typeparam name="SelectedT">Selected item type</typeparam>
    /// <typeparam name="OriginT">Origin item type</typeparam>
    public abstract class SelectionGridAdaptablePairMediator<SelectedT, OriginT>
    {
        /// <summary>
        /// Origin grid that could supply items for selection
        /// </summary>
        public IListDataGridViewStrategy<OriginT> OriginGridStrategy { get; set; }
        /// <summary>
        /// Grid that represents selected set
        /// </summary>
        public IListDataGridViewStrategy<SelectedT> SelectedGridStrategy { get; set; }
        /// <summary>
        /// Button that'll cause select event
        /// </summary>
        public Button SelectButton { get; set; }
        /// <summary>
        /// Takes origin item and creates same item of selected type
        /// </summary>
        /// <param name="origin"></param>
        /// <returns></returns>
        protected abstract SelectedT ConvertToSelected(OriginT origin);

        /// <summary>
        /// Call this after assigning the buttons. Calling it twice subscribes the handlers twice,
        /// and then each click acts twice.
        /// </summary>
        public void Initialize()
        {
            // subscribe to buttons
            if (this.SelectButton != null)
            {
                this.SelectButton.Click += new EventHandler(SelectButton_Click);
            }
            if (this.UnselectButton != null)
            {
                this.UnselectButton.Click += new EventHandler(UnselectButton_Click);
            }
        }

        /// <summary>
        /// Button is being clicked
        /// </summary>
        void UnselectButton_Click(object sender, EventArgs e)
        {
            // Only the selected grid is changed. The origin grid keeps its items.
            this.SelectedGridStrategy.Remove(this.SelectedGridStrategy.SelectedIndices);
        }
        /// <summary>
        /// Button is being clicked
        /// </summary>
        void SelectButton_Click(object sender, EventArgs e)
        {
            // A copy of the selection is iterated, so adding items cannot change the collection
            // being enumerated.
            foreach (OriginT origin in this.OriginGridStrategy.SelectedItemsCopy)
            {
                // create selected type element
                this.SelectedGridStrategy.Add(this.ConvertToSelected(origin));
            }
        }
        /// <summary>
        /// Button that'll cause unselect event
        /// </summary>
        public Button UnselectButton { get; set; }
    }
}

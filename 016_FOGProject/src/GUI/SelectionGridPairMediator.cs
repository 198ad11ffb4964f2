using System;
using System.Windows.Forms;
using FOG.Interfaces;

namespace FOG.Project.GUI
{

    /// <summary>
    /// Moves items between an origin grid and a selection grid
    /// </summary>
    /// <typeparam name="T">SelectedT item type</typeparam>
    public class SelectionGridPairMediator<T>
    {
        /// <summary>
        /// Origin grid that could supply items for selection
        /// </summary>
        public IListDataGridViewStrategy<T> OriginGridStrategy { get; set; }
        /// <summary>
        /// Grid that represents selected set
        /// </summary>
        public IListDataGridViewStrategy<T> SelectedGridStrategy { get; set; }
        /// <summary>
        /// Button that causes select event
        /// </summary>
        public Button SelectButton { get; set; }

        /// <summary>
        /// Call this after assigning the buttons. Each call adds another subscription.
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
            // Unselecting removes only the chosen rows from the selected grid.
            this.SelectedGridStrategy.Remove(this.SelectedGridStrategy.SelectedIndices);
        }
        /// <summary>
        /// Button is being clicked
        /// </summary>
        void SelectButton_Click(object sender, EventArgs e)
        {
            // The same objects are added to the selected grid, not copies, and duplicates are not
            // filtered out.
            this.SelectedGridStrategy.AddItems(OriginGridStrategy.SelectedItemsCopy);
        }
        /// <summary>
        /// Button that'll cause unselect event
        /// </summary>
        public Button UnselectButton { get; set; }
    }
}

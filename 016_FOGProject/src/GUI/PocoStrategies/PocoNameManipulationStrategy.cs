/*
 * Base for strategies that create a new item with a unique name and ask for a new name for an
 * existing item; Validate does nothing unless overridden.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FOG.Common.Controls;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.GUI.PocoStrategies
{
    public abstract class PocoNameManipulationStrategy<T> : IPocoNameManipulationStrategy<T>
        where T : class, IPocoParameter, new()
    {
        public abstract T GetNewItemWithValidName(Control parent, IEnumerable<T> existingItems);
        public abstract string GetNewNameForExistingItem(Control parent, T existingItem);

        public virtual void Validate()
        {
        }

        protected void ValidateNewItemName(string newItemName, IEnumerable<T> existingItems)
        {
            // Uses the items' ToString text with exact, case-sensitive comparison, so "Pipe" and
            // "pipe" count as different names.
            var anotherExists = existingItems.Any(item => item.ToString() == newItemName);

            if (anotherExists)
                throw new FogValidationException(Resources.ITEM_EXISTS);
        }
    }
}

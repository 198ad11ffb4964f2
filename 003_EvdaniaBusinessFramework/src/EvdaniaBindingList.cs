/*
 * Binding list that keeps its items registered with an EvdaniaSystem. Removing an item first asks
 * RemovingItem, which may cancel, and then deletes the entity from the system. Items created by
 * AddNew get the list's system.
 */
namespace Evdania.Business.Framework
{
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Collections;


    /// <summary>
    /// BindingList<T>
    /// </summary>
    public class EvdaniaBindingList<T> : EvdaniaBindingListBase<T> where T : IBusinessEntity
    {
        public delegate void RemovingItemHandler(object obj, int index, ref bool Cancel);
        public RemovingItemHandler RemovingItem = null;


        public EvdaniaBindingList(IList<T> l, EvdaniaSystem sys)
            : base(l, sys)
        {
        }

        protected override void RemoveItem(int index)
        {
            bool Cancel = false;

            T t = Items[index];

            if (RemovingItem != null)
                RemovingItem(this, index, ref Cancel);

            if (Cancel)
                return;

            system.Delete(t as BusinessEntity, this);
            base.RemoveItem(index);
        }

        protected override object AddNewCore()
        {
            object o = base.AddNewCore();
            // base.AddNewCore inserts through InsertItem, which already attaches an item whose
            // EvdaniaSystem is null; this step adds the item only if it is still unattached.
            if ((o as BusinessEntity).EvdaniaSystem == null)
            {
                (o as BusinessEntity).EvdaniaSystem = system;
                system.Add(o as BusinessEntity);
            }
            return o;
        }
    }
}

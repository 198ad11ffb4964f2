/*
 * Disposable list of result names with a current item, saving, adding and deleting, plus events
 * for changes of the current item and of names. The generic form fixes the item type through a
 * settable dataset.
 */
using System;
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Interfaces
{
    public interface IFogResultNamesList : IDisposable
    {
        IEnumerable<IFogResultName> Items
        { get; }

        void Update();
        void UpdateNotChangingCurrent();
        void UpdateCurrentResult();
        IFogResultName Current { get; set; }
        void Save();
        void Add(IFogResultName item);
        void AddNewCurrentItem(IFogResultName item); //required to save current result by exists code
        void Delete(IFogResultName item);
        void Clear();
        /// <summary>
        /// Same event name as on IFogResultManager.
        /// </summary>
        event EventHandler CurrentResultManagerObjectChanged;
        event EventHandler ResultNameChanged;
    }

    public interface IFogResultNamesList<T> : IFogResultNamesList
        where T: IFogResultName
    {
        IFogSimpleRowProviderDataset<T> ResultNamesDataset { get; set; }
    }
}

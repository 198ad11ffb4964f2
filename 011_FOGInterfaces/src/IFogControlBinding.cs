using System;
using System.Collections.Generic;

namespace FOG.Interfaces
{
    /// <summary>
    /// Binding between item members and named controls.
    /// </summary>
    public interface IFogControlBindingImpl
    {
        IEnumerable<string> ControlNames { get; }

        IEnumerable<string> ItemMemberNames { get; }

        /// <summary>
        /// Tests if control is affecting anything - if control sets up the item or if it is only monitoring for input.
        /// </summary>
        bool IsAffectingControlValue { get; }

        /// <summary>
        /// Tells whether the given control is one of this binding's sources.
        /// </summary>
        bool DependsOnControl(System.Windows.Forms.Control control);

        void UpdateItemByControl();
    }

    /// <summary>
    /// Keeps controls in sync with an item of type T; dispose it to detach.
    /// </summary>
    public interface IFogControlBinding<T> : IDisposable where T : class
    {
        void Initialize();

        void OnItemChanged(T item);

        void OnItemPropertyChanged(T item);
    }
}

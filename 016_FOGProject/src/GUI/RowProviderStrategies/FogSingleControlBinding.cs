/*
 * Base for bindings that tie one control to an item through a getter and a setter delegate, each
 * given the control and the item. Initialize subscribes to the control's Validated event, settles
 * the member names and enables the control only when an item is present. User edits go through the
 * getter; a new item goes through the setter and then the getter; a null item resets the control
 * through the subclass default. Dispose unsubscribes and drops the control, the item and both
 * delegates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using FOG.Common;
using FOG.Common.Utilities;
using FOG.Interfaces;

namespace FOG.Project.GUI.RowProviderStrategies
{
    public abstract class FogSingleControlBinding<TControl, T> : IFogControlBinding<T>, IFogControlBindingImpl
        where TControl : Control
        where T : class
    {
        /// <summary>
        /// Runs when the item becomes null; each subclass decides what empty looks like.
        /// </summary>
        protected abstract void SetControlToDefault();

        protected FogSingleControlBinding(TControl control)
        {
            Control = control;
        }

        ~FogSingleControlBinding()
        {
            Dispose(false);
        }

        public Action<TControl, T> ControlSetter { get; set; }
        public Action<TControl, T> ControlGetter { get; set; }

        protected TControl Control { get; private set; }

        protected T Item { get; private set; }

        public object DefaultValue { get; set; }

        #region Properties

        public IEnumerable<string> ControlNames
        {
            get
            {
                return new[] { Control.Name };
            }
        }

        /// <summary>
        /// A binding without a getter only displays item values and never writes them back.
        /// </summary>
        public bool IsAffectingControlValue { get { return ControlGetter != null; } }

        public IEnumerable<string> ItemMemberNames { get; private set; }

        public IEnumerable<Expression<Func<T, object>>> ItemMemberExpressions { get; set; }

        public Expression<Func<T, object>> ItemMemberExpression
        {
            set
            {
                ItemMemberExpressions = new Expression<Func<T, object>>[1] { value };
            }
        }

        #endregion

        public bool DependsOnControl(Control control)
        {
            return control == Control;
        }

        /// <summary>
        /// No Validate step here: both delegates may be null, and the binding then only manages the
        /// enabled state and the defaults.
        /// </summary>
        public void Initialize()
        {
            SubscribeChangeEvent();
            UpdateMemberNamesParticipatingInBinding();
            UpdateControlEnabledStatus();
        }

        private void UpdateControlEnabledStatus()
        {
            Control.Enabled = Item != null;
        }

        /// <summary>
        /// Unlike the multiple-control version, the names are materialised with ToList, so they are
        /// computed once.
        /// </summary>
        private void UpdateMemberNamesParticipatingInBinding()
        {
            if (ItemMemberNames == null && ItemMemberExpressions != null)
            {
                ItemMemberNames = ItemMemberExpressions.SelectMany(e => e.GetPropertyNames<T>()).Distinct().ToList();
            }

            if (ItemMemberNames == null)
            {
                ItemMemberNames = Enumerable.Empty<string>();
            }
        }

        protected virtual void SubscribeChangeEvent()
        {
            Control.Validated += OnControlValidated;
        }

        protected virtual void UnsubscribeChangeEvent()
        {
            if (Control != null)
            {
                Control.Validated -= OnControlValidated;
            }
        }

        protected void OnControlValidated(object sender, EventArgs e)
        {
            UpdateItemByControl();
        }

        /// <summary>
        /// Returns early when there is no item. Exceptions from the getter are shown in a message
        /// owned by the control rather than thrown.
        /// </summary>
        public void UpdateItemByControl()
        {
            try
            {
                if (Item == null && ControlGetter != null)
                {
                    return;
                }

                if (ControlGetter != null)
                {
                    ControlGetter(Control, Item);
                }
            }
            catch (Exception exception)
            {
                CommonUtils.ShowErrorMessage(Control, exception.ToString());
            }
        }

        /// <summary>
        /// The getter runs only after the setter has run, so the item takes back whatever the
        /// control accepted. Without a setter the item's values never reach the control.
        /// </summary>
        public void OnItemPropertyChanged(T item)
        {
            Item = item;

            if (Item == null)
            {
                SetControlToDefault();
                return;
            }
            
            if (ControlSetter != null)
            {
                ControlSetter(Control, Item);

                if (ControlGetter != null)
                {
                    ControlGetter(Control, Item);
                }
            }
        }

        public void OnItemChanged(T item)
        {
            OnItemPropertyChanged(item);
             UpdateControlEnabledStatus();
        }

        #region IDispose

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Nulls the delegates as well, so IsAffectingControlValue turns false after disposal.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (disposing)
            {
                UnsubscribeChangeEvent();
                GC.SuppressFinalize(this);
            }

            Control = null;
            Item = null;
            ControlSetter = null;
            ControlGetter = null;
        }

        #endregion
    }
}

/*
 * Base for bindings that tie two or more controls to one item through subclass-defined transfers.
 * A caller sets the member names or expressions and then calls Initialize, which validates,
 * subscribes to the controls' Validated events, settles the member names and sets the enabled
 * state. Control edits copy values into the current item; a new item pushes its values to the
 * controls and reads them straight back, and a null item resets the controls to their defaults.
 * Dispose unsubscribes and clears the control set and the item.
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
    public abstract class FogMultipleControlBinding<T> : IFogControlBinding<T>, IFogControlBindingImpl
        where T : class
    {
        protected abstract void TransferControlValuesToItem();
        protected abstract void TransferItemValuesToControl();
        protected abstract void SetControlToDefault();

        /// <summary>
        /// Exactly one control is rejected; duplicates collapse in the HashSet, so passing the same
        /// control twice leaves one entry.
        /// </summary>
        protected FogMultipleControlBinding(params Control[] controls)
        {
            if (controls.Length == 1)
            {
                throw new System.ArgumentException("More than one control is expected. Use Single control bindings instead", "controls");
            }
            Controls = new HashSet<Control>(controls);

            // Always true here, unlike the single-control binding, where it depends on the getter.
            IsAffectingControlValue = true;
        }

        ~FogMultipleControlBinding()
        {
            Dispose(false);
        }

        #region Properties

        protected HashSet<Control> Controls { get; private set; }

        protected T Item { get; private set; }

        public IEnumerable<string> ControlNames
        {
            get
            {
                return Controls.Select(control => control.Name);
            }
        }

        public bool IsAffectingControlValue { get; protected set; }

        public IEnumerable<string> ItemMemberNames { get; set; }

        public IEnumerable<Expression<Func<T, object>>> ItemMemberExpressions { get; set; }

        /// <summary>
        /// Write-only shortcut that replaces the expression list with a one-element array.
        /// </summary>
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
            return Controls.Contains(control);
        }

        /// <summary>
        /// Order matters: Validate throws before any event is hooked, and the member names must be
        /// set before callers read ItemMemberNames.
        /// </summary>
        public void Initialize()
        {
            Validate();
            SubscribeChangeEvent();
            UpdateMemeberNamesParticipatingInBinding();
            UpdateEnabledStatus();
        }

        /// <summary>
        /// Names given directly win over expressions. The Distinct query is deferred, so it is
        /// evaluated again on each enumeration. With neither set, the result is an empty sequence,
        /// never null.
        /// </summary>
        private void UpdateMemeberNamesParticipatingInBinding()
        {
            if (ItemMemberNames == null && ItemMemberExpressions != null)
            {
                ItemMemberNames = ItemMemberExpressions.SelectMany(e => e.GetPropertyNames<T>()).Distinct();
            }

            if (ItemMemberNames == null)
            {
                ItemMemberNames = Enumerable.Empty<string>();
            }
        }

        private void UpdateEnabledStatus()
        {
            foreach (var control in Controls)
            {
                control.Enabled = Item != null;
            }
        }

        protected virtual void Validate()
        {
            
        }

        protected virtual void SubscribeChangeEvent()
        {
            foreach (var control in Controls)
            {
                control.Validated += OnControlValidated;
            }
        }

        protected virtual void UnsubscribeChangeEvent()
        {
            foreach (var control in Controls)
            {
                if (control != null)
                {
                    control.Validated -= OnControlValidated;
                }
            }
        }

        protected void OnControlValidated(object sender, EventArgs e)
        {
            UpdateItemByControl();
        }

        /// <summary>
        /// Does nothing while there is no item. Any exception is shown in an error message whose
        /// owner is the first control in the set.
        /// </summary>
        public void UpdateItemByControl()
        {
            try
            {
                if (Item == null)
                {
                    return;
                }

                TransferControlValuesToItem();
            }
            catch (Exception exception)
            {
                CommonUtils.ShowErrorMessage(Controls.First(), exception.ToString());
            }
        }

        public void OnItemChanged(T item)
        {
            OnItemPropertyChanged(item);
            UpdateEnabledStatus();
        }

        /// <summary>
        /// After pushing the item's values into the controls, it reads them straight back, so the
        /// item ends up with whatever the controls accepted. Unlike UpdateItemByControl, exceptions
        /// here are not caught.
        /// </summary>
        public void OnItemPropertyChanged(T item)
        {
            Item = item;

            if (Item == null)
            {
                SetControlToDefault();
                return;
            }

            TransferItemValuesToControl();
            TransferControlValuesToItem();
        }

        #region IDispose

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Clears the control set even when it is not disposing, so ControlNames is empty
        /// afterwards.
        /// </summary>
        public virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                UnsubscribeChangeEvent();
                GC.SuppressFinalize(this);
            }

            Controls.Clear();
            Item = default(T);
        }

        #endregion
    }
}

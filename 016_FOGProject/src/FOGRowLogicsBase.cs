/*
 * Base class for row-editing logic tied to one data element and a parent window. It records each
 * registered WinForms control under its name and gives subclasses virtual hooks to attach events
 * and to read and write control values; here these hooks do nothing. A default row is built once
 * from the element's defaults and serves as the template when a new ID is added to a unique-ID row
 * collection. CurrentRow returns null unless a subclass overrides it, and CurrentID passes
 * whatever it returns to GetIDFromRow. ControlBinding pairs a control name with an optional part,
 * with value equality so it can serve as a key.
 */
using System;
using System.Windows.Forms;

using FOG.Common;
using FOG.Interfaces;
using FOG.Common.Properties;

namespace FOG.Project {

    public class FOGRowLogicsBase : SimpleIndependentRowLogics, IDisposable {
        /// <summary>
        /// Filled by RegisterControl, which adds each control with its Name as the value.
        /// </summary>
        protected FOGStringSynonymDictionary<Control> m_controlNameByControl =
                new FOGStringSynonymDictionary<Control>(null, String.Empty, true);

        /// <summary>
        /// Cache behind DefaultRow; null until the first read and never reset in this class.
        /// </summary>
        private IFogRow m_defaultRow;

        #region Constructor

        public FOGRowLogicsBase(IFogElement element, IWin32Window parentWindow)
                : base(parentWindow) {
            Element = element;
        }

        #endregion

        #region Protected Properties

        public IFogElement Element { get; private set; }

        public virtual IFogRow CurrentRow {
            get {
                return null;
            }
        }

        protected string CurrentID {
            get {
                return GetIDFromRow(CurrentRow);
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Casts Element to IFogDataLayerSet, so an element of another type fails with
        /// InvalidCastException on the first DefaultRow read.
        /// </summary>
        protected IFogRow InitializeDefaultRow() {
            return ((IFogDataLayerSet)Element).CreateNewRowInitializedWithDefaults();
        }

        /// <summary>
        /// Builds the row on first access and returns that same instance afterwards, so code that
        /// needs a row of its own must clone it or copy from it, as
        /// TryAddNewRowToUniqueIdCollection does.
        /// </summary>
        protected IFogRow DefaultRow {
            get {
                if (m_defaultRow == null) {
                    m_defaultRow = InitializeDefaultRow();
                }
                return m_defaultRow;
            }
        }

        /// <summary>
        /// Records the control before calling AddControlEvent, so an override can already find it
        /// in m_controlNameByControl.
        /// </summary>
        protected void RegisterControl(Control control, object controlPart) {
            m_controlNameByControl.Add(control, control.Name);
            AddControlEvent(control, controlPart);
        }

        protected virtual void AddControlEvent(Control control, object controlPart) {
        }

        protected virtual void RemoveControlEvent(Control control, object controlPart) {
        }

        protected virtual void SetControlValue(Control control, object controlPart, object value) {
            // to be overridden.
        }

        protected virtual object GetControlValue(Control control, object controlPart) {
            return null;
        }

        #endregion

        #region Row Editing and Logic Management

        /// <summary>
        /// Returns false and shows a warning when a valid row with this ID exists. Otherwise, a row
        /// the collection already holds for the ID is reset from the default row, given the ID and
        /// marked Changed, and initializeNewRow is not applied to it. With no such row, a clone of
        /// the default row gets the ID and the optional initializer, and is added through the
        /// IFogRowCollection cast. In both cases the result is true.
        /// </summary>
        protected bool TryAddNewRowToUniqueIdCollection(string newItemId, IFogRowUniqueIdCollection rowCollection, RowProcessor initializeNewRow) {
            if (rowCollection.ValidRowExists(newItemId)) {
                CommonUtils.ShowWarningMessage(m_parentWindow, Resources.ITEM_EXISTS);
                return false;
            }
            IFogRow row = rowCollection[newItemId];
            if (row != null) {
                row.FromFogRow(DefaultRow);
                SetIDToRow(row, newItemId);
                row.RowStatus = FogRowStatuses.Changed;
            } else {
                row = DefaultRow.Clone();
                SetIDToRow(row, newItemId);
                if (initializeNewRow != null) {
                    initializeNewRow(row);
                }
                ((IFogRowCollection)rowCollection).Add(row);
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Only Element is cleared; the cached default row and the registered controls stay.
        /// </summary>
        public virtual void Dispose() {
            Element = null;
        }

        protected class ControlBinding {

            public ControlBinding(string controlName)
                    : this(controlName, null) {
            }

            public ControlBinding(string controlName, object controlPart) {
                ControlName = controlName;
                ControlPart = controlPart;
            }

            public string ControlName { get; set; }

            public object ControlPart { get; set; }

            #region Overridden from Object

            /// <summary>
            /// Names must match, and the XOR test rejects a pair where exactly one part is null.
            /// Both parts null counts as equal; otherwise the parts must be equal by Equals.
            /// </summary>
            public override bool Equals(object obj) {
                if ((obj is ControlBinding) &&
                    ((ControlBinding)obj).ControlName == ControlName &&
                    !(((ControlBinding)obj).ControlPart == null ^ ControlPart == null)) {
                    if (ControlPart == null || ControlPart.Equals(((ControlBinding)obj).ControlPart)) {
                        return true;
                    }
                }
                return false;
            }

            public override int GetHashCode() {
                // Equal bindings have equal names and equal parts, so they get the same
                // OR-combined hash.
                return ControlName.GetHashCode() | (ControlPart != null ? ControlPart.GetHashCode() : 0);
            }

            #endregion
        }
    }

}

/*
 * Connects one data item of type T to a set of WinForms control bindings. Each Bind method wraps a
 * control and two delegates in a binding typed for that control and stores it. Once bindings are
 * added, Initialize checks that no control is written by two bindings and then initializes each
 * binding. Assigning CurrentItem pushes the item to every binding and raises CurrentItemChanged.
 * UpdateControlValuesForProperty refreshes only the bindings that use a given member, and
 * OnControlUpdated carries a control's edit back to the item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.GUI.RowProviderStrategies
{
	public class FogDataItemControlMediator<T> : IDisposable where T : class
	{

		#region Init
		~FogDataItemControlMediator()
		{
			Dispose(false);
		}

		/// <summary>
		/// Performs necessary actions to initialize control bindings
		/// </summary>
		public void Initialize()
		{
			// Bindings added after this call are neither validated nor initialized here.
			Validate();

			foreach (var bI in m_controlBindings)
				bI.Initialize();
		}

		/// <summary>
		/// Only bindings whose IsAffectingControlValue is true are checked, and every binding must
		/// implement IFogControlBindingImpl or Cast throws. For example, if two such bindings both
		/// list a control named txtName, the second one throws InvalidOperationException. A binding
		/// on the same control with IsAffectingControlValue false is allowed.
		/// </summary>
		private void Validate()
		{
			HashSet<string> usedControlNames = new HashSet<string>();
			foreach (var bI in m_controlBindings.Cast<IFogControlBindingImpl>().Where(b => b.IsAffectingControlValue))
				foreach (string controlName in bI.ControlNames)
					if (usedControlNames.Contains(controlName))
						throw new InvalidOperationException("It is not allowed to add two bindings for one control (can cause overflow if they provide different values)" + Environment.NewLine + string.Format("Failure for control {0}", controlName));
					else
						usedControlNames.Add(controlName);
		}
		#endregion

		/// <summary>
		/// Passed data item
		/// </summary>
		T m_currentItem;
		/// <summary>
		/// Setting this property, even to the same item or to null, pushes the value to every
		/// binding first. CurrentItemChanged is raised only after each binding's OnItemChanged has
		/// returned.
		/// </summary>
		public T CurrentItem
		{
			get { return m_currentItem; }
			set
			{
				m_currentItem = value;
				TransferItemToBindings();
				OnCurrentItemChanged();
			}
		}

		public event EventHandler CurrentItemChanged;
		private void OnCurrentItemChanged()
		{
			// Copying the delegate to a local means a handler removed between the null check and
			// the call cannot cause a null reference.
			var tempEvent = CurrentItemChanged;
			if (tempEvent != null)
				tempEvent(this, EventArgs.Empty);
		}

		/// <summary>
		/// Sends the current item, null included, to every binding again, for example after the
		/// item was changed outside the controls.
		/// </summary>
		public void UpdateControlValues()
		{
			TransferItemToBindings();
		}

		/// <summary>
		/// Unlike UpdateControlValues, this does nothing when there is no item. It also skips
		/// bindings that do not implement IFogControlBindingImpl or do not list propertyName among
		/// their ItemMemberNames.
		/// </summary>
		public void UpdateControlValuesForProperty(string propertyName)
		{
			if (CurrentItem == null)
				return;

			foreach (var bI in m_controlBindings)
			{
				var bIImpl = bI as IFogControlBindingImpl;
				if (bIImpl != null && bIImpl.ItemMemberNames.Contains(propertyName))
					bI.OnItemPropertyChanged(CurrentItem);
			}
		}

		#region Bindings
		/// <summary>
		/// Bindings are initialized, notified and disposed in the order they were added.
		/// </summary>
		private readonly List<IFogControlBinding<T>> m_controlBindings = new List<IFogControlBinding<T>>();

		private void TransferItemToBindings()
		{
			foreach (var bI in m_controlBindings)
				bI.OnItemChanged(CurrentItem);
		}

		/// <summary>
		/// Each typed Bind method passes both delegates unchanged to a binding suited to the
		/// control type. The overloads that take a noItemValue also set the binding's DefaultValue.
		/// </summary>
		public void BindDomainComboboxToProperty(FOGDomainControl control, Action<FOGDomainControl, T> controlSetter, Action<FOGDomainControl, T> controlGetter)
		{
			Bind(new FogDomainComboboxBinding<T>(control) { ControlSetter = controlSetter, ControlGetter = controlGetter });
		}

		public void BindKeyValueComboboxToProperty(FOGKeyValueCombobox control, Action<FOGKeyValueCombobox,T> controlSetter, Action<FOGKeyValueCombobox, T> controlGetter)
		{
			Bind(new FogKeyValueComboboxBinding<T>(control) { ControlSetter = controlSetter, ControlGetter = controlGetter });
		}

		public void BindComboboxToProperty(ComboBox control, Action<ComboBox,T> controlSetter, Action<ComboBox, T> controlGetter)
		{
			Bind(new FogComboboxBinding<T>(control) { ControlSetter = controlSetter, ControlGetter = controlGetter});
		}

		public void BindTableFieldComboboxToProperty(FOGTableFieldControl control, Action<FOGTableFieldControl, T> controlSetter, Action<FOGTableFieldControl, T> controlGetter)
		{
			Bind(new FogTableFieldControlBinding<T>(control) { ControlSetter = controlSetter, ControlGetter = controlGetter });
		}

		public void BindDateTimeControlToProperty(DateTimePicker control, Action<DateTimePicker,T> controlSetter, Action<DateTimePicker, T> controlGetter)
		{
			Bind(new FogDateTimePickerBinding<T>(control) { ControlSetter = controlSetter, ControlGetter = controlGetter });
		}

		public void BindNumericControlToProperty(FogNumericControl control, Action<FogNumericControl,T> controlSetter, Action<FogNumericControl, T> controlGetter, double noItemValue)
		{
			Bind(new FogNumericControlBinding<T>(control) { ControlSetter = controlSetter, ControlGetter = controlGetter, DefaultValue = noItemValue});
		}

		public void BindNumericControlToProperty(FogNumericControl control, Action<FogNumericControl, T> controlSetter, Action<FogNumericControl, T> controlGetter)
		{
			Bind(new FogNumericControlBinding<T>(control) { ControlSetter = controlSetter, ControlGetter = controlGetter });
		}

		public void BindTextBoxToProperty(TextBox control, Action<TextBox,T> controlSetter, Action<TextBox,T> controlGetter)
		{
			Bind(new FogTextBoxBinding<T>(control) { ControlSetter = controlSetter, ControlGetter = controlGetter });
		}

		public void BindTextBoxToProperty(Common.Controls.FilePathControl control, Action<Common.Controls.FilePathControl, T> controlSetter, Action<Common.Controls.FilePathControl, T> controlGetter)
		{
			Bind(new FogFilePathControlBinding<T>(control) { ControlSetter = controlSetter, ControlGetter = controlGetter });
		}

		public void BindTextBoxToProperty(Common.Controls.FolderPathControl control, Action<Common.Controls.FolderPathControl,T> controlSetter, Action<Common.Controls.FolderPathControl, T> controlGetter)
		{
			Bind(new FogFolderPathControlBinding<T>(control) { ControlSetter = controlSetter, ControlGetter = controlGetter });
		}

		public void BindTextBoxToProperty(TextBox control, Action<TextBox,T> controlSetter, Action<TextBox,T> controlGetter, string noItemValue)
		{
			Bind(new FogTextBoxBinding<T>(control) { ControlSetter = controlSetter, ControlGetter = controlGetter, DefaultValue = noItemValue});
		}

		public void BindTextBoxToProperty(TextBox control, Action<TextBox,T> controlSetter, Action<TextBox,T> controlGetter, System.Linq.Expressions.Expression<Func<T, object>> initMemberExpression)
		{
			Bind(new FogTextBoxBinding<T>(control) { ControlSetter = controlSetter, ControlGetter = controlGetter, ItemMemberExpression = initMemberExpression});
		}

		public void BindCheckBoxToProperty(CheckBox control, Action<CheckBox,T> controlSetter, Action<CheckBox,T> controlGetter, bool noItemValue)
		{
			Bind(new FogCheckBoxBinding<T>(control) { ControlSetter = controlSetter, ControlGetter = controlGetter, DefaultValue = noItemValue});
		}

		public void BindCheckBoxToProperty(CheckBox control, Action<CheckBox,T> controlSetter, Action<CheckBox,T> controlGetter)
		{
			Bind(new FogCheckBoxBinding<T>(control) { ControlSetter = controlSetter, ControlGetter = controlGetter });
		}

		/// <summary>
		/// The array overload sets ItemMemberExpressions on the binding, while the
		/// single-expression overload below sets ItemMemberExpression.
		/// </summary>
		public void BindCheckBoxToProperty(CheckBox control, Action<CheckBox, T> controlSetter, Action<CheckBox,T> controlGetter, System.Linq.Expressions.Expression<Func<T, object>>[] initMemberExpressions)
		{
			Bind(new FogCheckBoxBinding<T>(control) { ControlSetter = controlSetter, ControlGetter = controlGetter, ItemMemberExpressions = initMemberExpressions });
		}

		public void BindCheckBoxToProperty(CheckBox control, Action<CheckBox, T> controlSetter, Action<CheckBox, T> controlGetter, System.Linq.Expressions.Expression<Func<T, object>> initMemberExpression)
		{
			Bind(new FogCheckBoxBinding<T>(control) { ControlSetter = controlSetter, ControlGetter = controlGetter, ItemMemberExpression = initMemberExpression });
		}

		public void BindScrollerToProperty(TrackBar control, Action<TrackBar,T> controlSetter, Action<TrackBar,T> controlGetter)
		{
			Bind(new FogScrollerBinding<T>(control) { ControlSetter = controlSetter, ControlGetter = controlGetter });
		}

		/// <summary>
		/// Adds the binding without any check. Two bindings for one control are caught only later,
		/// by Validate during Initialize.
		/// </summary>
		public void Bind(IFogControlBinding<T> binding)
		{
			m_controlBindings.Add(binding);
		}

		/// <summary>
		/// Data flows from control to item here: each binding whose DependsOnControl returns true
		/// for the control calls UpdateItemByControl. The cast inside Where requires every binding
		/// to implement IFogControlBindingImpl.
		/// </summary>
		public void OnControlUpdated(Control control)
		{
			foreach (var b in m_controlBindings.Where(b => ((IFogControlBindingImpl)b).DependsOnControl(control)).OfType<IFogControlBindingImpl>())
				b.UpdateItemByControl();
		}
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Bindings are disposed before the list is cleared. CurrentItem is then set to null, which
		/// notifies no bindings but still raises CurrentItemChanged. The finalizer path does
		/// nothing.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (var b in m_controlBindings)
					b.Dispose();

				GC.SuppressFinalize(this);

				m_controlBindings.Clear();
				CurrentItem = null;
			}
		}
		#endregion
	}
}

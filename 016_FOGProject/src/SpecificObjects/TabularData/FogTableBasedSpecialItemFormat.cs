/*
 * Base for table layouts of table-based items. Subclasses register their columns with AddColumn
 * and implement typed value access and parse-rule creation. The explicit
 * IFogSpecialObjectTableLayout members accept the general object type, cast it with
 * AssignToNativeType, and forward the call to the abstract typed methods. Pasted rows are split
 * into tokens and passed to parse rules that are created once, on first use, and reused
 * afterwards.
 */
using System;
using System.Collections.Generic;
using FOG.Interfaces;
using FOG.Common;

namespace FOG.Project.SpecificObjects.TabularData
{
	/// <summary>
	/// Формат значений со строковыми данными.
	/// </summary>
	public abstract class FogTableBasedSpecialItemFormat : IFogSpecialObjectTableLayout
	{
		/// <summary>
		/// Список описателей колонок таблицы.
		/// </summary>
		private readonly List<IFogSpecialObjectTableColumn> m_columns = new List<IFogSpecialObjectTableColumn>();

		/// <summary>
		/// Stays null until ParseRulesForExternalPaste first needs it.
		/// </summary>
		private IParseRulesForExternalPaste m_parseRulesForExternalPaste;

		#region .ctor
		protected FogTableBasedSpecialItemFormat()
		{

		}
		#endregion

		public abstract object GetValue(IFogTableBasedSpecialItem tabularItem, int index, IFogSpecialObjectTableColumn column);
		public abstract void SetValue(IFogTableBasedSpecialItem tabularItem, int index, IFogSpecialObjectTableColumn column, object value);
		public abstract bool ContainsInterconnectedValues { get; }
		protected abstract IParseRulesForExternalPaste CreateParseRulesForExternalPaste();

		/// <summary>
		/// Columns come back from Columns in the order they were added, and duplicates are not
		/// filtered.
		/// </summary>
		protected void AddColumn(IFogSpecialObjectTableColumn column)
		{
			m_columns.Add(column);
		}

		#region IFogSpecialObjectTableLayout Members

		public IEnumerable<IFogSpecialObjectTableColumn> Columns
		{
			get { return m_columns; }
		}

		/// <summary>
		/// Reads the current value through the same explicit GetValue path and reports true when
		/// CommonUtils.AreObjectsEqual says the old and new values differ.
		/// </summary>
		bool IFogSpecialObjectTableLayout.IsNewValue(IFogTableBasedSpecialObject specialObject, int index,
													  IFogSpecialObjectTableColumn column, object value)
		{
			var oldValue = ((IFogSpecialObjectTableLayout)this).GetValue(specialObject, index, column);
			return (!CommonUtils.AreObjectsEqual(oldValue, value));
		}

		object IFogSpecialObjectTableLayout.GetValue(IFogTableBasedSpecialObject specialObject, int index,
													   IFogSpecialObjectTableColumn column)
		{
			var tabularItem = AssignToNativeType(specialObject);
			return GetValue(tabularItem, index, column);
		}

		void IFogSpecialObjectTableLayout.SetValue(IFogTableBasedSpecialObject specialObject, int index,
													IFogSpecialObjectTableColumn column, object value)
		{
			var tabularItem = AssignToNativeType(specialObject);
			SetValue(tabularItem, index, column, value);
		}

		bool IFogSpecialObjectTableLayout.TryUpdateRowWithParsedValues(IFogTableBasedSpecialObject specialObject, IFogSpecialTablePoint point, string rowAsString)
		{
			var tabularItem = AssignToNativeType(specialObject);
			// Tabs and spaces both separate tokens, and runs of separators give no empty tokens.
			// For example, "1.5\t  2" becomes ["1.5","2"]. A blank row therefore gives no tokens,
			// and the method returns false without consulting the parse rules.
			string[] tempRowStringElements = rowAsString.Split(new[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (tempRowStringElements.Length == 0)
			{
				return false;
			}
			return (ParseRulesForExternalPaste.TryUpdateRowWithParsedValues(tabularItem, point, tempRowStringElements));
		}

		#endregion

		#region Private methods

		private IParseRulesForExternalPaste ParseRulesForExternalPaste
		{
			get
			{
				if (m_parseRulesForExternalPaste == null)
				{
					// Creation is deferred to the subclass factory and happens only once per
					// format instance.
					m_parseRulesForExternalPaste = CreateParseRulesForExternalPaste();
				}
				return m_parseRulesForExternalPaste;
			}
		}

		private IFogTableBasedSpecialItem AssignToNativeType(IFogTableBasedSpecialObject specialObject)
		{
			// Any object that does not implement IFogTableBasedSpecialItem causes an
			// ArgumentException before the typed methods run.
			if (!(specialObject is IFogTableBasedSpecialItem))
			{
				throw new ArgumentException("Parameter must implement IHe7TabularDataItem", "specialObject");
			}
			return (IFogTableBasedSpecialItem)specialObject;
		}

		#endregion

		public string UnitX { get; protected set; }
		public string UnitY { get; protected set; }
	}
}

using System.Linq;
using System.Collections.Generic;

using FOG.Interfaces;

namespace FOG.Project
{
	/// <summary>
	/// Contains special values for the different fields
	/// </summary>
	/// <typeparam name="T">The field data type.</typeparam>
	public class SpecialFieldValue<T> : SpecialFieldValueBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SpecialFieldValue&lt;T&gt;" /> class.
		/// </summary>
		/// <param name="defaultValue">The default value.</param>
		public SpecialFieldValue(T defaultValue) : this(defaultValue, SpecialFieldValueType.Simple)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="SpecialFieldValue&lt;T&gt;" /> class.
		/// </summary>
		/// <param name="defaultValue">The default value.</param>
		/// <param name="fieldValueType">Type of the field value.</param>
		public SpecialFieldValue(T defaultValue, SpecialFieldValueType fieldValueType) : base(fieldValueType)
		{
			// The default is stored as it is given and is not checked with ValidateValue.
			DefaultValue = defaultValue;
		}

		#region ISpecialFieldValue<T> Members

		/// <summary>
		/// Gets or sets the default field value.
		/// </summary>
		public override object DefaultValue { get; protected set; }

		/// <summary>
		/// Tries to convert the specified value to field valid type.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <param name="resultValue">The result value.</param>
		/// <returns><c>true</c> if conversion was succesfull, otherwise <c>false</c>.</returns>
		public override bool TryConvert(object value, out object resultValue)
		{
			try
			{
				// A failed conversion is caught and reported as false with a null result. For
				// example, "abc" to int fails. A null value converts only when T is a reference
				// type.
				resultValue = System.Convert.ChangeType(value, typeof(T));
				return true;
			}
			catch
			{ }
			resultValue = null;
			return false;
		}

		/// <summary>
		/// Determines whether the specified value fits field type specific.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns><c>true</c> if value is valid, otherwise <c>false</c>.</returns>
		public override bool ValidateValue(object value)
		{
			// This is an exact type test with no conversion. A boxed int 5 fails when T is double,
			// and null always fails.
			return value is T;
		}
		#endregion
	}


	/// <summary>
	/// Special field value for field with default interval.
	/// </summary>
	/// <typeparam name="T">The field data type. Must be IComparable!!!</typeparam>
	public sealed class DefaultInterval<T> : SpecialFieldValue<T> where T : System.IComparable
	{
		private readonly T m_minValue;
		private readonly T m_maxValue;

		/// <summary>
		/// Initializes a new instance of the <see cref="DefaultInterval&lt;T&gt;"/> class.
		/// </summary>
		/// <param name="minValue">The minimum value of the interval.</param>
		/// <param name="maxValue">The maximum value of the interval.</param>
		/// <param name="defaultValue">The default value.</param>
		public DefaultInterval(T minValue, T maxValue, T defaultValue) : base(defaultValue, SpecialFieldValueType.Interval)
		{
			m_minValue = minValue;
			m_maxValue = maxValue;
		}

		/// <summary>
		/// Determines whether the specified value lies within the interval.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns><c>true</c> if the specified value lies within the interval, otherwise <c>false</c>.</returns>
		public override bool ValidateValue(object value)
		{
			// Values that are not T are rejected before CompareTo is called. A CompareTo that
			// throws counts as outside the interval.
			if (!(value is T)) { return false; }
			bool result;
			try
			{
				// Both bounds are inclusive, so the interval 1..10 accepts both 1 and 10. If the
				// minimum is greater than the maximum, no value passes.
				result = m_minValue.CompareTo(value) <= 0 && m_maxValue.CompareTo(value) >= 0;
			}
			catch
			{
				result = false;
			}
			return result;
		}
	}


	/// <summary>
	/// Default list for the field.
	/// </summary>
	/// <typeparam name="T">The field data type.</typeparam>
	public sealed class DefaultList<T> : SpecialFieldValue<T>, IDefaultList
	{
		private readonly List<T> m_list;

		/// <summary>
		/// Initializes a new instance of the <see cref="DefaultList&lt;T&gt;" /> class.
		/// </summary>
		/// <param name="list">The list of values available for this field.</param>
		/// <param name="defaultValueIndex">Index of the default value.</param>
		public DefaultList(List<T> list, int defaultValueIndex) : base(list[defaultValueIndex], SpecialFieldValueType.List)
		{
			// The list is kept by reference, so later changes to the caller's list change the
			// allowed values. An out-of-range defaultValueIndex has already thrown in the base
			// call.
			m_list = list;
		}

		/// <summary>
		/// Tries to convert the specified value to field valid type.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <param name="resultValue">The result value.</param>
		/// <returns><c>true</c> if conversion was succesfull, otherwise <c>false</c>.</returns>
		public override bool TryConvert(object value, out object resultValue)
		{
			try
			{
				// Displayed values are compared by their underlying Value. The value is converted
				// to T only when T is not itself a displayed value. The first match returns the
				// list item itself, not the converted input.
				var comparedValue = value is IDisplayedValue ? ((IDisplayedValue)value).Value : value;
				comparedValue = !typeof(IDisplayedValue).IsAssignableFrom(typeof(T)) ? System.Convert.ChangeType(comparedValue, typeof(T)) : comparedValue;
				foreach (var item in m_list)
				{
					var itemValue = item is IDisplayedValue ? ((IDisplayedValue)item).Value : item;
					if (object.Equals(itemValue, comparedValue))
					{
						resultValue = item;
						return true;
					}
				}
			}
			catch { }
			resultValue = null;
			return false;
		}

		/// <summary>
		/// Determines whether the specified value is in the list of available values.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns><c>true</c> if the value is in the list, otherwise <c>false</c>.</returns>
		public override bool ValidateValue(object value)
		{
			// Unlike TryConvert, this compares whole items without unwrapping displayed values.
			return m_list.Any(item => object.Equals(item, value));
		}

		/// <summary>
		/// Gets the list of values.
		/// </summary>
		public System.Collections.IList List { get { return m_list; } }
	}
}

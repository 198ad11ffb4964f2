using System;
using System.Collections.Generic;
using System.Reflection;

namespace Evdania.Business.Framework
{
    /// <summary>
    /// Orders items of T by one property, looked up by name through reflection on every comparison.
    /// The sort direction is fixed at construction.
    /// </summary>
    public class PropertyComparer<T>
        // Abgeleitet von der generischen Comparer-Klasse, um bei der Implementation
        // eine starke Typisierung zu erhalten.
        : Comparer<T>
    {

        // Feld, das die Sortierreihenfolge angibt.
        private System.ComponentModel.ListSortDirection sortDirection;

        // PropertyDescriptor zum Ausführen des Vergleichs.
        private System.ComponentModel.PropertyDescriptor sortProperty;

        // Konstruktor, der die Sortierreihenfolge und die Eigenschaft erhält.
        public PropertyComparer(System.ComponentModel.PropertyDescriptor prop,
            System.ComponentModel.ListSortDirection direction)
        {
            this.sortDirection = direction;
            this.sortProperty = prop;
        }

        /// <summary>
        /// Helper-Methode, die den Wert der zu vergleichenden Eigenschaft abruft.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="property"></param>
        /// <returns></returns>
        private object GetPropertyValue(T value, string property)
        {
            // den Wert der Eigenschaft zurückgeben
            PropertyInfo pi = value.GetType().GetProperty(property);
            return pi.GetValue(value, null);
        }

        /// <summary>
        /// Implementation der Compare-Methode. Der Compare führt eine Eingruppierung
        /// in der Reihenfolge KLEINER = -1, GLEICH = 0, GRÖSSER = 1 vor.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public override int Compare(T x, T y)
        {
            // Only the descriptor's Name is used. The property is resolved on each item's runtime
            // type, so an item of a derived type is read through its own property of that name.
            object xValue = GetPropertyValue(x, sortProperty.Name);
            object yValue = GetPropertyValue(y, sortProperty.Name);

            if (sortDirection == System.ComponentModel.ListSortDirection.Ascending)
            {
                return CompareAscending(xValue, yValue);
            }
            else
            {
                return CompareDescending(xValue, yValue);
            }
        }

        // Helper-Methoden zur Eigenschaft.
        public bool Equals(T x, T y)
        {
            return x.Equals(y);
        }

        public int GetHashCode(T obj)
        {
            return obj.GetHashCode();
        }

        // Helper-Methoden, die die aufsteigende 
        // und absteigende Sortierung anwenden.
        private int CompareAscending(object x, object y)
        {
            int result;
            // A null value is never IComparable, so a null x always takes the else branch. There
            // null counts as an empty string: null against "" gives 0.
            if (x is IComparable)
            {
                result = (x as IComparable).CompareTo(y);
            }
            else
            {
                if (x == null)
                {
                    x = "";
                }
                if (y == null)
                {
                    y = "";
                }
                if (x.Equals(y))
                {
                    result = 0;
                }
                else
                {
                    // Values that are not comparable are ordered by their ToString text.
                    result = x.ToString().CompareTo(y.ToString());
                }
            }
            return result;
        }

        /// <summary>
        /// Negating the ascending result keeps equal values at 0.
        /// </summary>
        private int CompareDescending(object x, object y)
        {
            // die Reihenfolge eines absteigenden Vergleichs wird umgekehrt
            return CompareAscending(x, y) * -1;
        }
    }
}

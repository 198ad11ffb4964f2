using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;


using System.Security.Principal;

using Microsoft.Win32;

using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.Geodatabase;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Linq;
using FOG.Common.Utilities;

namespace FOG.Common
{
    /// <summary>
    /// Holds only static helpers. All message boxes go through the single m_messageVisualizer
    /// instance, so replacing it changes how every message helper shows.
    /// </summary>
    public sealed class CommonUtils
    {
        /// <summary>
        /// Type.Missing is what COM methods expect for an omitted optional argument.
        /// </summary>
        public static object Missing = Type.Missing;

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error read the failure code, but ActivateWindow
        /// ignores the return value.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern Int32 SetForegroundWindow(System.IntPtr hWnd);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern System.IntPtr GetForegroundWindow();

        /// <summary>
        /// Stable sorts a list in place, making use of the given comparer for comparisons.
        /// The original Lists<T> implementation of Sort() doesn't preserve the order of elements that have an equal weight.
        /// </summary>
        public static void StableSortInPlace<T>(IList<T> list, IComparer<T> comparer)
        {
            // All arguments are checked before any item moves, so a rejected call leaves the list
            // untouched.
            if (list == null)
                throw new ArgumentNullException("list");
            if (comparer == null)
                throw new ArgumentNullException("comparer");
            if (list.IsReadOnly)
                throw new ArgumentException("The list may not be read only.", "list");

            // Keep the original index of every item and use it when two items
            // compare equal, so that the sort is stable.

            int[] indices = new int[list.Count];
            // indices[i] holds the original position of the item now at i. Every move of a list
            // item moves its entry here too, so ties are broken by original position. Example:
            // equal items from positions 3 and 7 stay in that order.
            for (int i = 0; i < indices.Length; ++i)
                indices[i] = i;

            // Non-recursive quicksort: the larger of the two partitions is pushed to these stacks
            // while the smaller one is sorted first, which keeps the stack depth logarithmic.
            int[] lengthStack = new int[32];
            // lengthStack holds the left bound and depthStack the right bound of each pending
            // range. Only the smaller side is continued, so each push at least halves the working
            // range, and 32 entries cover any int-sized list.
            int[] depthStack = new int[32];

            int arrayStackPos = 0;
            int left, right;
            left = 0;
            // An empty list gives right = -1, and a single item gives right = left. Both fall into
            // the final branch and leave at once.
            right = list.Count - 1;

            while (true)
            {
                // For a two-item range a direct compare and swap is enough.
                if (right == left + 1)
                {
                    // we only have two items left to compare
                    var i1 = list[left];
                    var i2 = list[right];
                    var iIndex1 = indices[left];
                    var iIndex2 = indices[right];

                    int comparison = comparer.Compare(i1, i2);
                    if (comparison > 0 || (comparison == 0 && iIndex1 > iIndex2))
                    {
                        list[right] = i1;
                        indices[right] = iIndex1;
                        list[left] = i2;
                        indices[left] = iIndex2;
                    }
                    // left = right marks the range finished, so the next pass pops the stack.
                    left = right;
                }
                else if (left < right)
                {
                    // first we sort the left, middle and right items in the array
                    // we do this because we further down don't have to check that we
                    // don't "fall off" the end of the array when we increment and decrement
                    // the left/right pointers in the array. The middle value is going to be
                    // our pivot. 
                    int middle = left + (right - left) / 2;

                    // The three candidates are ordered in locals and only written back below. This
                    // keeps list and indices in step.
                    var item1 = list[left];
                    var item2 = list[middle];
                    var item3 = list[right];
                    var cleft = indices[left];
                    var cmiddle = indices[middle];
                    var cright = indices[right];

                    int comparison = comparer.Compare(item1, item2);

                    T temp;
                    int ctemp;
                    // Every comparison falls back to the original index on a tie. No two elements
                    // are ever equal, so the order is total and the result is stable.
                    if (comparison > 0 || (comparison == 0 && cleft > cmiddle))
                    {
                        temp = item1;
                        item1 = item2;
                        item2 = temp;

                        ctemp = cleft;
                        cleft = cmiddle;
                        cmiddle = ctemp;
                    }

                    // Here item1 is at most item2. If item1 is after item3, the order is item3,
                    // item1, item2 and all three rotate. Otherwise only item2 and item3 may need
                    // swapping.
                    comparison = comparer.Compare(item1, item3);
                    if (comparison > 0 || (comparison == 0 && cleft > cright))
                    {
                        temp = item3;
                        item3 = item2;
                        item2 = item1;
                        item1 = temp;

                        ctemp = cright;
                        cright = cmiddle;
                        cmiddle = cleft;
                        cleft = ctemp;
                    }
                    else
                    {
                        comparison = comparer.Compare(item2, item3);

                        if (comparison > 0 || (comparison == 0 && cmiddle > cright))
                        {
                            temp = item2;
                            item2 = item3;
                            item3 = temp;

                            ctemp = cmiddle;
                            cmiddle = cright;
                            cright = ctemp;
                        }
                    }

                    if (left == right - 2)
                    {
                        // Three items: they are already sorted in left, middle, right order.
                        list[left] = item1;
                        list[middle] = item2;
                        list[right] = item3;

                        indices[left] = cleft;
                        indices[middle] = cmiddle;
                        indices[right] = cright;
                        left = right;
                        continue;
                    }

                    // Put the pivot at the right end of the range while partitioning.
                    list[left] = item1;
                    indices[left] = cleft;

                    // The largest of the three goes to middle, so the left scan stops there at the
                    // latest. The smallest, at left, stops the right scan.
                    list[middle] = item3;
                    indices[middle] = cright;

                    T pivot = item2;
                    list[right] = pivot;
                    int cPivot = cmiddle;
                    indices[right] = cPivot;

                    // markers moving in from left and right
                    int leftMark = left;
                    int rightMark = right;

                    // Simply enough, while both of these markers haven't crossed each other, 
                    // we do the same trick as in the original quicksort, e.g. seek until
                    // we find an element that is on the wrong side of the pivot, swap, and 
                    // continue the search.
                    while (true)
                    {
                        // leftMark starts at left, so the first item examined is left + 1.
                        leftMark++;
                        var currentLeftMarkItem = list[leftMark];
                        int currentLeftMarkIndex = indices[leftMark];

                        int leftOfPivotComparison = comparer.Compare(currentLeftMarkItem, pivot);
                        // An item equal to the pivot stays on the left only if it came earlier in
                        // the original list.
                        if (leftOfPivotComparison < 0 || (leftOfPivotComparison == 0 && currentLeftMarkIndex < cPivot))
                            continue;

                        T currentRightMarkItem;
                        int currentRightMarkIndex;
                        int rightOfPivotComparison;
                        do
                        {
                            rightMark--;
                            currentRightMarkItem = list[rightMark];
                            currentRightMarkIndex = indices[rightMark];

                            rightOfPivotComparison = comparer.Compare(currentRightMarkItem, pivot);
                        }
                        while (rightOfPivotComparison > 0 || (rightOfPivotComparison == 0 && currentRightMarkIndex > cPivot));

                        // The markers have crossed. Everything before leftMark belongs before the
                        // pivot, and everything after rightMark belongs after it.
                        if (rightMark < leftMark)
                            break;

                        // Swap the items found as being on the wrong side of the pivot 
                        list[leftMark] = currentRightMarkItem;
                        list[rightMark] = currentLeftMarkItem;
                        indices[leftMark] = currentRightMarkIndex;
                        indices[rightMark] = currentLeftMarkIndex;
                    }

                    // Move the pivot item to its final position
                    list[right] = list[leftMark];
                    indices[right] = indices[leftMark];
                    list[leftMark] = pivot;
                    indices[leftMark] = cPivot;
                    // The pivot at leftMark - 1 is now final. left..rightMark and leftMark..right
                    // are the two ranges still unsorted.
                    leftMark++;

                    // Push the largest range to the stack and continue with the smaller one
                    if (rightMark - left > right - leftMark)
                    {
                        lengthStack[arrayStackPos] = left;
                        depthStack[arrayStackPos] = rightMark;
                        left = leftMark;
                    }
                    else
                    {
                        lengthStack[arrayStackPos] = leftMark;
                        depthStack[arrayStackPos] = right;
                        right = rightMark;
                    }
                    arrayStackPos++;
                }
                else
                {
                    // this means left >= right, which means that 
                    // only 1 element is being sorted, or that the range is sorted,
                    // so we can take a step back in our range pointer stacks.

                    if (arrayStackPos == 0)
                        break;

                    arrayStackPos--;

                    left = lengthStack[arrayStackPos];
                    right = depthStack[arrayStackPos];
                }
            }
        }

        /// <summary>
        /// Compares two fonts
        /// </summary>
        /// <param name="font1">First font</param>
        /// <param name="font2">Second font</param>
        public static bool Equals(Font font1, Font font2)
        {
            // Two nulls are equal. Exactly one null is unequal, which also keeps font1.Equals from
            // running on null. Calls with two Font arguments bind to this overload, not to
            // object.Equals(object, object).
            if (font1 == null && font2 == null)
                return true;

            if (((font1 == null) && !(font2 == null)) || !(font1 == null) && (font2 == null))
                return false;

            return font1.Equals(font2);
        }

        /// <summary>
        /// Checks the values of the object on equality, taking in consideration 
        /// some special features like double ~= one another withing some eplsilon etc.
        /// </summary>
        /// <param name="obj1">First value to be checked on equality</param>
        /// <param name="obj2">Second value to be checked on equality</param>
        public static bool AreObjectsEqual(Object obj1, Object obj2)
        {
            // DBNull is folded into null, so a database null equals a CLR null.
            if (obj1 != null && Convert.IsDBNull(obj1))
                obj1 = null;
            if (obj2 != null && Convert.IsDBNull(obj2))
                obj2 = null;

            if (obj1 == null && obj2 == null)
                return true;
            if ((obj1 == null && obj2 != null) || (obj1 != null && obj2 == null))
                return false;
            // Values of the same type return here. The numeric path below lets different numeric
            // types match, e.g. int 5 and double 5.0.
            if (obj1.Equals(obj2))
                return true;

            // Strings, booleans, chars and dates reach false unless Equals matched.
            if (obj1 is IConvertible && obj2 is IConvertible)
            {
                TypeCode typeCode1 = ((IConvertible)obj1).GetTypeCode();
                TypeCode typeCode2 = ((IConvertible)obj2).GetTypeCode();

                if (IsNumericTypeCode(typeCode1) && IsNumericTypeCode(typeCode2))
                {
                    double val1 = ((IConvertible)obj1).ToDouble(CultureInfo.CurrentCulture.NumberFormat);
                    double val2 = ((IConvertible)obj2).ToDouble(CultureInfo.CurrentCulture.NumberFormat);

                    return Math.Abs(val1 - val2) < double.Epsilon;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks the values of the object on approximate equality, numbers rounded to 5 decimal places.
        /// </summary>
        /// <param name="obj1">First value to be checked on equality</param>
        /// <param name="obj2">Second value to be checked on equality</param>
        public static bool AreObjectsApproximatelyEqual(Object obj1, Object obj2)
        {
            if (obj1 != null && Convert.IsDBNull(obj1))
                obj1 = null;
            if (obj2 != null && Convert.IsDBNull(obj2))
                obj2 = null;

            if (obj1 == null && obj2 == null)
                return true;
            if ((obj1 == null && obj2 != null) || (obj1 != null && obj2 == null))
                return false;
            if (obj1.Equals(obj2))
                return true;

            if (obj1 is IConvertible && obj2 is IConvertible)
            {
                TypeCode typeCode1 = ((IConvertible)obj1).GetTypeCode();
                TypeCode typeCode2 = ((IConvertible)obj2).GetTypeCode();

                if (IsNumericTypeCode(typeCode1) && IsNumericTypeCode(typeCode2))
                {
                    double val1 = ((IConvertible)obj1).ToDouble(CultureInfo.CurrentCulture.NumberFormat);
                    double val2 = ((IConvertible)obj2).ToDouble(CultureInfo.CurrentCulture.NumberFormat);

                    // Example: 1.000004 and 1.0 both round to 1.00000 and are equal. 1.000006
                    // rounds to 1.00001 and is not.
                    return Math.Round(val1, 5) == Math.Round(val2, 5); // weak equality to 5 decimal places
                }
            }
            return false;
        }

        /// <summary>
        /// Byte and SByte count as numeric. UInt16, UInt32, UInt64, Char and Boolean do not.
        /// </summary>
        public static bool IsNumericTypeCode(TypeCode typeCode)
        {
            switch (typeCode)
            {
                case TypeCode.Double:
                case TypeCode.Single:
                case TypeCode.Decimal:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                case TypeCode.SByte:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Indicates whether the specified values are equal for strict comparison rules(with given precision).
        /// </summary>
        /// <param name="value1">A value to compare to value2.</param>
        /// <param name="value2">A value to compare to value1.</param>
        /// <returns>Returns true if the specified values are equal; otherwise, false.</returns>
        public static bool AreValuesStrictEqualWithPrecision(double value1, double value2, int precision)
        {
            // Example with precision 2: 1.004 and 0.996 both round to 1.00 and are equal.
            // Math.Round rounds a midpoint to the even digit by default.
            return Math.Round(value1, precision) == Math.Round(value2, precision);
        }

        /// <summary>
        /// Indicates whether the specified values are equal for weak comparison rules(with given precision)
        /// </summary>
        /// <param name="value1">A value to compare to value2.</param>
        /// <param name="value2">A value to compare to value1.</param>
        /// <returns>Returns true if the specified values are equal; otherwise, false.</returns>
        public static bool AreValuesWeakEqualWithPrecision(double value1, double value2, int precision)
        {
            // precision is an absolute tolerance in the values' own units, not a count of
            // decimals. With 1, the values 2.0 and 2.9 are equal, and with 0 no pair is.
            return Math.Abs(value1 - value2) < precision;
        }

        /// <summary>
        /// Indicates whether the specified value is Database NULL value.
        /// </summary>
        /// <param name="obj">Specifies a value.</param>
        /// <returns>True if the specified value is null or DBNull; otherwise, false.</returns>
        public static bool IsNull(object obj)
        {
            return obj == null || Convert.IsDBNull(obj);
        }

        /// <summary>
        /// Generates a new guid and returns this as a string
        /// </summary>
        /// <returns>A string representation of the new guid</returns>
        public static string CreateGUID()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Replaces norwegian signs with legal values
        /// </summary>
        /// <param name="text">String with values that needs to be replaced</param>
        public static string ReplaceNorwegianLetters(string text)
        {
            // Å and å become two letters, so the result can be longer than the input. A null text
            // throws.
            return text.Replace("Ø", "O").Replace("ø", "o").Replace("Å", "AA").Replace("å", "aa").Replace("Æ", "AE").Replace("æ", "ae");
        }

        public static double ConvertUnit(double value, esriUnits oldUnit, esriUnits newUnit)
        {
            // The converter is a COM object created for each call and released before returning.
            IUnitConverter unitConverter = new UnitConverterClass();
            double result = unitConverter.ConvertUnits(value, oldUnit, newUnit);
            ReleaseComObject(unitConverter);

            return result;
        }

        public static double ConvertMetersToSpatialReferenceUnits(double meters, ISpatialReference spatialReference)
        {
            double result = 0;
            // A null or unknown coordinate system is treated as already being in meters.
            if (spatialReference == null || spatialReference is IUnknownCoordinateSystem)
            {
                result = meters;
            }
            else if (spatialReference is IProjectedCoordinateSystem)
            {
                // Example: a unit with MetersPerUnit 0.3048 turns 100 m into about 328.08 units.
                result = meters / ((IProjectedCoordinateSystem)spatialReference).CoordinateUnit.MetersPerUnit;
            }
            else if (spatialReference is IGeographicCoordinateSystem)
            {
                result = ConvertUnit(meters, esriUnits.esriMeters, esriUnits.esriDecimalDegrees) / (((IGeographicCoordinateSystem)spatialReference).CoordinateUnit.RadiansPerUnit * 180 / Math.PI);
            }
            return result;
        }

        public static double ConvertRadiansToDegrees(double radians)
        {
            // Example: Math.PI radians gives 180.
            return (radians * 180.0) / Math.PI;
        }

        public static double ConvertDegreesToRadians(double degrees)
        {
            return (degrees * Math.PI) / 180.0;
        }

        /// <summary>
        /// Returns ToString modification depends on value of "removeSecondsIfZero" 
        /// </summary>
        /// <param name="timeSpan">time span to convert</param>
        /// <param name="removeSecondsIfZero">Marker that indicates wether seconds zero values seconds should be removed</param>
        /// <returns>ToString modification</returns>
        public static string TimeSpanToString(TimeSpan timeSpan, bool removeSecondsIfZero)
        {
            if (!removeSecondsIfZero)
                return timeSpan.ToString();

            // Example: 1 day, 2 h, 3 min, 0 s gives "1.02:03", and with 5 s gives "1.02:03:05".
            // Days appear only when positive, and fractions of a second are never shown.
            string result = string.Empty;

            if (timeSpan.Days > 0)
                result += timeSpan.Days + ".";

            result += timeSpan.Hours.ToString("00") + ":" + timeSpan.Minutes.ToString("00");
            if (timeSpan.Seconds > 0)
                result += ":" + timeSpan.Seconds.ToString("00");

            return result;
        }

        /// <summary>
        /// Releases the supplied COM objects.
        /// </summary>
        public static void ReleaseComObjects(params object[] comObjects)
        {
            // A null array is ignored. Null and non-COM entries are skipped one by one.
            if (comObjects == null)
                return;

            foreach (object comObject in comObjects)
            {
                ReleaseComObject(comObject);
            }
        }

        /// <summary>
        /// Releases a supplied COM object if not null and if it is a valid (that is, an actual COM object).
        /// </summary>
        public static void ReleaseComObject(object comObject)
        {
            // ReleaseComObject lowers the wrapper's reference count by one. Other managed
            // references to the same wrapper stay usable until the count reaches zero.
            if (comObject != null && Marshal.IsComObject(comObject))
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(comObject);
            }
        }

        /// <summary>
        /// Final releases a supplied COM object if not null and if it is a valid (that is, an actual COM object).
        /// </summary>
        public static void FinalReleaseComObject(object comObj)
        {
            // FinalReleaseComObject sets the wrapper's count to zero. Any other managed reference
            // to the same wrapper becomes unusable.
            if (comObj != null && Marshal.IsComObject(comObj))
            {
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(comObj);
            }
        }
        /// <summary>
        /// Retreives the IWin32Window handle of an Application
        /// </summary>
        /// <param name="hWnd"></param>
        /// <returns>IWin32Window</returns>
        public static IWin32Window GetWin32ApplicationWnd(int hWnd)
        {
            return Win32Window.GetIWin32Window(hWnd);
        }

        /// <summary>
        /// Retreives the IWin32Window handle of an Application
        /// </summary>
        /// <param name="hWnd"></param>
        /// <returns>IWin32Window</returns>
        public static IWin32Window GetWin32ApplicationWnd(IntPtr hWnd)
        {
            return Win32Window.GetIWin32Window(hWnd);
        }


        /// <summary>
        /// Activates a window to get focus
        /// </summary>
        /// <param name="hWnd"></param>
        public static void ActivateWindow(IntPtr hWnd)
        {
            try
            {
                SetForegroundWindow(hWnd);
            }
            catch (Exception e) when (e is EntryPointNotFoundException || e is DllNotFoundException)
            {
                // Without user32 (Mono) a window of this process is activated through Windows Forms.
                var form = System.Windows.Forms.Control.FromHandle(hWnd) as System.Windows.Forms.Form;
                if (form != null)
                    form.Activate();
            }
        }

       /// <summary>
       /// Find all currently opened forms that satisfies a specified condition by using predicate.
       /// </summary>
       /// <typeparam name="T">The type of the elements of form. The elements of array must be a Form.</typeparam>
       /// <param name="predicate">A function to test each element for a condition.</param>
       /// <returns></returns>
        public static T[] FindOpenedForms<T>(Func<T, bool> predicate)
            where T: Form
        {
            if (predicate == null) throw new ArgumentNullException("predicate");

            var allOpenedForms = Application.OpenForms;

            // Forms owned by another thread are skipped, so the predicate runs only on forms of
            // the calling thread.
            return allOpenedForms.OfType<T>()
                .Where(form => !form.InvokeRequired && predicate(form))
                .ToArray();
        }


        /// <summary>
        /// Find all currently opened forms of specifies type.
        /// </summary>
        /// <typeparam name="T">The type if form. Will return only form of this type.The Type must inherited from Form.</typeparam>
        /// <returns>Returns all open form of T. </returns>
        public static T[] FindOpenedForms<T>()
            where T : Form
        {
            var allOpenedForms = Application.OpenForms;

            // As above, only forms of the calling thread are returned.
            return allOpenedForms.OfType<T>()
                .Where(form => !form.InvokeRequired)
                .ToArray();
        }

       

        public static DialogResult ShowMessage(IWin32Window parent, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return m_messageVisualizer.ShowMessage(parent, text, caption, buttons, icon);
        }

        public static DialogResult ShowMessage(IWin32Window parent, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return m_messageVisualizer.ShowMessage(parent, text, caption, buttons, icon, defaultButton);
        }

        public static DialogResult ShowErrorMessage(IWin32Window parent, string text)
        {
            return ShowMessage(parent, text, FOG.Common.Properties.Resources.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult ShowWarningMessage(IWin32Window parent, string text)
        {
            return ShowMessage(parent, text, FOG.Common.Properties.Resources.WARNING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static DialogResult ShowInfoMessage(IWin32Window parent, string text)
        {
            return ShowMessage(parent, text, FOG.Common.Properties.Resources.TITLE_INFO, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult ShowYesNoQuestion(IWin32Window parent, string text)
        {
            return ShowMessage(parent, text, FOG.Common.Properties.Resources.QUESTION_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Return property name from specified expression.
        /// </summary>
        /// <typeparam name="ObjectT">The type of the object.</typeparam>
        /// <typeparam name="PropertyT">The type of the property.</typeparam>
        /// <param name="propertyExpression">The property expression.</param>
        /// <returns></returns>
        public static string GetPropertyName<ObjectT, PropertyT>(Expression<Func<ObjectT, PropertyT>> propertyExpression)
        {
            // The body must be a direct member access, e.g. x => x.Name gives "Name". Any other
            // body leaves memberExpression null, and the next line throws.
            var memberExpression = propertyExpression.Body as MemberExpression;
            var memberInfo = memberExpression.Member;

            string propertyName = memberExpression.Member.Name;

            return propertyName;
        }

        /// <summary>
        /// A static field initializer runs before any static member of the class is used, so
        /// ShowMessage always finds the visualizer set.
        /// </summary>
        private static IMessageVisualizer m_messageVisualizer = new MessageBoxMessageVisualizer();

    }
}

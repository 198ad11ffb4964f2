using System;
using System.Collections.Generic;
using System.Collections;
using ESRI.ArcGIS.esriSystem;
using FOG.Interfaces;

namespace FOG.Common
{
    /// <summary>
    /// Used to convert database (or ArcMap) value to typed query value.
    /// </summary>
    public static class FogValuesConverter
    {
        /// <summary>
        /// Double.MinValue is the most negative finite double, used as a "no value" marker. It is
        /// not the smallest positive double.
        /// </summary>
        public const double DOUBLE_DEFAULT = Double.MinValue;
        /// <summary>
        /// A stored -1 cannot be told apart from a failed conversion when this default is used.
        /// </summary>
        public const short SHORT_DEFAULT = -1;
        /// <summary>
        /// Convert list whith one elemnt to list first value object.
        /// </summary>
        /// <param name="list">Should be List with 1 or 0 elements.</param>
        /// <returns>List firs values object, null for an empty list, or the param itself if it hasn't IList interface.</returns>
        public static object TryListToFirstValue(object list)
        {
            try
            {
                // Strings and other scalars are not IList, so they come back unchanged.
                IList valList = list as IList;
                if (valList != null)
                    return valList.Count > 0 ? valList[0] : null;
            }
            catch
            {

            }

            return list;
        }

        /// <summary>
        /// Convert list whith one elemnt to list first value object.
        /// </summary>
        /// <param name="list">Should be List with 1 or 0 or 1+ elements.</param>
        /// <returns>Single object, null for an empty list, or the param itself otherwise.</returns>
        public static object TryOneElementListToValue(object list)
        {
            try
            {
                IList valList = list as IList;
                if (valList != null)
                {
                    // Lists with two or more elements are returned as they are.
                    if (valList.Count == 0)
                        return null;
                    if (valList.Count == 1)
                        return valList[0];
                }
            }
            catch
            {

            }

            return list;
        }

        /// <summary>
        /// Convert value to Boolean value.
        /// </summary>
        /// <param name="value">Database or other value which should be converted.</param>
        /// <returns>Nullable Boolean value. Null if convertation failed.</returns>
        public static Boolean? ToNullableBoolean(Object value)
        {
            try
            {
                // Strings convert only from "True" or "False", in any case. Numbers convert as
                // nonzero meaning true.
                if (!CommonUtils.IsNull(value))
                    return Convert.ToBoolean(value);
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Converts value to Boolean value with default value if convertation failed.
        /// </summary>
        /// <param name="value">Database or other value which should be converted.</param>
        /// <param name="defaultValue">Default value if convertation failed.</param>
        /// <returns>Boolean value or default value if convertation failed.</returns>
        public static Boolean ToBoolean(Object value, Boolean defaultValue = false)
        {
            // Null and a failed conversion both give defaultValue.
            return ToNullableBoolean(value) ?? defaultValue;
        }

        /// <summary>
        /// Converts value to DateTime value.
        /// </summary>
        /// <param name="value">Database or other value which should be converted.</param>
        /// <param name="defaultValue">Default value if convertation failed.</param>
        /// <returns>DateTime value or provided default value if convertation failed.</returns>
        public static DateTime ToDateTime(Object value, DateTime defaultValue)
        {
            try
            {
                // Strings are parsed with the current culture's date format.
                if (!CommonUtils.IsNull(value))
                    return Convert.ToDateTime(value);
            }
            catch
            {
            }

            return defaultValue;
        }

        /// <summary>
        /// Converts value to Nullable Int value.
        /// </summary>
        /// <param name="value">Database or other value which should be converted.</param>
        /// <returns>Nullable Int value. Null if convertation failed.</returns>
        public static int? ToNullableInteger(Object value)
        {
            try
            {
                if (!CommonUtils.IsNull(value))
                {
                    if (value is string)
                    {
                        int tmpValue;
                        // Strings are parsed with TryParse, so "12.5" or "abc" gives null instead
                        // of an exception. Non-string values go through Convert, which rounds to
                        // the nearest even number, so 2.5 becomes 2 and 3.5 becomes 4.
                        if (Int32.TryParse(value as string, out tmpValue))
                        {
                            return tmpValue;
                        }
                    }
                    else
                    {
                        return Convert.ToInt32(value);
                    }
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Converts value to Int value with default value if convertation failed.
        /// </summary>
        /// <param name="value">Database or other value which should be converted.</param>
        /// <param name="defaultValue">Default value if convertation failed.</param>
        /// <returns>Int value or default value if convertation failed.</returns>
        public static int ToInteger(Object value, int defaultValue)
        {
            return ToNullableInteger(value) ?? defaultValue;
        }

        /// <summary>
        /// The value is converted through ToEnum, so an undefined code gives the slope member.
        /// </summary>
        public static fogMeasurementTypes ToMeasurementType(Object value)
        {
            // Slope is used when the value is null or not a defined member.
            return ToEnum<fogMeasurementTypes>(value, fogMeasurementTypes.fogMeasurementSlope);
        }

        /// <summary>
        /// Converts value to Double value with default value if convertation failed.
        /// </summary>
        /// <param name="value">Database or other value which should be converted.</param>
        /// <param name="defaultValue">Default value if convertation failed.</param>
        /// <returns>Double value or default value if convertation failed.</returns>
        public static double ToDouble(this Object value, double defaultValue)
        {
            return ToNullableDouble(value) ?? defaultValue;
        }

        /// <summary>
        /// Converts value to Nullable Double value.
        /// </summary>
        /// <param name="value">Database or other value which should be converted.</param>
        /// <returns>Nullable Double value. Null if convertation failed.</returns>
        public static double? ToNullableDouble(Object value)
        {
            try
            {
                if (!CommonUtils.IsNull(value))
                {
                    // Strings are parsed with the current culture, so "1,5" and "1.5" can give
                    // different results on different machines.
                    return Convert.ToDouble(value);
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Converts value to Double value.
        /// </summary>
        /// <param name="value">Database or other value which should be converted.</param>
        /// <returns>Double value or defined default valueif convertation failed.</returns>
        public static double ToDouble(Object value)
        {
            // A failed conversion gives DOUBLE_DEFAULT here.
            return ToDouble(value, DOUBLE_DEFAULT);
        }

        /// <summary>
        /// Converts value to Short value with default value if convertation failed.
        /// </summary>
        /// <param name="value">Database or other value which should be converted.</param>
        /// <param name="defaultValue">Default value if convertation failed.</param>
        /// <returns>Short value or default value if convertation failed.</returns>
        public static short ToShort(Object value, short defaultValue)
        {
            return ToNullableShort(value) ?? defaultValue;
        }

        /// <summary>
        /// Converts value to Nullable Short value.
        /// </summary>
        /// <param name="value">Database or other value which should be converted.</param>
        /// <returns>Nullable Short value. Null if convertation failed.</returns>
        public static short? ToNullableShort(Object value)
        {
            try
            {
                if (!CommonUtils.IsNull(value))
                {
                    // Values outside -32768..32767, such as 40000, throw OverflowException and end
                    // as null.
                    return Convert.ToInt16(value);
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Converts value to Short value.
        /// </summary>
        /// <param name="value">Database or other value which should be converted.</param>
        /// <returns>Short value or -1 if convertation failed.</returns>
        public static short ToShort(Object value)
        {
            // A failed conversion gives SHORT_DEFAULT here.
            return ToShort(value, SHORT_DEFAULT);
        }

        /// <summary>
        /// Converts value to provided type with providing default value if convertation failed.
        /// </summary>
        /// <param name="value">Database or other value which should be converted.</param>
        /// <param name="defaultValue">Default value if convertation failed.</param>
        /// <param name="type">Result type of converting.</param>
        /// <returns>Object with defined type initialized by value or default value.</returns>
        public static Object ToType(Object value, Object defaultValue, Type type)
        {
            try
            {
                Object boxedDefault = defaultValue;
                Object converted = defaultValue;

                ////we can't covert know types
                if (type.IsInstanceOfType(value))
                    return value;

                // The casts of defaultValue throw when its type does not match the requested type.
                // The catch below then returns defaultValue as it is.
                if (type.Equals(typeof(short)))
                    converted = FogValuesConverter.ToShort(value, (short)boxedDefault);
                else if (type.Equals(typeof(int)))
                    converted = FogValuesConverter.ToInteger(value, (int)boxedDefault);
                else if (type.Equals(typeof(double)))
                    converted = FogValuesConverter.ToDouble(value, (double)boxedDefault);
                else if (type.Equals(typeof(bool)))
                    converted = FogValuesConverter.ToBoolean(value, (bool)boxedDefault);

                return converted;
            }
            catch
            {
            }

            return defaultValue;
        }

        /// <summary>
        /// Converts value to provided type with providing default value if convertation failed.
        /// </summary>
        /// <param name="value">Database or other value which should be converted.</param>
        /// <param name="defaultValue">Default value if convertation failed.</param>
        /// <typeparam name="T">Result type of converting.</typeparam>
        /// <returns>Casted object with defined type initialized by value or default value.</returns>
        public static T ToType<T>(Object value, T defaultValue)
        {
            try
            {
                // Blob streams are unpacked first so that the later type check and conversions see
                // the stored value, not the stream wrapper.
                if (value != null && value is IMemoryBlobStream)
                {
                    value = GdbUtils.ConvertBlobValue(value as IMemoryBlobStream);
                }

                // Both start as the caller's default. For a T that matches no branch below,
                // converted is never replaced and the default comes back unchanged.
                Object boxedDefault = defaultValue;
                Object converted = defaultValue;

                //we can't covert know types
                if (value is T)
                    return (T)value;

                if (typeof(T).Equals(typeof(short)))
                    converted = FogValuesConverter.ToShort(value, (short)boxedDefault);
                else if (typeof(T).Equals(typeof(int)))
                    converted = FogValuesConverter.ToInteger(value, (int)boxedDefault);
                else if (typeof(T).Equals(typeof(double)))
                    converted = FogValuesConverter.ToDouble(value, (double)boxedDefault);
                else if (typeof(T).Equals(typeof(bool)))
                    converted = FogValuesConverter.ToBoolean(value, (bool)boxedDefault);
                else if (typeof(T).IsEnum)
                    converted = FogValuesConverter.ToEnum<T>(value, defaultValue);

                // For enum T a failed conversion yields the caller's defaultValue. Any cast
                // failure here lands in the catch and returns
                // defaultValue.
                return (T)converted;
            }
            catch
            {
            }

            return defaultValue;
        }

        /// <summary>
        /// Converts value to a reference type; null when the value is not of that type.
        /// </summary>
        public static T ToType<T>(this Object value) where T : class
        {
            return ToType<T>(value, default(T));
        }

        /// <summary>
        /// Converts value to provided Nullable type.
        /// </summary>
        /// <param name="value">Database or other value which should be converted.</param>
        /// <typeparam name="T">Result type of converting.</typeparam>
        /// <returns>Nullable Casted object with defined type initialized by value or null if convertation failed.</returns>
        public static Nullable<T> ToNullableType<T>(this Object value) where T : struct
        {
            try
            {
                // Only a real null stops here. DBNull goes on, fails the type check and is turned
                // into null by the helpers below.
                if (value == null)
                    return null;

                object result = null;

                //we can't covert known types
                if (value is T)
                    return (T)value;

                if (typeof(T).Equals(typeof(short)))
                    result = FogValuesConverter.ToNullableShort(value);
                else if (typeof(T).Equals(typeof(int)))
                    result = FogValuesConverter.ToNullableInteger(value);
                else if (typeof(T).Equals(typeof(double)))
                    result = FogValuesConverter.ToNullableDouble(value);
                else if (typeof(T).Equals(typeof(bool)))
                    result = FogValuesConverter.ToNullableBoolean(value);
                else if (typeof(T).IsEnum)
                    result = FogValuesConverter.ToNullableEnum<T>(value);

                // Unboxing into Nullable<T> gives null when result stayed null, which covers an
                // unsupported T and any failed conversion.
                return (Nullable<T>)result;
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Converts value to provided type list holder with providing default value if convertation failed.
        /// </summary>
        /// <param name="value">Database or other value which should be converted.</param>
        /// <param name="defaultValue">Default value if convertation failed.</param>
        /// <typeparam name="T">Result type of converting.</typeparam>
        /// <returns>List of casted objects with defined type initialized by value or empty list.</returns>
        public static IList<T> ToList<T>(Object value, T defaultValue)
        {
            IList<T> list = new List<T>();

            try
            {
                if (CommonUtils.IsNull(value))
                    return list;

                // The caller's own list is returned, not a copy, so adding to the result changes
                // the source.
                if (value is IList<T>)
                    return value as IList<T>;

                if (value is T)
                {
                    list.Add((T)value);
                }
                else if (value is IList)
                {
                    foreach (Object obj in (IList)value)
                    {
                        // Each element is converted on its own, and failed ones become
                        // defaultValue. The result therefore always has as many items as the
                        // source list.
                        list.Add(FogValuesConverter.ToType<T>(obj, defaultValue));
                    }
                }
                else
                {
                    list.Add(FogValuesConverter.ToType<T>(value, defaultValue));
                }

                return list;
            }
            catch
            {
            }

            return list;
        }

        public static IList<T> ToListStrict<T>(Object value)
        {
            IList<T> list = new List<T>();

            try
            {
                if (CommonUtils.IsNull(value))
                    return list;

                // The caller's own list is returned, not a copy.
                if (value is IList<T>)
                    return value as IList<T>;

                // A value that is neither T nor an IList gives an empty list.
                if (value is T)
                {
                    list.Add((T)value);
                }
                else if (value is IList)
                {
                    foreach (Object obj in (IList)value)
                    {
                        // This is a plain cast with no conversion. The first element of another
                        // type throws, and the items already added are returned by the catch path.
                        list.Add((T)obj);
                    }
                }

                return list;
            }
            catch
            {
            }

            return list;
        }

        /// <summary>
        /// Converts value to Nullable Enum value.
        /// </summary>
        /// <param name="value">Database or other value which should be converted.</param>
        /// <typeparam name="T">Enumeration type.</typeparam>
        /// <returns>Nullable Enum value. Null if convertation failed.</returns>
        public static Nullable<T> ToNullableEnum<T>(this Object value) where T : struct
        {
            // Null or DBNull gives null without trying to convert.
            if (!CommonUtils.IsNull(value))
            {
                Type type = typeof(T);
                if (type.IsEnum)
                {
                    // ChangeType converts numeric strings such as "3" and rounds fractional
                    // numbers, so 2.7 becomes 3. Member names such as the text of an enum name
                    // fail and give null. Flag combinations that are not declared members also
                    // give null, because IsDefined checks single defined values.
                    try
                    {
                        //Get the underlying type of the enum
                        Type underlyingType = Enum.GetUnderlyingType(type);

                        //Convert the value to the same type
                        Object val = Convert.ChangeType(value, underlyingType);

                        //Cast the value to the enum type, but only if its a valid enum value
                        if (Enum.IsDefined(type, val))
                        {
                            return (T)val;
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Converts value to Enum value.
        /// </summary>
        /// <param name="value">Database or other value which should be converted.</param>
        /// <typeparam name="T">Enumeration type.</typeparam>
        /// <returns>Enum value. Default value provided if convertation failed.</returns>
        public static T ToEnum<T>(this Object value, T defaultValue)
        {

            // Null or DBNull skips conversion and returns defaultValue.
            if (!CommonUtils.IsNull(value))
            {
                Type type = typeof(T);
                if (type.IsEnum)
                {
                    // Conversion follows the same rules as ToNullableEnum. A number that is not a
                    // declared member, or a flag combination, returns defaultValue.
                    try
                    {
                        //Get the underlying type of the enum
                        Type underlyingType = Enum.GetUnderlyingType(type);

                        //Convert the value to the same type
                        Object val = Convert.ChangeType(value, underlyingType);

                        //Cast the value to the enum type, but only if its a valid enum value
                        if (Enum.IsDefined(type, val))
                        {
                            return (T)val;
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            return defaultValue;
        }
    }
}

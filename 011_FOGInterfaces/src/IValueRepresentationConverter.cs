/*
 * Converts one value into another representation, with both values typed as Object.
 */
using System;

namespace FOG.Interfaces
{
    public interface IValueRepresentationConverter
    {
        Object ConvertValue(Object originalValue);
    }
}

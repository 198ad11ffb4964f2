/*
 * Declares an event that an EPANET control raises to request a type conversion.
 */
using System;

namespace FOG.Project.FOG4Epanet
{

    internal interface IEpanetConvertableControl
    {
        event EventHandler<TypeConversionEventArgs> ConversionRequested;
    }
}

/*
 * Parameterless exception type that carries no message or extra data.
 */
using System;

namespace FOG.Project.ExportImport.Results
{
    public class OutOfCapacityException : Exception
    {
        public OutOfCapacityException()
        {
        }
    }
}

/*
 * Exceptions that report which side of a field mapping lacks a named field. The base constructor
 * marks both sides missing, and each subclass clears the side it does not cover, so a catcher can
 * test IsSourceNotFound or IsTargetNotFound instead of the type. The thrower fills
 * MissingFieldName through an object initializer.
 */
using System;

namespace FOG.Common.Utilities.Mapping
{
    public abstract class FogFieldMappingException : Exception
    {
        protected FogFieldMappingException(string message) : base(message)
        {
            IsSourceNotFound = true;
            IsTargetNotFound = true;
        }

        public bool IsTargetNotFound { get; protected set; }
        public bool IsSourceNotFound { get; protected set; }
        public string MissingFieldName { get; set; }
    }
    public class FogTargetFieldMappingException : FogFieldMappingException
    {
        public FogTargetFieldMappingException(string message)
            : base(message)
        {
            IsSourceNotFound = false;
            IsTargetNotFound = true;
        }
    }

    public class FogSourceFieldMappingException : FogFieldMappingException
    {
        public FogSourceFieldMappingException(string message)
            : base(message)
        {
            IsSourceNotFound = true;
            IsTargetNotFound = false;
        }
    }
}

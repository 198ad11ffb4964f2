/*
 * Defines the exception type raised when a built Voronoi graph is found to be invalid.
 */
using System;

namespace Thiessen.Core.Classic.Diagrams
{
    public class InvalidVoronoiGraphException : Exception
    {
        public InvalidVoronoiGraphException()
        {
        }

        public InvalidVoronoiGraphException(string message) : base(message)
        {
        }
    }
}

/*
 * Exception for simulation errors, carrying a message and optionally the exception behind it.
 */
using System;

namespace FOG.Project.Simulation
{
    public class FogSimulationException : Exception
    {
        public FogSimulationException(string message) : base(message) { }
        public FogSimulationException(string message, Exception ex) : base(message, ex) { }
    }
}

using System;

namespace FOG.Project.Topology
{
    ///<summary>Warning exception, used to tell that everything went ok but still something is not quite to expectations.</summary>
    public class FogTopologyWarningException : Exception
    {
        ///<summary>Instantiates an instance of FogTopologyWarningException.</summary>
        ///<param name="message">Warning message.</param>
        public FogTopologyWarningException(string message) : base(message) {}
    }
}

/*
 * Adds nothing to the base path parameters; it only ties them to the model-specific interface.
 */
using FOG.Interfaces;

namespace FOG.Project.DorneTia
{
    public class NewHeNetworkPathParameters : NewNetworkPathParameters, INewHeNetworkPathParameters
    {
        #region Constructors
        
        public NewHeNetworkPathParameters()
        {
        }

        #endregion
    }
}

/*
 * Extends the invariant repository description with application settings. CommonProgramDataSubpath
 * and RegistryKeyPath are read on each access from the application description given to the
 * constructor, so that description must be set before either is read.
 */
using FOG.Interfaces;

namespace FOG.Project.ProjectManagement
{
    public class FogRepositoryDescription : FogInvariantRepositoryDescription
    {
        public FogRepositoryDescription(IFogApplicationDescription description)
        {
            FogApplicationDescription = description;
        }

        protected IFogApplicationDescription FogApplicationDescription { get; set; }
        public string CommonProgramDataSubpath { 
            get { return FogApplicationDescription.CommonProgramDataSubpath; }
        }
        public string RegistryKeyPath
        {
            get { return FogApplicationDescription.RegistryKeyPath; }
        }
    }
}

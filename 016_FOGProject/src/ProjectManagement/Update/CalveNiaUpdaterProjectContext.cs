/*
 * Abstract base that gives an updater access to the project's map, with opening and saving left to
 * subclasses, and reports the running application's full version. The constructor rejects a null
 * application, so FullApplicationVersion can always reach it.
 */
using System;
using ESRI.ArcGIS.Carto;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.ProjectManagement.Update
{
    public abstract class CalveNiaUpdaterProjectContext
    {
        public abstract IMap OpenMap(ICalveNiaWorkspaceName workspaceName);
        public abstract void SaveMap();

        protected CalveNiaUpdaterProjectContext(IFogApplication fogApplication)
        {
            if (fogApplication == null)
            {
                throw new ArgumentNullException("fogApplication");
            }
            FogApplication = fogApplication;
        }

        private IFogApplication FogApplication
        {
            get;
            set;
        }

        public Version FullApplicationVersion
        {
            get
            {
                return FogApplication.Version.FullApplicationVersion;
            }
        }
    }

}

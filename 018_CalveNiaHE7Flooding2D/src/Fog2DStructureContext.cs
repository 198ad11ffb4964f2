/*
 * Holds the structure the plugin works on in one process-wide instance, together with the
 * workspace manager and the process manager window built from it. The factory sets Structure and
 * then calls InitWorkspace2D, and the workspace accessors and ProcessManagerWindow depend on that
 * call. The Get methods return a typed view of Structure, or null when it is of another type.
 */
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DorneTia.Structure;
using CalveNia.HE7Flooding2D.ProcessManagement;
using FOG.Project.HystemExtran7.Structure;

namespace CalveNia.HE7Flooding2D
{
    public class Fog2DStructureContext
    {
        #region Singleton support
        private static readonly Fog2DStructureContext UniqueInstance = new Fog2DStructureContext();
        private Workspace2DManager m_workspaceManager;
        private ProcessManagerForm m_processManagerForm;

        private Fog2DStructureContext()
        {
        }

        /// <summary>
        /// Structure must be set beforehand, because the workspace manager reads the project path
        /// from it. Each call replaces both the manager and the window.
        /// </summary>
        public void InitWorkspace2D()
        {
            m_workspaceManager = new Workspace2DManager(Structure);
            m_processManagerForm = new ProcessManagerForm();
        }

        public static Fog2DStructureContext Instance
        {
            get { return UniqueInstance; }
        }
        #endregion

        public IFogStructure Structure { get; set; }

        public ProcessManagerForm ProcessManagerWindow => m_processManagerForm;

        internal HeCoreStructure GetHeCoreStructure()
        {
            if (!(Structure is HeCoreStructure))
            {
                return null;
            }
            return Structure as HeCoreStructure;
        }

        public HystemExtran7Structure GetHystemExtran7Structure()
        {
            if (!(Structure is HystemExtran7Structure))
            {
                return null;
            }
            return Structure as HystemExtran7Structure;
        }

        /// <summary>
        /// Returns a new context on every call, wrapping the structure's application, and returns
        /// null unless the structure is a HeCoreStructure.
        /// </summary>
        public ApplicationContext GetApplicationContext()
        {
            if (!(Structure is HeCoreStructure))
            {
                return null;
            }
            return new ApplicationContext(Structure.Application);
        }

        #region Workspace2DManager support

        /// <summary>
        /// Reading or setting this before InitWorkspace2D dereferences a null manager. Setting it
        /// to a directory that does not exist is ignored.
        /// </summary>
        public string Workspace2D
        {
            get { return m_workspaceManager.GetCompletePath(); }
            set { m_workspaceManager.SetCompletePath(value); }
        }

        public bool SwitchOrCreateWorkspace2D(string pathname)
        {
            return m_workspaceManager.SwitchOrCreate(pathname);
        }
        #endregion

    }
}

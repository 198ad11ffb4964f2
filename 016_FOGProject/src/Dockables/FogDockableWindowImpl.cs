using System.Windows.Forms;
using FOG.Interfaces;
using ESRI.ArcGIS.Framework;

namespace FOG.Project.Dockables
{
	/// <summary>
	/// Implementation of wrapper for <see cref="FOG.Interfaces.IFogDockableWindowImpl"/>
	/// </summary>
	public abstract class FogDockableWindowImpl : IFogDockableWindowImpl
	{
		/// <summary>
		/// Create instance of <see cref="FogDockableWindowImpl"/>
		/// </summary>
		protected FogDockableWindowImpl()
		{
			// Windows close on project change unless a subclass clears this in its own
			// constructor; the setter is protected, so callers outside the hierarchy cannot change
			// it.
			CloseWindowOnProjectChange = true;
		}

		/// <summary>
		/// Caption
		/// </summary>
		public string Caption { get; protected set; }

		/// <summary>
		/// ImplementingControl
		/// </summary>
		public Control ImplementingControl { get; protected set; }

        /// <summary>
        /// Close Window On Project Change
        /// </summary>
        public bool CloseWindowOnProjectChange { get; protected set; }

		/// <summary>
		/// Window user data
		/// </summary>
		public abstract object WindowUserData { get; }

		/// <summary>
		/// Initialize of dockable window implementation
		/// </summary>
		/// <param name="fogApplication">The application</param>
		/// <param name="application">A base application's object that implements IApplication</param>
        public abstract void Initialize(IFogApplication fogApplication, IApplication application);
	}
}

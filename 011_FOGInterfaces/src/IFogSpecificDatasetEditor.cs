using System.Windows.Forms;

namespace FOG.Interfaces
{
    /// <summary>
    /// Specific Dataseteditors represent complex dialogs for editing rowstructured dtasets 
    /// like a data manager for useful editing of special objects or measurements.
    /// </summary> 
    public interface IFogSpecificDatasetEditor
    {
        void ShowWindow(bool value);
        /// <summary>
        /// The key may point at an item not yet loaded.
        /// </summary>
        void ShowWindow(int oid);//primary key, may not always be loaded 
        void ShowWindow(short type);//primary key, may not always be loaded
		void ShowWindow(string id);//primary key, may not always be loaded

        /// <summary>
        /// Raised when the editor changes the database.
        /// </summary>
        event DatasetChanged OnChangeDatabase;
        /// <summary>
        /// Help topic for the editor window.
        /// </summary>
        FogHelpCodes HelpCode { get; }
    }
}

namespace Evdania.HEManagerInterface
{
    /// <summary>
    /// A viewer window (table, curve, bar chart, ...) as the window management of the viewer and
    /// of its host handles it: it belongs to a database, shows a caption and can be closed.
    /// </summary>
    public interface IUcManager
    {
        /// <summary>Name of the database the window shows.</summary>
        string database { get; }

        void SetCaption();

        void Close();
    }
}

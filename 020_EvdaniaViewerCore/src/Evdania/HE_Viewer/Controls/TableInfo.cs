namespace Evdania.HE_Viewer.Controls
{
    /// <summary>A table of the open database as the tree lists it: name, number of rows and its open window.</summary>
    public class TableInfo
    {
        public string Name { get; set; }
        public int Anzahl { get; set; }

        /// <summary>The window showing the table, while one is open.</summary>
        public object Dialog { get; set; }
    }
}

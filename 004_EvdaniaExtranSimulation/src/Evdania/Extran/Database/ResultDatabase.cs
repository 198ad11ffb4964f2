using System.Collections.Generic;

namespace Evdania.Extran.Database
{
    /// <summary>
    /// A result database open in the viewer, as the viewer reports it to its host: the open
    /// database, its file, the products it holds with their view configurations and the
    /// result type shown.
    /// </summary>
    public class ResultDatabase
    {
        public DirectDatabase DataBase { get; set; }

        public string Dateiname { get; set; }

        public string ActiveResultType { get; set; }

        public List<string> Produktnamen { get; } = new List<string>();

        public List<ResultConfig> ResultConfigs { get; } = new List<ResultConfig>();
    }
}

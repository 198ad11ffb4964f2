using System.Collections.Generic;
using System.Xml;

namespace Evdania.Extran.Database
{
    /// <summary>
    /// The view configuration of one product in a result database: its view definition document,
    /// the product (program) name and the object classes it hides.
    /// </summary>
    public class ResultConfig
    {
        public ResultConfig(XmlDocument config, string programmname, List<string> invisibleKlassen)
        {
            Config = config;
            Programmname = programmname;
            InvisibleKlassen = invisibleKlassen;
        }

        public XmlDocument Config { get; }

        public string Programmname { get; }

        public List<string> InvisibleKlassen { get; }
    }
}

// Plain stand-in for the ArcMap host: the application's templates (ITemplates): the normal template, then the
// open document's path, as ArcMap lists them.
using System.Collections.Generic;
using System.IO;
using ESRI.ArcGIS.Framework;

namespace ArcMap
{
    /// <summary>The template paths: Normal.mxt in the host's folder, then the open document when it has a path.</summary>
    public class Templates : ITemplates
    {
        private readonly MxApplication m_application;

        public Templates(MxApplication application)
        {
            m_application = application;
        }

        private List<string> Paths
        {
            get
            {
                var paths = new List<string> { Path.Combine(m_application.Host.Folder ?? "", "Normal.mxt") };
                if (!string.IsNullOrEmpty(m_application.MxDocument.Path))
                {
                    paths.Add(m_application.MxDocument.Path);
                }
                return paths;
            }
        }

        public int Count => Paths.Count;

        public string this[int index] => Paths[index];
    }
}

/*
 * Holds the data-layer elements built from a structure definition and looks them up either by
 * internal name or by database name. It also holds the workspace those elements live in.
 * CreateStructureByDescription walks every element definition and wraps each one, together with
 * the shared definition parser, in a FogDbSetDefinitionContext. It then hands that context to the
 * abstract CreateElementByDescription. Subclasses supply Init and OpenDatabaseWorkspace, and so
 * set Workspace. SerializeToFile turns the live elements back into a StructureDescription and
 * writes it as XML, and Destroy tears down the elements, both lookups and the COM workspace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Structure.Core;


namespace FOG.Project.Structure.Core
{
    public abstract class FogDataLayerContext<TElement> : IFogDbContext<TElement> 
        where TElement :class, IFogDataLayerSet
    {

        /// <summary>
        /// Keyed by internal name with an invariant, case-insensitive comparer, so "Roads" and
        /// "ROADS" find the same entry. Destroy sets this to null, which is why Elements and the
        /// indexer check for null.
        /// </summary>
        protected Dictionary<string, TElement> m_elements = new Dictionary<string, TElement>(StringComparer.InvariantCultureIgnoreCase);
        /// <summary>
        /// Holds the same element instances keyed by database name, also case-insensitively.
        /// AddElement fills it in step with m_elements.
        /// </summary>
        protected Dictionary<string, TElement> m_elementByDbName = new Dictionary<string, TElement>(StringComparer.InvariantCultureIgnoreCase);


        private IFogDataLayerDefinitionParser m_definitionParser;


        public IWorkspace Workspace { get; protected set; }

        public IEnumerable<TElement> Elements
        {
            get
            {
                // After Destroy the dictionary is null, so an empty sequence is returned instead.
                if (m_elements != null)
                {
                    return m_elements.Values;
                }
                return Enumerable.Empty<TElement>();
            }
        }

        System.Collections.Generic.IEnumerable<IFogDataLayerSet> IFogDbContext.Elements
        {
            get { return this.Elements; }
        }

        public TElement this[string fogName]
        {
            get
            {
                // Checked first so the exception names fogName; a null key would otherwise reach
                // the dictionary lookup.
                if (null == fogName)
                {
                    throw new ArgumentNullException("fogName");
                }
                if (m_elements == null)
                {
                    return null;
                }
                // An unknown name leaves result at default(TElement), which is null because
                // TElement is a class.
                TElement result;
                m_elements.TryGetValue(fogName, out result);
                return result;
            }
        }

        IFogDataLayerSet IFogDbContext.this[string fogName]
        {
            get { return this[fogName]; }
        }

        public abstract void Init();

        /// <summary>
        /// Returns null for a database name that was never added.
        /// </summary>
        public TElement GetElementByDatabaseName(string databaseName)
        {
            TElement result;
            m_elementByDbName.TryGetValue(databaseName, out result);
            return result;
        }

        IFogDataLayerSet IFogDbContext.GetElementByDatabaseName(string databaseName)
        {
            return GetElementByDatabaseName(databaseName);
        }

        public abstract void OpenDatabaseWorkspace();

        /// <summary>
        /// By default the path is opened as a file geodatabase; an override can open another kind
        /// of workspace.
        /// </summary>
        protected virtual IWorkspace OpenWorkspaceFromDatabase(string path)
        {
            return GdbUtils.OpenWorkspaceFromFile(path, WorkspaceType.FileGDB);
        }

        /// <summary>
        /// Creates the element by description.
        /// </summary>
        /// <param name="elementDefinitionContext">The element definition context.</param>
        /// <returns>The created element.</returns>
        protected abstract TElement CreateElementByDescription(FogDbSetDefinitionContext elementDefinitionContext);

        protected void CreateStructureByDescription(IDatabaseStructureDefinition structureDescription)
        {
            AddElements(structureDescription.Elements);
        }

        protected void AddElements(IEnumerable<IDatabaseStructureElementDefinition> elements)
        {
            foreach (IDatabaseStructureElementDefinition elementDescription in elements)
            {
                AddElement(elementDescription);
            }
        }

        /// <summary>
        /// A single chained assignment stores the same new instance in both maps. Indexer
        /// assignment overwrites, so a repeated internal or database name replaces the earlier
        /// element instead of throwing.
        /// </summary>
        private void AddElement(IDatabaseStructureElementDefinition elementDescription)
        {
            m_elementByDbName[elementDescription.DatabaseName] = m_elements[elementDescription.InternalName] =
                CreateElementByDescription(new FogDbSetDefinitionContext { ElementDefinition = elementDescription, LayerDefinitionParser = LayerDefinitionParser });
        }

        protected virtual IFogDataLayerDefinitionParser CreateDefinitionParser()
        { 
            return new FogDataLayerDefinitionParser();
        }

        /// <summary>
        /// The parser is created once, on first use, through the overridable
        /// CreateDefinitionParser, and is then shared by every element this context creates.
        /// </summary>
        IFogDataLayerDefinitionParser LayerDefinitionParser
        { 
            get
            {
                if(m_definitionParser == null)
                {
                    m_definitionParser = CreateDefinitionParser();
                }
                return m_definitionParser;
            }
        }

        /// <summary>
        /// Converts this context's current elements into a StructureDescription and writes it to
        /// fileName as XML.
        /// </summary>
        protected void SerializeToFile(string fileName)
        {
            StructureDescription description = new StructureToStructureDescriptionConverter().ToDescription(this);
            IFogStructureSerializer serializer = new StructureUsualXmlSerializer();
            serializer.Serialize(description, fileName);
        }

        /// <summary>
        /// Each element is cast to FogElement so it can be destroyed. Both lookups are then cleared
        /// and nulled, and after that the indexer returns null and Elements is empty. Finally the
        /// workspace COM object is released.
        /// </summary>
        public virtual void Destroy()
        {
            foreach (TElement element in m_elements.Values)
            {
                IFogElement fogElement = (IFogElement)element;
                ((FogElement)fogElement).Destroy();
            }
            m_elements.Clear();
            m_elements = null;
            m_elementByDbName.Clear();
            m_elementByDbName = null;
            CommonUtils.ReleaseComObject(Workspace);
            Workspace = null;
        }


    }
}

/*
 * Loads renaming rules from XML given as a file path, a stream or an XmlReader and builds the
 * lookup tables that answer "what is this old class or field called now".
 * RenamingRulesXmlDeserializer opens a UsualXmlDeserializer, runs the XmlSerializer, then calls
 * Initialize on the result. The helper must be opened before Deserialize is called. Disposing it
 * closes the reader and then any stream it holds. RenamingRules keeps ClassRenamingRules keyed by
 * old class name, and each of those keeps FieldRenamingRule entries keyed by old field name, both
 * in a public list and a private dictionary that must be kept in step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace ProjectUpdater.Tasks.HystemExtran.HeRenaming
{
    class RenamingRulesXmlDeserializer
    {
        public RenamingRules Deserialize(string fileName)
        {
            // The using block disposes the helper, which also closes the FileStream it opened for
            // this path.
            using (UsualXmlDeserializer xmlDeserializer = new UsualXmlDeserializer(typeof(RenamingRules)))
            {
                xmlDeserializer.Open(fileName);
                return DeserializeRules(xmlDeserializer);
            }
        }

        /// <summary>
        /// The helper keeps this stream and closes it on dispose, so the caller's stream is closed
        /// once this method returns.
        /// </summary>
        public RenamingRules Deserialize(Stream serializationStream)
        {
            using (UsualXmlDeserializer xmlDeserializer = new UsualXmlDeserializer(typeof(RenamingRules)))
            {
                xmlDeserializer.Open(serializationStream);
                return DeserializeRules(xmlDeserializer);
            }
        }
        
        /// <summary>
        /// Only the reader is stored here, so dispose closes the reader and the base class finds no
        /// stream to close.
        /// </summary>
        public RenamingRules Deserialize(XmlReader reader)
        {
            using (UsualXmlDeserializer xmlDeserializer = new UsualXmlDeserializer(typeof(RenamingRules)))
            {
                xmlDeserializer.Open(reader);
                return DeserializeRules(xmlDeserializer);
            }
        }

        /// <summary>
        /// Initialize is needed because XmlSerializer fills only the public ClassRules and
        /// FieldRules lists. Without it the private dictionaries stay empty and every lookup by old
        /// name returns null.
        /// </summary>
        private RenamingRules DeserializeRules(UsualXmlDeserializer xmlDeserializer)
        {
            RenamingRules deserializedRules = (RenamingRules) xmlDeserializer.Deserialize();
            deserializedRules.Initialize();
            return deserializedRules;
        }
    }

    /// <summary>
    /// Owns an XmlSerializer for one type plus an optional stream that Close shuts.
    /// </summary>
    abstract class UsualXmlProcessor : IDisposable
    {
        protected XmlSerializer m_serializer;
        protected Stream m_serializationStream;

        protected UsualXmlProcessor(Type typeToHandle)
        {
            m_serializer = new XmlSerializer(typeToHandle);
        }

        public virtual void Close()
        {
            if (m_serializationStream != null)
            {
                m_serializationStream.Close();
            }
        }

        /// <summary>
        /// Close is virtual, so a derived class closes its reader before the base closes the
        /// stream.
        /// </summary>
        public void Dispose()
        {
            m_serializer = null;
            Close();
        } 
    }

    class UsualXmlDeserializer : UsualXmlProcessor
    {
        public UsualXmlDeserializer(Type typeToHandle) : base(typeToHandle)
        {
        }

        /// <summary>
        /// The file is opened read-only and other readers may share it; the stream is then wrapped
        /// in an XmlReader through the Stream overload.
        /// </summary>
        public void Open(string serializationFilePath)
        {
            m_serializationStream = new FileStream(serializationFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            Open(m_serializationStream);
        }
        
        public void Open(Stream stream)
        {
            m_serializationStream = stream;
            Open(XmlReader.Create(m_serializationStream, new XmlReaderSettings()));
        }

        public void Open(XmlReader xmlReader)
        {
            // Deserialize reads from whichever reader was set last; with no Open call the reader
            // is null.
            m_xmlReader = xmlReader;
        }

        public object Deserialize()
        {
            return m_serializer.Deserialize(m_xmlReader);
        }

        private XmlReader m_xmlReader;

        /// <summary>
        /// The reader is closed first and the underlying stream afterwards.
        /// </summary>
        public override void Close()
        {
            if (m_xmlReader != null)
            {
                m_xmlReader.Close();
            }

            base.Close();
        }
    }

    /// <summary>
    /// XmlSerializer accepts only a root element named RenamingRules in the namespace held by
    /// APPLICATION_XML_NAMESPACE.
    /// </summary>
    [Serializable, XmlRoot(ElementName = "RenamingRules", IsNullable = false, Namespace = APPLICATION_XML_NAMESPACE)]
    public class RenamingRules
    {
        public const string APPLICATION_XML_NAMESPACE = "http://www.galrovel.no";

        public RenamingRules()
        {
            ClassesByOldName = new Dictionary<string, ClassRenamingRules>();
            ClassRules = new List<ClassRenamingRules>();
        }

        [XmlElement("ClassRules", typeof(ClassRenamingRules))]
        public List<ClassRenamingRules> ClassRules { get; set; }

        /// <summary>
        /// This dictionary is private and so is not serialized; Initialize and
        /// AddClassRenamingRules keep it matching ClassRules.
        /// </summary>
        private Dictionary<string, ClassRenamingRules> ClassesByOldName { get; set; }

        /// <summary>
        /// Rebuilds the index from the list and replaces a null list with an empty one. If two
        /// rules share an OldClassName, the later one wins in the dictionary while both stay in the
        /// list.
        /// </summary>
        public void Initialize()
        {
            ClassesByOldName.Clear();
            if (ClassRules == null)
            {
                ClassRules = new List<ClassRenamingRules>();
            }

            foreach (ClassRenamingRules classRenamingRule in ClassRules)
            {
                ClassesByOldName[classRenamingRule.OldClassName] = classRenamingRule;
                classRenamingRule.Initialize();
            }
        }

        public void AddClassRenamingRules(string oldName, string newName)
        {
            AddClassRenamingRules(new ClassRenamingRules
                                      {
                                          NewClassName = newName,
                                          OldClassName = oldName
                                      });
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate old name before the list is touched, so the list
        /// and the dictionary never get out of step.
        /// </summary>
        public void AddClassRenamingRules(ClassRenamingRules rules)
        {
            if (rules == null)
            {
                throw new InvalidOperationException("Can't add null rules");
            }

            if (String.IsNullOrEmpty(rules.OldClassName))
            {
                throw new InvalidOperationException("Class rules must include old class name");
            }

            ClassesByOldName.Add(rules.OldClassName, rules);
            ClassRules.Add(rules);
        }

        /// <summary>
        /// Returns null when no rule exists for the name.
        /// </summary>
        public ClassRenamingRules GetClassRenamingRules(string oldClassName)
        {
            ClassRenamingRules result;
            ClassesByOldName.TryGetValue(oldClassName, out result);
            return result;
        }
    }

    [Serializable]
    public class ClassRenamingRules
    {
        public ClassRenamingRules()
        {
            FieldRulesByOldFieldName = new Dictionary<string, FieldRenamingRule>();
            FieldRules = new List<FieldRenamingRule>();
        }

        /// <summary>
        /// Follows the same rebuild as RenamingRules.Initialize, for field rules; a later duplicate
        /// old field name replaces the earlier one in the dictionary.
        /// </summary>
        public void Initialize()
        {
            FieldRulesByOldFieldName.Clear();
            if (FieldRules == null)
            {
                FieldRules = new List<FieldRenamingRule>();
            }

            foreach (FieldRenamingRule fieldRenamingRule in FieldRules)
            {
                FieldRulesByOldFieldName[fieldRenamingRule.OldFieldName] = fieldRenamingRule;
            }
        }

        /// <summary>
        /// Not read from XML; the translation task sets it while copying and reads it again when
        /// deleting old datasets.
        /// </summary>
        [XmlIgnore]
        public bool IsFeatureClass { get; set; }
        
        [XmlAttribute("OldClassName")]
        public string OldClassName { get; set; }
        
        [XmlAttribute("NewClassName")]
        public string NewClassName { get; set; }
        
        /// <summary>
        /// A NewFieldName equal to this text marks the old field as dropped rather than renamed.
        /// </summary>
        private const string MISSING_FIELD = "Field was removed";

        public void AddFieldRenamingRule(string oldFieldName, string newFieldName)
        {
            FieldRenamingRule rule = new FieldRenamingRule
                                         {
                                             NewFieldName = newFieldName,
                                             OldFieldName = oldFieldName
                                         };
            FieldRulesByOldFieldName.Add(oldFieldName, rule);
            FieldRules.Add(rule);
        }

        public bool IsFieldMissingAfterReplacement(string oldName)
        {
            FieldRenamingRule rule;
            return FieldRulesByOldFieldName.TryGetValue(oldName, out rule) && rule.NewFieldName == MISSING_FIELD;
        }

        /// <summary>
        /// Returns null both for a dropped field and for a name with no rule. For example, a rule
        /// from "A" to "B" yields "B", while a rule from "A" to the removal text yields null.
        /// </summary>
        public string GetReplacmentByOldName(string oldName)
        {
            if (IsFieldMissingAfterReplacement(oldName))
            {
                return null;
            }

            FieldRenamingRule result;
            FieldRulesByOldFieldName.TryGetValue(oldName, out result);
            if (result == null)
            {
                return null;
            }
            return result.NewFieldName;
        }

        [XmlElement("FieldRules", typeof(FieldRenamingRule))]
        public List<FieldRenamingRule> FieldRules { get; set; }

        private Dictionary<string, FieldRenamingRule> FieldRulesByOldFieldName { get; set; }
    }

    [Serializable]
    public class FieldRenamingRule
    {
        [XmlAttribute("OldFieldName")]
        public string OldFieldName { get; set; }

        [XmlAttribute("NewFieldName")]
        public string NewFieldName { get; set; }
    }
}

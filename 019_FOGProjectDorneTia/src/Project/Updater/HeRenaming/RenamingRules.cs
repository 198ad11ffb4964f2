/*
 * Holds XML-serializable rules that map old dataset names to new ones and, within each dataset,
 * old field names to new ones or to a removal marker. The public lists are what XmlSerializer
 * reads and writes. The private dictionaries give fast lookup by old name and are filled only by
 * Initialize or the Add methods. After deserialization the lists are loaded but the dictionaries
 * are empty, so RenamingRulesXmlDeserializer calls Initialize before returning the rules. Lookups
 * return null when no rule matches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace FOG.Project.DorneTia.Project.Updater.HeRenaming
{
    [Serializable]
    [XmlRoot(ElementName = "RenamingRules", IsNullable = false, Namespace = APPLICATION_XML_NAMESPACE)]
    public class RenamingRules
    {
        public const string APPLICATION_XML_NAMESPACE = @"http://www.galrovel.no";

        public RenamingRules()
        {
            ClassesByOldName = new Dictionary<string, ClassRenamingRules>();
            ClassRules = new List<ClassRenamingRules>();
        }

        [XmlElement("ClassRules", typeof(ClassRenamingRules))]
        public List<ClassRenamingRules> ClassRules { get; set; }
        /// <summary>
        /// Private, so XmlSerializer skips it. It is keyed by OldClassName and must be rebuilt by
        /// Initialize after the list is loaded from XML.
        /// </summary>
        private Dictionary<string, ClassRenamingRules> ClassesByOldName { get; set; }

        /// <summary>
        /// Rebuilds both lookup levels from the serialized lists. A null list is replaced by an
        /// empty one. When two rules share an OldClassName, the later one wins in the dictionary,
        /// but both stay in ClassRules. A rule with a null OldClassName makes the dictionary
        /// indexer throw ArgumentNullException.
        /// </summary>
        public void Initialize()
        {
            ClassesByOldName.Clear();

            if (ClassRules == null)
            {
                ClassRules = new List<ClassRenamingRules>();
            }

            foreach (ClassRenamingRules rule in ClassRules)
            {
                ClassesByOldName[rule.OldClassName] = rule;
                rule.Initialize();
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
        /// The rule is added to the dictionary before the list, so a duplicate OldClassName throws
        /// ArgumentException from Dictionary.Add and leaves the list unchanged. This keeps the two
        /// collections in step.
        /// </summary>
        public void AddClassRenamingRules(ClassRenamingRules rules)
        {
            if (rules == null)
            {
                throw new InvalidOperationException("Can't add null rules");
            }

            if (string.IsNullOrEmpty(rules.OldClassName))
            {
                throw new InvalidOperationException("Class rules must include old class name");
            }

            ClassesByOldName.Add(rules.OldClassName, rules);

            ClassRules.Add(rules);
        }

        /// <summary>
        /// TryGetValue leaves result null on a miss, so unknown names return null rather than
        /// throwing. A null oldClassName still throws ArgumentNullException.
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
        /// <summary>
        /// Marker stored as NewFieldName. It means the old field has no successor, and
        /// GetReplacmentByOldName then reports no replacement.
        /// </summary>
        private const string MISSING_FIELD = "Field was removed";

        public ClassRenamingRules()
        {
            FieldRulesByOldFieldName = new Dictionary<string, FieldRenamingRule>();
            FieldRules = new List<FieldRenamingRule>();
        }

        /// <summary>
        /// Rebuilds the field lookup from FieldRules the same way RenamingRules.Initialize does. A
        /// duplicate OldFieldName keeps the later rule.
        /// </summary>
        public void Initialize()
        {
            FieldRulesByOldFieldName.Clear();

            if (FieldRules == null)
            {
                FieldRules = new List<FieldRenamingRule>();
            }

            foreach (FieldRenamingRule rule in FieldRules)
            {
                FieldRulesByOldFieldName[rule.OldFieldName] = rule;
            }
        }

        /// <summary>
        /// Not stored in XML. The update task sets it at run time from the dataset it finds, and it
        /// is later read again when old datasets are deleted.
        /// </summary>
        [XmlIgnore]
        public bool IsFeatureClass { get; set; }

        [XmlAttribute("OldClassName")]
        public string OldClassName { get; set; }

        [XmlAttribute("NewClassName")]
        public string NewClassName { get; set; }

        /// <summary>
        /// As with class rules, Dictionary.Add throws on a duplicate old field name before the list
        /// is touched.
        /// </summary>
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

        /// <summary>
        /// True only when a rule exists for oldName and its new name equals the removal marker.
        /// Names with no rule return false.
        /// </summary>
        public bool IsFieldMissingAfterReplacement(string oldName)
        {
            FieldRenamingRule rule;

            return FieldRulesByOldFieldName.TryGetValue(oldName, out rule)
                && rule.NewFieldName == MISSING_FIELD;
        }

        /// <summary>
        /// Returns null for a removed field or a field with no rule, and otherwise returns the
        /// rule's new name. For example, rule A→B returns "B", rule A→marker returns null, and an
        /// unlisted C returns null.
        /// </summary>
        public string GetReplacmentByOldName(string oldName)
        {
            if (IsFieldMissingAfterReplacement(oldName))
            {
                return null;
            }

            FieldRenamingRule rule;

            FieldRulesByOldFieldName.TryGetValue(oldName, out rule);

            if (rule == null)
            {
                return null;
            }

            return rule.NewFieldName;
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

    /// <summary>
    /// The three overloads differ only in the XML source. Disposing UsualXmlDeserializer closes the
    /// XmlReader and any stream it holds, so a stream passed in is closed as well.
    /// </summary>
    internal class RenamingRulesXmlDeserializer
    {
        public RenamingRules Deserialize(string fileName)
        {
            using (UsualXmlDeserializer deserializer = new UsualXmlDeserializer(typeof(RenamingRules)))
            {
                deserializer.Open(fileName);

                return DeserializeRules(deserializer);
            }
        }

        public RenamingRules Deserialize(System.IO.Stream serializationStream)
        {
            using (UsualXmlDeserializer deserializer = new UsualXmlDeserializer(typeof(RenamingRules)))
            {
                deserializer.Open(serializationStream);

                return DeserializeRules(deserializer);
            }
        }

        public RenamingRules Deserialize(XmlReader reader)
        {
            using (UsualXmlDeserializer deserializer = new UsualXmlDeserializer(typeof(RenamingRules)))
            {
                deserializer.Open(reader);

                return DeserializeRules(deserializer);
            }
        }

        /// <summary>
        /// Initialize must run here, or every lookup on the returned rules would miss because the
        /// dictionaries are not serialized.
        /// </summary>
        private RenamingRules DeserializeRules(UsualXmlDeserializer xmlDeserializer)
        {
            RenamingRules rules = (RenamingRules)xmlDeserializer.Deserialize();
            rules.Initialize();
            return rules;
        }
    }
}

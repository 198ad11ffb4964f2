/*
 * Merges the entities of a source EvdaniaSystem into a target one, type by type, and matches
 * entities by their Name. Start turns the merge options into flags, may first remove target
 * entities that are missing from the source, and then calls DoWork. DoWork uses reflection to
 * visit each concrete DBModel type, merges matching entities and appends the rest. Validation on
 * the target is off during the pass and back on at the end, followed by a full reference check and
 * validation. Flags set through the properties before Start stay in force, because Start only ever
 * turns flags on.
 */
using Evdania.Extran.Database;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace Evdania.Business.Framework
{
    public class MergeExtranSystems
    {
        /// <summary>
        /// Entities are read from m_sysQuelle and written into m_sysZiel.
        /// </summary>
        private EvdaniaSystem m_sysQuelle;
        private EvdaniaSystem m_sysZiel;
        private bool m_bAppend;
        private bool m_bUpdate;
        private bool m_bDelete;
        private bool m_bOnlyNewer;
        private bool m_bOnlyEmptyFields;
        /// <summary>
        /// Passed to every Merge call; it stays true unless it is changed through AllowSetNull.
        /// </summary>
        private bool m_bAllowSetNull = true;

        /// <summary>
        /// When true, and appending is on, each unmatched source entity becomes a fresh instance of
        /// its type that Merge fills, instead of being handed to AddByMerge.
        /// </summary>
        public bool DontRecycle
        {
            get;
            set;
        }          
        
        /// <summary>
        /// Holds plain type names (Type.Name) that are kept out of the delete pass in
        /// DeletNotExisting; callers add to this list before calling Start.
        /// </summary>
        private List<string> m_NoDelete = new List<string>();
        public List<string> NoDelete
        {
            get
            {
                return this.m_NoDelete;
            }
        }

        /// <summary>
        /// DoWork skips types with these names entirely; the delete pass does not consult this
        /// list.
        /// </summary>
        private List<string> m_IgnoreList = new List<string> { @"RegenschreiberZuordnungDO" };

        public MergeExtranSystems(EvdaniaSystem systemQuelle, EvdaniaSystem systemZiel)
        {
            this.DontRecycle = false;
            m_sysQuelle = systemQuelle;
            m_sysZiel = systemZiel;
        }

        /// <summary>
        /// Start only ever sets flags to true: Full sets both append and update, AppendOnly and
        /// UpdateOnly set one each, and any other option leaves them as they were. For example,
        /// UpdateOnly with Append already set through the property runs both.
        /// </summary>
        public void Start(EMergeOption option, bool bOnlyEmptyFields)
        {
            if (option == EMergeOption.AppendOnly || option == EMergeOption.Full)
                m_bAppend = true;
            if (option == EMergeOption.UpdateOnly || option == EMergeOption.Full)
                m_bUpdate = true;
            if (bOnlyEmptyFields)
                m_bOnlyEmptyFields = true;
            // No option enables deletion; it comes only from the Delete property. It runs before
            // DoWork, so the entities removed here are gone when DoWork builds its target lookups.
            if (m_bDelete)
                DeletNotExisting();
            this.DoWork();
        }

        /// <summary>
        /// alles wird gelöscht, was es in der Quelle nicht gibt
        /// </summary>
        private void DeletNotExisting()
        {
            // Collects the target entities whose Name has no match in the source list of their
            // type.
            List<BusinessEntity> deleteList = new List<BusinessEntity>();
            // Validation stays off from here until the end of DoWork, which switches it back on.
            m_sysZiel.DoValidation = false;
            foreach (Assembly assembly in EvdaniaSystem.AssembliesWithDatabaseAttributes())
            {
                Type[] types = assembly.GetTypes();
                foreach (Type type in types)
                {
                    if (type.IsClass && !type.IsAbstract)
                    {
                        // Only concrete classes with DBModelAttribute take part.
                        // Activator.CreateInstance needs a public parameterless constructor, and
                        // the instance is used only to test whether the type is a BusinessEntity.
                        DBAttribute[] attr = (DBAttribute[])type.GetCustomAttributes(typeof(DBModelAttribute), false);

                        if (attr.Length > 0 && !m_NoDelete.Contains(type.Name))
                        {                            
                            object instance = Activator.CreateInstance(type);
                            if (instance is BusinessEntity)
                            {
                                List<IBusinessEntity> quelleList = m_sysQuelle.GetList(type.Name);
                                List<IBusinessEntity> ziellist = m_sysZiel.GetList(type.Name);
                                
                                // An empty source list deletes the whole target list at once.
                                // Otherwise a target entity is kept only if some source entity has
                                // the same Name; for example, target {A,B,C} against source {A,C}
                                // deletes B.
                                if (quelleList.Count == 0 && ziellist.Count > 0)
                                    m_sysZiel.DeleteRange(ziellist);
                                else if (ziellist.Count > 0)
                                {
                                    foreach(BusinessEntity item in ziellist)
                                    {
                                        IBusinessEntity b = quelleList.Find(z => z.Name == item.Name);
                                        if (b == null)
                                            deleteList.Add(item);
                                    }
                                    if (deleteList.Count > 0)
                                        m_sysZiel.DeleteRange(deleteList);
                                }
                            }
                        }
                    }
                }
            }
        }

        private bool InIgnoreList(string strClassName)
        {
            return this.m_IgnoreList.Contains(strClassName);
        }


        private void DoWork()
        {
            // Validation is off while entities are added and merged, and is switched back on at
            // the end of this method.
            m_sysZiel.DoValidation = false;

            // Holds target entities that were updated in place; their references are refreshed
            // after every type has been merged.
            List<BusinessEntity> checkList = new List<BusinessEntity>();

            foreach (Assembly assembly in EvdaniaSystem.AssembliesWithDatabaseAttributes())
            {
                Type[] types = assembly.GetTypes();
                foreach (Type type in types)
                {
                    bool bIngnore = InIgnoreList(type.Name);
                    if (type.IsClass && !type.IsAbstract && !bIngnore)
                    {
                        DBAttribute[] attr = (DBAttribute[])type.GetCustomAttributes(typeof(DBModelAttribute), false);

                        if (attr.Length > 0)
                        {
                            object instance = Activator.CreateInstance(type);
                            if (instance is BusinessEntity)
                            {
                                List<IBusinessEntity> quelleList = m_sysQuelle.GetList(type.Name);
                                if (quelleList.Count > 0)
                                {
                                    // Target lookup by Name; Dictionary.Add throws if two target
                                    // entities of one type share a Name.
                                    Dictionary<string, IBusinessEntity> ziellist = new Dictionary<string, IBusinessEntity>();
                                    List<IBusinessEntity> zielEntities = m_sysZiel.GetList(type.Name);
                                    foreach (IBusinessEntity b in zielEntities)
                                    {
                                        ziellist.Add(b.Name, b);
                                    }

                                    foreach (BusinessEntity quenti in quelleList)
                                    {
                                        IBusinessEntity b = null;
                                        ziellist.TryGetValue(quenti.Name, out b);
                                        if (b != null)
                                        {
                                            // An existing match is merged only when updating, with
                                            // OnlyEmptyFields and OnlyNewer applied; without
                                            // update, the match is left untouched.
                                            if (m_bUpdate)
                                            {
                                                BusinessEntity c = b as BusinessEntity;
                                                c.Merge(quenti, m_bOnlyEmptyFields, m_bOnlyNewer, m_bAllowSetNull);
                                                checkList.Add(c);
                                            }
                                        }
                                        else if (this.DontRecycle && m_bAppend == true)
                                        {
                                            // The new instance is added to the target first, tied
                                            // to the target system and given the source Name, then
                                            // filled by Merge with OnlyNewer forced off. It goes
                                            // into neither the lookup nor checkList.
                                            object target = Activator.CreateInstance(type);
                                            b = target as BusinessEntity;
                                            if (b != null)
                                            {
                                                m_sysZiel.Add(b);
                                                b.EvdaniaSystem = m_sysZiel;
                                                b.Name = quenti.Name;
                                                BusinessEntity c = b as BusinessEntity;
                                                c.Merge(quenti, m_bOnlyEmptyFields, false, m_bAllowSetNull);
                                            }
                                        }
                                        else if (m_bAppend == true)
                                        {
                                            // These two type names always get a fresh instance,
                                            // even when DontRecycle is false.
                                            if (quenti.GetType().Name == "HystemParametersatzDO" ||
                                                quenti.GetType().Name == "HysParParametersatzDO")
                                            {
                                                var target = Activator.CreateInstance(type);
                                                b = target as BusinessEntity;
                                                if (b != null)
                                                {
                                                    m_sysZiel.Add(b);
                                                    b.EvdaniaSystem = m_sysZiel;
                                                    b.Name = quenti.Name;
                                                    BusinessEntity c = b as BusinessEntity;
                                                    c.Merge(quenti, m_bOnlyEmptyFields, false, m_bAllowSetNull);
                                                }
                                            }
                                            else
                                            {
                                                // Other types go through AddByMerge. Recording the
                                                // Name in the lookup means a later source entity
                                                // with the same Name counts as an existing match, so
                                                // it is merged if update is on instead of being
                                                // appended twice.
                                                m_sysZiel.AddByMerge(quenti);
                                                ziellist.Add(quenti.Name, quenti);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Runs once every type has been merged, so it combines the remaining validator state
            // from the source into the target's validator.
            m_sysZiel.Validator.MergeRest(m_sysQuelle.Validator);


            // Only entities updated in place get their references refreshed; appended ones are
            // skipped.
            foreach (BusinessEntity ent in checkList)
            {
                this.UpdateReferences(ent);
            }

            // Validation is switched back on before CheckAllReferences and ValidateAll, so both
            // run against the merged state.
            m_sysZiel.DoValidation = true;
            m_sysZiel.CheckAllReferences();
            m_sysZiel.ValidateAll();
        }

        /// <summary>
        /// For each read/write property named XRef, finds the read/write property X and writes X's
        /// current value back, so X's setter runs once more. For example, HaltungRef causes Haltung
        /// to be read and set again; a Ref property with no partner is skipped.
        /// </summary>
        private void UpdateReferences(BusinessEntity ent)
        {
            Type type = ent.GetType();
            PropertyInfo[] properties = type.GetProperties();
            for (int i = 0; i < properties.Length; i++)
            {
                // The length check keeps a property named just Ref from producing an empty partner
                // name.
                if (properties[i].CanWrite && properties[i].CanRead &&
                    properties[i].Name.Length > 3 && properties[i].Name.Substring(properties[i].Name.Length - 3) == "Ref")
                {
                    int index = GetIndexOfProperty(properties, properties[i].Name.Substring(0, properties[i].Name.Length - 3));
                    if (index >= 0)
                    {
                        object temp = properties[index].GetValue(ent, null);
                        properties[index].SetValue(ent, temp, null);
                    }
                }
            }
        }

        /// <summary>
        /// Linear search for the first readable and writable property with exactly this name. It
        /// returns -1 when there is none, including when the name matches only a read-only
        /// property.
        /// </summary>
        private int GetIndexOfProperty(PropertyInfo[] propertyInfo, string strName)
        {
            for (int i = 0; i < propertyInfo.Length; i++)
            {
                if (propertyInfo[i].CanWrite && propertyInfo[i].CanRead &&
                    propertyInfo[i].Name == strName)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Set these before Start, which can switch Update and Append on but never off.
        /// </summary>
        public	bool	Update
        {
            get{return m_bUpdate;}
            set{m_bUpdate=value;}
        }


        public	bool	Append
        {
            get{return m_bAppend;}
            set{m_bAppend=value;}
        }

        /// <summary>
        /// This is the only way to enable the delete pass; Start never sets it.
        /// </summary>
        public	bool	Delete
        {
            get{return m_bDelete;}
            set{m_bDelete=value;}
        }

        /// <summary>
        /// Applies only when existing entities are updated; instances created fresh in DoWork are
        /// merged with OnlyNewer off.
        /// </summary>
        public	bool	OnlyNewer
        {
            get{return m_bOnlyNewer;}
            set{m_bOnlyNewer=value;}
        }

        /// <summary>
        /// Start also sets this when its bOnlyEmptyFields argument is true, but it never clears it.
        /// </summary>
        public	bool	OnlyEmptyFields
        {
            get{return m_bOnlyEmptyFields;}
            set{m_bOnlyEmptyFields=value;}
        }

        public bool AllowSetNull
        {
            get { return m_bAllowSetNull; }
            set{ m_bAllowSetNull = value; }
        }

        /// <summary>
        /// Sets each read/write property ending in Ref to null, but only where it currently holds a
        /// BusinessEntity; nulls and other values are left as they are.
        /// </summary>
        private void ClearReferences(BusinessEntity ent)
        {
            Type type = ent.GetType();
            PropertyInfo[] properties = type.GetProperties();
            for (int i = 0; i < properties.Length; i++)
            {
                if (properties[i].CanWrite && properties[i].CanRead &&
                    properties[i].Name.Length > 3 && properties[i].Name.Substring(properties[i].Name.Length - 3) == "Ref")
                {
                    object temp = properties[i].GetValue(ent, null);
                    if (temp is BusinessEntity)
                    {
                        properties[i].SetValue(ent, null, null);
                    }
                }
            }
        }
    }
}

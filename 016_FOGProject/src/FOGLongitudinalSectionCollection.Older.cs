/*
 * Keeps the longitudinal sections of one project in memory and mirrors them to a geodatabase
 * table. Load fills the list from every row of that table. Add, Remove and Clear only set IsAdded
 * or IsDeleted flags on the in-memory sections, and Save writes back only the sections whose
 * IsUpdated flag is set. Save then deletes, updates and inserts rows according to those flags
 * inside one workspace edit operation and clears the flags it handled. Sections flagged as deleted
 * stay in the list until Save, so Contains, CopyTo, the indexer getter and the enumerator skip
 * them, and Count comes from a separate counter kept alongside the list.
 */
using FOG.Common;
using FOG.Interfaces;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using System;
using System.Collections;
using System.Collections.Generic;

namespace FOG.Project
{
    #region FOG Longitudinal section collection

    public sealed class FOGLongitudinalSectionCollection : IFOGLongitudinalSectionCollection
    {
        // Private constants
        private const string DEFAULT_NEW_SECTION_NAME = "Longitudinal section ({0})";

        // Private members
        private readonly ICalveNia m_project;
        /// <summary>
        /// Holds live sections and those flagged as deleted. Entries are removed by Save once their
        /// row is deleted and by InternalClear, and the indexer setter can replace one in place.
        /// </summary>
        private readonly List<IFOGLongitudinalSection> m_sections;
        /// <summary>
        /// Kept apart from m_sections.Count because that list still holds sections flagged as
        /// deleted until Save runs. Every path that adds or flags a section must adjust this
        /// counter too, or Count drifts.
        /// </summary>
        private int m_count;

        /// <summary>
        /// The project may be null. Load then only empties the list, Save returns false and
        /// EditorDockableWindow returns null.
        /// </summary>
        public FOGLongitudinalSectionCollection(ICalveNia project)
        {
            m_project = project;
            m_sections = new List<IFOGLongitudinalSection>();
        }

        #region ILongitudinalSectionCollection Members

        /// <summary>
        /// Creates new longitudinal section
        /// </summary>
        /// <returns>Created IFOGLongitudinalSection</returns>
        public IFOGLongitudinalSection Add()
        {
            // The current local time fills the {0} placeholder of DEFAULT_NEW_SECTION_NAME.
            // IsAdded puts the section on Save's insert path, which also requires its OID to be
            // negative.
            IFOGLongitudinalSection newSection = new FOGLongitudinalSection();
            newSection.Name = string.Format(DEFAULT_NEW_SECTION_NAME, DateTime.Now);
            newSection.IsAdded = true;
            newSection.IsUpdated = false;
            m_sections.Add(newSection);
            m_count++;
            return newSection;
        }
        /// <summary>
        /// Same as the parameterless Add, except that the given content object is attached before
        /// the section is listed.
        /// </summary>
        public IFOGLongitudinalSection Add(IFOGLongitudinalSectionContent sectionObject)
        {
            IFOGLongitudinalSection newSection = new FOGLongitudinalSection();
            newSection.Name = string.Format(DEFAULT_NEW_SECTION_NAME, DateTime.Now);
            newSection.SectionContent = sectionObject;
            newSection.IsAdded = true;
            newSection.IsUpdated = false;
            m_sections.Add(newSection);
            m_count++;
            return newSection;
        }

        /// <summary>
        /// Goes through the collection's own enumerator, so a section flagged as deleted is never
        /// returned. Gives null when no live section has the ID.
        /// </summary>
        public IFOGLongitudinalSection this[string id]
        {
            get
            {
                foreach(IFOGLongitudinalSection longSect in this)
                    if (longSect.ID == id)
                        return longSect;
                return null;
            }
            set
            {
                // Replaces the first live slot with a matching ID and does nothing when there is
                // none. It changes neither m_count nor any flags, so the new value's own IsAdded,
                // IsUpdated and OID decide what Save does with it.
                for (int i = 0; i < m_sections.Count; ++i)
                {
                    if (!m_sections[i].IsDeleted && m_sections[i].ID == id)
                    {
                        m_sections[i] = value;
                        break;
                    }
                }
            }
        }

        #endregion

        #region ILongitudinalSectionContext Members

        /// <summary>
        /// Clears section collection
        /// </summary>
        private void InternalClear()
        {
            // Count is reset together with the list, so both start from zero before Load adds
            // rows.
            if (m_sections.Count > 0)
            {
                m_sections.Clear();
                m_count = 0;
            }
        }

        /// <summary>
        /// Loads longitudinal section collection from database
        /// </summary>
        public void Load()
        {
            // Any unsaved in-memory change is discarded here, including pending deletes and
            // additions.
            InternalClear();
            if (m_project != null)
            {
                IFogElement elem = m_project.Structure[StructureConstants.LongitudinalSections.ELEMENT_NAME];

                // Field indices are resolved once per Load, so the row loop only reads values.
                int guidFldIdx = elem.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.GUID);
                int nameFldIdx = elem.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.NAME);
                int startFldIdx = elem.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.START);
                int bkGuidFldIdx = elem.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.BACKGROUND_GUID);
                int bkStartFldIdx = elem.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.BACKGROUND_START);
                int bkBaseFldIdx = elem.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.BACKGROUND_BASE);
                int contentFldIdx = elem.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.CONTENT);
                int showRefHgtFldIdx = elem.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.SHOW_REFERENCE_HEIGHT);
                int refHgtFldIdx = elem.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.REFERENCE_HEIGHT);
                // A null filter makes the cursor return every row of the table.
                var cursor = FOGCursor.MakeSearchCursor(elem.ESRITable, null, true);
                foreach (IRow row in cursor.Rows)
                {
                    string id = GdbUtils.GetRowValue(row, guidFldIdx) as string;
                    // Each section keeps its row OID and GUID, and Save later matches sections to
                    // rows by that OID.
                    IFOGLongitudinalSection newSection = new FOGLongitudinalSection(row.OID, id);
                    newSection.Name = GdbUtils.GetRowValue(row, nameFldIdx) as string;
                    newSection.Start = Convert.ToDouble(GdbUtils.GetRowValue(row, startFldIdx));
                    newSection.BackgroundSectionID = GdbUtils.GetRowValue(row, bkGuidFldIdx) as string;
                    newSection.BackgroundStart = Convert.ToDouble(GdbUtils.GetRowValue(row, bkStartFldIdx));
                    newSection.BackgroundBase = Convert.ToDouble(GdbUtils.GetRowValue(row, bkBaseFldIdx));
                    newSection.Content = FOGBlobConverter.ConvertToString(GdbUtils.GetRowValue(row, contentFldIdx));
                    newSection.ShowReferenceHeight = GdbUtils.GetRowBoolValue(row, showRefHgtFldIdx);
                    newSection.ReferenceHeight = Convert.ToDouble(GdbUtils.GetRowValue(row, refHgtFldIdx));
                    // Cleared after all properties are assigned, so a freshly loaded section
                    // starts unchanged and Save leaves it alone until the flag is raised again.
                    newSection.IsUpdated = false;
                    m_sections.Add(newSection);
                    m_count++;
                }
            }
        }

        /// <summary>
        /// Saves all changes in a section collection to database
        /// </summary>
        public bool Save()
        {
            // The result stays false when there is no project, when nothing is flagged, or when an
            // exception aborted the edit.
            bool saved = false;
            if (m_project != null)
            {
                // This check avoids opening an edit operation when no section carries any flag.
                int pos = m_sections.FindIndex(delegate(IFOGLongitudinalSection item)
                {
                    return ((item != null) && (item.IsDeleted || item.IsAdded || item.IsUpdated));
                });
                if (pos > -1)
                {
                    // Deletes, updates and inserts share this one edit operation. StopEditing
                    // commits them together, and the catch block aborts them together.
                    FogWorkspaceEditingOperation ope = FogWorkspaceEditingOperation.Create(m_project.Structure.Workspace);
                    ope.StartEditing();
                    try
                    {
                        //LongitudinalSections field names
                        IFogElement elem = m_project.Structure[StructureConstants.LongitudinalSections.ELEMENT_NAME];

                        ITable longTable = elem.ESRITable;

                        int guidFldIdx = elem.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.GUID);
                        int nameFldIdx = elem.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.NAME);
                        int startFldIdx = elem.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.START);
                        int bkGuidFldIdx = elem.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.BACKGROUND_GUID);
                        int bkStartFldIdx = elem.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.BACKGROUND_START);
                        int bkBaseFldIdx = elem.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.BACKGROUND_BASE);
                        int contentFldIdx = elem.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.CONTENT);
                        int showRefHgtFldIdx = elem.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.SHOW_REFERENCE_HEIGHT);
                        int refHgtFldIdx = elem.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.REFERENCE_HEIGHT);

                        // Saves all deleted sections
                        var secList = m_sections.FindAll(delegate(IFOGLongitudinalSection item)
                        {
                            // Only sections that already have a row (OID > -1) need a delete. A
                            // section added and then removed before any Save has no row to delete.
                            return (item != null) && (item.IsDeleted) && (item.OID > -1);
                        });
                        if (secList.Count > 0)
                        {
                            // The update cursor scans every row and compares each one with the
                            // pending list. Example: with pending OIDs 5 and 9, exactly those two
                            // rows are deleted and their two sections leave m_sections.
                            using (var cursor = FOGCursor.MakeUpdateCursor(longTable, null))
                            {
                                foreach (IRow row in cursor.Rows)
                                {
                                    foreach (IFOGLongitudinalSection curSec in secList)
                                    {
                                        if (row.OID == curSec.OID)
                                        {
                                            // Deletes row
                                            cursor.DeleteCurrent();

                                            // Removes section from a list
                                            m_sections.Remove(curSec);
                                            // OIDs are unique within a table, so once a row
                                            // matches one section there is no need to test the
                                            // others.
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // Saves all updated Sections
                        secList = m_sections.FindAll(delegate(IFOGLongitudinalSection item)
                        {
                            // Deleted sections matched in the previous step have already left
                            // m_sections, so they are not written back here.
                            return (item != null) && (item.IsUpdated) && (item.OID > -1);
                        });
                        if (secList.Count > 0)
                        {
                            using (var updateCursor = FOGCursor.MakeUpdateCursor(longTable, null))
                            {
                                foreach (IRow row in updateCursor.Rows)
                                {
                                    foreach (IFOGLongitudinalSection curSect in secList)
                                    {
                                        if (row.OID == curSect.OID)
                                        {
                                            // Sets row values
                                            GdbUtils.SetRowValue(row, guidFldIdx, curSect.ID);
                                            GdbUtils.SetRowValue(row, nameFldIdx, curSect.Name);
                                            GdbUtils.SetRowValue(row, startFldIdx, curSect.Start);
                                            GdbUtils.SetRowValue(row, bkGuidFldIdx, curSect.BackgroundSectionID);
                                            GdbUtils.SetRowValue(row, bkStartFldIdx, curSect.BackgroundStart);
                                            GdbUtils.SetRowValue(row, bkBaseFldIdx, curSect.BackgroundBase);
                                            // Content is stored as a blob, the reverse of the
                                            // ConvertToString step in Load.
                                            GdbUtils.SetRowValue(row, contentFldIdx, FOGBlobConverter.ConvertToBlob(curSect.Content));
                                            GdbUtils.SetRowValue(row, showRefHgtFldIdx, curSect.ShowReferenceHeight);
                                            GdbUtils.SetRowValue(row, refHgtFldIdx, curSect.ReferenceHeight);
                                            updateCursor.UpdateCurrent();
                                            // Flags are cleared only after UpdateCurrent returns
                                            // for this row.
                                            curSect.IsAdded = curSect.IsDeleted = curSect.IsUpdated = false;
                                        }
                                    }
                                }
                            }
                        }

                        // Saves all added sections
                        secList = m_sections.FindAll(delegate(IFOGLongitudinalSection item)
                        {
                            // A negative OID means the section has never been stored. Sections
                            // removed before their first save are skipped, so no row is ever
                            // created for them.
                            return (item != null) && (item.IsAdded) && (!item.IsDeleted) && (item.OID < 0);
                        });
                        if (secList.Count > 0)
                        {
                            using (var insertCursor = FOGCursor.MakeInsertCursor(longTable, true))
                            {
                                // One buffer is refilled for every section. All nine fields this
                                // code writes are set on each pass, so none of those values
                                // carries over from the previous section.
                                IRowBuffer newSectionRow = GdbUtils.CreateRowBuffer(longTable);
                                foreach (IFOGLongitudinalSection curSect in secList)
                                {
                                    // Populates new row with data
                                    GdbUtils.SetRowValue(newSectionRow, guidFldIdx, curSect.ID);
                                    GdbUtils.SetRowValue(newSectionRow, nameFldIdx, curSect.Name);
                                    GdbUtils.SetRowValue(newSectionRow, startFldIdx, curSect.Start);
                                    GdbUtils.SetRowValue(newSectionRow, bkGuidFldIdx, curSect.BackgroundSectionID);
                                    GdbUtils.SetRowValue(newSectionRow, bkStartFldIdx, curSect.BackgroundStart);
                                    GdbUtils.SetRowValue(newSectionRow, bkBaseFldIdx, curSect.BackgroundBase);
                                    GdbUtils.SetRowValue(newSectionRow, contentFldIdx, FOGBlobConverter.ConvertToBlob(curSect.Content));
                                    GdbUtils.SetRowValue(newSectionRow, showRefHgtFldIdx, curSect.ShowReferenceHeight);
                                    GdbUtils.SetRowValue(newSectionRow, refHgtFldIdx, curSect.ReferenceHeight);

                                    // Saves new row to db
                                    curSect.OID = insertCursor.InsertRow(newSectionRow);
                                    // Storing the returned OID moves the section from the insert
                                    // path to the update path for later saves.
                                    curSect.IsAdded = curSect.IsDeleted = curSect.IsUpdated = false;
                                }
                                // The buffer is released once, after the last insert.
                                CommonUtils.ReleaseComObject(newSectionRow);
                            }
                        }
                        // Commits the deletes, updates and inserts, and only then is Save reported
                        // as successful.
                        ope.StopEditing("Longitudinal sections updating");
                        saved = true;
                    }
                    catch (Exception)
                    {
                        // Rolls back the workspace edit, and Save returns false.
                        ope.AbortEditing();
                    }
                }
            }

            return saved;
        }

        public IDockableWindow EditorDockableWindow
        {
            get
            {
                try
                {
                    // The window is looked up through the application's dockable window manager
                    // with a fixed UID. Any exception in this lookup is swallowed and gives null.
                    IApplication app = m_project.Structure.Extension.Application;
                    UID dockableWintID = new UIDClass();
                    dockableWintID.Value = "{7DF5450D-59A4-4b54-8CD8-EB0D1AD552C7}";
                    return ((IDockableWindowManager)app).GetDockableWindow(dockableWintID);
                }
                catch (Exception)
                {
                }
                return null;
            }
        }

        #endregion

        #region ICollection members

        // ICollection interface
        public void Add(IFOGLongitudinalSection item)
        {
            // Items without an ID are ignored, and so is an item that Contains already finds among
            // the live sections. Save inserts it only if its OID is negative.
            if ((item != null) && (item.ID != null))
            {
                if (!Contains(item))
                {
                    item.IsAdded = true;
                    m_sections.Add(item);
                    m_count++;
                }
            }
        }
        public void Clear()
        {
            // Every entry is flagged, including ones already deleted, and the matching rows are
            // removed at the next Save.
            for (int i = 0; i < m_sections.Count; ++i)
                m_sections[i].IsDeleted = true;
            m_count = 0;
        }

        public bool Contains(IFOGLongitudinalSection item)
        {
            if (item == null)
                return false;
            for (int i = 0; i < m_sections.Count; ++i)
            {
                // Uses Equals and skips entries flagged as deleted.
                if (!m_sections[i].IsDeleted && m_sections[i].Equals(item))
                    return true;
            }
            return false;
        }

        public void CopyTo(IFOGLongitudinalSection[] array, int arrayIndex)
        {
            // Copies only the live, non-null sections, in list order. List.CopyTo throws
            // ArgumentException if the array has no room for all of them from arrayIndex onward.
            var l = m_sections.FindAll((item) => { return item != null && !item.IsDeleted; });
            l.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            // Reads the separate counter and does not count the list itself.
            get { return m_count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }
        public bool Remove(IFOGLongitudinalSection item)
        {
            if (item != null)
            {
                // IndexOf uses Equals over the whole list, entries already flagged as deleted
                // included.
                int pos = m_sections.IndexOf(item);
                if (pos > -1)
                {
                    // The section is only marked here, and its row is deleted at the next Save.
                    m_sections[pos].IsDeleted = true;
                    m_count--;
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region IEnumerable Members
        /// <summary>
        /// Enumerates a snapshot of the live sections taken when the enumerator is created.
        /// </summary>
        internal struct FOGLongitudinalSectionCollectionEnumerator : IEnumerator<IFOGLongitudinalSection>
        {
            private List<IFOGLongitudinalSection> m_sections;
            private int m_index;
            private IFOGLongitudinalSection m_current;

            internal FOGLongitudinalSectionCollectionEnumerator(List<IFOGLongitudinalSection> sections)
            {
                // Because the enumerator works on its own list, Add, Remove or Clear during a
                // foreach does not change which sections the loop visits, though the section
                // objects themselves are shared.
                m_sections = new List<IFOGLongitudinalSection>();
                for (int i = 0; i < sections.Count; ++i)
                    if (!sections[i].IsDeleted)
                        m_sections.Add(sections[i]);
                m_current = null;
                m_index = 0;
            }

            #region IEnumerator<IFOGLongitudinalSection> Members

            public IFOGLongitudinalSection Current
            {
                get { return m_current; }
            }

            /// <summary>
            /// Drops the snapshot and the current item.
            /// </summary>
            public void Dispose()
            {
                m_sections.Clear();
                m_sections = null;
                m_current = null;
                m_index = -1;
            }

            #endregion

            #region IEnumerator Members

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public bool MoveNext()
            {
                // m_index is the position of the next item. Example: with two live sections, three
                // calls return true, true and false.
                if (m_index < m_sections.Count)
                {
                    m_current = m_sections[m_index];
                    m_index++;
                    return true;
                }
                // Past the end, Current goes back to null, and further calls keep returning false.
                m_index = m_sections.Count + 1;
                m_current = null;
                return false;
            }

            /// <summary>
            /// Restarts from the first section of the same snapshot and does not take a new one.
            /// </summary>
            public void Reset()
            {
                m_current = null;
                m_index = 0;
            }

            #endregion
        }

        public IEnumerator<IFOGLongitudinalSection> GetEnumerator()
        {
            // Each call builds a fresh snapshot from m_sections as it stands at that moment.
            return new FOGLongitudinalSectionCollectionEnumerator(m_sections);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion
    }

    #endregion
}

/*
 * Holds a project's longitudinal sections in memory and writes changes back to the project's
 * longitudinal sections table. Load rebuilds the list from the table. Add, Remove and Clear only
 * change the list and set each section's IsAdded or IsDeleted flag. Save then applies deletes,
 * updates and inserts, in that order, inside one workspace edit session, and clears the flags when
 * the session stops. Removed sections stay in the list, marked deleted, until a Save drops them,
 * so enumeration, Contains and CopyTo skip deleted entries and Count is a separate counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Structure;
using Fog.Application;
using ESRI.ArcGIS.CatalogUI;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Framework;

namespace FOG.Project
{
	/// <summary>
	/// Short description of FogLongitudinalSectionCollection.
	/// </summary>
	public sealed class FogLongitudinalSectionCollection: IFOGLongitudinalSectionCollection
	{
		/// <summary>
		/// May be null; Load then only empties the list, and Save writes nothing and returns false.
		/// </summary>
		private readonly ICalveNia m_project;
		
		/// <summary>
		/// Every section held, including those marked deleted, which stay here until a Save removes
		/// them.
		/// </summary>
		private readonly List<IFOGLongitudinalSection> m_sections;
		/// <summary>
		/// Number of sections not marked deleted, kept by hand alongside m_sections rather than
		/// counted from it.
		/// </summary>
		private int m_count;
		
		/// <summary>
		/// Both Add overloads that create a new section fill {0} with DateTime.Now.
		/// </summary>
		private const string DEFAULT_NEW_SECTION_NAME = "Longitudinal section ({0})";
		
		public FogLongitudinalSectionCollection(ICalveNia project)
		{
            this.m_project = project;
            this.m_sections = new List<IFOGLongitudinalSection>();
		}
		
		/// <summary>
		/// Creates an empty section flagged IsAdded; nothing reaches the table until Save, which
		/// inserts it only while its OID is below zero.
		/// </summary>
		public IFOGLongitudinalSection Add()
		{
			IFOGLongitudinalSection section = new FOGLongitudinalSection();
			section.Name = string.Format(DEFAULT_NEW_SECTION_NAME, DateTime.Now);
			section.IsAdded = true;
			section.IsUpdated = false;
			this.m_sections.Add(section);
			this.m_count++;
			return section;
		}
		
		/// <summary>
		/// Same as Add() but attaches the given content object as passed, null included.
		/// </summary>
		public IFOGLongitudinalSection Add(IFOGLongitudinalSectionContent sectionObject)
		{
			IFOGLongitudinalSection section = new FOGLongitudinalSection();
			section.Name = string.Format(DEFAULT_NEW_SECTION_NAME, DateTime.Now);
			section.SectionContent = sectionObject;
			section.IsAdded = true;
			section.IsUpdated = false;
			this.m_sections.Add(section);
			this.m_count++;
			return section;
		}
		
		public IFOGLongitudinalSection this[string id]
		{
			// Walks the enumerator, so deleted sections are skipped; returns null if no ID
			// matches.
			get {
				foreach(IFOGLongitudinalSection section in this) {
					if(section.ID == id)
						return section;
				}
				return null;
			}
			// Replaces the first non-deleted section whose ID matches; with no match the value is
			// dropped. Count and the new value's flags are left as they are, so Save treats the
			// replacement by its own flags.
			set {
				for(int i = 0; i < this.m_sections.Count; i++) {
					if(!this.m_sections[i].IsDeleted && this.m_sections[i].ID == id) {
						this.m_sections[i] = value;
						return;
					}
				}
			}
		}
		
		
		/// <summary>
		/// Unlike Clear, drops the sections outright, so pending adds and deletes are lost instead
		/// of being saved.
		/// </summary>
		private void InternalClear()
		{
			if(this.m_sections.Count > 0) {
				this.m_sections.Clear();
				this.m_count = 0;
			}
		}
		
		/// <summary>
		/// Discards the current list, pending changes included, and rebuilds it from every row of
		/// the table.
		/// </summary>
		public void Load()
		{
			this.InternalClear();
			
			if(this.m_project != null) {
				IFogElement sections = m_project.Structure[StructureConstants.LongitudinalSections.ELEMENT_NAME];
				
				// The content column is read through its index with GdbUtils because it holds a
				// blob that is converted to a string.
				int contentIndex = sections.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.CONTENT);
				
				using(FOGCursor cursor = FOGCursor.MakeSearchCursor(sections.ESRITable, null, true))
				{
					IFOGLongitudinalSection section;
					string id;

					foreach(IRow row in cursor.Rows)
					{
						id = sections.GetRowValue<string>(row, StructureConstants.LongitudinalSections.GUID);
                        // Keeps the row OID, which Save later uses to find this row again for an
                        // update or delete.
                        section = new FOGLongitudinalSection(row.OID, id);
						section.Name = sections.GetRowValue<string>(row, StructureConstants.LongitudinalSections.NAME);
                        // Null columns load as defaults: 0.0 for the numeric values and false for
                        // ShowReferenceHeight.
                        section.Start = sections.GetNullableRowValue<double>(row, StructureConstants.LongitudinalSections.START) ?? 0.0;
                        section.BackgroundSectionID = sections.GetRowValue<string>(row, StructureConstants.LongitudinalSections.BACKGROUND_GUID);
                        section.BackgroundStart = sections.GetNullableRowValue<double>(row, StructureConstants.LongitudinalSections.BACKGROUND_START) ?? 0.0;
                        section.BackgroundBase = sections.GetNullableRowValue<double>(row, StructureConstants.LongitudinalSections.BACKGROUND_BASE) ?? 0.0;
						section.Content = FogBlobConverter.ConvertToString(GdbUtils.GetRowValue(row, contentIndex));
						section.ShowReferenceHeight = sections.GetNullableRowValue<bool>(row, StructureConstants.LongitudinalSections.SHOW_REFERENCE_HEIGHT) ?? false;
						section.ReferenceHeight = sections.GetNullableRowValue<double>(row, StructureConstants.LongitudinalSections.REFERENCE_HEIGHT) ?? 0.0;
						
						// A freshly loaded section counts as unchanged, so Save writes it only
						// after something flags it.
						section.IsUpdated = false;
						this.m_sections.Add(section);
						this.m_count++;
					}
				}
			}
		}
		
		/// <summary>
		/// Returns true only when at least one section was flagged and the edit session completed.
		/// It returns false with nothing written when the project is null or nothing is flagged,
		/// and false when an exception aborts the session.
		/// </summary>
		public bool Save()
		{
			bool result = false;
			
			if(this.m_project != null) {
				// Quick check for any pending change, so an edit session is opened only when there
				// is something to write.
				int index = this.m_sections.FindIndex(delegate(IFOGLongitudinalSection item) {
				                                      	return (item != null && (item.IsDeleted || item.IsAdded || item.IsUpdated));
				                                      });
				if(index > -1) {
					FogWorkspaceEditingOperation operation = FogWorkspaceEditingOperation.Create(this.m_project.Structure.Workspace);
					operation.StartEditing();
					
					try
					{
						IFogElement sections = m_project.Structure[StructureConstants.LongitudinalSections.ELEMENT_NAME];
						ITable table = sections.ESRITable;

						int idIndex = sections.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.GUID);
						int nameIndex = sections.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.NAME);
                        int startIndex = sections.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.START);
                        int backgroundSectionIdIndex = sections.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.BACKGROUND_GUID);
                        int backgroundStartIndex = sections.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.BACKGROUND_START);
                        int backgroundBaseIndex = sections.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.BACKGROUND_BASE);
                        int contentIndex = sections.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.CONTENT);
						int showRefIndex = sections.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.SHOW_REFERENCE_HEIGHT);
						int refIndex = sections.Fields.FindESRIIndex(StructureConstants.LongitudinalSections.REFERENCE_HEIGHT);
						// Sections written in this session with the OID each keeps; their flags are
						// cleared only once the session is stopped.
						List<KeyValuePair<IFOGLongitudinalSection, int>> saved = new List<KeyValuePair<IFOGLongitudinalSection, int>>();
						
						// delete
						List<IFOGLongitudinalSection> temp = this.m_sections.FindAll(delegate(IFOGLongitudinalSection item) {
						                                                         	// Only sections already stored (OID of zero or more)
						                                                         	// are deleted; one added and removed before any Save
						                                                         	// has no row and stays in the list marked deleted,
						                                                         	// because the add step skips deleted sections too.
						                                                         	return (item != null && (item.IsDeleted && item.OID > -1));
						                                                         });
						
						if(temp.Count > 0)
						{
							// Scans every row of the table with no filter and compares each row's
							// OID against each pending section.
							using(FOGCursor cursor = FOGCursor.MakeUpdateCursor(table, null))
							{
								foreach(IRow row in cursor.Rows)
								{
									foreach(IFOGLongitudinalSection section in temp)
									{
										if(row.OID == section.OID)
										{
											cursor.DeleteCurrent();
											// The section leaves m_sections once the session is
											// stopped; the break then moves on to the next row.
											saved.Add(new KeyValuePair<IFOGLongitudinalSection, int>(section, section.OID));
											// The counter was already lowered by Remove.
											break;
										}
									}
								}
							}
						}
						
						// update
						temp = this.m_sections.FindAll(delegate(IFOGLongitudinalSection item) {
						                               	// Updates only stored sections that are not also
						                               	// marked deleted, so a section both edited and
						                               	// removed is only deleted.
						                               	return (item != null && (item.IsUpdated && !item.IsDeleted && item.OID > -1));
						                               });
						
						if(temp.Count > 0)
						{
							using(FOGCursor cursor = FOGCursor.MakeUpdateCursor(table, null))
							{
								// Unlike the delete loop there is no break, so every pending
								// section is compared against each row.
								foreach(IRow row in cursor.Rows)
								{
									foreach(IFOGLongitudinalSection section in temp)
									{
										if(row.OID == section.OID)
										{
											// All columns are rewritten, not only changed ones,
											// and the content string is turned back into a blob.
											GdbUtils.SetRowValue(row, idIndex, section.ID);
											GdbUtils.SetRowValue(row, nameIndex, section.Name);
											GdbUtils.SetRowValue(row, startIndex, section.Start);
											GdbUtils.SetRowValue(row, backgroundSectionIdIndex, section.BackgroundSectionID);
											GdbUtils.SetRowValue(row, backgroundStartIndex, section.BackgroundStart);
											GdbUtils.SetRowValue(row, backgroundBaseIndex, section.BackgroundBase);
											GdbUtils.SetRowValue(row, contentIndex, FogBlobConverter.ConvertToBlob(section.Content));
											GdbUtils.SetRowValue(row, showRefIndex, section.ShowReferenceHeight);
											GdbUtils.SetRowValue(row, refIndex, section.ReferenceHeight);
											
											cursor.UpdateCurrent();
											
											// For updates the OID is unchanged; recording it lets
											// the loop after StopEditing clear the section's
											// flags.
											saved.Add(new KeyValuePair<IFOGLongitudinalSection, int>(section, section.OID));
										}
									}
								}
							}
						}
						
						//add
						temp = this.m_sections.FindAll(delegate(IFOGLongitudinalSection item) {
						                               	// Inserts only new sections that have no OID yet; an
						                               	// added section that was later removed is skipped
						                               	// here.
						                               	return (item != null && (item.IsAdded && !item.IsDeleted && item.OID < 0));
						                               });
						
						if(temp.Count > 0)
						{
							using(FOGCursor cursor = FOGCursor.MakeInsertCursor(table, true))
							{
								// One row buffer is reused for every insert, with each pass
								// overwriting all nine columns before InsertRow.
								IRowBuffer rowBuffer = GdbUtils.CreateRowBuffer(table);
								
								foreach(IFOGLongitudinalSection section in temp)
								{
									GdbUtils.SetRowValue(rowBuffer, idIndex, section.ID);
									GdbUtils.SetRowValue(rowBuffer, nameIndex, section.Name);
									GdbUtils.SetRowValue(rowBuffer, startIndex, section.Start);
									GdbUtils.SetRowValue(rowBuffer, backgroundSectionIdIndex, section.BackgroundSectionID);
									GdbUtils.SetRowValue(rowBuffer, backgroundStartIndex, section.BackgroundStart);
									GdbUtils.SetRowValue(rowBuffer, backgroundBaseIndex, section.BackgroundBase);
									GdbUtils.SetRowValue(rowBuffer, contentIndex, FogBlobConverter.ConvertToBlob(section.Content));
									GdbUtils.SetRowValue(rowBuffer, showRefIndex, section.ShowReferenceHeight);
									GdbUtils.SetRowValue(rowBuffer, refIndex, section.ReferenceHeight);
									
									// Keeps the new row's OID so later edits and deletes find
									// this row.
									saved.Add(new KeyValuePair<IFOGLongitudinalSection, int>(section, cursor.InsertRow(rowBuffer)));
								}
								
								// Releases the COM row buffer once all inserts are done.
								CommonUtils.ReleaseComObject(rowBuffer);
							}
						}
						
						// If StopEditing throws, the catch aborts the session before any flag
						// below is cleared.
						operation.StopEditing("Longitudinal sections updating");
						// Clears all flags so the next Save does not write these sections again.
						foreach(KeyValuePair<IFOGLongitudinalSection, int> pair in saved)
						{
							// For inserted sections this stores the new OID returned by InsertRow;
							// deleted sections are taken out of the list here.
							pair.Key.OID = pair.Value;
							if(pair.Key.IsDeleted)
								this.m_sections.Remove(pair.Key);
							else
								pair.Key.IsAdded = pair.Key.IsUpdated = false;
						}
						result = true;
					}
					catch(Exception)
					{
						// Any failure rolls back the whole session; the sections keep their flags
						// so the next Save writes them again.
						operation.AbortEditing();
					}
				}
			}
			return result;
		}
		
		public ESRI.ArcGIS.Framework.IDockableWindow EditorDockableWindow {
			get {
				try {
                    // Any exception in this lookup, including one from a null project, makes the
                    // property return null.
                    IFogApplication app = new FogApplicationFactory().CreateApplication();
					IApplication application =  this.m_project.Structure.Extension.Application;
                    IDockableWindows environment = (IDockableWindows)app.ExtensionEnvironment;
                    // Asks the extension environment for the dockable window registered for
                    // ILongitudinalProfileDataset in this application.
                    return environment.GetDockableWindow<ILongitudinalProfileDataset>(application);
				} catch(Exception) { }
				return null;
			}
		}
		
		#region ICollection implementation
		public void Add(IFOGLongitudinalSection item)
		{
			// Ignores null items, items with a null ID and items already held and not deleted (by
			// Equals). Accepted items are flagged IsAdded but keep their OID, so Save inserts them
			// only if it is below zero.
			if(item != null && item.ID != null && !this.Contains(item))
			{
				item.IsAdded = true;
				this.m_sections.Add(item);
				this.m_count++;
			}
		}

		public void Clear()
		{
			// Marks every section deleted instead of emptying the list, so the next Save deletes
			// their stored rows; Count drops to 0 at once.
			for(int i = 0; i < this.m_sections.Count; i++) {
				this.m_sections[i].IsDeleted = true;
			}
			this.m_count = 0;
		}

		public bool Contains(IFOGLongitudinalSection item)
		{
			// Compares with Equals and ignores sections marked deleted; a null item gives false.
			if(item == null)
				return false;
			for(int i = 0; i < this.m_sections.Count; i++) {
				if(!this.m_sections[i].IsDeleted && this.m_sections[i].Equals(item))
					return true;
			}
			return false;
		}

		public void CopyTo(IFOGLongitudinalSection[] array, int arrayIndex)
		{
			// Copies only non-deleted sections, in list order; the array needs room for all of
			// them from arrayIndex, or List.CopyTo throws.
			List<IFOGLongitudinalSection> temp =
				this.m_sections.FindAll(delegate(IFOGLongitudinalSection item) {
				                        	return (item != null && !item.IsDeleted);
				                        });
			temp.CopyTo(array, arrayIndex);
		}

		public int Count {
			// Returns the maintained counter, not m_sections.Count, which also includes deleted
			// sections.
			get { return this.m_count; }
		}

		public bool IsReadOnly {
			get { return false; }
		}

		/// <summary>
		/// Marks the section deleted instead of removing it; a section already deleted is not
		/// removed again.
		/// </summary>
		public bool Remove(IFOGLongitudinalSection item)
		{
			if(item != null)
			{
				int index = this.m_sections.IndexOf(item);
				if(index > -1 && !this.m_sections[index].IsDeleted) {
					this.m_sections[index].IsDeleted = true;
					this.m_count--;
					return true;
				}
			}
			return false;
		}

		#endregion ICollection implementation
		
		#region IEnumerable method
		public IEnumerator<IFOGLongitudinalSection> GetEnumerator()
		{
			// Returns an enumerator over a snapshot of the non-deleted sections taken now;
			// sections added or removed later do not show up in a running loop.
			return new FOGLongitudinalSectionCollectionEnumerator(this.m_sections);
		}
		#endregion ENUMERATOR
		
		#region IEnumerable method
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion ENUMERATOR
		
		#region lRange FOGENumerator
		/// <summary>
		/// Value-type enumerator over its own copy of the list; m_index is the position of the next
		/// item to return.
		/// </summary>
		internal struct FOGLongitudinalSectionCollectionEnumerator :
			IEnumerator<IFOGLongitudinalSection>
		{
		    private List<IFOGLongitudinalSection> m_sections;
		    private IFOGLongitudinalSection m_current;
		    private int m_index;
		
		    internal FOGLongitudinalSectionCollectionEnumerator(List<IFOGLongitudinalSection> sections)
			{
				// Copies the non-deleted entries, so enumerating stays valid even if the
				// collection changes in the meantime.
				this.m_sections = new List<IFOGLongitudinalSection>();
				for(int i = 0; i < sections.Count; i++) {
					if(!sections[i].IsDeleted)
						this.m_sections.Add(sections[i]);
				}
		        this.m_current = null;
		        m_index = 0;
		    }
		
		    public IFOGLongitudinalSection Current
			{
		        get{ return m_current; }
		    }
		
		    public void Dispose()
			{
		        // Empties and drops the snapshot; MoveNext after Dispose throws because the list
		        // is then null.
		        this.m_sections.Clear();
		        this.m_sections = null;
		        this.m_current = null;
		        m_index = -1;
		    }
		
		    object System.Collections.IEnumerator.Current {
		        get { return Current; }
		    }
		
		    /// <summary> See <see cref="System.Collections.IEnumerator.MoveNext"/>.
		    /// </summary>
		    public bool MoveNext()
			{
				// Example: with two sections, the first two calls return the items at 0 and 1,
				// then the third finds 2 not below 2 and returns false.
				if (m_index < this.m_sections.Count){
					this.m_current = this.m_sections[this.m_index];
					this.m_index += 1;
					return true;
				}
		        else{
		            // Past the end the index stays beyond Count, so further calls keep returning
		            // false with Current null.
		            m_index = this.m_sections.Count + 1;
		            this.m_current = null;
		            return false;
		        }
		    }
		
		    /// <summary> See <see cref="System.Collections.IEnumerator.Reset"/>.
		    /// </summary>
		    public void Reset()
			{
				// Restarts on the same snapshot, so later changes to the collection are not picked
				// up.
				this.m_current = null;
				this.m_index = 0;
			}
		}
		#endregion lRange FOGENumerator
	}
}

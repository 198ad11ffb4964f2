/*
 * Represents one selected type, by short ID, out of a table of type descriptors that derived
 * classes register in m_types. Each descriptor gives a type's column count, column names, units,
 * read-only flags and editing mode. The per-type properties here all look up the currently
 * selected ID in that table, so they throw KeyNotFoundException while the ID is not registered,
 * for example while it is still Default. Selecting by name is a linear search that falls back to
 * Default when nothing matches. Enumeration and name lists follow the order in which types were
 * added.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using FOG.Interfaces;

namespace FOG.Project
{
	public class FOGBaseSpecificObjectType
		: IFOGSpecificObjectType
	{
		/// <summary>
		/// Descriptor of one type; Count4Type is stored separately from the arrays, so the
		/// protected constructors can give a count that differs from the length of names.
		/// </summary>
		[DebuggerDisplay("ID={ID}, Name={Name}")]
		protected class SpecificObjectInfo
		{
			public SpecificObjectInfo(short id, string name, string[] names, string[] units, bool[] readOnly)
				: this(id, name, tsEditingType.EdEditable, names, units, readOnly)
			{ }

			/// <summary>
			/// The column count is taken from the names array, or 0 when names is null; for example
			/// three names give Count4Type 3.
			/// </summary>
			public SpecificObjectInfo(short id, string name, tsEditingType typeOfEditing, string[] names, string[] units, bool[] readOnly)
				: this(id, name, typeOfEditing, names != null ? names.Length : 0, names, units, readOnly)
			{ }

			protected SpecificObjectInfo(short id, string name, tsEditingType typeOfEditing, int columnCount, string[] names, string[] units, bool[] readOnly)
			{
				ID = id;
				Name = name;
				TypeOfEditing = typeOfEditing;
				Count4Type = columnCount;
				Names4Type = names;
				Units4Type = units;
				ReadOnly4Type = readOnly;
			}

			protected SpecificObjectInfo(short id, string name, int columnCount, string[] names, string[] units, bool[] readOnly)
				: this(id, name, tsEditingType.EdEditable, columnCount, names, units, readOnly)
			{ }

			public short ID { get; set; }
			public string Name { get; set; }
			public tsEditingType TypeOfEditing { get; set; }

			public int Count4Type { get; set; }
			public string[] Names4Type { get; set; }
			public string[] Units4Type { get; set; }
			public bool[] ReadOnly4Type { get; set; }

			public bool IsViewOnlyObject => TypeOfEditing == tsEditingType.EdViewOnly;
		}

		#region Inner classes

		private class SpecificObjectTypeInfo
			: ISpecificObjectTypeInfo
		{
			public string Name { get; set; }
			public short ID { get; set; }
		}

		/// <summary>
		/// Pairs a dictionary for lookup by ID with a list that remembers insertion order. Add
		/// throws on a duplicate ID before the order list is touched, so the two stay consistent.
		/// </summary>
		protected class SpecificObjectTypesCollection
			: IEnumerable<SpecificObjectInfo>
		{
			private Dictionary<int, SpecificObjectInfo> m_internalDictionary;
			private List<int> m_idOrder;

			public SpecificObjectTypesCollection()
				: this(4)
			{ }

			public SpecificObjectTypesCollection(int capacity)
			{
				m_internalDictionary = new Dictionary<int, SpecificObjectInfo>(capacity);
				m_idOrder = new List<int>(capacity);
			}

			public void Add(SpecificObjectInfo typeInfo)
			{
				m_internalDictionary.Add(typeInfo.ID, typeInfo);
				m_idOrder.Add(typeInfo.ID);
			}

			#region IEnumerable<SpecificObjectInfo> Members

			/// <summary>
			/// Yields descriptors in the order they were added, not in dictionary order.
			/// </summary>
			public IEnumerator<SpecificObjectInfo> GetEnumerator()
			{
				foreach (int id in m_idOrder)
				{
					yield return m_internalDictionary[id];
				}
			}

			/// <summary>
			/// An unknown id throws KeyNotFoundException and does not return null.
			/// </summary>
			public SpecificObjectInfo this[int id]
			{
				get { return m_internalDictionary[id]; }
			}

            #endregion

			IEnumerator IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}

			public int Count => m_internalDictionary.Count;
		}

		#endregion

		/// <summary>
		/// Starts empty; derived classes fill it with the types they support.
		/// </summary>
		protected SpecificObjectTypesCollection m_types = new SpecificObjectTypesCollection();
		private short m_id;

		public FOGBaseSpecificObjectType()
		{
			// Default is virtual, so a derived override already supplies the starting ID here in
			// the base constructor.
			m_id = Default;
		}

		public FOGBaseSpecificObjectType(short id)
		{
			m_id = id;
		}

		/// <summary>
		/// The name is resolved against whatever m_types holds when this base constructor runs; an
		/// unmatched name leaves the ID at Default.
		/// </summary>
		public FOGBaseSpecificObjectType(string name)
		{
			Name = name;
		}

		/// <summary>
		/// -1 is the ID used when nothing is selected or a name lookup fails.
		/// </summary>
		public virtual short Default => -1;

		public short ID
		{
			get { return m_id; }
			set
			{
				if (m_id != value)
				{
					m_id = value;
				}
			}
		}

		public string Name
		{
			get { return m_types[m_id].Name; }
			// An unknown name silently selects Default instead of throwing.
			set { m_id = GetIDByName(value); }
		}

		public string[] GetNameList()
		{
			string[] list = new string[m_types.Count];
			int index = 0;
			foreach (SpecificObjectInfo type in m_types)
			{
				list[index++] = type.Name;
			}
			return list;
		}

		/// <summary>
		/// With editableOnly set, view-only types are dropped. The query is deferred, so it
		/// reflects m_types at enumeration time and creates new info objects on each enumeration.
		/// </summary>
		public IEnumerable<ISpecificObjectTypeInfo> GetTypesInfo(bool editableOnly)
		{
			var selectedTypes = m_types.Cast<SpecificObjectInfo>()
									   .Where(type => !editableOnly || !type.IsViewOnlyObject)
									   .Select(type => (ISpecificObjectTypeInfo) new SpecificObjectTypeInfo {ID = type.ID, Name = type.Name});
			return selectedTypes;
		}

		/// <summary>
		/// This and the following properties read the descriptor of the current ID.
		/// </summary>
		public int Count4Type => m_types[m_id].Count4Type;

		public string[] Names4Type => m_types[m_id].Names4Type;

		public string[] Units4Type => m_types[m_id].Units4Type;

		public bool[] ReadOnly4Type => m_types[m_id].ReadOnly4Type;

		public bool IsViewerOnly => m_types[m_id].IsViewOnlyObject;

		public tsEditingType TypeOfEditing => m_types[m_id].TypeOfEditing;

		public virtual void Update() { }

		/// <summary>
		/// Returns the first type whose name matches exactly, using case-sensitive ordinal
		/// comparison, or Default when none matches.
		/// </summary>
		private short GetIDByName(string name)
		{
			foreach (SpecificObjectInfo type in m_types)
			{
				if (type.Name == name)
				{
					return type.ID;
				}
			}
			return Default;
		}
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.DisplayUI;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.esriSystem;

namespace FOG.Common
{
	public class FogGroupedHashsets<TKey, TValue>
	{
		#region Fields

		/// <summary> The contained elements, arranged by title. </summary>
		private readonly Dictionary<TKey, HashSet<TValue>> m_containedItems = new Dictionary<TKey, HashSet<TValue>>();

		/// <summary> A list of all the titles, in order added. </summary>
		private readonly List<TKey> m_itemNames = new List<TKey>();

		#endregion

		#region Public Methods

		/// <summary> Adds the item. </summary>
		/// <param name="title"></param>
		/// <param name="item"></param>
		public void AddItem(TKey title, TValue item)
		{
			HashSet<TValue> hashSet;
			if (!m_containedItems.TryGetValue(title, out hashSet))
			{
				hashSet = AddNewSet(title);
			}

			if (!hashSet.Contains(item))
			{
				hashSet.Add(item);
			}
		}

		/// <summary> Adds the items. </summary>
		/// <param name="title"></param>
		/// <param name="list"> The list. </param>
		public void AddItems(TKey title, IEnumerable<TValue> list)
		{
			HashSet<TValue> hashSet;
			if (!m_containedItems.TryGetValue(title, out hashSet))
			{
				hashSet = AddNewSet(title);
			}

			foreach (var val in list)
			{
				if (!hashSet.Contains(val))
				{
					hashSet.Add(val);
				}
			}
		}


		/// <summary> Set's the items for a given title.</summary>
		/// <param name="title"></param>
		/// <param name="list"></param>
		/// <remarks> Caller must know that there is no list for <paramref name="title"/> beforehand. </remarks>
		public void AddSetKnowToBeNew(TKey title, params TValue[] list)
		{
			AddNewSet(title, list);
		}

		/// <summary> Add a new list for the given <paramref name="title"/> and initializes it with the elements of <paramref name="list"/>. </summary>
		/// <param name="title"></param>
		/// <param name="list"></param>
		/// <remarks> Caller must know that there is no list for <paramref name="title"/> beforehand. </remarks>
		private HashSet<TValue> AddNewSet(TKey title, params TValue[] list)
		{
			// Precondition is that the title is new. Dictionary.Add throws ArgumentException for a
			// duplicate title, and by then the title has already been appended to m_itemNames.
			m_itemNames.Add(title);
			// With no trailing arguments, params yields an empty array. A null array only arrives
			// when null is passed explicitly, and both cases give an empty set.
			var hashSet = list != null ? new HashSet<TValue>(list) : new HashSet<TValue>();
			m_containedItems.Add(title, hashSet);

			return hashSet;
		}

		/// <summary> Number of items contained. </summary>
		public int Count
		{
			// Counts titles, including empty ones, not the elements inside the sets.
			get { return m_itemNames.Count; }
		}

		/// <summary> All contained lists of elements. </summary>
		public IEnumerable<TValue> this[TKey name]
		{
			// Reading an unknown name is not side-effect free: it creates and registers an empty
			// set, so ContainsName then returns true and Count and Names grow by one.
			get
			{
				HashSet<TValue> hashSet;
				if (!m_containedItems.TryGetValue(name, out hashSet))
				{
					hashSet = AddNewSet(name);
				}
				return hashSet;
			}
		}


		/// <summary>
		/// Returns <c>true</c> if there are elements for <paramref name="name"/>.
		/// </summary>
		/// <param name="name"></param>
		public bool ContainsName(TKey name)
		{
			return m_containedItems.ContainsKey(name);
		}

		/// <summary> Determines whether this instance contains the specified name. </summary>
		public bool ContainsItem(TKey name, TValue item)
		{
			HashSet<TValue> hashSet;
			if (!m_containedItems.TryGetValue(name, out hashSet))
			{
				return false;
			}
			return hashSet.Contains(item);
		}

		/// <summary> Gets the list os names. </summary>
		public IList<TKey> Names
		{
			// Returns the live ordering list. Editing it from outside lets it drift out of step
			// with m_containedItems.
			get { return m_itemNames; }
		}


		/// <summary> Removes all items. </summary>
		public void Clear()
		{
			m_containedItems.Clear();
			m_itemNames.Clear();
		}


		/// <summary> Removes the item. </summary>
		/// <param name="name"></param>
		/// <param name="item"></param>
		public void RemoveItem(TKey name, TValue item)
		{
			HashSet<TValue> hashSet;
			if (!m_containedItems.TryGetValue(name, out hashSet))
			{
				return;
			}
			hashSet.Remove(item);
		}
		#endregion
	}

	public sealed class FogNamedHashsets<T> : FogGroupedHashsets<string, T>
	{
		/// <summary> Clones this instance. </summary>
		public FogNamedHashsets<T> Clone()
		{
			var ret = new FogNamedHashsets<T>();

			foreach (var str in Names)
			{
				// Every name in Names already has a set, so the indexer adds nothing here. ToArray
				// gives the clone its own sets in the same title order, but the elements
				// themselves are shared.
				ret.AddSetKnowToBeNew(str, this[str].ToArray());
			}

			return ret;
		}
	}

	public sealed class FogNamedListsDictionary<T>
	{
		#region Public Methods

		/// <summary> Adds the item. </summary>
		/// <param name="title"></param>
		/// <param name="item"></param>
		public void AddItem(string title, T item)
		{
			List<T> list;
			if (!m_containedItems.TryGetValue(title, out list))
			{
				list = AddNewList(title);
			}

			// Lists keep duplicates and insertion order, unlike the hash-set variant.
			list.Add(item);
		}

		/// <summary> Set's the items for a given title.</summary>
		/// <param name="title"></param>
		/// <param name="list"></param>
		/// <remarks> Caller must know that there is no list for <paramref name="title"/> beforehand. </remarks>
		public List<T> AddNewList(string title, params T[] list)
		{
			// The same precondition and duplicate-title behaviour apply as in
			// FogGroupedHashsets.AddNewSet.
			m_itemNames.Add(title);
			var newList = list != null ? new List<T>(list) : new List<T>();
			m_containedItems.Add(title, newList);

			return newList;
		}

		/// <summary> Number of items contained. </summary>
		public int Count
		{
			get { return m_itemNames.Count; }
		}

		/// <summary> All contained lists of elements. </summary>
		public IList<T> this[string name]
		{
			get
			{
				List<T> list;
				if (!m_containedItems.TryGetValue(name, out list))
				{
					// As in FogGroupedHashsets, a read of an unknown name registers a new empty
					// list.
					list = AddNewList(name);
				}
				return list;
			}
		}


		/// <summary>
		/// Returns <c>true</c> if there are elements for <paramref name="name"/>.
		/// </summary>
		/// <param name="name"></param>
		public bool ContainsName(string name)
		{
			return m_containedItems.ContainsKey(name);
		}

		/// <summary> Gets the list os names. </summary>
		public IList<string> Names
		{
			get { return m_itemNames; }
		}

		#endregion

		#region Fields

		/// <summary> The contained elements, arranged by title. </summary>
		private readonly Dictionary<string, List<T>> m_containedItems = new Dictionary<string, List<T>>();

		/// <summary> A list of all the titles, in order added. </summary>
		private readonly List<string> m_itemNames = new List<string>();

		#endregion
	}

	public class FOGStringSynonymDictionary<T> : IEnumerable<KeyValuePair<string, T>>
	{
		private readonly Dictionary<string, T> m_typeSynonymByName = new Dictionary<string, T>();
		private readonly Dictionary<T, string> m_nameSynonymByType = new Dictionary<T, string>();
		private readonly bool m_caseSensitive;

		/// <summary>
		/// Misses return default(T) one way and the empty string the other.
		/// </summary>
		public FOGStringSynonymDictionary(bool caseSensitive) : this(default(T), "", caseSensitive)
		{ }

		/// <summary>
		/// Names compare without case; a missing name gives defaultTypeSynonym, a missing value the empty string.
		/// </summary>
		public FOGStringSynonymDictionary(T defaultTypeSynonym) : this(defaultTypeSynonym, "", false)
		{ }

		public FOGStringSynonymDictionary(T defaultTypeSynonym, string defaultStringSynonym, bool caseSensitive) 
		{
			DefaultStringSynonym = defaultStringSynonym;
			DefaultTypeSynonym = defaultTypeSynonym;
			m_caseSensitive = caseSensitive;
		}

		public string DefaultStringSynonym { get; set; }
		public T DefaultTypeSynonym { get; set; }

		public void Add(T typeSynonym, string stringSynonym)
		{
			if (!m_caseSensitive)
			{
				// Case-insensitive mode stores names lower-cased with the current culture, so
				// enumeration yields the lower-cased form. A null name throws here.
				stringSynonym = stringSynonym.ToLower();
			}
			
			// Both maps are written with the indexer, so re-adding a value or name overwrites
			// rather than throws.
			m_nameSynonymByType[typeSynonym] = stringSynonym;
			m_typeSynonymByName[stringSynonym] = typeSynonym;
		}

		public string GetByTypeSynonym(T typeSynonym)
		{
			string ret;
			if (!m_nameSynonymByType.TryGetValue(typeSynonym, out ret))
			{
				ret = DefaultStringSynonym;
			}
			return ret;
		}

		public T GetByStringSynonym(string stringSynonym)
		{
			if (!m_caseSensitive)
			{
				// The lookup key must be folded the same way Add folded it, or mixed-case lookups
				// would miss.
				stringSynonym = stringSynonym.ToLower();
			}

			T ret;
			if (!m_typeSynonymByName.TryGetValue(stringSynonym, out ret))
			{
				ret = DefaultTypeSynonym;
			}
			return ret;
		}


		public IEnumerator<KeyValuePair<string, T>> GetEnumerator()
		{
			return m_typeSynonymByName.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return m_typeSynonymByName.GetEnumerator();
		}
	}

	public class ArrowButtonManager : IDisposable
	{
		internal const int SYMBOL_BITMAP_HEIGHT = 16;
		internal const int SYMBOL_BITMAP_WIDTH = 32;

		private IMarkerSymbol m_arrowSymbol;

		public ArrowButtonManager(Button arrowButton, IWin32Window parentWindow)
		{
			ParentWindow = parentWindow;
			ArrowButton = arrowButton;
			ArrowButton.Click += OnArrowButtonClick;
		}

		public Button ArrowButton { get; private set; }
		public IMarkerSymbol ArrowSymbol
		{
			get { return m_arrowSymbol; }
			set
			{
				// Setting always redraws the button, and the redraw changes the assigned symbol
				// itself.
				m_arrowSymbol = value;
				UpdateArrowButtonBySymbol();
			}
		}
		public IWin32Window ParentWindow { get; private set; }

		public event EventHandler SymbolChanged;

		private void OnSymbolChanged()
		{
			if (SymbolChanged != null)
			{
				SymbolChanged(this, EventArgs.Empty);
			}
		}

		private void OnArrowButtonClick(object sender, EventArgs e)
		{
			try
			{
				EditSymbol();
			}
			catch (Exception ex)
			{
				CommonUtils.ShowErrorMessage(ParentWindow, ex.Message);
			}
		}

		private void UpdateArrowButtonBySymbol()
		{
			ISymbol sym = (ISymbol)ArrowSymbol; // Cast!
			if (sym == null)
			{
				ArrowButton.BackgroundImage = null;
				return;
			}

			// Prepare arrow symbol
			ArrowSymbol.Angle = 0;
			ArrowSymbol.Color = GraphicalUtils.CreateColor(0, 0, 0);

			var fogBmp = new FogBitmap();
			fogBmp.CreateBitmap(new System.Drawing.Size(SYMBOL_BITMAP_WIDTH, SYMBOL_BITMAP_HEIGHT), ArrowButton.BackColor);
			using (var g = System.Drawing.Graphics.FromImage(fogBmp.Bitmap))
			{
				sym.SetupDC(g.GetHdc().ToInt32(), null);

				// Centre of the 32 x 16 bitmap is (16, 8), so the marker is drawn in the middle of
				// the button image.
				var geom = GeometryUtils.CreatePoint(SYMBOL_BITMAP_WIDTH / 2, SYMBOL_BITMAP_HEIGHT / 2);
				sym.Draw(geom);
				// ResetDC has to run before the device context is released.
				sym.ResetDC();
				g.ReleaseHdc();
			}
			ArrowButton.BackgroundImage = fogBmp.Bitmap;
		}

		private void EditSymbol()
		{
			var workSymbol = (ISymbol)ArrowSymbol;
			ISymbolSelector symSel = new SymbolSelectorClass();
			symSel.AddSymbol(workSymbol);
			// A false result means the user cancelled the dialog, so the current symbol is kept.
			if (!symSel.SelectSymbol(ParentWindow.Handle.ToInt32()))
			{
				return;
			}

			workSymbol = symSel.GetSymbolAt(0);
			if (((IClone)workSymbol).Equals(ArrowSymbol))
			{
				return;
			}

			if (!(workSymbol is IMarkerSymbol))
			{
				// OnArrowButtonClick catches this and shows its message to the user.
				throw new InvalidCastException("Symbol is not a marker symbol");
			}

			ArrowSymbol = (IMarkerSymbol)workSymbol;
			OnSymbolChanged();
			UpdateArrowButtonBySymbol();
		}

		public void Dispose()
		{
			// Only the click handler is detached. The button and its image stay with the caller.
			ArrowButton.Click -= OnArrowButtonClick;
		}
	}
}

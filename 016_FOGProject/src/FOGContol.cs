/*
 * Builds the WinForms cell controls of a parameter dialog grid and the element tree that describes
 * the dialog. Every class that implements IParameterDialogFieldCell stores its grid position as a
 * Point in Tag, exposes RowIndex from X and ColumnIndex from Y, and reads or writes its value
 * through CellValue. FOGDialogStructure reads a task's complex properties and builds one
 * FOGDialogTable per TABLE entry. Each table fills itself through AddElements, whose virtual
 * AddElement overrides let tables, categories and subcategories accept their own child kinds.
 * Children keep a parent link, which TableName walks up to reach the owning table's caption.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace FOG.Project
{
    /// <summary>
    /// Unlike the grid cells, this button keeps a plain int number in Tag rather than a Point, so
    /// code reading Tag must cast it to int.
    /// </summary>
    internal class ButtonDelete : Button
    {
        public ButtonDelete(string text, int number, Point location,
							Size size, Image image)
        {
            Tag        = number;
			Text       = text;
            Anchor     = AnchorStyles.Top | AnchorStyles.Left;
            TextAlign  = ContentAlignment.MiddleCenter;
            Location   = location;
            Size       = size;
            FlatStyle  = FlatStyle.Popup;
            Image      = image;
            ImageAlign = ContentAlignment.MiddleCenter;
        }
    }

    /// <summary>
    /// Tag holds the grid position as a Point; when split is true the button is anchored to Top
    /// only, otherwise to Left only.
    /// </summary>
    internal class ButtonSort : Button
    {
        public ButtonSort(Point matrixPosition, bool split, Point location,
						  Size size, Image image)
        {
			Tag        = matrixPosition;
            Anchor     = split ? AnchorStyles.Top
                               : AnchorStyles.Left;
            TextAlign  = ContentAlignment.MiddleCenter;
            Location   = location;
            Size       = size;
            FlatStyle  = FlatStyle.Popup;
            ImageAlign = ContentAlignment.MiddleCenter;
            Image      = image;
            UseVisualStyleBackColor = false; // To have a transparent back
        }
    }

    /// <summary>
    /// A grid button that carries no data value, though it still reports its row and column through
    /// the Point in Tag.
    /// </summary>
    internal class ButtonCell : Button, IParameterDialogFieldCell
    {
        public ButtonCell(string text, Point matrixPosition, Point location, 
					      Size size, Image image)
        {
			Text = text;
			Tag  = matrixPosition;

            Location   = location;
            Size       = size;
            Anchor     = AnchorStyles.Top | AnchorStyles.Left;
            AutoSize   = false;
            FlatStyle  = FlatStyle.Standard;
            Image      = image;
            ImageAlign = ContentAlignment.MiddleCenter;
        }

		/// <summary>
		/// Reads always return null and writes are ignored, so saving the grid gets no value from
		/// this cell.
		/// </summary>
		public object CellValue { get { return null; } set {} }
		public int RowIndex
		{
			// Tag holds the matrix position, with X as the row and Y as the column; a position of
			// (2, 5) gives row 2 and column 5, and a null Tag gives -1.
			get { return Tag != null ? ((Point)Tag).X : -1; }
		}

		public int ColumnIndex
		{
			get { return Tag != null ? ((Point)Tag).Y : -1; }
		}
    }

    /// <summary>
    /// A single-line text cell whose value is always read back as the string in Text, whatever type
    /// was passed in.
    /// </summary>
    public class SimpleTextCell : TextBox, IParameterDialogFieldCell
    {
        private fogDialogTableDataType m_type;

        internal SimpleTextCell(
			object text, 
			fogDialogTableDataType type,
			Point matrixPosition, 
			bool split, 
			Point location,
            Size size)
		{
			// Assigning through CellValue rather than Text turns null into an empty string and any
			// other object into its ToString() form.
			CellValue = text;
			m_type    = type;
			Tag       = matrixPosition;
            Location  = location;
            Size      = size;
			Anchor    = AnchorStyles.Top | AnchorStyles.Left;
			// Anchoring to both Left and Right makes the cell widen and narrow with its container;
			// without split only its position is kept.
			if (split) Anchor |= AnchorStyles.Right;
		}

		internal fogDialogTableDataType CellDataType
		{
			get { return m_type; }
		}

        #region IParameterDialogFieldCell Members

		public object CellValue 
		{ 
			get { return Text; }
			// When IsNull reports the value as null, the text becomes empty; otherwise the value's
			// string form is stored, so the getter returns a string even for numbers.
			set { Text = FOG.Common.CommonUtils.IsNull(value) ? string.Empty : value.ToString(); }
		}
		public int RowIndex
		{
			get { return Tag != null ? ((Point)Tag).X : -1; }
		}

		public int ColumnIndex
		{
			get { return Tag != null ? ((Point)Tag).Y : -1; }
		}
        #endregion
    }

    /// <summary>
    /// A date or time picker cell; the calendar type decides the display format and how the initial
    /// value is trimmed.
    /// </summary>
    internal class CalendarCell : DateTimePicker, IParameterDialogFieldCell
    {
        public CalendarCell(
			object value,
			fogDialogCalendarType calendarType, 
			Point matrixPosition, 
			bool split,
            Point location,
            Size size)
        {
			// Initialize the control with the proper control
            switch (calendarType)
            {
                // Date mode keeps only the date part of the value, or today's date when none is
                // given, and shows a drop-down calendar.
                case fogDialogCalendarType.Date:
                    // Show only the date
                    Format = DateTimePickerFormat.Short;
                    // No up-downs required
                    ShowUpDown = false;
                    // Set the current value (default today or the value asigned)
					Value = FOG.Common.CommonUtils.IsNull(value)
							? DateTime.Today : Convert.ToDateTime(value).Date;
                    break;
                // Time mode uses up-down arrows, and the value is passed through ToShortTimeString
                // and parsed back. This drops the seconds and puts the time on the current date,
                // so 14:37:52 on any day becomes 14:37 today. A calendar type other than Date or
                // Time leaves the picker's defaults.
                case fogDialogCalendarType.Time:
                    // Show only the time
                    Format = DateTimePickerFormat.Time;
                    // Up and down are required
                    ShowUpDown = true;
                    // Set the date to now
                    DateTime now = DateTime.Now;
                    // See if the value was input
					now = FOG.Common.CommonUtils.IsNull(value)
						? DateTime.Now : Convert.ToDateTime(value);
                    // Remove the date
                    now = DateTime.Parse(now.ToShortTimeString());
                    // Set the time
                    Value = now;
                    break;
            }
            // Layout and Tag are set after the value, and split adds the Right anchor so the
            // picker stretches with its container.
            Location   = location;
            Size = size;
            Anchor     = AnchorStyles.Top | AnchorStyles.Left;
            if (split) Anchor |= AnchorStyles.Right;
            Tag = matrixPosition;
        }

        #region IParameterDialogFieldCell Members

		/// <summary>
		/// The getter returns the picker's DateTime. The setter keeps only the date part, or uses
		/// today's date for a null value.
		/// </summary>
		public object CellValue
		{
			get { return Value; }
			set { Value = FOG.Common.CommonUtils.IsNull(value) ? DateTime.Today : 
																 Convert.ToDateTime(value).Date; }
		}

		public int RowIndex
		{
			get { return Tag != null ? ((Point)Tag).X : -1; }
		}

		public int ColumnIndex
		{
			get { return Tag != null ? ((Point)Tag).Y : -1; }
		}

        #endregion
    }

	/// <summary>
	/// A numeric cell whose numeric type comes from the dialog's table data type.
	/// </summary>
	public class SimpleNumericCell : FOG.Common.FogNumericControl, IParameterDialogFieldCell
	{
		private fogDialogTableDataType m_type;


		internal SimpleNumericCell(
			object value,
			fogDialogTableDataType type,
			Point matrixPosition, 
			bool split,
            Point location, 
			Size size)
		{
			m_type = type;
			// Each of the four data types maps to one NumericType: SmallInt to Integer16, Int to
			// Integer32, Single to SingleFloat and Double to DoubleFloat. Any other type leaves
			// DataType as the base control sets it.
			if (type == fogDialogTableDataType.DataTypeSmallInt)
				DataType = NumericType.Integer16;
			else if (type == fogDialogTableDataType.DataTypeInt)
				DataType = NumericType.Integer32;
			else if (type == fogDialogTableDataType.DataTypeSingle)
				DataType = NumericType.SingleFloat;
			else if (type == fogDialogTableDataType.DataTypeDouble)
				DataType = NumericType.DoubleFloat;
			// The value is assigned after DataType, so the numeric type is already chosen when the
			// value is stored.
			CellValue = value;
			Tag       = matrixPosition;
			Anchor    = AnchorStyles.Top | AnchorStyles.Left;
			if (split) Anchor |= AnchorStyles.Right;
			Location = location;
			Size = size;
		}

		internal fogDialogTableDataType CellDataType
		{
			get { return m_type; }
		}
		#region IParameterDialogFieldCell Members

		public object CellValue 
		{ 
			get { return Value; }
			// The value is passed straight to the base control's Value, with no null handling
			// here.
			set { Value = value; }
		}
		public int RowIndex
		{
			get { return Tag != null ? ((Point)Tag).X : -1; }
		}

		public int ColumnIndex
		{
			get { return Tag != null ? ((Point)Tag).Y : -1; }
		}
		#endregion
	}

	/// <summary>
	/// A drop-down list cell whose items come from a geodatabase domain, read and written as a
	/// domain value instead of an item index.
	/// </summary>
	public class ComboBoxDomain : FOG.Common.FOGDomainControl, IParameterDialogFieldCell
	{
		internal ComboBoxDomain(
			Point matrixPosition,
			Point location, 
			Size size, 
			bool split,
			ESRI.ArcGIS.Geodatabase.IDomain domain,
			object obj,
			bool canNull)
		{
			Anchor = AnchorStyles.Top | AnchorStyles.Left;
			if (split) Anchor |= AnchorStyles.Right;

			Location      = location;
			Size          = size;
			Tag           = matrixPosition;
			// DropDownList stops free typing, so only values present in the list can be chosen.
			DropDownStyle = ComboBoxStyle.DropDownList;
			FlatStyle     = FlatStyle.Standard;
			MaxDropDownItems = 5;
			Sorted        = false;
			CanNullValue  = canNull;
			Domain        = domain;
			// The initial value is set last, after CanNullValue and Domain, so the selection is
			// made against the domain already configured.
			CellValue     = obj;
		}
		#region IParameterDialogFieldCell Members

		public object CellValue
		{
			get
			{
				// Get and set go through the base class's domain value, so callers see domain
				// codes rather than list items.
				return SelectedDomainValue;
			}
			set
			{
				SelectedDomainValue = value;
			}
		}

		public int RowIndex
		{
			get { return Tag != null ? ((Point)Tag).X : -1; }
		}

		public int ColumnIndex
		{
			get { return Tag != null ? ((Point)Tag).Y : -1; }
		}
		#endregion
	}

	/// <summary>
	/// A drop-down of the rows in a dataset, keyed by each row's identifier field, with a leading
	/// "none" entry.
	/// </summary>
	internal sealed class DatasetCombobox : FOG.Common.FOGKeyValueCombobox, IParameterDialogFieldCell
	{
		/// <summary>
		/// Index of the identifier field within the rows. UpdateItems sets it, and both CellValue
		/// accessors read it, so it must be filled before CellValue is used.
		/// </summary>
		private int m_idIndex;
		/// <summary>
		/// Maps an identifier string to the first row seen with that identifier; the CellValue
		/// setter uses it to turn a value back into an item.
		/// </summary>
		private Dictionary<string, FOG.Interfaces.IFogRow> m_rowsById = new Dictionary<string, FOG.Interfaces.IFogRow>();

		public DatasetCombobox(
			Point matrixPosition,
			Point location,
			Size size,
			bool split,
			FOG.Interfaces.IFogRowCollection rowCollection,
			bool canNull,
			object currentValue)
		{
			Anchor = AnchorStyles.Top | AnchorStyles.Left;
			if (split) Anchor |= AnchorStyles.Right;

			Location = location;
			Size = size;
			Tag = matrixPosition;
			DropDownStyle = ComboBoxStyle.DropDownList;
			UpdateItems(rowCollection, currentValue);
		}

		/// <summary>
		/// Rebuilds the list from a row collection and then restores a selection from currentValue.
		/// The constructor calls it, and it can be called again to refresh the items.
		/// </summary>
		public void UpdateItems(FOG.Interfaces.IFogRowCollection rowCollection, object currentValue)
		{
			// Both the items and the id map are cleared together, so they never hold rows from an
			// earlier collection.
			Items.Clear();
			m_rowsById.Clear();
			FOG.Interfaces.IDbSetFields fields = (FOG.Interfaces.IDbSetFields)rowCollection.Element.Fields;
			// The identifier column is found by the collection's FaceIDFieldName, and the id of
			// every row is read from that column.
			m_idIndex = fields.FindESRIIndex(fields.FaceIDFieldName);

			// Add none option
			AddNamedItem(FOG.Common.Properties.Resources.NONE_VALUE, null);

			// Call to the model to get all the table rows
			string id;
			// Rows without an identifier are skipped, and only the first row for each id is added.
			// For ids 7, 7, null and 9 the list becomes: none, "7", "9".
			foreach (FOG.Interfaces.IFogRow row in (IEnumerable<FOG.Interfaces.IFogRow>)rowCollection)
			{
				// Get the identifier
				object idValue = row[m_idIndex];
				id = idValue != null ? idValue.ToString() : null;

				// Store the id only one time
				if (id != null && !m_rowsById.ContainsKey(id)) 
				{
                    // Store the row with the id
					m_rowsById[id] = row;

                    // Add the named item
                    AddNamedItem(id, row);
				}
			}
            // The list is resized to fit the new items before the selection is restored.
            AutoAdjustSizeToFit();
            if(Items.Count > 0)
                CellValue = currentValue;
            else
            {
                SelectFirstItem();
            }
		}

		/// <summary>
		/// The getter returns the selected row's identifier as a string, or null when the "none"
		/// entry (whose value is null) is selected.
		/// </summary>
		public object CellValue
		{
			get
			{
				// Recover the field that this combo represent
				FOG.Interfaces.IFogRow row = this.GetSelectedValue() as FOG.Interfaces.IFogRow;
				// Return the row if possible
				if (row == null)
					return null;

                // Get the id value
                object id = row[m_idIndex];
                return id != null ? id.ToString() : null;
			}
            // The setter accepts null, a row, or any id value. Ids are compared as strings, so the
            // int 9 and the string "9" select the same row. A null or unknown id selects the first
            // item.
            set
            {
                // No value given, select the first one
                if (value == null) { SelectFirstItem(); return; }

                // See if its a row
                string text;
                // For a row, its identifier is read with the same index as the list, so a row from
                // another collection matches when its id matches.
                if (value is FOG.Interfaces.IFogRow)
                {
                    object val = ((FOG.Interfaces.IFogRow)value)[m_idIndex];
                    text = val == null ? null : val.ToString();
                }
                else
                    text = value.ToString();

                // Get the selected item
                FOG.Interfaces.IFogRow row;
                // An id not present in the map, such as "12" when only 7 and 9 were loaded, falls
                // back to the first item rather than failing.
                if (text == null || !m_rowsById.TryGetValue(text, out row)) { SelectFirstItem(); return; }
                // Select the item
                SelectItemByValue(row);
            }
		}

		public int RowIndex
		{
			get { return Tag != null ? ((Point)Tag).X : -1; }
		}

		public int ColumnIndex
		{
			get { return Tag != null ? ((Point)Tag).Y : -1; }
		}
	}

	public class Switcher : CheckBox, IParameterDialogFieldCell
	{
		private fogDialogTableDataType m_type;

		/// <summary>
		/// The status goes through Convert.ToInt32, so null or 0 gives unchecked, while any other
		/// number or a bool true gives checked. A non-numeric string throws.
		/// </summary>
		public Switcher(object status, Point matrixPosition, Point location, Size size)
		{
			// Create the Checkbox
			Checked     = Convert.ToInt32(status) == 0 ? false : true;
			// Field type
			m_type      = fogDialogTableDataType.DataTypeSmallInt;
			// Properties
			this.AutoSize    = false;
			Size = size;
			Appearance  = Appearance.Normal;
			AutoCheck   = true;
			FlatStyle   = FlatStyle.Standard;
			CheckAlign  = ContentAlignment.MiddleCenter;
			Location    = location;
			Tag         = matrixPosition;
			ThreeState  = false;
			Text        = "";
			Anchor		= AnchorStyles.Top | AnchorStyles.Left;
		}

		internal fogDialogTableDataType CellDataType
		{
			get { return m_type; }
		}
		#region IParameterDialogFieldCell Members

		public object CellValue
		{
			// The value is returned as the int 1 or 0, not as a bool, matching the SmallInt data
			// type kept in m_type.
			get { return this.Checked ? 1 : 0; }
			set
			{
				// Uses the same zero-or-not rule as the constructor, so writing 5 and then reading
				// gives 1.
				this.Checked = Convert.ToInt32(value) == 0 ? false : true;
			}
		}

		public int RowIndex
		{
			get { return Tag != null ? ((Point)Tag).X : -1; }
		}

		public int ColumnIndex
		{
			get { return Tag != null ? ((Point)Tag).Y : -1; }
		}

		#endregion
	}

    /// <summary>
    /// A borderless, fixed-size panel anchored top-left, used as a plain container for other
    /// controls.
    /// </summary>
    internal class TextControlPanel : Panel
    {
		public TextControlPanel(Point location, Size size)
		{
			Location = location;
			Size = size;
			BorderStyle = BorderStyle.None;
			Padding = Padding.Empty;
			Anchor = AnchorStyles.Top | AnchorStyles.Left;
			AutoScroll = false;
			AutoSize = false;
		}
    }

	/// <summary>
	/// A composite cell made of a text box and a "..." button that opens a file dialog. Its Text
	/// and CellValue read and write the inner text box.
	/// </summary>
	internal class AdvancedTextBox : UserControl, IParameterDialogFieldCell
	{
		private TextBox m_textBox;
		private Button m_button;

        /// <summary>
        /// Raises when the text of the inner text box changes
        /// </summary>
        public event EventHandler InnerTextChanged;

		/// <summary>
		/// An empty extension means no extension-specific filter is added to the file dialog.
		/// </summary>
		private string m_fileExtension = "";

		public AdvancedTextBox(object text, Point matrixPosition, Point location,
                               Size size, string fileExtension)
		{
			m_textBox = new TextBox();
			m_button  = new Button();

			// Set properties
            Size     = size;
            Location = location;
            Tag      = matrixPosition;
            Enabled = false;
            // Text is overridden to write into m_textBox, so this assignment must come after the
            // inner text box is created.
            Text = Convert.ToString(text);
			m_fileExtension = fileExtension;

			// Set up the properties of the text box
			m_textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | 
                               AnchorStyles.Bottom | AnchorStyles.Right;
			// The text box leaves room for a 25-pixel button and a 3-pixel gap; a width of 200
			// gives a 172-pixel text box and a button starting at x = 175.
			m_textBox.Size = new Size(size.Width - 25 - 3, size.Height);
			m_textBox.Location = new Point(0, 0);
			m_textBox.Multiline = false;
            m_textBox.Tag = matrixPosition;
			// The handler is attached after the initial Text is set, so the constructor's value
			// does not raise InnerTextChanged.
			m_textBox.TextChanged += new EventHandler(textBox_TextChanged);
			m_textBox.WordWrap = false;
			
			// Set up the properties of the button
			m_button.Text     = "...";
			m_button.Size     = new Size(25, size.Height - 1);
			m_button.Location = new Point(m_textBox.Size.Width + 3, 0);
            m_button.Tag      = matrixPosition;
			m_button.Click += new EventHandler(button_Click);
			m_button.UseVisualStyleBackColor = true;
			// The button is anchored Top and Right while the text box is anchored on all four
			// sides, so resizing widens the text box and keeps the button at the right edge.
			m_button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			
			// Append controls to this control
			this.Controls.Add(m_textBox);
			this.Controls.Add(m_button);
		}

        /// <summary>
        /// The user control's own Text is redirected to the inner text box, so CellValue and
        /// callers always see what the user typed or picked.
        /// </summary>
        public override string Text
        {
            get { return m_textBox.Text; }
            set { m_textBox.Text = value; }
        }

        #region IParameterDialogFieldCell Members

		public object CellValue 
		{
			get { return Text; }
			// A null value clears the text; any other object is stored as its string form.
			set { Text = value != null ? value.ToString() : string.Empty; }
		}

		public int RowIndex
		{
			get { return Tag != null ? ((Point)Tag).X : -1; }
		}

		public int ColumnIndex
		{
			get { return Tag != null ? ((Point)Tag).Y : -1; }
		}

		#endregion

		/// <summary>
		/// Passes the inner text box's change on to listeners, with the inner text box as the
		/// sender.
		/// </summary>
		private void textBox_TextChanged(object sender, EventArgs e)
		{
            if (InnerTextChanged != null)
                InnerTextChanged(m_textBox, EventArgs.Empty);
		}

		/// <summary>
		/// Opens a single-file picker. An extension filter is added when m_fileExtension is set,
		/// and an all-files filter always comes last.
		/// </summary>
		private void button_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Multiselect = false;
				dialog.ShowHelp = false;
				FOG.Common.FileDialogFilterManager filterManager = new FOG.Common.FileDialogFilterManager();
				filterManager.AddAllFilesFilterToTheEnd = true;
				if (String.IsNullOrEmpty(m_fileExtension) == false)
				{
					filterManager.AddFilter(String.Format(
						FOG.Common.Properties.Resources.FILES_FILTER_NAME,
							m_fileExtension.ToUpper()), m_fileExtension);
				}
				dialog.Filter = filterManager.MakeFilters();
				System.Windows.Forms.IWin32Window owner = this.Parent;
				// The dialog is owned by the parent control. On OK, the chosen path goes into the
				// text box, which raises InnerTextChanged.
				if (dialog.ShowDialog(owner) == DialogResult.OK)
					m_textBox.Text = dialog.FileName;
			}
		}
	}

    /// <summary>
    /// FOG task dialog structure.
    /// This class represents the FOG dialog structure.
    /// </summary>
    public sealed class FOGDialogStructure
    {
        /// <summary>
        /// List of dialog elements.
        /// </summary>
        private IList<FOG.Interfaces.IFOGDialogElement> m_Elements;

        /// <summary>
        /// List of FOG element by names
        /// </summary>
        private IDictionary<string, FOG.Interfaces.IFOGDialogElement> m_elementsByNames;

        /// <summary>
        /// List of dialog table names.
        /// </summary>
        private IList<string> m_tableNameList;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pTask">FOG task.</param>
        public FOGDialogStructure(FOG.Interfaces.IFogTask pTask)
        {
            // The element list, the name list and the name map are filled together, one entry per
            // table, in the order the task lists them.
            m_Elements       = new List<FOG.Interfaces.IFOGDialogElement>();
			m_elementsByNames = new Dictionary<string, FOG.Interfaces.IFOGDialogElement>();
            m_tableNameList  = new List<string>();

            FOG.Interfaces.IFOGComplexProperties lComplexProperties = pTask.ComplexProperties;
            for (int i = 0; i < lComplexProperties.Count; i++)
            {
                FOG.Interfaces.IFOGComplexProperty lProperty = lComplexProperties.GetProperty(i);
                // Only complex properties named exactly "TABLE" become dialog tables; others at
                // this level are ignored.
                if (lProperty.Name == "TABLE")
                {
                    FOG.Interfaces.IFOGDialogElement element = new FOGDialogTable(lProperty);
                    m_Elements.Add(element);
                    // TableName on a table element returns its Caption, so tables are listed and
                    // looked up by caption.
                    string tableName = ((FOGDialogTable)element).TableName;
                    m_tableNameList.Add(tableName);
					// With duplicate captions, both tables stay in the lists, but the indexer
					// returns the later one.
					m_elementsByNames[tableName] = element;
                }
            }
        }
        
        /// <summary>
        /// List of dialog elements.
        /// </summary>
        public IList<FOG.Interfaces.IFOGDialogElement> Elements
        {
            get { return m_Elements; }
        }
        
        /// <summary>
        /// List of table names.
        /// </summary>
        public IList<string> TableNameList
        {
            get { return m_tableNameList; }
        }

		/// <summary>
		/// Returns a FOG element by its name
		/// </summary>
		/// <param name="name">The name of the element to look for</param>
		/// <returns>The element table identified by the name</returns>
        public FOG.Interfaces.IFOGDialogElement this[string name]
        {
            // An unknown name throws KeyNotFoundException from the dictionary rather than
            // returning null.
            get { return this.m_elementsByNames[name]; }
        }
    }

    /// <summary>
    /// FOG task dialog element.
    /// This class is the base class of the FOG dialog elements.
    /// </summary>
    internal abstract class FOGDialogElement : FOG.Interfaces.IFOGDialogElement
    {
        /// <summary>
        /// Element type.
        /// </summary>
        protected FOG.Interfaces.fogDialogTypeElement m_iTypeElement;
        
        /// <summary>
        /// Element parent.
        /// </summary>
        protected FOGDialogElement m_parent;

        /// <summary>
        /// Element type.
        /// </summary>
        public FOG.Interfaces.fogDialogTypeElement TypeElement
        {
            get 
            { 
                return m_iTypeElement; 
            }
        }

        /// <summary>
        /// Dialog's parent table name.
        /// </summary>
        public string TableName
        {
            // A table answers with its own caption. Any other element asks its parent, so a field
            // inside a subcategory inside a category reaches the table in three steps. An element
            // with no table above it gives an empty string.
            get
            {
                if (TypeElement == FOG.Interfaces.fogDialogTypeElement.FOGDialogTable)
                    return ((FOGDialogTable)this).Caption;
                if (m_parent != null)
                    return m_parent.TableName;
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// FOG task dialog subcategory.
    /// This class contains the necessary element elements of a FOG dialog subcategory.
    /// </summary>
    internal class FOGDialogSubCategory : FOGDialogElement
    {
        /// <summary>
        /// SubCategory elements.
        /// </summary>
        protected IList<FOGDialogElement> m_Elements;

        /// <summary>
        /// Draw a line flag.
        /// </summary>
        private bool m_DrawLine = true;
        
        /// <summary>
        /// Caption (Category name).
        /// </summary>
        protected string m_Caption = "";

        /// <summary>
        /// Constructor.
        /// </summary>
        public FOGDialogSubCategory()
        {
        }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pProperty">Property subcategory.</param>
        /// <param name="parent">Parent element.</param>
        public FOGDialogSubCategory(FOG.Interfaces.IFOGComplexProperty pProperty, 
            FOGDialogElement parent)
        {
            // The parent must be set so TableName can walk up to the owning table.
            m_parent = parent;
            m_iTypeElement = FOG.Interfaces.fogDialogTypeElement.FOGDialogSubCategory;
            m_Elements = new List<FOGDialogElement>();
            // m_Elements is created before AddElements runs, because the overridden AddElement
            // methods add children to it directly.
            AddElements(pProperty);
        }

        /// <summary>
        /// Add a list of dialog elements.
        /// </summary>
        /// <param name="pProperty">Category list.</param>
        protected void AddElements(FOG.Interfaces.IFOGComplexProperty pProperty)
        {
            // Any exception while reading properties or building children is swallowed, and the
            // children parsed before the failure are kept.
            try
            {
                // Caption.
                string sCaption = pProperty.Caption;
                // An empty or missing caption leaves the default empty string.
                if (sCaption != null && sCaption.Length > 0)
                    m_Caption = sCaption;

                // Draw a line
                object oDrawLine = pProperty.SimpleProperties.GetValueByName("drawline");
                // Only the exact lowercase strings "true" and "false" change the flag; any other
                // value keeps the default, which is true.
                if (oDrawLine != null && oDrawLine.ToString().Length > 0)
                {
                    if ((oDrawLine.ToString() == "true"))
                        m_DrawLine = true;
                    else if ((oDrawLine.ToString() == "false"))
                        m_DrawLine = false;
                }

                // Elements
                FOG.Interfaces.IFOGComplexProperties lComplexProperties = pProperty.ComplexProperties;
                for (int i = 0; i < lComplexProperties.Count; i++)
                {
                    FOG.Interfaces.IFOGComplexProperty lProperty = lComplexProperties.GetProperty(i);
                    // AddElement decides whether a child is accepted, and overrides add their own
                    // kinds to m_Elements themselves. This loop builds only FIELD and COLUMN
                    // children, so a SUBCATEGORY, CATEGORY or RELATIONSHIP is not added twice.
                    if (AddElement(lProperty))
                    {
                        string name = lProperty.Name;
                        if(name == "FIELD")
                            m_Elements.Add(new FOGDialogField(lProperty, this));
                        else if(name == "COLUMN")
                            m_Elements.Add(new FOGDialogColumn(lProperty, this));
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Add element.
        /// </summary>
        /// <param name="pProperty">Property.</param>
        /// <returns>True: add, False: pass.</returns>
        protected virtual bool AddElement(FOG.Interfaces.IFOGComplexProperty pProperty)
        {
            // Names are matched exactly and are case-sensitive; the base level accepts only fields
            // and columns.
            switch (pProperty.Name)
            {
                case "FIELD":
                case "COLUMN":
                    return true;
            }
            return false;
        }
        
        /// <summary>
        /// Draw a line flag.
        /// </summary>
        public bool DrawLine
        {
            get { return m_DrawLine; }
        }
        
        /// <summary>
        /// SubCategory elements.
        /// </summary>
        public IList<FOGDialogElement> Elements
        {
            get { return m_Elements; }
        }
        
        /// <summary>
        /// Caption (Category name).
        /// </summary>
        public string Caption
        {
            get { return m_Caption; }
        }
    }

    /// <summary>
    /// FOG task dialog category.
    /// This class contains the necessary element elements of a FOG dialog category.
    /// </summary>
    internal class FOGDialogCategory : FOGDialogSubCategory
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public FOGDialogCategory() 
        { 
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pProperty">Property category.</param>
        /// <param name="parent">Parent element.</param>
        public FOGDialogCategory(FOG.Interfaces.IFOGComplexProperty pProperty, FOGDialogElement parent)
        {
            // The parameterless base constructor runs first, and then this constructor sets the
            // type, parent and list before parsing.
            m_iTypeElement = FOG.Interfaces.fogDialogTypeElement.FOGDialogCategory;
            m_parent = parent;
            m_Elements = new List<FOGDialogElement>();
            AddElements(pProperty);
        }

        /// <summary>
        /// Add element (Subcategory).
        /// </summary>
        /// <param name="pProperty">Property.</param>
        /// <returns>True: add, False: pass.</returns>
        protected override bool AddElement(FOG.Interfaces.IFOGComplexProperty pProperty)
        {
            // Fields and columns are left to the base class. A SUBCATEGORY child is created here
            // and added, and returning true keeps the base loop from handling it again.
            if (!base.AddElement(pProperty))
            {
                if (pProperty.Name == "SUBCATEGORY")
                {
                    m_Elements.Add(new FOGDialogSubCategory(pProperty, this));
                    return true;
                }
                return false;
            }
            else
                return true;
        }
    }

    /// <summary>
    /// FOG task dialog table.
    /// This class contains the necessary element elements of a FOG dialog table.
    /// </summary>
    internal class FOGDialogTable : FOGDialogCategory
    {
        /// <summary>
        /// ArcGIS table object.
        /// </summary>
        private ESRI.ArcGIS.Geodatabase.ITable m_table;
        
        /// <summary>
        /// Major table flag.
        /// </summary>
        private bool m_isMainTable;
        
        /// <summary>
        /// Table's name.
        /// </summary>
        private string m_tableName = "";
        
        /// <summary>
        /// RelationShip list.
        /// </summary>
        private IList<FOGDialogRelationShip> m_relationShips =
            new List<FOGDialogRelationShip>();

        /// <summary>
        /// Set only when the table property has a non-empty managingControl value; otherwise it
        /// stays null with this constructor.
        /// </summary>
        public string ManagingControl { get; private set; }

        /// <summary>
        /// Set only when uniqueKey is given; with this constructor a missing value leaves false,
        /// while the parameterless constructor sets true.
        /// </summary>
        public bool UniqueKey { get; private set; }

        /// <summary>
        /// Set only when sortingField is given; otherwise it stays null.
        /// </summary>
        public string SortingField { get; private set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public FOGDialogTable()
        {
            UniqueKey = true;
            ManagingControl = string.Empty;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="property">Dialog table's property.</param>
        public FOGDialogTable(FOG.Interfaces.IFOGComplexProperty property)
        {
            // Element type
            m_iTypeElement = FOG.Interfaces.fogDialogTypeElement.FOGDialogTable;
            // Simple properties
            FOG.Interfaces.IFOGSimpleProperties simpleProperties = property.SimpleProperties;
            // Is it a major table?
            object oIsMainTable = simpleProperties.GetValueByName("MAINTABLE");
            // bool.Parse accepts only "true" or "false" in any letter case and throws otherwise.
            // This happens outside the try block in AddElements, so a bad value makes the
            // constructor fail.
            if (oIsMainTable != null && oIsMainTable.ToString().Length > 0)
                m_isMainTable = bool.Parse(oIsMainTable.ToString());

            object oManagingControl = simpleProperties.GetValueByName("managingControl");
            if(oManagingControl != null && oManagingControl.ToString().Length > 0)
                ManagingControl = oManagingControl.ToString();

            object oSortingField = simpleProperties.GetValueByName("sortingField");
            if(oSortingField != null && oSortingField.ToString().Length > 0)
                SortingField = oSortingField.ToString();

            object oUniqueKey = simpleProperties.GetValueByName("uniqueKey");
            if(oUniqueKey != null && oUniqueKey.ToString().Length > 0)
                UniqueKey = bool.Parse(oUniqueKey.ToString());

            // Elements            
            m_Elements = new List<FOGDialogElement>();
            // m_parent stays null for a table, which ends the parent walk in TableName.
            AddElements(property);
            // m_tableName keeps a copy of the caption that AddElements just read.
            m_tableName = Caption;
        }

        /// <summary>
        /// Add element (Relationship).
        /// </summary>
        /// <param name="pProperty">Property.</param>
        /// <returns>True: add, False: pass.</returns>
        protected override bool AddElement(FOG.Interfaces.IFOGComplexProperty pProperty)
        {
            if (!base.AddElement(pProperty))
            {
                // Unlike the base levels, these names are compared after ToUpper, so
                // "relationship" or "Category" are also accepted. Relationships go to their own
                // list and not to m_Elements.
                switch (pProperty.Name.ToUpper())
                {
                    case "RELATIONSHIP":
                        m_relationShips.Add(new FOGDialogRelationShip(pProperty));
                        return true;
                    case "CATEGORY":
                        m_Elements.Add(new FOGDialogCategory(pProperty, this));
                        return true;
                }
                return false;
            }
            else
                return true;
        }
        
        /// <summary>
        /// ArcGIS table object.
        /// </summary>
        public ESRI.ArcGIS.Geodatabase.ITable Table
        {
            get { return m_table; }
            set { m_table = value; }
        }
        
        /// <summary>
        /// RelationShip list.
        /// </summary>
        public IList<FOGDialogRelationShip> RelationShips
        {
            get { return m_relationShips; }
        }
        
        /// <summary>
        /// Major table flag.
        /// </summary>
        public bool IsMainTable
        {
            get { return m_isMainTable; }
        }        
    }
    
    /// <summary>
    /// FOG table relationship.
    /// This class represents a FOG table relationship.
    /// </summary>
    internal class FOGDialogRelationShip
    {
        /// <summary>
        /// Origin field name.
        /// </summary>
        private string m_originFieldName = "";
        
        /// <summary>
        /// Destination table name.
        /// </summary>
        private string m_destinationTableName = "";
        
        /// <summary>
        /// Destination field name.
        /// </summary>
        private string m_destinationFieldName = "";

        /// <summary>
        /// Constructor.
        /// </summary>
        public FOGDialogRelationShip()
        {
        }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="property">Relationship's properties.</param>
        public FOGDialogRelationShip(FOG.Interfaces.IFOGComplexProperty property)
        {
            // Each of the three names is taken only when present and non-empty; otherwise it stays
            // an empty string.
            FOG.Interfaces.IFOGSimpleProperties simpleProperties = property.SimpleProperties;
           
            // Origin field name
            object oOriginFieldName = simpleProperties.GetValueByName("ORIGINFIELD");
            if (oOriginFieldName != null && oOriginFieldName.ToString().Length > 0)
                m_originFieldName = oOriginFieldName.ToString();
                  
            // Destination table name
            object oDestinationTableName = simpleProperties.GetValueByName("DESTINATIONTABLE");
            if (oDestinationTableName != null && oDestinationTableName.ToString().Length > 0)
                m_destinationTableName = oDestinationTableName.ToString();

            // Destination field name
            object oDestinationFieldName = simpleProperties.GetValueByName("DESTINATIONFIELD");            
            if (oDestinationFieldName != null && oDestinationFieldName.ToString().Length > 0)
                m_destinationFieldName = oDestinationFieldName.ToString();
        }

        /// <summary>
        /// Origin field name.
        /// </summary>
        public string OriginFieldName
        {
            get { return m_originFieldName; }
        }
        
        /// <summary>
        /// Destination table name.
        /// </summary>
        public string DestinationTableName
        {
            get { return m_destinationTableName; }
        }
        
        /// <summary>
        /// Destination field name.
        /// </summary>
        public string DestinationFieldName
        {
            get { return m_destinationFieldName; }
        }
    }
}

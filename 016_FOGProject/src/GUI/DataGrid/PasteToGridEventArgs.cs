using System;

namespace FOG.Project.GUI.DataGrid
{
	/// <summary>
	/// Defines custom event data to paste rows to grid
	/// </summary>
	public class PasteToGridEventArgs : EventArgs
	{
		/// <summary>
		/// Rows collection to paste to grid
		/// </summary>
		public string[] Rows { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether Rows replace existing ones
		/// </summary>
		public bool IsReplace { get; set; }

		/// <summary>
		/// Gets or sets start position to enter rows into the grid
		/// </summary>
		public int StartPosition { get; set; }

		/// <summary>
		/// Gets or sets end position to enter rows into the grid
		/// </summary>
		public int EndPosition { get; set; }
	}
}

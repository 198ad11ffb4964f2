/*
 * Contract for a table view built on a C1TrueDBGrid bound to a DataTable. It exposes the grid, its
 * data, footer labels, toolbar group controls and switches that callers toggle, and it has methods
 * that load data and fill the footer.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1TrueDBGrid;
using Evdania.Gui.Controls;
using Evdania.Viewer.Core;

namespace Evdania.Viewer.Core
{
	public interface IEvdaniaTableControl
	{
		bool IsFormularOn { get; set; }
		C1TrueDBGrid Grid { get; }
		DataTable Table { get; }
		string UniqueFenstername { get; }

		Dictionary<string, double> ColumnsMitFaktor { get; }
		bool DoSetColPropFromEinstellungen { get; set; }
		bool ShowAggregateValues { get; }

		/// <summary>
		/// Nullable, so a table can also be marked as neither a node table nor an edge table.
		/// </summary>
		bool? IsKnotenTabelle { get; set; }

		/// <summary>
		/// Write-only, like LabelGefiltertText: callers can set the text but not read it back.
		/// </summary>
		string LabelAnzahlText { set; }
		string LabelDatenbankText { get; set; }
		string LabelGefiltertText { set; }

		SelectionTabelleNetz Selection { get; }

		void SetVergleichstabelleEnabled(bool value);
		void SetFilterNetz2TabelleEnabled(bool value);
		void SetFilterAufAuswahlEnabled(bool value);
		string Tabellentitel { get; }
		void SetFormularansichtImageTooltiptext(Image image, string text);

		C1.Win.C1TrueDBGrid.DataViewEnum DataViewDefaultState { get; }

		void FillDataTable();
		void SetWeitereGridDisplayColumnsEigenschaften();

		void SetTabellenfussInfos();

		ToolStripComboBox ComboBoxGruppen { get; }
		ToolStripButton ButtonNewGroup { get; }
	}
}

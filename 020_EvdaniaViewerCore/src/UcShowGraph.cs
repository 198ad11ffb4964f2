/*
 * Shows the time series of one network element in a chart and lets the user combine it with other
 * series. The constructor finds the series definitions that fit the element type, builds a
 * drop-down of them and calls DisplayGanglinie. DisplayGanglinie loads the tables, or takes them
 * from the auswahlisten cache, and accumulates values for sum and volume axes. It then computes
 * the axis ranges, binds one series per table to the shared DataSet and adds constant lines. Later
 * commands add more series to the same DataSet: series remembered in a static list, CSV pasted
 * from the clipboard, or the same series read from other open databases, optionally shifted by the
 * difference in simulation start. Each series stores its table name in Tag, and the DataField
 * binding, tooltip, delete and table view all rely on that link.
 */
namespace Evdania.Viewer.Core
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Drawing;
	using System.Globalization;
	using System.Linq;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;
	using System.Xml;
	using C1.Win.C1Chart;
	using HEManagerInterface;
    using Evdania.Gui.Controls;
    using Evdania.Gui.Forms;
    using Evdania.IO;
	using Extran.Database;

	/// <summary>
	/// Stellt ein Ganglinienfenster zur Verfügung.
	/// </summary>
	public class UcShowGraph : UcBasis
	{
		/// <summary>
		/// Tag that marks horizontal constant-line series. AnzahlGanglinien, executeDelete,
		/// mnuTable_Click and mnuInsertSame_Click look for it to treat these series differently
		/// from data series.
		/// </summary>
		private const string Tag_Konstante = "KonstanteLinie";
        /// <summary>
        /// Tag of the vertical line drawn by Animation. Animation searches for it to move the line,
        /// and AnimationBeendet searches for it to remove the line.
        /// </summary>
        private const string Tag_CurrentTime = "AktuellerZeitpunkt";

		/// <summary>
		/// Counter shared by every window and never reset. Its value is appended to the names of
		/// inserted or pasted tables so that each name stays unique inside a window's DataSet.
		/// </summary>
		private static int CounterIntern = 0;
		/// <summary>
		/// Counts clipboard inserts across all windows, so pasted series get the labels Data_1,
		/// Data_2 and so on. It is kept apart from CounterIntern so these labels stay consecutive
		/// even when table names skip numbers.
		/// </summary>
		private static int CounterDataClipbrd = 0;
		/// <summary>
		/// Series stored by mnuRemember_Click. The field is static, so any other graph window can
		/// insert them. While it is null, setFunctionsEnabled disables the insert-remembered
		/// commands.
		/// </summary>
		private static List<Remember> merken = null;

		/// <summary>
		/// Tables of the shown series: the first comes from the SQL query, and an optional second
		/// one comes from SQL2. GanglinienTypItem_Click sets this to null so that DisplayGanglinie
		/// loads the tables for the newly chosen series.
		/// </summary>
		private List<DataTable> currentTables = null;
		private string elementName = string.Empty;
		private string elementLabel = string.Empty;
		private int elementtypNr = -1;
		/// <summary>
		/// Holds every table bound to the chart, including inserted and pasted ones. Series refer
		/// to columns as "TableName.ColumnName", so each table name must be unique in this set.
		/// </summary>
		private DataSet dataset = null; 
		/// <summary>
		/// Key is the text of the drop-down entry, possibly "Name::Variable"; Value is the XML
		/// definition of the series.
		/// </summary>
		private KeyValuePair<string, XmlNode> currentGanglinie = new KeyValuePair<string, XmlNode>(); 
		private XmlNodeList listXmlKonstanten = null;
		private bool istSumme = false;
		private bool istVolumen = false;
		private bool istSekunde = false;
        private bool xIstZahl = false;
		private bool mitKonstanten = false;
		private DateTime simulationsbeginn = new DateTime();
		private string dbPfadDateiname = String.Empty;
		/// <summary>
		/// Maps each drop-down key to its series definition. It is filled in the constructor only
		/// for element tables whose Objekttyp is Knoten or Kante.
		/// </summary>
		private Dictionary<string, XmlNode> listGLDefinitionen;
		private DatenbankManager datenbank = null;
		/// <summary>
		/// Cache of loaded tables, keyed by SQL text or by table identifier. When the user switches
		/// back to a series, its table is reused without a new query, and isTabelleNeuGeladen is
		/// then false so its values are not accumulated a second time.
		/// </summary>
		private Dictionary<string, DataTable> auswahlisten;

		private XmlNode xAchse;
		private XmlNode yAchse;
        /// <summary>
        /// True when the first table has just been loaded. Sum and volume accumulation rewrites the
        /// values in place, so it runs only on a fresh table; running it again on a cached table
        /// would add the totals up twice.
        /// </summary>
        private bool isTabelleNeuGeladen = false;
		private string headerText = null;
		/// <summary>
		/// Number of tables beyond the first one. AnzahlGanglinien subtracts this once per chart
		/// group.
		/// </summary>
		private int reduziereAnzGanglinien = 0;

		private DiagramScale skalierung;

		private XmlNode m_Info = null;

		/// <summary>
		/// Set after mnuInsert_Click has stretched both y axes, so the stretch happens only once
		/// per window.
		/// </summary>
		private bool verdoppelt = false;

        private IEvdaniaSucheInNetzansicht netzansichtOwner = null;

        /// <summary>
        /// The x-axis limits as they were before the first Animation call, restored by
        /// AnimationBeendet. They are null while no animation is running.
        /// </summary>
        private double? xMin;
        private double? xMax;

        /// <summary>
        /// Zurücksetzen der gemerkten Ganglinie
        /// </summary>
        public static void setGemerkteGanglinieNull()
        {
            // After this call, windows keep their insert-remembered commands disabled until a
            // series is remembered again.
            merken = null;
        }

		// HEML 1303 Bauart vom scrollbar Werte wie in Daten-Monitoring und Balken wie in MSM
		private void SetScrollbar( AxisScrollBar bar )
		{
			// The scale menu maps each factor to a ratio label: for example 0.2 appears as "1:5",
			// which is one fifth of the range. The scrollbar starts at 1.0, showing the full
			// range.
			bar.Appearance = ScrollBarAppearanceEnum.FlatControl;
			bar.Alignment = StringAlignment.Center;
			bar.ScaleMenuItems.Clear();
			bar.ScaleMenuItems.Add( 1.0, "1:1" );
			bar.ScaleMenuItems.Add( 0.5, "1:2" );
			bar.ScaleMenuItems.Add( 0.2, "1:5" );
			bar.ScaleMenuItems.Add( 0.1, "1:10" );
			bar.Scale = 1.0;
		}

        /// <summary>
        /// Null when the table's view definition has no Objekttyp of Knoten or Kante, true for
        /// nodes and false for edges. It decides whether the series drop-down and zoom-to-network
        /// are offered, and ZoomToName receives it.
        /// </summary>
        private bool? isKnoten = null;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="tables">Ganglinientabelle(n)</param>
        /// <param name="elementName">Knoten name</param>
        /// <param name="variable2Name">Variablen name</param>
        /// <param name="dateiname">Dateiname</param>
        /// <param name="mitKonstanten"></param>
        /// <param name="xmlGanglinie">Xml-Definition der Ganglinie</param>
        /// <param name="elementTypNummer">Nummer des Knoten/Kanten-Typs</param>
		/// <param name="dbManager">DatenbankManager</param>
        public UcShowGraph(List<DataTable> tables, string elementName, string variable2Name, string dateiname, bool mitKonstanten,
			XmlNode xmlGanglinie, int elementTypNummer, DatenbankManager dbManager = null)
            : this(tables, null, elementName, variable2Name, null, null, dateiname,
			mitKonstanten, xmlGanglinie, elementTypNummer, dbManager)
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="tables">Ganglinientabelle(n)</param>
        /// <param name="header">Diagrammüberschrift</param>
        /// <param name="elementName">Knoten name</param>
        /// <param name="variable2Name">Variablen name</param>
        /// <param name="xAchse">x-Achse</param>
        /// <param name="yAchse">y-Achse</param>
        /// <param name="dateiname">Dateiname</param>
        /// <param name="mitKonstanten"></param>
        /// <param name="xmlGanglinie">Xml-Definition der Ganglinie</param>
        /// <param name="elementTypNummer">Nummer des Knoten/Kanten-Typs</param>
		/// <param name="dbManager">DatenbankManager</param>
		public UcShowGraph(List<DataTable> tables, string header, string elementName, string variable2Name, XmlNode xAchse, XmlNode yAchse, string dateiname,
			bool mitKonstanten, XmlNode xmlGanglinie, int elementTypNummer, DatenbankManager dbManager = null)
            : base(ViewerManager.Manager.MainForm)
		{
			// The controls are built before the early return, so a call with null or empty tables
			// still yields a control. That control shows no chart data and is not registered in
			// the database's window list.
			InitializeComponent();

			if ( null == tables || tables.Count == 0 ) return;

			// The scaling command is shown only when HelperClassGeneral.HE7intern() returns true.
			mnuSkalierung.Visible = HelperClassGeneral.HE7intern();

			this.currentTables = tables;
			// Tables passed in count as freshly loaded, so the first display runs sum and volume
			// accumulation on them.
			this.isTabelleNeuGeladen = true;

			// Without an explicit manager the window binds to the database that is current in the
			// viewer; all later queries of this window go to that database.
			if ( dbManager == null )
				datenbank = ViewerManager.Manager.AktuelleDatenbank;
			else
				datenbank = dbManager;

			// Registers the window with its database. UcShowGraph_FormClosing removes it again,
			// and that handler is also called from the Disposed event.
			this.datenbank.fensterListe.Add( this );

			this.lblDateiname.Text = dateiname;
			this.dbPfadDateiname = datenbank.Dateiname;
			this.elementName = elementName;
			this.elementtypNr = elementTypNummer;
			this.mitKonstanten = mitKonstanten;
            this.xAchse = xAchse;
            this.yAchse = yAchse;
			this.headerText = header;

			this.auswahlisten = new Dictionary<string, DataTable>();
			this.dataset = new DataSet();

			// Looks up the view definition named like the first table in the current mode's
			// configuration; its Objekttyp attribute tells whether the series belong to a node or
			// an edge.
			XmlNode tabDef = datenbank.CurrentMode.Config.SelectSingleNode(string.Format("/Viewdefinition/Tabelle[@Name=\"{0}\"]", tables[0].TableName));
			if (tabDef != null && tabDef.Attributes[ "Objekttyp" ] != null && tabDef.Attributes[ "Objekttyp" ].Value != null)
			{
				if (tabDef.Attributes[ "Objekttyp" ].Value.Equals( "Knoten" ))
				{
					isKnoten = true;
				}
				else if (tabDef.Attributes[ "Objekttyp" ].Value.Equals( "Kante" ))
				{
					isKnoten = false;
				}
			}

            if ( isKnoten.HasValue ) // nur für Netzansichtselemente, Bsp. Löschprotokoll hat keine Knoten oder Kanten
            {
                List<XmlNode> listeXmlGanglinien = null;
                Dictionary<int, XmlNode> dictInfos = null;

                if ( isKnoten == true )
                {
                    // Node and edge types have separate lists of diagram definitions and of info
                    // definitions.
                    listeXmlGanglinien = datenbank.GetListeAllerKnotenDiagramme();
                    dictInfos = datenbank.GetListeAllerKnotenInfos();
                }
                else if ( isKnoten == false )
                {
                    listeXmlGanglinien = datenbank.GetListeAllerKantenDiagramme();
                    dictInfos = datenbank.GetListeAllerKantenInfos();
                }

                // The info definition for this element type number. When it is found and the
                // internal flag is set, it feeds the info menu entry.
                if ( dictInfos != null && dictInfos.ContainsKey( elementTypNummer ) )
                {
                    m_Info = dictInfos[ elementTypNummer ];
                }

                listGLDefinitionen = new Dictionary<string, XmlNode>();

                // Erstelle Dictionary von allen Ganglinien, die dieselbe Tabelle haben, wie die ausgewählte
                // Nicht für Typ 2: (SQL - @2 --> falls mehrere, dann wird die ausgewählte Ganglinie benannt - Sonderbehandlung)
                var ganglinie = String.Empty;
                // Each definition that CheckDiagramPassend accepts for this element type adds
                // entries. If its SQL contains @2, it adds one entry per row of the variable
                // selection query, keyed "DisplayName::value"; otherwise it adds one entry keyed
                // by DisplayName. For example, a definition "Level" with variable values A and B
                // yields "Level::A" and "Level::B".
                foreach ( XmlNode xmlGL in listeXmlGanglinien )
                {
                    if ( HelperClass.CheckDiagramPassend( xmlGL, elementtypNr, datenbank.CurrentMode ) )
                    {
                        ganglinie = xmlGL.Attributes[ "DisplayName" ].Value;

                        if ( xmlGL.SelectSingleNode( "SQL" ).InnerText.Contains( "@2" ) )
                        {
                            XmlNode xmlVar2 = xmlGL.SelectSingleNode( string.Format( "Variable[@Nummer=\"{0}\"]", 2 ) );
                            if ( xmlVar2 != null )
                            {
                                // The selection query for the second variable comes from the
                                // Select child of Variable number 2. That element must exist, or
                                // reading InnerText throws before the try block.
                                string sqlStringAuswahlbox = xmlVar2.SelectSingleNode( "Select" ).InnerText;

                                try
                                {
                                    DataTable variableTable;
                                    // Selection results are cached under their SQL text, so
                                    // several definitions that share one selection query run it
                                    // only once.
                                    if ( !auswahlisten.ContainsKey( sqlStringAuswahlbox ) )
                                    {
                                        variableTable = new DataTable();
                                        variableTable.Load( datenbank.DB.ReadSelect( sqlStringAuswahlbox ) );
                                        // The table name is extended by the identifier built with
                                        // a null key, which is InternerName alone.
                                        variableTable.TableName += GetTabellenKennung( new KeyValuePair<string, XmlNode>( null, xmlGL ) );
                                        auswahlisten.Add( sqlStringAuswahlbox, variableTable );
                                    }
                                    else
                                        variableTable = auswahlisten[ sqlStringAuswahlbox ];
                                    // Ganglinien-Variablenauswahl - Liste aller Ganglinien erstellen, die zur auszuwählenden Ganglinie kompatibel sind.                                    
                                    if ( variableTable.Rows.Count > 0 )
                                    {
                                        foreach ( DataRow aRow in variableTable.Rows )
                                        {
                                            var key = ganglinie + "::" + aRow[ 0 ].ToString();
                                            // A key that already exists makes Add throw. The catch
                                            // below logs this, and the remaining rows of that
                                            // definition are skipped.
                                            listGLDefinitionen.Add( key, xmlGL );
                                        }
                                    }
                                }
                                catch ( Exception ex )
                                {
                                    Logger.Log.Message( ex );
                                }
                            }
                        }
                        else
                        {
                            listGLDefinitionen.Add( ganglinie, xmlGL );
                        }
                    }
                }

				var selectedKey = string.Empty;

				// Builds the key of the requested series in the same way as the menu keys. A
				// second variable name that differs from DisplayName is appended after "::"; an
				// equal or empty one leaves the plain DisplayName.
				string variableName = xmlGanglinie.Attributes[ "DisplayName" ].Value;
				if ( variable2Name != null && variable2Name.Length > 0 && variableName.CompareTo( variable2Name ) != 0 )
				{
					variableName += "::" + variable2Name;
				}

				// Add current selected if not exists (case: only infoChart selected)
				if ( xmlGanglinie != null && !listGLDefinitionen.ContainsKey( variableName ) )
					listGLDefinitionen.Add( variableName, xmlGanglinie );

                // Adds one menu item per entry. Name and text are the key, and Tag holds the XML
                // definition that GanglinienTypItem_Click passes on. The item whose key equals
                // variableName is checked, and its key becomes selectedKey.
                for ( int index = 0; index < listGLDefinitionen.Count; ++index )
                {
                    var element = listGLDefinitionen.ElementAt( index );

                    ToolStripMenuItem mnuItem = new ToolStripMenuItem();
                    mnuItem.Name = element.Key;
                    mnuItem.Text = element.Key;
                    mnuItem.Tag = element.Value;
                    mnuItem.Click += new EventHandler( GanglinienTypItem_Click );
                    if ( element.Key.Equals( variableName ) )
                    {
                        mnuItem.Checked = true;
						selectedKey = element.Key;
                    }
                    else
                    {
                        mnuItem.Checked = false;
                    }

                    this.btnGLTyp.DropDownItems.Add( mnuItem );
                }

				// Shows the requested series. If no menu key matched, selectedKey stays empty, so
				// no "::" variable is used for titles or @2 replacement.
				DisplayGanglinie( new KeyValuePair<string, XmlNode>( selectedKey, xmlGanglinie ) );
				btnZoom.Enabled = true;
				mnuZoom.Enabled = true;
			}
            else // Bsp: Löschprotokoll
            {
                // Tables without a node or edge type get no series drop-down and no zoom, because
                // there is no network element to switch series for or to zoom to.
                btnGLTyp.Enabled = false;

                this.btnZoom.Enabled = false;
                this.mnuZoom.Enabled = false;

				// A null key makes GetTabellenKennung return InternerName alone, and it skips @2
				// handling in the SQL builders.
				DisplayGanglinie( new KeyValuePair<string, XmlNode>( null, xmlGanglinie ) );
            }

			// Info Chart
			if ( m_Info != null && HelperClassGeneral.HE7intern() )
			{
				// The menu text is taken from the DisplayName attribute of the info definition.
				mnuInfo.Visible = true;
				this.mnuInfo.Text = m_Info.SelectSingleNode( "@DisplayName" ).Value;
			}

			// Custom UiManager ermitteln
			if ( UcManager == null )
			{
				// A custom manager is taken from the tree view only when none is set yet.
				SetCustomUcManager( ViewerManager.Manager.ucTreeView.UcManagerDelegate );
			}
		}

        /// <summary>
        /// Shows one series definition. It resets the axis-type flags and loads tables if
        /// currentTables is empty, then sets the title and creates one chart series per table. It
        /// applies chart type and axis types, accumulates values, computes the x and y ranges,
        /// binds the data and adds constant lines, then rebuilds the scaling object. It is called
        /// by the constructor and by GanglinienTypItem_Click, which clears currentTables
        /// beforehand.
        /// </summary>
        private void DisplayGanglinie(KeyValuePair<string, XmlNode> ganglinie)
        {
			currentGanglinie = ganglinie;

            c1Chart1.Visible = true;
            c1Chart1.ChartGroups[0].ChartType = Chart2DTypeEnum.XYPlot;
            this.istSumme = false;
            this.istVolumen = false;
            this.istSekunde = false;
            this.xIstZahl = false;
            reduziereAnzGanglinien = 0;
            // The SQL2 flag starts from the first table's flag, so tables passed to the
            // constructor, which are marked fresh, are all treated as fresh.
            bool isSql2TabelleNeuGeladen = isTabelleNeuGeladen;
            // Tables are loaded only when none are present; tables handed to the constructor are
            // used as they are.
            if (currentTables == null || currentTables.Count < 1)
            {
				currentTables = new List<DataTable>();

				// Cache key for the main table. For example, InternerName "WSP" with key
				// "Level::A" and @2 in its SQL gives "WSPA".
				string tableName = GetTabellenKennung( ganglinie );
                DataTable newTable = new DataTable();
                if (!auswahlisten.ContainsKey(tableName))
                {
					// The wait cursor is shown only while a query actually runs; cached tables
					// switch back instantly.
					ViewerManager.Manager.Cursor = Cursors.WaitCursor;
					newTable.Load(datenbank.DB.ReadSelect(GetSQLString(ganglinie)));
					newTable.TableName += GetTabellenKennung( ganglinie );
					ViewerManager.Manager.Cursor = Cursors.Default;
					auswahlisten.Add( tableName, newTable );
                    isTabelleNeuGeladen = true;
                }
                else
                {
					newTable = auswahlisten[tableName];
                    isTabelleNeuGeladen = false;
                }

				currentTables.Add( newTable );

				// Zugehörige SQL2-Tabelle = Messdaten
				var sql2Config = currentGanglinie.Value.SelectSingleNode( "SQL2" );
				if ( sql2Config != null )
				{
					var sql2TableName = GetTabellenKennungSQL2( ganglinie );
					try
					{
						var sql2Table = new DataTable();
						if ( !auswahlisten.ContainsKey( sql2TableName ) )
						{
							ViewerManager.Manager.Cursor = Cursors.WaitCursor;
							sql2Table.Load( datenbank.DB.ReadSelect( GetSQL2String( ganglinie ) ) );
							sql2Table.TableName += GetTabellenKennungSQL2( ganglinie );
							ViewerManager.Manager.Cursor = Cursors.Default;
							auswahlisten.Add( sql2TableName, sql2Table );
							// A freshly loaded SQL2 table is marked for accumulation in the
							// numeric-x branch, independently of the main table.
							isSql2TabelleNeuGeladen = true;
						}
						else
						{
							sql2Table = auswahlisten[ sql2TableName ];
							isSql2TabelleNeuGeladen = false;
						}
						currentTables.Add( sql2Table );
					}
					catch
					{
						// tue nichts wenn Tabelle nicht gefunden wird
					}
				}
            }

			// This local variable hides the field of the same name; the field is set from
			// elementName further down.
			string elementLabel = "";
			String[] arrTitel;
			// When a header is given, an element name of the form "X-Y" is split into name X and
			// label Y; names with no dash, or with more than one, stay whole. A header ending in
			// "..." has the dots replaced by " - " and the element name, for example "Series..."
			// with "S12" giving "Series - S12".
			if ( headerText != null )
			{
				// NZ Element Name kann einen Config-Identifier besitzen -> Split anhang von -
				if ( elementName.Contains( "-" ) )
				{
					arrTitel = elementName.Split( new char[] { '-' } );
					if ( arrTitel.Length == 2 )
					{
						// This overwrites the elementName field, so later @1 replacements in
						// queries and constant lines use only the part before the dash.
						elementName = arrTitel[ 0 ];
						elementLabel = arrTitel[ 1 ];
					}
				}

				this.Text = headerText;
				if ( this.Text.EndsWith( "..." ) )
				{
					this.Text = this.Text.Substring( 0, this.Text.Length - 3 ) + " - " + elementName;
				}
			}
			else
			{
				// Without a header, the title is "DisplayName - element name", or just the first
				// table's name when there is no definition. The label is the variable after "::"
				// in the key.
				if (ganglinie.Value != null)
				{
					this.Text = ganglinie.Value.Attributes[ "DisplayName" ].Value + " - " + elementName;
				}
				else
				{
					this.Text = currentTables[0].TableName;
				}

				// Titel Anzeige erweitert im Chart, in Zelle Definition muss eingestellt werden
				elementLabel = GetStringNachDoppelDoppelpunkt( ganglinie.Key );
			}

			// The field becomes the series label, either "Name" or "Name::Label".
			// mnuRemember_Click stores it with remembered series.
			this.elementLabel = elementName;

			if ( elementLabel.Length > 0 )
			{
				this.Text = this.Text + " - " + elementLabel;
				this.elementLabel = this.elementLabel + "::" + elementLabel;
			}

			#region Ganglinien darstellen
			// An empty first table hides the chart and ends here, before anything is bound or the
			// scaling object is rebuilt.
			if ( currentTables.Count > 0 && currentTables[ 0 ] == null || currentTables[ 0 ].Rows.Count == 0 )
			{
				c1Chart1.Visible = false;
				return;
			}

			// Extra tables, such as the SQL2 table, are recorded so that AnzahlGanglinien can
			// subtract them.
			if ( currentTables.Count > 1 )
			{
				reduziereAnzGanglinien = currentTables.Count - 1;
			}

			simulationsbeginn = datenbank.Simulationsbeginn;

            // Tables are added only while the first one is not in the DataSet yet. After
            // GanglinienTypItem_Click has removed them, a cached table that returns is added
            // again.
            if (!dataset.Tables.Contains(currentTables[0].TableName))
            {
				foreach ( var table in currentTables )
				{
					dataset.Tables.Add( table );
				}
            }

            c1Chart1.ChartGroups[0].ChartData.HighLight.Activation = HighlightActivationEnum.None;
            c1Chart1.ChartGroups[0].ChartData.HighLight.PlotElement = PlotElementEnum.DataPoint;

			// grenzen (0/max) auf auto stellen -> Skalierung ermöglichen
            c1Chart1.ChartArea.AxisX.AutoMin = true;
            c1Chart1.ChartArea.AxisX.AutoMax = true;
            c1Chart1.ChartArea.AxisY.AutoMin = true;
            c1Chart1.ChartArea.AxisY.AutoMax = true;
            c1Chart1.ChartArea.AxisY2.AutoMin = true;
            c1Chart1.ChartArea.AxisY2.AutoMax = true;

            // All three scrollbars get the same look and scale menu each time a series is shown.
            SetScrollbar(c1Chart1.ChartArea.AxisX.ScrollBar);
            SetScrollbar(c1Chart1.ChartArea.AxisY.ScrollBar);
            SetScrollbar(c1Chart1.ChartArea.AxisY2.ScrollBar);

			#region Einstellungen Kurven
			ChartDataSeries chartDataSeries;
            ChartDataSeriesCollection csc = c1Chart1.ChartGroups[0].ChartData.SeriesList;
            // Clears every series of the first group, including constants and inserted or pasted
            // ones; their tables stay in the DataSet.
            csc.Clear();
			int i = 0;
            // Creates one series per current table. The first is labelled with the element label;
            // later ones get " (2)", " (3)" and so on, because i is incremented after the
            // comparison. Tag holds the table name, which later links the series to its columns,
            // tooltip lookup, deletion and table view.
            foreach (DataTable table in currentTables)
            {
                chartDataSeries = csc.AddNewSeries();
                chartDataSeries.Label = this.elementLabel;
                if (i++ > 0)
                {
                    chartDataSeries.Label += " (" + i.ToString() + ")";
                }
				chartDataSeries.LegendEntry = true;
                chartDataSeries.DataLabel.Visible = false;
                chartDataSeries.SymbolStyle.Size = 0;
				chartDataSeries.SymbolStyle.Shape = SymbolShapeEnum.None;

                chartDataSeries.Tag = table.TableName;
            }

            // Axis definitions from the series definition replace those passed to the constructor;
            // without a definition the constructor's axes are kept.
            if (currentGanglinie.Value != null)
            {
                xAchse = currentGanglinie.Value.SelectSingleNode("XAchse");
            }
            if (currentGanglinie.Value != null)
            {
                yAchse = currentGanglinie.Value.SelectSingleNode("YAchse");
            }
            if (xAchse != null)
            {
                c1Chart1.ChartArea.AxisX.Text = Achsenbeschriftung(xAchse);
            }

            if (yAchse != null)
            {
                c1Chart1.ChartArea.AxisY.Text = Achsenbeschriftung(yAchse);
            }

            // Column 0 holds the y value and column 1 the x value (time or number). Every binding,
            // sort and tooltip in this class relies on that order.
            currentTables[0].Columns[0].Caption = c1Chart1.ChartArea.AxisY.Text;
            currentTables[0].Columns[1].Caption = c1Chart1.ChartArea.AxisX.Text;
			#endregion

			#region Darstellung und Werte
			// Die XmlNode "Typ" darf gar nicht gesetzt werden, wenn SqlChartType verwendet wird.
			XmlNode sqlChartTypXmlNode = null;
			if (ganglinie.Value != null)
			{
				sqlChartTypXmlNode = ganglinie.Value.SelectSingleNode("SqlChartType");
			}
			// SqlChartType runs a query with @1 set to the element name, with single quotes
			// doubled, and expects a number. That number is matched against the Value attribute of
			// each Wertezuordnung to choose Step or XYPlot; no match or an unknown type gives
			// XYPlot. A non-numeric result leaves the type unchanged, and errors are only logged.
			if (sqlChartTypXmlNode != null)
			{
				try
				{
					var sql = sqlChartTypXmlNode.SelectSingleNode("SQL").InnerText;
					sql = sql.Replace( "@1", elementName.Replace( "'", "''" ) );
					var result = datenbank.DB.ReadSingleValue( sql );
					int zahlZuordnung = -1;

					if (result != null && int.TryParse(result.ToString(), out zahlZuordnung))
					{
						String chartType = "";

						XmlNodeList xmlZuordnung = sqlChartTypXmlNode.SelectNodes("DictionaryValueChartType/Wertezuordnung");
						foreach( XmlNode element in xmlZuordnung )
						{
							if( zahlZuordnung.ToString().Equals(element.Attributes["Value"].Value) )
							{
								chartType = element.Attributes["ChartType"].Value;

								break;
							}
						}

						switch (chartType)
						{
						case "Step":
							c1Chart1.ChartGroups[0].ChartType = Chart2DTypeEnum.Step;
							break;
						case "XYPlot":
							c1Chart1.ChartGroups[0].ChartType = Chart2DTypeEnum.XYPlot;
							break;
						default:
							c1Chart1.ChartGroups[0].ChartType = Chart2DTypeEnum.XYPlot;
							break;
						}
					}
				}
				catch (Exception ex)
				{
					Logger.Log.Message(ex);
				}
			}

			// XML-Knoten "Typ" bestimmt das Erscheinungsbild des Diagramms.
			if (xAchse != null)
			{
				// Only the x-axis type "Double" switches to numeric x. Otherwise column 1 must
				// hold DateTime values, because the range loop casts it.
				XmlNode xAchsenTyp = xAchse.SelectSingleNode("@Typ");
				if (xAchsenTyp != null)
				{
					// HEML 1418
					if (xAchsenTyp.Value == "Double")
					{
						// Zahlenvergleich bzw. Min/Max suche ohne DataFilterfunktion um DB und Datatable gleich zu handhaben
						xIstZahl = true;
					}
				}
			}
			if (yAchse != null)
			{
				XmlNode yAchsenTyp = yAchse.SelectSingleNode("@Typ");
				if (yAchsenTyp != null)
				{
					// A Rain y axis draws steps on a reversed axis and overrides any SqlChartType
					// choice. Sum turns values into a running total. VolumenSekunde and
					// VolumenMinute accumulate volumes through
					// HelperClass.KumuliereZeitschrittwerte with a per-second or per-minute flag.
					if (yAchsenTyp.Value == "Rain")
					{
						c1Chart1.ChartGroups[0].ChartType = Chart2DTypeEnum.Step;
						c1Chart1.ChartArea.AxisY.Reversed = true;
					}
					if (yAchsenTyp.Value == "Sum")
					{
						istSumme = true;
					}
					if (yAchsenTyp.Value == "VolumenSekunde")
					{
						istVolumen = true;
						istSekunde = true;
					}
					if (yAchsenTyp.Value == "VolumenMinute")
					{
						istVolumen = true;
						istSekunde = false;
					}
				}
			}
			#endregion

			#region Min / Max
			double dY = 0;
			object xAchseMin;
			object xAchseMax;

            if (!xIstZahl)
            {
                // With time on the x axis, the range is taken from the first table only.
                DateTime dtXMin = (DateTime)currentTables[0].Rows[0][1], dtXMax = dtXMin;

				// Min/Max-Werte der ersten Kurve finden
				DataRow maxYRow = null;
				var maxY = 0.0;
                foreach (DataRow datensatz in currentTables[0].Rows)
                {
                    // Rundungsungenauigkeit => Wert wird sowieso auf den darzustellenden Wert gerundet
                    DateTime dt = (DateTime)datensatz[1];
                    if (dt > dtXMax)
                        dtXMax = dt;
                    if (dt < dtXMin)
                        dtXMin = dt;

                    // Running total written in place: the values 1, 2, 3 become 1, 3, 6. It runs
                    // only on a freshly loaded table, because a cached one already holds the
                    // totals.
                    if (istSumme && isTabelleNeuGeladen)
                    {
                        dY += (double)datensatz[0];
                        datensatz[0] = dY;
                    }
                    // Volume mode replaces each value with an accumulated result. From the second
                    // row on, KumuliereZeitschrittwerte combines the running value, the previous
                    // row and that row's original value, kept in maxY before it is overwritten.
                    // The first row receives the current dY, which is 0 unless a sum has also run.
                    if (istVolumen && isTabelleNeuGeladen)
                    {
                        if (maxYRow != null)
                        {
                            dY = HelperClass.KumuliereZeitschrittwerte(istSekunde, dY, maxYRow, maxY, datensatz, true);
                        }
                        maxY = (double)datensatz[0];
                        datensatz[0] = dY;
                        maxYRow = datensatz;
                    }
                }

                TimeSpan span = dtXMax - dtXMin;
                // TimeSpan.Days counts whole days, so a 36-hour span gives 1 and keeps the
                // hour:minute labels, while a 48-hour span gives 2 and switches to day-month-hour
                // labels.
                if (span.Days > 1)
                {
                    c1Chart1.ChartArea.AxisX.AnnoFormat = FormatEnum.DDMMMHHmm;
                }
                else
                {
                    c1Chart1.ChartArea.AxisX.AnnoFormat = FormatEnum.HHmm;
                }

                xAchseMin = dtXMin;
                xAchseMax = dtXMax;
            }
            else
            {
                // With numeric x, the range covers all tables, and each table's running sum
                // restarts at zero. The first table uses the main fresh flag and any other table
                // uses the SQL2 flag.
                var dtXMin = (double)currentTables[ 0 ].Rows[ 0 ][ 1 ];
                var dtXMax = dtXMin;

				// Min/Max-Werte aller Kurven finden
				foreach ( DataTable table in currentTables )
				{
					dY = 0;
					bool tabelleNeu = table == currentTables[ 0 ] ? isTabelleNeuGeladen : isSql2TabelleNeuGeladen;
					foreach ( DataRow datensatz in table.Rows )
					{
						// Rundungsungenauigkeit => Wert wird sowieso auf den darzustellenden Wert gerundet
						double dt = (double)datensatz[ 1 ];
						if ( dt > dtXMax )
                        {
							dtXMax = dt;
						}
						if ( dt < dtXMin )
                        {
							dtXMin = dt;
						}

						if ( istSumme && tabelleNeu )
						{
							dY += (double)datensatz[ 0 ];
							datensatz[ 0 ] = dY;
						}
                    }
                }
                xAchseMin = dtXMin;
                xAchseMax = dtXMax;
                c1Chart1.ChartArea.AxisX.AnnoFormat = FormatEnum.General;
            }
			#endregion

			#region Min / Max y-Achse
			// Max. und Min. der Y-Spalte ermitteln -> Falls die Werte identisch sind (vgl. LLR Ganglinien) wird eine algemeine UGZ erstellt.
			var dyMax = new double?();
			var dyMin = new double?();

			var maxYArray = null as DataRow[];
            try
            {
                // Rows of the first table are sorted by y in descending order, so the first row
                // holds the maximum. If Select fails, the array stays null and no y range is set.
                maxYArray = currentTables[ 0 ].Select( "", currentTables[ 0 ].Columns[ 0 ].ColumnName + " desc" );
            }
            catch ( Exception )
            {
            }
            if ( maxYArray != null && maxYArray.Count() > 0 )
            {
                if ( DBNull.Value != maxYArray[ 0 ][ 0 ] )
                {
                    dyMax = Convert.ToDouble( maxYArray[ 0 ][ 0 ] );
                }

                // The minimum is searched from the last sorted row upwards until a value parses as
                // a double. DBNull turns into an empty string that fails parsing, so empty values
                // sorted to the end are skipped. Parsing uses the current culture.
                double temp = dyMax ?? double.NaN;
                bool res = false;
                int j = 1;
                do
                {
                    var value = maxYArray[ maxYArray.Count() - (j++) ][ 0 ].ToString();
                    if ( double.TryParse( value.Trim(), out temp ) )
                        res = true;
                } while ( !res && j < maxYArray.Count() );

                if ( temp != double.NaN )
                        dyMin = temp;

                // Identische Werte, besondere UGZ (Beschriftung identisch = keine Data)
                if ( dyMax != null && dyMin != null && dyMin == dyMax )
                {
                    c1Chart1.ChartArea.AxisY.AutoMin = false;
						c1Chart1.ChartArea.AxisY.AutoMax = false;
                    c1Chart1.ChartArea.AxisY.Max = dyMax.Value + 0.001;
						c1Chart1.ChartArea.AxisY.Min = dyMin.Value - 0.001;
                }
            }
			#endregion

			// DataSource vorher mit Data verbinden!
			c1Chart1.DataSource = dataset;

			#region Nachbearbeitung Kurven
			DataTable dtTabelle;
			// Each series finds its table through Tag and binds X to column 1 and Y to column 0 as
			// "TableName.ColumnName". This works only after DataSource is set and the tables are
			// in the DataSet.
			foreach ( ChartDataSeries serie in csc )
			{
				dtTabelle = null;
				foreach ( DataTable t in currentTables )
				{
					if ( t.TableName.Equals( serie.Tag ) )
					{
						dtTabelle = t;
						break;
					}
				}

				serie.X.DataField = serie.Tag + "." + dtTabelle.Columns[ 1 ].ColumnName;
				serie.Y.DataField = serie.Tag + "." + dtTabelle.Columns[ 0 ].ColumnName;
            }
			#endregion

			#region Konstante Linien
			if (currentGanglinie.Value != null)
            {
                ChartDataSeries chartDataSeriesKonstante;
                // Constant lines are drawn only when mitKonstanten is set. Each Konstante holds a
                // query in Abfrage; a non-null single result becomes a horizontal line from the x
                // minimum to the x maximum, tagged Tag_Konstante and labelled with Bezeichnung.
                XmlNodeList xmlKonstanten = currentGanglinie.Value.SelectNodes("Konstante");
                if (mitKonstanten && xmlKonstanten != null)
                {
                    listXmlKonstanten = xmlKonstanten;
                }
                else
                {
                    listXmlKonstanten = null;
                }

                if (listXmlKonstanten != null)
                {
                    foreach(XmlNode xmlKonstante in listXmlKonstanten)
                    {
						var abfrage = xmlKonstante.SelectSingleNode( "@Abfrage" ).Value;

						// With an empty element name, @1 stays in the query text as it is.
						if ( elementName.Length > 0 )
						{
							abfrage = abfrage.Replace( "@1", elementName.Replace( "'", "''" ) );
						}

						var dblWert = datenbank.DB.ReadSingleValue( abfrage );
                        if ( dblWert != null )
                        {
                            chartDataSeriesKonstante = csc.AddNewSeries();
							chartDataSeriesKonstante.SymbolStyle.Shape = SymbolShapeEnum.None;
							chartDataSeriesKonstante.X.Add( xAchseMin );
							chartDataSeriesKonstante.X.Add( xAchseMax );
                            // The query result is unboxed as double, so the query has to return a
                            // double value; a boxed value of another type makes the cast throw.
                            chartDataSeriesKonstante.Y.Add( (double)dblWert );
                            chartDataSeriesKonstante.Y.Add( (double)dblWert );
                            chartDataSeriesKonstante.Tag = Tag_Konstante;
                            chartDataSeriesKonstante.Label = xmlKonstante.SelectSingleNode("@Bezeichnung").Value;

							// PDR min/max nicht über den Wert der Konstanten verändern, wenn er über den Ganglinien-Wert hinausgeht
							if ( c1Chart1.ChartArea.AxisY.Min > (double)dblWert )
							{
								double konstantenMinNeu = (double)dblWert - 0.001;
								if ( dyMin != null && konstantenMinNeu > dyMin.Value )
								{
									konstantenMinNeu = dyMin.Value;
								}
								c1Chart1.ChartArea.AxisY.Min = konstantenMinNeu;
							}
							if ( c1Chart1.ChartArea.AxisY.Max < (double)dblWert )
							{
								double konstantenMaxNeu = (double)dblWert + 0.001;
								if ( dyMax != null && konstantenMaxNeu < dyMax.Value )
								{
									konstantenMaxNeu = dyMax.Value;
								}
								c1Chart1.ChartArea.AxisY.Max = konstantenMaxNeu;
							}
						}
                    }
                }
            }
			#endregion
			#endregion

			// Enables deletion and highlighting once more than one series is present.
			CheckSeriesCount();

			// Captures the x and y ranges computed above for the scaling dialog opened by
			// mnuSkalierung_Click.
			skalierung = new DiagramScale( xIstZahl, xAchseMin, xAchseMax, dyMin, dyMax, c1Chart1.ChartArea.AxisX, c1Chart1.ChartArea.AxisY );

			// Reapplies the current scrollbar state so that the scrollbar limits match the new
			// axes.
			ToggleStateScrollbar(cboxScrollbar.Checked);
            SetCaption();
        }

        /// <summary>
        /// Builds an axis text from DisplayName and an optional unit, for example DisplayName
        /// "Flow" with Unit "m3/s" giving "Flow [m3/s]". GetUnit later reads the bracket back when
        /// units are compared.
        /// </summary>
        private string Achsenbeschriftung(XmlNode achseXml)
        {
            string anzeigeText = "";
            if (achseXml != null)
            {
                anzeigeText = achseXml.SelectSingleNode("@DisplayName").Value;
                XmlNode einheit = achseXml.SelectSingleNode("@Unit");
                if (einheit != null)
                {
                    anzeigeText += String.Format(" [{0}]", einheit.Value);
                }
            }

            return anzeigeText;
        }

        private void mnuSave_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Only a name ending in ".jpg", compared case-sensitively, is saved as JPEG; every
                // other name is saved as WMF, the dialog's default extension.
                if (saveFileDialog1.FileName.EndsWith(".jpg"))
				{
                    c1Chart1.SaveImage(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
				}
				else
				{
                    c1Chart1.SaveImage(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Wmf);
				}
            }
        }

        private void mnuCopy_Click(object sender, EventArgs e)
        {
            Image aktImage = c1Chart1.GetImage(System.Drawing.Imaging.ImageFormat.Bmp);
            // The second argument keeps the image on the clipboard after the application exits.
            Clipboard.SetDataObject(aktImage, true);
        }

        private void mnuRemember_Click(object sender, EventArgs e)
        {
			// Replaces any earlier remembered list with one entry per current table. The entries
			// hold the DataTable objects themselves; mnuInsert_Click copies them when inserting.
			// regen is true when the first group is drawn as a step chart.
			merken = new List<Remember>();
			Remember r;
			foreach (DataTable t in currentTables)
			{
				r = new Remember();
				r.tabelle = t;
				r.label = elementLabel;
				r.unit = c1Chart1.ChartArea.AxisY.Text;
				r.regen = (c1Chart1.ChartGroups[0].ChartType == Chart2DTypeEnum.Step);
				r.simulationsbeginn = this.simulationsbeginn;
				merken.Add(r);
			}
        }

        private string GetUnit(string text)
        {
            // Greedy match from the first "[" to the last "]": "Flow [m3/s]" gives "m3/s". Text
            // without brackets gives an empty string, so two texts without a unit count as equal.
            Match unitMatch = Regex.Match(text, @"\[(.*)\]");
            if (unitMatch.Success)
            {
                return unitMatch.Groups[1].Value;
            }
            return String.Empty;
        }

        private string GetTableName(string text)
        {
            // Cuts the last five characters, removes spaces and turns dots into underscores; for
            // example "Run A.x.test" becomes "RunA_x". A text shorter than five characters makes
            // Substring throw.
            string textKuerzer = text.Substring(0, text.Length - 5);
            textKuerzer = textKuerzer.Replace(" ", "");
            textKuerzer = textKuerzer.Replace(".", "_");
            return textKuerzer;
        }

        /// <summary>
        /// Inserts every remembered series as a copy. Each copy gets a name that is unused in the
        /// DataSet, may be shifted in time, is added to the DataSet and is placed on the primary or
        /// secondary y axis by unit. The command is enabled only while merken is not null.
        /// </summary>
        private void mnuInsert_Click(object sender, EventArgs e)
        {
            DataTable copyTable;
            string tName;
            double maxDX = 0.0;
            ChartGroup controlChartGroup = c1Chart1.ChartGroups[0];
            foreach (Remember gemerkt in merken)
			{
                // The name is "TableName_n"; CounterIntern is raised until the name is free in
                // this window's DataSet.
                tName = String.Format("{0}_{1}", gemerkt.tabelle.TableName, (CounterIntern++).ToString());
				while (dataset.Tables.Contains(tName))
				{
					tName = gemerkt.tabelle.TableName + "_" + (CounterIntern++).ToString();
				}
				copyTable = gemerkt.tabelle.Copy();

				try
				{
					// maxDX is the copy's largest y value plus 0.001, found by sorting on the
					// current table's first column name. It only decides whether AutoMax is
					// switched back on. If the copy lacks that column, Select throws and the error
					// is ignored.
					DataRow[] dr = dr = copyTable.Select("", currentTables[0].Columns[0].ColumnName + " desc");

					if (dr.Count() > 0)
					{
						maxDX = Convert.ToDouble(dr[0][0]) + 0.001;
					}
				}
				catch (Exception) { }

				bool ergaenzt = false;
				if (cbZeitUeberlagern.Checked)
				{
					// The time shift is applied before the table is added, so the chart only ever
					// sees the shifted times.
					ergaenzt = StartzeitpunktUeberlagern(copyTable, gemerkt.simulationsbeginn, this.simulationsbeginn);
				}

				copyTable.TableName = tName;
				dataset.Tables.Add(copyTable);

                // unit und rain bei kopierten Ganglinien ermitteln - chartData in dataseriesCollection umwandeln 
				bool bSecondaryAxis = false;
				// A unit that differs from the primary axis goes to the secondary axis when that
				// axis is still free; the axis then takes this unit, font and colour, and group 1
				// becomes a reversed step chart for rain or an XY plot otherwise. If the secondary
				// axis already shows the same unit, the series joins group 1. A third unit stays
				// in the current group.
				if (GetUnit(gemerkt.unit) != GetUnit(c1Chart1.ChartArea.AxisY.Text))
				{
					if (string.IsNullOrEmpty(c1Chart1.ChartArea.AxisY2.Text))
					{
						c1Chart1.ChartArea.AxisY2.Text = gemerkt.unit;
						c1Chart1.ChartArea.AxisY2.Font = c1Chart1.ChartArea.AxisY.Font;
						c1Chart1.ChartArea.AxisY2.ForeColor = c1Chart1.ChartArea.AxisY.ForeColor;
						controlChartGroup = c1Chart1.ChartGroups[1];
						if (gemerkt.regen)
						{
							controlChartGroup.ChartType = Chart2DTypeEnum.Step;
							c1Chart1.ChartArea.AxisY2.Reversed = true;
						}
						else
						{
							controlChartGroup.ChartType = Chart2DTypeEnum.XYPlot;
						}
						controlChartGroup.Use3D = false;
						controlChartGroup.Stacked = false;
						controlChartGroup.ChartData.HighLight.Activation = HighlightActivationEnum.IfBlur | HighlightActivationEnum.Always;
						controlChartGroup.ChartData.HighLight.PlotElement = PlotElementEnum.DataPoint;

						bSecondaryAxis = true;
					}
					else if (GetUnit(gemerkt.unit) == GetUnit(c1Chart1.ChartArea.AxisY2.Text))
					{
						controlChartGroup = c1Chart1.ChartGroups[1];
						bSecondaryAxis = true;
					}
				}

				ChartDataSeriesCollection csc = controlChartGroup.ChartData.SeriesList;
					ChartDataSeries cds = csc.AddNewSeries();
				if (bSecondaryAxis)
				{
					// Series on the secondary axis carry their unit as a second legend line;
					// CheckSeriesCount skips labels that already contain a line break.
					cds.Label = gemerkt.label + "\n" + gemerkt.unit;
				}
				else
				{
					cds.Label = gemerkt.label;
				}
				if (ergaenzt)   // Vermerk, dass der Startzeitpunkt aufgrund des Startzeitpunkts anderer Ganglinie(n) verschoben wurde
				{
					cds.Label += String.Format(Evdania.Viewer.Core.Properties.Resources.GanglinienStartzeitpunktVerschoben, gemerkt.simulationsbeginn.ToString());
				}
					cds.LegendEntry = true;
					cds.DataLabel.Visible = false;
					cds.SymbolStyle.Size = 0;
					// Same column order as everywhere: column 1 is x, column 0 is y.
					cds.X.DataField = tName + "." + copyTable.Columns[1].ColumnName;
					cds.Y.DataField = tName + "." + copyTable.Columns[0].ColumnName;
				cds.Tag = tName;

                SetAxisXAnnoFormat();
				CheckSeriesCount();
			}

			setFunctionsEnabled();

			// A fixed y maximum is switched back to automatic once a copy with a positive maximum
			// was found.
			if ( maxDX > 0 && !c1Chart1.ChartArea.AxisY.AutoMax )
			{
				c1Chart1.ChartArea.AxisY.AutoMax = true;
			}
			// When one y axis is reversed and the other is not, as with rain shown next to another
			// series, both maxima are extended by their span, for example 0..10 to 0..20. The
			// upright and the reversed curves then fill opposite halves of the chart. verdoppelt
			// makes sure this happens only once.
			if ( c1Chart1.ChartArea.AxisY.Reversed != c1Chart1.ChartArea.AxisY2.Reversed && !String.IsNullOrEmpty( c1Chart1.ChartArea.AxisY2.Text ) && !verdoppelt )
			{
				c1Chart1.ChartArea.AxisY2.Max += c1Chart1.ChartArea.AxisY2.Max - c1Chart1.ChartArea.AxisY2.Min;
				c1Chart1.ChartArea.AxisY.Max +=  c1Chart1.ChartArea.AxisY.Max - c1Chart1.ChartArea.AxisY.Min;

				verdoppelt = true;
			}
		}

        /// <summary>
        /// Also called from the Disposed event with a null argument, so the window is removed from
        /// the database list however it goes away.
        /// </summary>
        private void UcShowGraph_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (datenbank != null)
            {
                datenbank.fensterListe.Remove(this);
            }
        }

        private void mnuAktion_DropDownOpening(object sender, EventArgs e)
        {
            setFunctionsEnabled();
        }
		/// <summary>
		/// Updates the command states. Insert-remembered needs merken, clipboard insert needs CSV
		/// data on the clipboard, and insert-same needs a shown definition, more than one open
		/// database and fewer counted series than databases. Time overlay is enabled only when some
		/// insert is possible and either the simulation starts differ or insert-same is available.
		/// </summary>
		private void setFunctionsEnabled()
		{
			if (merken == null)
			{
				mnuInsert.Enabled = false;
				btnEinfügen.Enabled = false;
			}
			else
			{
				mnuInsert.Enabled = true;
				btnEinfügen.Enabled = true;
			}

			if (Clipboard.ContainsData(DataFormats.CommaSeparatedValue))
			{
				mnuInsertClipboard.Enabled = true;
				btnEinfügenZwischenabl.Enabled = true;
			}
			else
			{
				mnuInsertClipboard.Enabled = false;
				btnEinfügenZwischenabl.Enabled = false;
			}

            if (this.currentGanglinie.Value != null && ViewerManager.Manager.DatenbankListe.Count > 1 &&
				AnzahlGanglinien < ViewerManager.Manager.DatenbankListe.Count)
            {
                mnuInsertSame.Enabled = true;
                btnInsertSame.Enabled = true;
            }
            else
            {
                mnuInsertSame.Enabled = false;
                btnInsertSame.Enabled = false;
            }

			bool einfuegenOderInsertSame = mnuInsert.Enabled || mnuInsertClipboard.Enabled || mnuInsertSame.Enabled;

			bool aktivieren = false;
			if (einfuegenOderInsertSame && merken != null)
			{ 
				// Collects the distinct simulation starts of this window and of the remembered
				// series; more than one start means a time shift would change something.
				List<DateTime> liste = new List<DateTime>();
				liste.Add(this.simulationsbeginn);
				foreach (Remember gemerkt in merken)
				{
					if (!liste.Contains(gemerkt.simulationsbeginn))
					{
						liste.Add(gemerkt.simulationsbeginn);
					}
				}
				if (liste.Count > 1)
				{
					aktivieren = true;
				}
			}
			if (!aktivieren && mnuInsertSame.Enabled)
			{
				aktivieren = true;
			}
			cbZeitUeberlagern.Enabled = (einfuegenOderInsertSame && aktivieren);
			mnuZeitUeberlagern.Enabled = (einfuegenOderInsertSame && aktivieren);
		}

		/// <summary>
		/// Counts the series of both groups, then subtracts those without a Tag, pasted ones whose
		/// Tag starts with "Data" and constant lines. reduziereAnzGanglinien is subtracted once per
		/// chart group. Example: the main series plus one constant in group 0 and nothing extra
		/// gives 2 - 1 = 1.
		/// </summary>
		private int AnzahlGanglinien
		{
			get
			{
				int anzahlGanglinien = ( c1Chart1.ChartGroups[ 0 ].ChartData.SeriesList.Count +
										 c1Chart1.ChartGroups[ 1 ].ChartData.SeriesList.Count );


				foreach ( ChartGroup cg in c1Chart1.ChartGroups.ChartGroupsCollection )
				{
					foreach ( ChartDataSeries s in cg.ChartData.SeriesList )
					{
						if ( s.Tag == null || s.Tag.ToString().StartsWith( "Data" ) || s.Tag.Equals( Tag_Konstante ) )
						{
							--anzahlGanglinien;
						}
					}
					// Abzug Tabellen, die nicht als Serien dargestellt werden
					anzahlGanglinien -= reduziereAnzGanglinien;
				}

				return anzahlGanglinien;
			}
		}

		/// <summary>
		/// Reads semicolon-separated CSV from the clipboard: a header with two names, then one date
		/// and one value per line. Any read error shows a message and adds nothing.
		/// </summary>
		private void mnuInsertClipboard_Click(object sender, EventArgs e)
        {
            DataTable dataTable;
            object data;

            try
            {
                data = Clipboard.GetData(DataFormats.CommaSeparatedValue);
                CSVReaderMitException reader = new CSVReaderMitException(data as System.IO.MemoryStream);
                reader.Separator = BaseCSVReader.SeparatorType.SemiColon;

                dataTable = new DataTable();
                string xName = reader.ReadString();
                string yName = reader.ReadString();

                reader.NextLine();

                // Column 0 takes the first header name but holds the double values, and column 1
                // takes the second name but holds the dates. This keeps the y-then-x column order
                // that the chart bindings expect.
                dataTable.Columns.Add(xName, typeof(System.Double));
                dataTable.Columns.Add(yName, typeof(System.DateTime));

                while (!reader.EndOfStream)
                {
                    DateTime dt = reader.ReadDateTime();
                    double dy = reader.ReadDouble();

                    DataRow dr = dataTable.NewRow();
                    dr[0] = dy;
                    dr[1] = dt;

                    dataTable.Rows.Add(dr);

                    reader.NextLine();
                }
            }
            catch (Exception)
            {
                MessageBox.Show(Evdania.Viewer.Core.Properties.Resources.Zwischenablage);
                return;
            }

            ChartDataSeriesCollection chartSeries = c1Chart1.ChartGroups[0].ChartData.SeriesList;

            // The "Data_" prefix of the table name is what lets AnzahlGanglinien leave pasted
            // series out of its count.
            dataTable.TableName = "Data_" + (CounterIntern++).ToString();
			while (dataset.Tables.Contains(dataTable.TableName))
			{
				dataTable.TableName = "Data_" + (CounterIntern++).ToString();
			}

            dataset.Tables.Add(dataTable);

            ChartDataSeries cds = chartSeries.AddNewSeries();
			cds.TooltipText = "{#YVAL}";
            CounterDataClipbrd++;
            cds.Label = "Data_" + CounterDataClipbrd.ToString();
            cds.LegendEntry = true;
            cds.DataLabel.Visible = false;
            cds.SymbolStyle.Size = 0;
            cds.Tag = dataTable.TableName;
            cds.X.DataField = dataTable.TableName + "." + dataTable.Columns[1].ColumnName;
            cds.Y.DataField = dataTable.TableName + "." + dataTable.Columns[0].ColumnName;

            SetAxisXAnnoFormat();
            CheckSeriesCount();
			setFunctionsEnabled();
        }

        private void mnuHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp( EvdaniaHelp.SecretHelpParentWindow, EvdaniaHelp.HelpFile, HelpNavigator.TopicId, EvdaniaHelpTopicId_HEViewer.GanglinienWeiterverwenden );
        }

        /// <summary>
        /// Converts the mouse position into data coordinates of the series' group and finds the
        /// series' table through Tag. It then shows the last row at or before that x, sorted
        /// descending. AnnoFormat General marks numeric x. Values below 0.01 get up to four
        /// decimals and others two: 0.00456 shows as 0.0046 and 12.345 as 12.35.
        /// </summary>
        private void c1Chart1_ShowTooltip(object sender, ShowTooltipEventArgs e)
        {
            if (sender is ChartDataSeries)
            {
                ChartDataSeries chartDataSerie = (ChartDataSeries)sender;
                Point p = MousePosition;
                p = c1Chart1.PointToClient(p);
                double x = 0, y = 0;
                if (chartDataSerie.Group.CoordToDataCoord(p.X, p.Y, ref x, ref y))
                {
                    // The chart keeps DateTime x values as OLE Automation dates, so x is converted
                    // back to a DateTime.
                    DateTime dt = DateTime.FromOADate(x);
                    DataTable dtTabelle = null;
                    foreach (DataTable t in dataset.Tables)
                    {
                        if (t.TableName.Equals(chartDataSerie.Tag.ToString()))
                        {
                            dtTabelle = t;
                            break;
                        }
                    }

                    if (dtTabelle != null)
                    {
                        try
                        {
							DataRow[] dr;
							if ( c1Chart1.ChartArea.AxisX.AnnoFormat == FormatEnum.General )
							{
                                // Numeric x is written with the invariant culture so that the
                                // filter expression always uses a dot as the decimal separator.
                                dr = dtTabelle.Select(dtTabelle.Columns[1].ColumnName + "<=" + x.ToString(CultureInfo.InvariantCulture), dtTabelle.Columns[1].ColumnName + " desc");

                                if (dr.Count() > 0)
                                {
                                    y = (double)dr[0][0];
                                    x = (double)dr[0][1];
                                }
                            }
                            else
                            {
                                // If no row lies at or before the mouse position, or the filter
                                // fails, the raw mouse coordinates are shown instead.
                                dr = dtTabelle.Select(dtTabelle.Columns[1].ColumnName + "<='" + dt.ToString() + "'", dtTabelle.Columns[1].ColumnName + " desc");

                                if (dr.Count() > 0)
                                {
                                    y = (double)dr[0][0];
                                    dt = (DateTime)dr[0][1];
                                }
                            }
						}
						catch (Exception)
						{
						}
					}

					string yDarstellung;
					if ( y < 0.01 )
					{
						yDarstellung = String.Format( "{0:0.####}", y );
					}
					else
					{
						yDarstellung = String.Format( "{0:0.##}", y );
					}

					if ( c1Chart1.ChartArea.AxisX.AnnoFormat == FormatEnum.General )
					{
						e.TooltipText = String.Format( "{0}\nx = {1:0.##}\ny = {2}", chartDataSerie.Label, x, yDarstellung );
					}
					else
					{
						e.TooltipText = String.Format( "{0}\nx = {1}\ny = {2}", chartDataSerie.Label, dt, yDarstellung );
					}
				}
                else
                {
                    e.TooltipText = "";
                }
            }
        }

        private void mnuDelete_Click(object sender, EventArgs e)
        {
			executeDelete();
			setFunctionsEnabled();
        }

		/// <summary>
		/// Removes the highlighted series of the first group that has one. Its table is removed
		/// from the DataSet unless the Tag is null or the constant tag. Only that one group is
		/// handled, and CheckSeriesCount then updates the delete state.
		/// </summary>
		private void executeDelete()
		{
            ChartData cd;
            foreach (ChartGroup cg in c1Chart1.ChartGroups.ChartGroupsCollection)
            {
                cd = cg.ChartData;
                if (cd.HighLight.SeriesIndex >= 0)
                {
                    if (cd.SeriesList.Count > cd.HighLight.SeriesIndex)
                    {
                        if (cd.SeriesList[cd.HighLight.SeriesIndex].Tag != null && cd.SeriesList[cd.HighLight.SeriesIndex].Tag != Tag_Konstante)
                        {
                            dataset.Tables.Remove(cd.SeriesList[cd.HighLight.SeriesIndex].Tag.ToString());
                        }
                        cd.SeriesList.Remove(cd.SeriesList[cd.HighLight.SeriesIndex]);
                    }
                    CheckSeriesCount();
                    break;
                }
            }

			try
			{
                SetAxisXAnnoFormat();
			}
			catch
			{
				// NullPointerException wenn Anzahl der Ganglinien = 0
			}
		}

        /// <summary>
        /// With one series or none in total, deleting and highlighting are switched off, so the
        /// last series cannot be removed. When both axes carry series, each label without a line
        /// break gets its axis text as a second line, the secondary axis text for group 1 and the
        /// primary axis text otherwise.
        /// </summary>
        private void CheckSeriesCount()
        {
            if ((c1Chart1.ChartGroups[0].ChartData.SeriesList.Count + c1Chart1.ChartGroups[1].ChartData.SeriesList.Count) <= 1)
            {
                mnuDelete.Enabled = false;
                c1Chart1.ChartGroups[0].ChartData.HighLight.Activation = HighlightActivationEnum.None;
                c1Chart1.ChartGroups[1].ChartData.HighLight.Activation = HighlightActivationEnum.None;
                btnDelete.Enabled = false;
            }
            else
            {
                mnuDelete.Enabled = true;
                c1Chart1.ChartGroups[0].ChartData.HighLight.Activation = HighlightActivationEnum.Always | HighlightActivationEnum.IfBlur;
                c1Chart1.ChartGroups[1].ChartData.HighLight.Activation = HighlightActivationEnum.Always | HighlightActivationEnum.IfBlur;
                btnDelete.Enabled = true;

                if (c1Chart1.ChartGroups[0].ChartData.SeriesList.Count >= 1 && c1Chart1.ChartGroups[1].ChartData.SeriesList.Count >= 1)
                {
                    foreach (ChartGroup cg in c1Chart1.ChartGroups.ChartGroupsCollection)
                    {
                        string unit = c1Chart1.ChartArea.AxisY.Text;
                        if (cg == c1Chart1.ChartGroups.Group1)
                        {
                            unit = c1Chart1.ChartArea.AxisY2.Text;
                        }
                        foreach (ChartDataSeries cds in cg.ChartData.SeriesList)
                        {
                            if (cds.Label == null)
                            {
                                cds.Label = unit;
                            }
                            else if (!cds.Label.Contains('\n'))
                            {
                                cds.Label += "\n" + unit;
                            }
                        }
                    }
                }
            }        
        }

        /// <summary>
        /// Opens a copy of the highlighted series' table; when nothing is highlighted and only one
        /// table is shown, it uses the first series. For a constant line it explains that there is
        /// no table, and without any selection it asks the user to select a series.
        /// </summary>
        private void mnuTable_Click(object sender, EventArgs e)
        {
            ChartDataSeries cds = null;
			ChartData cd;
            foreach (ChartGroup cg in c1Chart1.ChartGroups.ChartGroupsCollection)
            {
                cd = cg.ChartData;
                if (cd.HighLight.SeriesIndex >= 0 && cd.HighLight.SeriesIndex < cd.SeriesList.Count)
                {
                    cds = cd.SeriesList[cd.HighLight.SeriesIndex];
                    break;
                }
            }
            if( (null == cds) && (1 == currentTables.Count) )
            {
                cds = c1Chart1.ChartGroups[0].ChartData.SeriesList[0];
            }


            if (cds != null)
            {
                string tag = (string)cds.Tag;
                if (dataset.Tables.Contains(tag))
                {
                    DataTable table = dataset.Tables[tag].Copy();
                    FrmShowTable showTable = new FrmShowTable(table, this.Text + " (" + cds.Label + ")", "");
                    showTable.Show();
                }
                else if (tag.Equals(Tag_Konstante))
                {
                    MessageBox.Show(Evdania.Viewer.Core.Properties.Resources.GanglinieKeineKonstantenTabelle);
                }
            }
            else
            {
                MessageBox.Show(Evdania.Viewer.Core.Properties.Resources.GanglinieSelektieren);
            }
        }

        /// <summary>
        /// Relabels the current series after the file name and then loads the series with the same
        /// InternerName from every other open database. Databases of the program MESSDATEN have no
        /// simulation start; they are handled last, with SQL2 bounded by the earliest start and the
        /// latest end of the others.
        /// </summary>
        private void mnuInsertSame_Click(object sender, EventArgs e)
        {
            ViewerManager.Manager.Cursor = Cursors.WaitCursor;
			int i = 0;
            foreach (ChartDataSeries cds in c1Chart1.ChartGroups[0].ChartData.SeriesList)
            {
				// Constant lines keep their labels; only data series are renamed to the file name,
				// numbered from the second one on.
				if ( !cds.Tag.Equals( Tag_Konstante ) )
				{
					cds.Label = GetTableName(lblDateiname.Text);
					if (i++ > 0)
					{
						cds.Label += " (" + i.ToString() + ")";
					}
				}
			}
            // dtMin collects the earliest simulation start of the non-MESSDATEN databases, and
            // dtMax the latest x time of the series loaded from them.
            DateTime dtMin = DateTime.MaxValue;
			DateTime dtMax = DateTime.MinValue;
			List<DatenbankManager> listeMitSimulationsbeginn = new List<DatenbankManager>();

            string nameModusGL = "";
            string sqlExportDef = "";
            string sqlExportDefMessdaten = "";
            foreach (DatenbankManager db in ViewerManager.Manager.datenbankListe)
            {
                if (db.Dateiname.Equals(dbPfadDateiname))
                    continue;
                bool ignoriereSimulationsbeginn = db.CurrentMode.Programmname.Equals("MESSDATEN");
                if (!ignoriereSimulationsbeginn)
                {
                    if (db.Simulationsbeginn < dtMin)
                        dtMin = db.Simulationsbeginn;
                }

                // Definitions are searched only when the program name differs from the previous
                // database's, so a run of databases from the same program reuses sqlExportDef.
                if (nameModusGL != db.CurrentMode.Programmname)
                {
                    sqlExportDef = "";
                    XmlNodeList xmlGL = db.CurrentMode.XmlGanglinien;
                    if (xmlGL != null)
                    {
                        foreach (XmlNode node in xmlGL)
                        {
                            string internernameAktuelleGL = currentGanglinie.Value.Attributes["InternerName"].Value;
                            string internernameNeueGL = node.Attributes["InternerName"].Value;
                            if (internernameAktuelleGL.Equals(internernameNeueGL))
                            {
                                // For a MESSDATEN database, the matching SQL is also kept in
                                // sqlExportDefMessdaten and the search stops there.
                                sqlExportDef = GetSQLString(new KeyValuePair<string, XmlNode>("", node));
                                if (ignoriereSimulationsbeginn)
                                {
                                    sqlExportDefMessdaten = sqlExportDef;
                                    break;
                                }
                            }
                        }
                    }
                    nameModusGL = db.CurrentMode.Programmname;
                }
                if (!String.IsNullOrEmpty(sqlExportDef))
                {
                    if (!ignoriereSimulationsbeginn)
                    {
                        DateTime tempMax = DoInsertSameEineDb(sqlExportDef, db);
                        if (tempMax > dtMax)
                            dtMax = tempMax;
                    }
                    else //besitzt keinen Simulationsbeginn
                    {
                        listeMitSimulationsbeginn.Add(db);
                    }
                }
            }

			// If nothing was loaded, the current chart's maximum x, an OA date, sets the end for
			// the MESSDATEN query.
			if (dtMax == DateTime.MinValue)
            {
                dtMax = DateTime.FromOADate(c1Chart1.ChartGroups[0].ChartData.MaxX);
            }

            // Bsp. Messdaten
            foreach (DatenbankManager db in listeMitSimulationsbeginn)
            {
                // Without a stored SQL, the definition is found through the network view: first
                // among node diagrams, then among edge diagrams, by InternerName. SQL2 is then
                // built with @3 and @4 set to the start and end.
                if (String.IsNullOrEmpty(sqlExportDefMessdaten))
                {
                    string internernameAktuelleGL = currentGanglinie.Value.Attributes["InternerName"].Value;
                    XmlNode xmlNode = null;
                    XmlNode xmlConfig = db.CurrentMode.Config.SelectSingleNode("/Viewdefinition/Netzansicht");
                    bool objektGefunden = false;

                    foreach (XmlNode node in xmlConfig.SelectNodes("Knoten/Diagramm"))
                    {
                        string internernameGL = node.SelectSingleNode("@InternerName").Value;
                        if (internernameGL.Equals(internernameAktuelleGL))
                        {
                            xmlNode = db.CurrentMode.Config.SelectSingleNode(String.Format("/Viewdefinition/Ganglinie[@InternerName=\"{0}\"]", internernameGL));
                            objektGefunden = true;
                            break;
                        }
                    }
                    if (!objektGefunden)
                    {
                        foreach (XmlNode node in xmlConfig.SelectNodes("Kanten/Diagramm"))
                        {
                            string internernameGL = node.SelectSingleNode("@InternerName").Value;
                            if (internernameGL.Equals(internernameAktuelleGL))
                            {
                                xmlNode = db.CurrentMode.Config.SelectSingleNode(String.Format("/Viewdefinition/Ganglinie[@InternerName=\"{0}\"]", internernameGL));
                                break;
                            }
                        }
                    }
                    if (xmlNode != null)
                    {
                        sqlExportDefMessdaten = GetSQLStringMessdaten(new KeyValuePair<string, XmlNode>("", xmlNode), dtMin, dtMax);
                    }
                }

                if (!String.IsNullOrEmpty(sqlExportDefMessdaten))
                {
                    DoInsertSameEineDb(sqlExportDefMessdaten, db);
                }

            }

			// The chart header repeats the window title while several databases are combined.
			c1Chart1.Header.Visible = true;
			c1Chart1.Header.Text = this.Text;

			setFunctionsEnabled();
            ViewerManager.Manager.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Runs the query on the given database; an empty result returns MinValue and adds nothing.
        /// Otherwise the table is optionally shifted, named from the database base name plus a
        /// counter, accumulated like in DisplayGanglinie and added to the first group. It returns
        /// the latest x time, which stays MinValue for numeric x.
        /// </summary>
        private DateTime DoInsertSameEineDb(string sql, DatenbankManager db)
        {
            DateTime dtMax = DateTime.MinValue;
            DataTable copyTable = new DataTable();
            copyTable.Load(db.DB.ReadSelect(sql));
			if (copyTable.Rows.Count == 0)
			{
				return dtMax;
			}

			bool ergaenzt = false;
			if (cbZeitUeberlagern.Checked)
			{
				ergaenzt = StartzeitpunktUeberlagern(copyTable, db.Simulationsbeginn, this.simulationsbeginn);
			}

            ChartDataSeriesCollection chartSeries = c1Chart1.ChartGroups[0].ChartData.SeriesList;

			// The counter is raised after use, so the next table of any window gets a new number.
			copyTable.TableName = GetTableName(db.Basename) + "_" + CounterIntern.ToString();
			CounterIntern++;
			double YMaxMinusEins = double.MinValue;
			if (!dataset.Tables.Contains(copyTable.TableName))
            {
                if (!xIstZahl)
                {
                    double dY = 0;
                    DataRow maxYRow = null;
                    double maxY = 0.0;
                    foreach (DataRow datensatz in copyTable.Rows)
                    {
                        DateTime dt = (DateTime)datensatz[1];
                        if (dt > dtMax)
                            dtMax = dt;

                        // The largest raw y value plus 0.001, taken before accumulation. It raises
                        // a fixed y maximum only when AutoMax is off.
                        YMaxMinusEins = Math.Max(YMaxMinusEins, (double)datensatz[0]+0.001);

                        // The table is always new here, so sums and volumes are accumulated
                        // without checking a fresh flag.
                        if (istSumme)
                        {
                            dY += (double)datensatz[0];
                            datensatz[0] = dY;
                        }
                        if (istVolumen)
                        {
                            if (maxYRow != null)
                            {
                                dY = HelperClass.KumuliereZeitschrittwerte(istSekunde, dY, maxYRow, maxY, datensatz, true);
                            }
                            maxY = (double)datensatz[0];
                            datensatz[0] = dY;
                            maxYRow = datensatz;
                        }
                    }
                }
                else
                {
                    if (istSumme)
                    {
                        double dy = 0;
                        foreach (DataRow datensatz in copyTable.Rows)
                        {
                            var x = (double)datensatz[1];
                            if (istSumme)
                            {
                                dy += (double)datensatz[0];
                                datensatz[0] = dy;
                            }
                        }
                    }
                }
                dataset.Tables.Add(copyTable);

                ChartDataSeries cds = chartSeries.AddNewSeries();
                cds.Label = GetTableName(db.Basename);
				if (ergaenzt)   // Vermerk, dass der Startzeitpunkt aufgrund des Startzeitpunkts anderer Ganglinie(n) verschoben wurde
				{
					cds.Label += String.Format(Evdania.Viewer.Core.Properties.Resources.GanglinienStartzeitpunktVerschoben, db.Simulationsbeginn.ToString());
				}
                cds.LegendEntry = true;
                cds.DataLabel.Visible = false;
                cds.SymbolStyle.Size = 0;
                cds.X.DataField = copyTable.TableName + "." + copyTable.Columns[1].ColumnName;
                cds.Y.DataField = copyTable.TableName + "." + copyTable.Columns[0].ColumnName;
                cds.Tag = copyTable.TableName;

				if ( !c1Chart1.ChartArea.AxisY.AutoMax && c1Chart1.ChartArea.AxisY.Max < YMaxMinusEins )
				{
					c1Chart1.ChartArea.AxisY.Max = YMaxMinusEins;
				}

                SetAxisXAnnoFormat();
                CheckSeriesCount();
            }
            return dtMax;
        }

        private void toolStrip1_MouseEnter(object sender, EventArgs e)
        {
            setFunctionsEnabled();
        }

        private void mnuScrollbar_Click(object sender, EventArgs e)
        {
            ToggleStateScrollbar(mnuScrollbar.Checked);
        }

        private void cboxScrollbar_CheckedChanged(object sender, EventArgs e)
        {
            ToggleStateScrollbar(cboxScrollbar.Checked);
        }

        /// <summary>
        /// ScrollBar auf AxisX aktuell anzeigen, bei Neu- oder Ersetzten von Diagrammen wird alte Scrollbars gespeichert. Neue Diagramme starten geschlossen.
        /// </summary>
        /// <param name="isChecked"></param>
        private void ToggleStateScrollbar(bool isChecked)
		{
            // Keeps checkbox and menu in step. Setting the checkbox raises CheckedChanged, which
            // calls this method again with the same value; CheckedChanged is raised only on a real
            // change, so the calls stop there.
            cboxScrollbar.Checked = isChecked;
            mnuScrollbar.Checked = isChecked;

            if ( isChecked )
            {
                // When shown, the scrollbars take the current axis limits so that they cover the
                // whole visible range.
                c1Chart1.ChartArea.AxisX.ScrollBar.Max = c1Chart1.ChartArea.AxisX.Max;
                c1Chart1.ChartArea.AxisX.ScrollBar.Min = c1Chart1.ChartArea.AxisX.Min;
                c1Chart1.ChartArea.AxisY.ScrollBar.Max = c1Chart1.ChartArea.AxisY.Max;
                c1Chart1.ChartArea.AxisY.ScrollBar.Min = c1Chart1.ChartArea.AxisY.Min;
                c1Chart1.ChartArea.AxisY2.ScrollBar.Max = c1Chart1.ChartArea.AxisY2.Max;
                c1Chart1.ChartArea.AxisY2.ScrollBar.Min = c1Chart1.ChartArea.AxisY2.Min;
            }

            c1Chart1.ChartArea.AxisX.ScrollBar.Visible = mnuScrollbar.Checked;
			c1Chart1.ChartArea.AxisY.ScrollBar.Visible = mnuScrollbar.Checked;
			if (!string.IsNullOrEmpty(c1Chart1.ChartArea.AxisY2.Text)) // Fix - off by default, always visible before if text not empty
			{
				c1Chart1.ChartArea.AxisY2.ScrollBar.Visible = isChecked;
			}
		}

        private void c1Chart1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Delete)
            {
                this.executeDelete();
            }
        }

		/// <summary>
		/// Shifts the x times of the copied table by the difference in simulation start, so both
		/// series begin at the same time. Example: a remembered start of 10:00 and this window's
		/// start of 08:00 give a shift of two hours, and 10:30 becomes 08:30. It returns true when
		/// something was shifted, which adds a note to the series label.
		/// </summary>
		private bool StartzeitpunktUeberlagern(DataTable copyTable, DateTime simulationsBeginnGemerkteGL, DateTime simulationsBeginnZielGL)
		{
			if (!cbZeitUeberlagern.Checked)
			{
				return false;
			}
			bool ergaenzt = false;

			// ergaenzt, nachdem die anderen Ganglinien durchlaufen wurden (deren Startzeit evtl. frueher liegt)
			if (simulationsBeginnGemerkteGL != simulationsBeginnZielGL)
			{
				ergaenzt = true;
				TimeSpan ts = simulationsBeginnGemerkteGL - simulationsBeginnZielGL;
				for (int i=0; i<copyTable.Rows.Count; i++)
				{
					// Column 1 must hold DateTime values here; a numeric x column makes the cast
					// throw.
					DateTime dt = (DateTime)copyTable.Rows[i][1] - ts;
					copyTable.Rows[i][1] = dt;
				}
			}

			return ergaenzt;
		}

		private void cbZeitUeberlagern_CheckedChanged(object sender, EventArgs e)
		{
			ToggleStateZeitUeberlagern(cbZeitUeberlagern.Checked);
		}

		private void mnuZeitUeberlagern_Click(object sender, EventArgs e)
		{
			ToggleStateZeitUeberlagern(mnuZeitUeberlagern.Checked);
		}

		/// <summary>
		/// Keeps the checkbox and the menu item in step; the repeated call stops because an
		/// unchanged Checked value raises no event.
		/// </summary>
		private void ToggleStateZeitUeberlagern(bool isChecked)
		{
			mnuZeitUeberlagern.Checked = isChecked;
			cbZeitUeberlagern.Checked = isChecked;
		}

        /// <summary>
        /// Switches to the series of the clicked drop-down entry. It needs an open database, checks
        /// only the clicked entry and hides the scrollbars. It removes the current tables from the
        /// DataSet, where they stay cached in auswahlisten, and clears currentTables so that
        /// DisplayGanglinie loads the tables for the new key.
        /// </summary>
        void GanglinienTypItem_Click(object sender, EventArgs e)
        {
            if ( !( sender is ToolStripMenuItem ) )
            {
                return;
            }

            if ( datenbank.DB == null )
            {
                MessageBox.Show( Evdania.Viewer.Core.Properties.Resources.DatenbankGeschlossen );
                return;
            }

            foreach ( ToolStripMenuItem mnuItem in btnGLTyp.DropDownItems )
            {
                mnuItem.Checked = false;
            }

            (sender as ToolStripMenuItem).Checked = true;

            ToggleStateScrollbar( false );

            foreach ( var table in currentTables )
            {
                // Only the series' own tables are removed; inserted and pasted tables stay in the
                // DataSet, though DisplayGanglinie clears their chart series.
                if ( dataset.Tables.Contains( table.TableName ) )
                    dataset.Tables.Remove( table );
            }

            currentTables = null;
            var ganglinieName = ( sender as ToolStripMenuItem ).Text;
            var ganglinie = ( sender as ToolStripMenuItem ).Tag as XmlNode;
            if ( ganglinie != null )
                DisplayGanglinie( new KeyValuePair<string, XmlNode>( ganglinieName, ganglinie ) );
        }

        /// <summary>
        /// Erstellt den SQL-String für die Datenbankabfrage, wenn keine Tabelle geladen werden kann 
        /// </summary>
        /// <param name="ganglinie">Ganglinieninformationen</param>
        /// <returns>SQL-String</returns>
        private string GetSQLString(KeyValuePair<string, XmlNode> ganglinie)
        {
            // @1 becomes the element name with single quotes doubled, so O'Brien becomes O''Brien.
            // @2 becomes the variable after "::" in the key, when the key has one.
            var tableStringSql = ganglinie.Value.SelectSingleNode("SQL").InnerText;
            tableStringSql = tableStringSql.Replace("@1", elementName.Replace("'", "''"));

            // Letzten Teil des Tabellennamen verwenden zur Zuordnung mit der Ganglinienvariablen (2. Select-Box)
            if (tableStringSql.Contains("@2") && ganglinie.Key.Contains("::"))
            {
                string var2 = GetStringNachDoppelDoppelpunkt(ganglinie.Key);
                if (var2.Length > 0)
                {
                    tableStringSql = tableStringSql.Replace("@2", var2.Replace("'", "''"));
                }
            }
            return tableStringSql;
        }

		/// <summary>
		/// Typ2: Konstruiert die SQL1-Abfrage für die Messdaten (Abfrage des letzten Simulationsschritts)
		/// </summary>
		/// <param name="ganglinie"></param>
		/// <param name="start"></param>
		/// <param name="ende"></param>
		/// <returns></returns>
		private string GetSQLStringMessdaten(KeyValuePair<string, XmlNode> ganglinie, DateTime? start, DateTime? ende)
		{
			// Same replacements on SQL2, plus @3 and @4 replaced by the start and end. The dates
			// are written in the current culture, and a null value gives an empty string.
			var tableStringSql = ganglinie.Value.SelectSingleNode("SQL2").InnerText;
			tableStringSql = tableStringSql.Replace("@1", elementName.Replace("'", "''"));

			// Letzten Teil des Tabellennamen verwenden zur Zuordnung mit der Ganglinienvariablen (2. Select-Box)
			if (tableStringSql.Contains("@2") && ganglinie.Key.Contains("::"))
			{
				string var2 = GetStringNachDoppelDoppelpunkt(ganglinie.Key);
				if (var2.Length > 0)
				{
					tableStringSql = tableStringSql.Replace("@2", var2.Replace("'", "''"));
				}
			}
			if (tableStringSql.Contains("@3"))
			{
				tableStringSql = tableStringSql.Replace("@3", start.ToString());
			}
			if (tableStringSql.Contains("@4"))
			{
				tableStringSql = tableStringSql.Replace("@4", ende.ToString());
			}
			return tableStringSql;
		}

		/// <summary>
		/// Erstellt den SQL2-String für die Datenbankabfrage, falls vorhanden 
		/// </summary>
		/// <param name="ganglinie">Ganglinieninformationen</param>
		/// <returns>SQL2-String</returns>
		private string GetSQL2String( KeyValuePair<string, XmlNode> ganglinie )
		{
			// Returns an empty string when the definition has no SQL2 element.
			if ( ganglinie.Value.SelectSingleNode( "SQL2" ) != null )
			{
				var sql2String = ganglinie.Value.SelectSingleNode( "SQL2" ).InnerText;
				sql2String = sql2String.Replace( "@1", elementName.Replace( "'", "''" ) );

				// Letzten Teil des Tabellennamen verwenden zur Zuordnung mit der Ganglinienvariablen (2. Select-Box)
				if ( sql2String.Contains( "@2" ) && ganglinie.Key.Contains( "::" ) )
				{
					string var2 = GetStringNachDoppelDoppelpunkt( ganglinie.Key );
					if ( var2.Length > 0 )
					{
						sql2String = sql2String.Replace( "@2", var2.Replace( "'", "''" ) );
					}
				}
				return sql2String;
			}

			return string.Empty;
		}

        /// <summary>
        /// Generiert Namen für die Datenbankabfrage, falls Typ 2 vorliegt
        /// </summary>
        /// <param name="ganglinie">Zu generierende Ganglinie</param>
        /// <returns>Tabellennamen mit eventueller Ganglinien-Variable</returns>
        private string GetTabellenKennung(KeyValuePair<string, XmlNode> ganglinie)
        {
            // A null key gives InternerName alone. Otherwise the variable after "::" is appended
            // when the SQL contains @2.
            string tableName = ganglinie.Value.Attributes[ "InternerName" ].Value;

            if ( ganglinie.Key != null )
            {
                var tableStringSql = ganglinie.Value.SelectSingleNode( "SQL" ).InnerText;
                // Letzten Teil des Tabellennamen verwenden zur Zuordnung mit der Ganglinienvariablen (2. Select-Box)
                if ( tableStringSql.Contains( "@2" ) && ganglinie.Key.Contains( "::" ) )
                {
                    tableName += GetStringNachDoppelDoppelpunkt( ganglinie.Key );
                }
            }
            
            return tableName;
        }

		/// <summary>
		/// Typ2: Generiert Namen für die Datenbankabfrage: Tabellennamen mit _SQL2 erweitert
		/// </summary>
		/// <param name="ganglinie">Zu generierende Ganglinie</param>
		/// <returns>Tabellennamen mit eventueller Ganglinien-Variable und _SQL2</returns>
		private string GetTabellenKennungSQL2(KeyValuePair<string, XmlNode> ganglinie)
		{
			// The "_SQL2" suffix keeps this cache key apart from the main table's key for the same
			// definition.
			var sql2TableName = ganglinie.Value.Attributes[ "InternerName" ].Value + "_SQL2";
			var sql2Node = ganglinie.Value.SelectSingleNode( "SQL2" );
			if ( ganglinie.Key != null && sql2Node != null && sql2Node.InnerText.Contains( "@2" ) && ganglinie.Key.Contains( "::" ) )
			{
				sql2TableName += GetStringNachDoppelDoppelpunkt( ganglinie.Key );
			}
			return sql2TableName;
		}

		/// <summary>
		/// Holt den zweiten Teil von einem String mit :: als Trennung, leer falls keine Trennung vorhanden.
		/// </summary>
		/// <param name="glNameMitErweiterung">String mit Trennung ::</param>
		/// <returns>Nach Trennung steht.</returns>
		private static string GetStringNachDoppelDoppelpunkt( string glNameMitErweiterung )
		{
			// "Level::A" gives "A". "a::b::c" has three parts and gives an empty string, and "::A"
			// leaves a single part after empty entries are removed, so it gives an empty string
			// too.
			var resultString = "";
			if ( glNameMitErweiterung != null && glNameMitErweiterung.Length > 0 && glNameMitErweiterung.Contains( "::" ) )
			{
				var stringSplit = glNameMitErweiterung.Split( new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries );
				// Neuen V1-Ausspielungen bzw. alten Gangliniendateien sind rueckwaertskompatibel
				if ( stringSplit.Length == 2 )
				{
					resultString = stringSplit[ 1 ];
				}
			}
			return resultString;
		}

		private void SetAxisXAnnoFormat()
		{
			if (!xIstZahl)
			{
				// MinX and MaxX are OA dates, so their difference counts days; 2.5 gives Days 2
				// and switches to day-month-hour labels. Numeric x keeps its format.
				double ticks = c1Chart1.ChartGroups[0].ChartData.MaxX - c1Chart1.ChartGroups[0].ChartData.MinX;

				if (TimeSpan.FromDays(ticks).Days > 1)
				{
					c1Chart1.ChartArea.AxisX.AnnoFormat = FormatEnum.DDMMMHHmm;
				}
				else
				{
					c1Chart1.ChartArea.AxisX.AnnoFormat = FormatEnum.HHmm;
				}
			}
		}

		/// <summary>
		/// Takes the menu bar visibility from the viewer settings and aligns both checkboxes with
		/// the toolbar. It casts the main form to the network search interface used by zoom; the
		/// result is null if the form does not implement it.
		/// </summary>
		private void UcShowGraph_Load( object sender, EventArgs e )
		{
			// Mitigation: HEML S. 495 Sichtbarkeit im Viewer_Interface übernommen
			this.menuStrip1.Visible = ViewerManager.Settings.FrmViewerMain.ShowMenueAktion;

			// Y Position angleichen
			this.cboxScrollbar.Location = new Point( this.cboxScrollbar.Location.X, this.toolStrip1.Location.Y + 4 );
			this.cbZeitUeberlagern.Location = new Point( this.cbZeitUeberlagern.Location.X, this.toolStrip1.Location.Y + 4 );

            this.netzansichtOwner = this.mainForm as IEvdaniaSucheInNetzansicht;

			setFunctionsEnabled();
		}

        private void mnuZoom_Click( object sender, EventArgs e )
        {
            // Zooms the network view to this element, passing whether it is a node or an edge.
            ZoomToName.Zoom( this.netzansichtOwner, this.isKnoten, this.elementName );
		}

        #region Animation

        /// <summary>
        /// Beendet die Animation und stellt die ursprünglichen Grenzen der x-Achse wieder her.
        /// </summary>
        public void AnimationBeendet()
        {
            // Restores the limits that were saved by the first Animation call and clears them, so
            // the next animation saves fresh ones.
            if (xMin.HasValue)
            {
                c1Chart1.ChartArea.AxisX.Min = xMin.Value;
            }
            if (xMax.HasValue)
            {
                c1Chart1.ChartArea.AxisX.Max = xMax.Value;
            }

            xMin = null;
            xMax = null;

            ChartDataSeriesCollection serien = c1Chart1.ChartGroups[0].ChartData.SeriesList;
            foreach (ChartDataSeries serie in serien)
            {
                if (serie.Tag == (object)Tag_CurrentTime)
                {
                    serien.Remove(serie);
                    break;
                }
            }
        }

        /// <summary>
        /// Zeigt den aktuellen Zeitpunkt der Animation als Linie im Diagramm an.
        /// </summary>
        /// <param name="dtMin">Beginn des angezeigten Zeitraums</param>
        /// <param name="dtMax">Ende des angezeigten Zeitraums</param>
        /// <param name="dtAktuell">Aktueller Zeitpunkt</param>
        public void Animation(DateTime dtMin, DateTime dtMax, DateTime dtAktuell)
        {
            // Numeric x has no time to show, so nothing happens. The first call saves the x
            // limits, each call sets the shown range, and a red vertical line without a legend
            // entry marks the current time; it is moved if present and created otherwise.
            if (xIstZahl)
            {
                return;
            }

            if (!xMin.HasValue)
            {
                xMin = c1Chart1.ChartArea.AxisX.Min;
                xMax = c1Chart1.ChartArea.AxisX.Max;
            }

            c1Chart1.ChartArea.AxisX.SetMinMax(dtMin, dtMax);

            ChartDataSeriesCollection serien = c1Chart1.ChartGroups[0].ChartData.SeriesList;

            bool gefunden = false;
            foreach (ChartDataSeries serie in serien)
            {
                if (serie.Tag == (object)Tag_CurrentTime)
                {
                    serie.X[0] = dtAktuell;
                    serie.X[1] = dtAktuell;
                    gefunden = true;
                    break;
                }
            }

            if (!gefunden)
            {
                ChartDataSeries zeitLinie = serien.AddNewSeries();
                zeitLinie.SymbolStyle.Shape = SymbolShapeEnum.None;
                zeitLinie.X.Add(dtAktuell);
                zeitLinie.X.Add(dtAktuell);
                // The line's height is fixed from the y limits at the moment it is created; later
                // y changes do not stretch it.
                zeitLinie.Y.Add(c1Chart1.ChartArea.AxisY.Min);
                zeitLinie.Y.Add(c1Chart1.ChartArea.AxisY.Max);
                zeitLinie.LegendEntry = false;
                zeitLinie.LineStyle.Color = Color.Red;
                zeitLinie.LineStyle.Thickness = 4;
                zeitLinie.Tag = Tag_CurrentTime;
            }
        }
        #endregion

		private void mnuInfo_Click( object sender, EventArgs e )
		{
			// Opens the database's info dialog for this element, using the info definition found
			// in the constructor.
			this.datenbank.ShowInfoDialog( this.elementName, this.m_Info );
		}

        /// <summary>
        /// Oeffnet das Skalierungsfenster im Ganglinien-Viewer.
        /// </summary>
        private void mnuSkalierung_Click( object sender, EventArgs e )
        {
            // The dialog receives the chart and the range object built by DisplayGanglinie;
            // without a shown series, skalierung can still be null.
            var frmSkalierung = new FrmSkalierungDiagramm(c1Chart1);
            frmSkalierung.Skalierung = skalierung;
            frmSkalierung.ShowDialog();
        }

		/// <summary>
		/// Gibt die verwendeten Ressourcen frei.
		/// </summary>
		/// <param name="disposing">true, wenn verwaltete Ressourcen freigegeben werden sollen</param>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer components along with the control.
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Designer generierter Code

		/// <summary>
		/// Builds the menu, toolbar, status bar and chart. Toolbar buttons share the handlers of
		/// their menu entries. With the left mouse button, Control scales the chart, Shift moves it
		/// and Alt zooms it. Disposed calls the closing handler so that the window leaves the
		/// database list.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( UcShowGraph ) );
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.mnuAktion = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSave = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRemember = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuInsert = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuInsertClipboard = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuInsertSame = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTable = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuZoom = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuScrollbar = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuZeitUeberlagern = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuInfo = new System.Windows.Forms.ToolStripMenuItem();
			this.c1Chart1 = new C1.Win.C1Chart.C1Chart();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.lblDateiname = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.btnSpeichern = new System.Windows.Forms.ToolStripButton();
			this.btnCopy = new System.Windows.Forms.ToolStripButton();
			this.btnMerken = new System.Windows.Forms.ToolStripButton();
			this.btnEinfügen = new System.Windows.Forms.ToolStripButton();
			this.btnEinfügenZwischenabl = new System.Windows.Forms.ToolStripButton();
			this.btnInsertSame = new System.Windows.Forms.ToolStripButton();
			this.btnDelete = new System.Windows.Forms.ToolStripButton();
			this.btnTable = new System.Windows.Forms.ToolStripButton();
			this.btnZoom = new System.Windows.Forms.ToolStripButton();
			this.btnHelp = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.btnGLTyp = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.cbZeitUeberlagern = new System.Windows.Forms.CheckBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip( this.components );
			this.cboxScrollbar = new System.Windows.Forms.CheckBox();
			this.mnuSkalierung = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip1.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.c1Chart1 ) ).BeginInit();
			this.statusStrip1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.BackColor = System.Drawing.SystemColors.Control;
			this.menuStrip1.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.mnuAktion} );
			resources.ApplyResources( this.menuStrip1, "menuStrip1" );
			this.menuStrip1.Name = "menuStrip1";
			// 
			// mnuAktion
			// 
			this.mnuAktion.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.mnuSave,
            this.mnuCopy,
            this.mnuRemember,
            this.mnuInsert,
            this.mnuInsertClipboard,
            this.mnuInsertSame,
            this.mnuDelete,
            this.mnuTable,
            this.mnuZoom,
            this.mnuScrollbar,
            this.mnuZeitUeberlagern,
            this.mnuInfo,
            this.mnuSkalierung} );
			this.mnuAktion.Name = "mnuAktion";
			resources.ApplyResources( this.mnuAktion, "mnuAktion" );
			this.mnuAktion.DropDownOpening += new System.EventHandler( this.mnuAktion_DropDownOpening );
			// 
			// mnuSave
			// 
			this.mnuSave.Name = "mnuSave";
			resources.ApplyResources( this.mnuSave, "mnuSave" );
			this.mnuSave.Click += new System.EventHandler( this.mnuSave_Click );
			// 
			// mnuCopy
			// 
			this.mnuCopy.Name = "mnuCopy";
			resources.ApplyResources( this.mnuCopy, "mnuCopy" );
			this.mnuCopy.Click += new System.EventHandler( this.mnuCopy_Click );
			// 
			// mnuRemember
			// 
			this.mnuRemember.Name = "mnuRemember";
			resources.ApplyResources( this.mnuRemember, "mnuRemember" );
			this.mnuRemember.Click += new System.EventHandler( this.mnuRemember_Click );
			// 
			// mnuInsert
			// 
			this.mnuInsert.Name = "mnuInsert";
			resources.ApplyResources( this.mnuInsert, "mnuInsert" );
			this.mnuInsert.Click += new System.EventHandler( this.mnuInsert_Click );
			// 
			// mnuInsertClipboard
			// 
			this.mnuInsertClipboard.Name = "mnuInsertClipboard";
			resources.ApplyResources( this.mnuInsertClipboard, "mnuInsertClipboard" );
			this.mnuInsertClipboard.Click += new System.EventHandler( this.mnuInsertClipboard_Click );
			// 
			// mnuInsertSame
			// 
			this.mnuInsertSame.Name = "mnuInsertSame";
			resources.ApplyResources( this.mnuInsertSame, "mnuInsertSame" );
			this.mnuInsertSame.Click += new System.EventHandler( this.mnuInsertSame_Click );
			// 
			// mnuDelete
			// 
			resources.ApplyResources( this.mnuDelete, "mnuDelete" );
			this.mnuDelete.Name = "mnuDelete";
			this.mnuDelete.Click += new System.EventHandler( this.mnuDelete_Click );
			// 
			// mnuTable
			// 
			this.mnuTable.Name = "mnuTable";
			resources.ApplyResources( this.mnuTable, "mnuTable" );
			this.mnuTable.Click += new System.EventHandler( this.mnuTable_Click );
			// 
			// mnuZoom
			// 
			this.mnuZoom.Name = "mnuZoom";
			resources.ApplyResources( this.mnuZoom, "mnuZoom" );
			this.mnuZoom.Click += new System.EventHandler( this.mnuZoom_Click );
			// 
			// mnuScrollbar
			// 
			this.mnuScrollbar.CheckOnClick = true;
			this.mnuScrollbar.Name = "mnuScrollbar";
			resources.ApplyResources( this.mnuScrollbar, "mnuScrollbar" );
			this.mnuScrollbar.Click += new System.EventHandler( this.mnuScrollbar_Click );
			// 
			// mnuZeitUeberlagern
			// 
			this.mnuZeitUeberlagern.CheckOnClick = true;
			this.mnuZeitUeberlagern.Name = "mnuZeitUeberlagern";
			resources.ApplyResources( this.mnuZeitUeberlagern, "mnuZeitUeberlagern" );
			this.mnuZeitUeberlagern.Click += new System.EventHandler( this.mnuZeitUeberlagern_Click );
			// 
			// mnuInfo
			// 
			this.mnuInfo.Name = "mnuInfo";
			resources.ApplyResources( this.mnuInfo, "mnuInfo" );
			this.mnuInfo.Click += new System.EventHandler( this.mnuInfo_Click );
			// 
			// c1Chart1
			// 
			resources.ApplyResources( this.c1Chart1, "c1Chart1" );
			this.c1Chart1.Interaction.Enabled = true;
			this.c1Chart1.Interaction.RotateData = "AxesAll;None;Left";
			this.c1Chart1.Interaction.ScaleData = "AxesAll;Control;Left";
			this.c1Chart1.Interaction.TranslationData = "AxesAll;Shift;Left";
			this.c1Chart1.Interaction.ZoomData = "AxesAll;Alt;Left";
			this.c1Chart1.Name = "c1Chart1";
			this.c1Chart1.PropBag = resources.GetString( "c1Chart1.PropBag" );
			this.c1Chart1.ToolTip.Enabled = true;
			this.c1Chart1.ToolTip.PlotElement = C1.Win.C1Chart.PlotElementEnum.DataPoint;
			this.c1Chart1.ShowTooltip += new C1.Win.C1Chart.ShowTooltipEventHandler( this.c1Chart1_ShowTooltip );
			this.c1Chart1.KeyUp += new System.Windows.Forms.KeyEventHandler( this.c1Chart1_KeyUp );
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "wmf";
			resources.ApplyResources( this.saveFileDialog1, "saveFileDialog1" );
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.lblDateiname} );
			resources.ApplyResources( this.statusStrip1, "statusStrip1" );
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.SizingGrip = false;
			// 
			// lblDateiname
			// 
			this.lblDateiname.Name = "lblDateiname";
			resources.ApplyResources( this.lblDateiname, "lblDateiname" );
			// 
			// toolStrip1
			// 
			this.toolStrip1.BackColor = System.Drawing.SystemColors.Control;
			this.toolStrip1.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.btnSpeichern,
            this.btnCopy,
            this.btnMerken,
            this.btnEinfügen,
            this.btnEinfügenZwischenabl,
            this.btnInsertSame,
            this.btnDelete,
            this.btnTable,
            this.btnZoom,
            this.btnHelp,
            this.toolStripSeparator2,
            this.btnGLTyp,
            this.toolStripSeparator1} );
			resources.ApplyResources( this.toolStrip1, "toolStrip1" );
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.MouseEnter += new System.EventHandler( this.toolStrip1_MouseEnter );
			// 
			// btnSpeichern
			// 
			this.btnSpeichern.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources( this.btnSpeichern, "btnSpeichern" );
			this.btnSpeichern.Name = "btnSpeichern";
			this.btnSpeichern.Click += new System.EventHandler( this.mnuSave_Click );
			// 
			// btnCopy
			// 
			this.btnCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources( this.btnCopy, "btnCopy" );
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Click += new System.EventHandler( this.mnuCopy_Click );
			// 
			// btnMerken
			// 
			this.btnMerken.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources( this.btnMerken, "btnMerken" );
			this.btnMerken.Name = "btnMerken";
			this.btnMerken.Click += new System.EventHandler( this.mnuRemember_Click );
			// 
			// btnEinfügen
			// 
			this.btnEinfügen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources( this.btnEinfügen, "btnEinfügen" );
			this.btnEinfügen.Name = "btnEinfügen";
			this.btnEinfügen.Click += new System.EventHandler( this.mnuInsert_Click );
			// 
			// btnEinfügenZwischenabl
			// 
			this.btnEinfügenZwischenabl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources( this.btnEinfügenZwischenabl, "btnEinfügenZwischenabl" );
			this.btnEinfügenZwischenabl.Name = "btnEinfügenZwischenabl";
			this.btnEinfügenZwischenabl.Click += new System.EventHandler( this.mnuInsertClipboard_Click );
			// 
			// btnInsertSame
			// 
			this.btnInsertSame.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources( this.btnInsertSame, "btnInsertSame" );
			this.btnInsertSame.Name = "btnInsertSame";
			this.btnInsertSame.Click += new System.EventHandler( this.mnuInsertSame_Click );
			// 
			// btnDelete
			// 
			this.btnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources( this.btnDelete, "btnDelete" );
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Click += new System.EventHandler( this.mnuDelete_Click );
			// 
			// btnTable
			// 
			this.btnTable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources( this.btnTable, "btnTable" );
			this.btnTable.Name = "btnTable";
			this.btnTable.Click += new System.EventHandler( this.mnuTable_Click );
			// 
			// btnZoom
			// 
			this.btnZoom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources( this.btnZoom, "btnZoom" );
			this.btnZoom.Name = "btnZoom";
			this.btnZoom.Click += new System.EventHandler( this.mnuZoom_Click );
			// 
			// btnHelp
			// 
			this.btnHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.btnHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources( this.btnHelp, "btnHelp" );
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Click += new System.EventHandler( this.mnuHelp_Click );
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources( this.toolStripSeparator2, "toolStripSeparator2" );
			// 
			// btnGLTyp
			// 
			this.btnGLTyp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			resources.ApplyResources( this.btnGLTyp, "btnGLTyp" );
			this.btnGLTyp.Name = "btnGLTyp";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources( this.toolStripSeparator1, "toolStripSeparator1" );
			// 
			// cbZeitUeberlagern
			// 
			resources.ApplyResources( this.cbZeitUeberlagern, "cbZeitUeberlagern" );
			this.cbZeitUeberlagern.BackColor = System.Drawing.Color.Transparent;
			this.cbZeitUeberlagern.Name = "cbZeitUeberlagern";
			this.toolTip1.SetToolTip( this.cbZeitUeberlagern, resources.GetString( "cbZeitUeberlagern.ToolTip" ) );
			this.cbZeitUeberlagern.UseVisualStyleBackColor = false;
			this.cbZeitUeberlagern.CheckedChanged += new System.EventHandler( this.cbZeitUeberlagern_CheckedChanged );
			// 
			// cboxScrollbar
			// 
			this.cboxScrollbar.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources( this.cboxScrollbar, "cboxScrollbar" );
			this.cboxScrollbar.Name = "cboxScrollbar";
			this.cboxScrollbar.UseVisualStyleBackColor = false;
			this.cboxScrollbar.CheckedChanged += new System.EventHandler( this.cboxScrollbar_CheckedChanged );
			// 
			// mnuSkalierung
			// 
			this.mnuSkalierung.Name = "mnuSkalierung";
			resources.ApplyResources( this.mnuSkalierung, "mnuSkalierung" );
			this.mnuSkalierung.Click += new System.EventHandler( this.mnuSkalierung_Click );
			// 
			// UcShowGraph
			// 
			resources.ApplyResources( this, "$this" );
			this.Controls.Add( this.cboxScrollbar );
			this.Controls.Add( this.cbZeitUeberlagern );
			this.Controls.Add( this.c1Chart1 );
			this.Controls.Add( this.toolStrip1 );
			this.Controls.Add( this.statusStrip1 );
			this.Controls.Add( this.menuStrip1 );
			this.Name = "UcShowGraph";
			this.Load += new System.EventHandler( this.UcShowGraph_Load );
			this.Disposed += delegate { UcShowGraph_FormClosing(this, null); };
			this.menuStrip1.ResumeLayout( false );
			this.menuStrip1.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.c1Chart1 ) ).EndInit();
			this.statusStrip1.ResumeLayout( false );
			this.statusStrip1.PerformLayout();
			this.toolStrip1.ResumeLayout( false );
			this.toolStrip1.PerformLayout();
			this.ResumeLayout( false );
			this.PerformLayout();
		}

		#endregion

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MenuStrip menuStrip1;
		/// <summary>
		/// Group 0 of this chart holds the primary-axis series and group 1 the secondary-axis
		/// series added by mnuInsert_Click.
		/// </summary>
		private C1.Win.C1Chart.C1Chart c1Chart1;
		private System.Windows.Forms.ToolStripMenuItem mnuAktion;
		private System.Windows.Forms.ToolStripMenuItem mnuSave;
		private System.Windows.Forms.ToolStripMenuItem mnuCopy;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.ToolStripMenuItem mnuRemember;
		private System.Windows.Forms.ToolStripMenuItem mnuInsert;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel lblDateiname;
		private System.Windows.Forms.ToolStripMenuItem mnuInsertClipboard;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton btnSpeichern;
		private System.Windows.Forms.ToolStripButton btnMerken;
		private System.Windows.Forms.ToolStripMenuItem mnuDelete;
		private System.Windows.Forms.ToolStripButton btnDelete;
		private System.Windows.Forms.ToolStripButton btnCopy;
		private System.Windows.Forms.ToolStripButton btnEinfügen;
		private System.Windows.Forms.ToolStripButton btnEinfügenZwischenabl;
		private System.Windows.Forms.ToolStripMenuItem mnuTable;
		private System.Windows.Forms.ToolStripButton btnTable;
		private System.Windows.Forms.ToolStripMenuItem mnuInsertSame;
		private System.Windows.Forms.ToolStripButton btnInsertSame;
		private System.Windows.Forms.ToolStripButton btnHelp;
		private System.Windows.Forms.ToolStripMenuItem mnuScrollbar;
		private System.Windows.Forms.CheckBox cbZeitUeberlagern;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ToolStripMenuItem mnuZeitUeberlagern;
		private System.Windows.Forms.CheckBox cboxScrollbar;
		private System.Windows.Forms.ToolStripDropDownButton btnGLTyp;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem mnuZoom;
		private System.Windows.Forms.ToolStripButton btnZoom;
		private System.Windows.Forms.ToolStripMenuItem mnuInfo;
		private System.Windows.Forms.ToolStripMenuItem mnuSkalierung;

		/// <summary>
		/// Gemerkte Ganglinie zum Einfügen in ein anderes Ganglinienfenster.
		/// </summary>
		private class Remember
		{
			/// <summary>
			/// The table itself, not a copy; mnuInsert_Click copies it before inserting.
			/// </summary>
			public DataTable tabelle;
			public string label;
			/// <summary>
			/// The y-axis text including the unit in brackets, compared through GetUnit when
			/// inserting.
			/// </summary>
			public string unit;
			/// <summary>
			/// True when the series was drawn as steps; inserted on the secondary axis, it then
			/// gets a reversed step chart.
			/// </summary>
			public bool regen;
			/// <summary>
			/// The simulation start of the source window, used by StartzeitpunktUeberlagern and
			/// setFunctionsEnabled.
			/// </summary>
			public DateTime simulationsbeginn;
		}
	}
}

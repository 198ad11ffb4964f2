/*
 * Builds a print-preview document from a report definition. It sets a page header and footer, adds
 * one page-broken area per shown section, then puts an optional table of contents and a cover page
 * in front and generates the document. Sections are rendered by type: SQL tables (optionally split
 * per variable value or enumeration entry, filtered by a group, closed by aggregate rows), C1Chart
 * charts per variable embedded as EMF images, or line-wise label/value rows. When a comparison
 * database of the same program is accepted, tables, charts and rows also show its data, paired row
 * by row, with differences highlighted. MakeDocument runs on Load and again after a page-settings
 * change whenever ValidateTabellendarstellung flips a table's width flag. Those flags live in
 * listBerichtsTabellenTyps, which survives rebuilds, while the body, table of contents and
 * first-section flag are reset on every build.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using C1.C1Preview;
using C1.Win.C1Chart;
using Evdania.Extran.Database;
using Evdania.IO;
using Evdania.Viewer.Core.Properties;
using Evdania.Viewer.Core.Report;

namespace Evdania.Viewer.Core
{	
	/// <summary>
	/// The whole document is rebuilt from the report definition by MakeDocument; the form keeps
	/// only the build state shared between the builder methods and the comparison settings chosen
	/// in the constructors.
	/// </summary>
	public class FrmShowReport : FrmShowReportBasis
	{
		/// <summary>
		/// Database of the currently opened project, read once in the constructor; every query of
		/// the report that is not a comparison query runs against this reference.
		/// </summary>
		private DirectDatabase db;
		/// <summary>
		/// Date shown as the state text on the cover page and in each section heading, but only
		/// when the report has MitDatum set.
		/// </summary>
		private DateTime berichtsdatum;
		/// <summary>
		/// Page number given to the first section that is actually rendered; cover and
		/// table-of-contents pages get their own footer without page text, so they do not show a
		/// number.
		/// </summary>
		private int ersteSeitennummer;
		private Bericht bericht;
		/// <summary>
		/// Mode of the current database read at construction; here only its program name and
		/// version are used, for the footer text.
		/// </summary>
		private ViewModus viewModus;
		/// <summary>
		/// Table of contents, created anew in each MakeDocument run, filled by CreateAbschnitt for
		/// every rendered section and inserted in front of the sections at the end of the build.
		/// </summary>
		private RenderToc inhaltsverzeichnis;
		

		/// <summary>
		/// True until the first section has been added to the body. That section receives the
		/// page-numbering restart and clears the flag; MakeDocument sets it back to true before
		/// each build.
		/// </summary>
		private bool ersterAbschnitt = true;
		/// <summary>
		/// Width rules per section name. The list is not cleared between builds, so
		/// IgnorePredefinedWidth values set by ValidateTabellendarstellung are still present when
		/// MakeDocument rebuilds the document.
		/// </summary>
		private List<BerichtsTabellenTyp> listBerichtsTabellenTyps = new List<BerichtsTabellenTyp>();
		/// <summary>
		/// Group assignments keyed by element name, filled by PrepareGroup and read by
		/// FilterByGroup, which keeps a table row only when its key column value is a key in this
		/// dictionary.
		/// </summary>
		private Dictionary<string, List<Gruppenzuordnung>> groupDictionary = new Dictionary<string, List<Gruppenzuordnung>>();
		
		/// <summary>
		/// Shared fonts: 7pt Arial for body text, tables and footers, and 14, 12 and 10pt for the
		/// three heading levels used on cover, cover data and section headings.
		/// </summary>
		private static Font FontStandard = new Font("Arial", 7);
		private static Font FontUeberschrift1 = new Font("Arial", 14);
		private static Font FontUeberschrift2 = new Font("Arial", 12);
		private static Font FontUeberschrift3 = new Font("Arial", 10);
		/// <summary>
		/// Result of the query of the (sub-)table currently being built. CreateTabellenInhalte
		/// replaces it for every table, may swap it for the group-filtered copy and removes hidden
		/// columns from it.
		/// </summary>
		private DataTable table;
		
		// diff
		private DatenbankManager vergleichsDatenbank;
		/// <summary>
		/// Primary-key text of the current row while a comparison partner is searched; null when
		/// the table has no usable key column, which switches pairing to positional order.
		/// </summary>
		private string currentItem;
		/// <summary>
		/// Comparison rows that have not yet been paired with a current row. Every match is
		/// removed, so whatever remains after the main row loop had no partner and is appended as
		/// extra grey lines.
		/// </summary>
		private List<DataRow> listVerglDaten;
		/// <summary>
		/// Comparison display mode: print everything, print all current rows plus only differing
		/// partners, or print only pairs that differ.
		/// </summary>
		private EReportDiffAnzeigeModus eDiffAnzeigeModus;
		/// <summary>
		/// Text of the chosen comparison mode, printed on the cover page of a comparison report.
		/// </summary>
		private string diffAnzeigeModusText;

		/// <summary>
		/// One scalar per chart variable, read by a constant query. Its formatted text is printed
		/// above the chart and, when linieZeichnen is set, it is drawn as a horizontal line across
		/// the X range.
		/// </summary>
		private class Konstante
		{
			public string Bezeichnung;
			public double wert;
			public string ausgabe;
			public bool linieZeichnen;

			public Konstante() { }
		}

		/// <summary>
		/// One chart per chart variable together with its value ranges, collected so common scaling
		/// can use the largest spans across all charts. A null chart marks a variable whose query
		/// returned fewer than two rows; such entries are skipped when rendering.
		/// </summary>
		private class Diagramm
		{
			public C1Chart chart;
			public List<Konstante> listeKonstanten;
			public string title;
			public double minY;
			public double maxY;
            public double minX;
            public double maxX;
            public bool istProfil;

			/// <summary>
			/// Used for time-based X axes and for placeholders; minX and maxX then keep their
			/// default 0.
			/// </summary>
			public Diagramm(string title, C1Chart c, List<Konstante> l, double w1, double w2)
			{
				this.chart = c;
				this.listeKonstanten = l;
				this.title = title;
				this.minY = w1;
				this.maxY = w2;
			}

			/// <summary>
			/// Used for numeric X axes (plain double or profile width), where the X range is needed
			/// for common scaling.
			/// </summary>
			public Diagramm(string title, C1Chart c, List<Konstante> l, double w1, double w2, double minx, double maxx)
			{
				this.chart = c;
				this.listeKonstanten = l;
				this.title = title;
				this.minY = w1;
				this.maxY = w2;
                this.minX = minx;
                this.maxX = maxx;
			}
		}

        /// <summary>
        /// Vergleichsdatenbank, falls ein Vergleichsbericht erstellt wird, sonst null.
        /// </summary>
		private DirectDatabase dbVergleich
		{
			get
			{
                // Without an accepted comparison database there is nothing to compare against.
                if (vergleichsDatenbank == null)
                {
                    return null;
                }
				return vergleichsDatenbank.DB;
			}
		}

        /// <summary>
        /// Aktuelle Datenbank wird mit einer Vergleichsdatenbank verglichen.
        /// </summary>
        private bool isVergleichsbericht
		{
			get
			{
				// True exactly when the second constructor accepted a comparison database; every
				// comparison branch of the form depends on this.
				return (dbVergleich != null);
			}
		}

        /// <summary>
        /// Bericht wird aus der Oberfläche aufgerufen
        /// </summary>
        /// <param name="report">zu druckender Bericht</param>
        /// <param name="datum">Datum, das im Bericht enthalten ist</param>
        /// <param name="ersteSeite">Startseite für die Seitennummerierung</param>
        public FrmShowReport(Bericht report, DateTime datum, int ersteSeite)
        {
            // The current database and its mode are read once here; all later builds of this form,
            // including rebuilds after page-setup changes, keep using these references.
            this.db = ViewerManager.Manager.AktuelleDatenbank.DB;
            this.bericht = report;
            this.berichtsdatum = datum;
            this.ersteSeitennummer = ersteSeite;
            this.viewModus = ViewerManager.Manager.AktuelleDatenbank.CurrentMode;

            // Page-setup changes in the preview are handled by checking table widths again and, if
            // any width rule changed, rebuilding the whole document.
            c1PrintPreviewControl1.PreviewPane.PropertyChanged += c1PrintPreviewControl1_PreviewPane_PropertyChanged;
            
            // Building is deferred to Load, so the comparison constructor can finish setting the
            // comparison database and display mode before MakeDocument reads them.
            this.Load += new EventHandler(FrmShowReport_Load);
            if (ViewerManager.Manager.Icon != null)
            {
                this.Icon = ViewerManager.Manager.Icon;
            }
        }

        /// <summary>
        /// Bericht wird aus C#-Dialog aufgerufen
        /// </summary>
        /// <param name="report">zu druckender Bericht</param>
        /// <param name="datum">Datum, das im Bericht enthalten ist</param>
        /// <param name="ersteSeite">Startseite für die Seitennummerierung</param>
        /// <param name="vergleichsDatenbank">Vergleichsdatenbank für neue Variante</param>
        /// <param name="diffAnzeigeModus">Anzeigemodus im Vergleich</param>
        public FrmShowReport(DatenbankManager vergleichsDatenbank, ReportDiffAnzeigeModus diffAnzeigeModus, Bericht report, DateTime datum, int ersteSeite)
            : this(report, datum, ersteSeite)
        {
            // The comparison database is accepted only when it belongs to the same program as the
            // current one; otherwise the report is built as a normal report and the stored display
            // mode has no effect.
            if (ViewerManager.Manager.AktuelleDatenbank.CurrentMode.Programmname.Equals(vergleichsDatenbank.CurrentMode.Programmname))
            {
                this.vergleichsDatenbank = vergleichsDatenbank;
            }
            else
            {
                this.vergleichsDatenbank = null;
            }

            // Mode as enum drives row selection; the string form is only printed on the cover.
            this.eDiffAnzeigeModus = diffAnzeigeModus.EnumReportDiffAnzeigeModus;
            this.diffAnzeigeModusText = diffAnzeigeModus.ToString();

            if (ViewerManager.Manager.Icon != null)
            {
                this.Icon = ViewerManager.Manager.Icon;
            }
        }

        private void PrepareGroup()
        {
            // Without a group filter the dictionary stays untouched and CreateTabellenInhalte
            // skips group filtering entirely.
            if (string.IsNullOrEmpty(this.bericht.GruppenFilter))
            {
                return;
            }

            // The same element name can occur in several assignments, so each name maps to a list
            // that FilterByGroup later searches for an entry of the required type.
            List<Gruppenzuordnung> listGruppe = ViewerManager.Manager.AktuelleDatenbank.DB.Gruppen.GetGruppe(this.bericht.GruppenFilter);
            List<Gruppenzuordnung> list;
            // zuordnen der Gruppenschlüssel den dazugehörigen ElementNamen
            foreach (Gruppenzuordnung gr in listGruppe)
            {
                if (!this.groupDictionary.TryGetValue(gr.ElementName, out list))
                {
                    list = new List<Gruppenzuordnung>();
                    // First occurrence of a name creates its list; later assignments for that name
                    // are appended to it.
                    this.groupDictionary.Add(gr.ElementName, list);
                }
                list.Add(gr);
            }
        }
		
		private void FrmShowReport_Load(object sender, EventArgs e)
		{
			// The document is built when the form loads; later rebuilds come only from the
			// page-settings handler.
			MakeDocument();
		}

        protected void MakeDocument()
        {
            // Clearing the body lets a rebuild start from scratch; header and footer are replaced
            // below and the TOC object is recreated.
            this.document.Body.Children.Clear();
            this.Text = bericht.Bezeichnung;

            // Group assignments must be loaded before any table section is built, because
            // FilterByGroup reads them.
            this.PrepareGroup();

            // Only the base layout follows the report orientation; landscape sections get their
            // own nested layout in CreateAbschnitt.
            document.PageLayout.PageSettings.Landscape = (bericht.Orientierung == BerichtOrientierung.Querformat);

            inhaltsverzeichnis = new RenderToc();
            // Reset so the first section rendered in this build restarts page numbering.
            ersterAbschnitt = true;

            // Header and footer are set on the base layout before sections are created, because
            // landscape sections clone this layout and inherit both.
            CreatePageHeader();
            try
            {
                foreach (BerichtAbschnitt aktuellerAbschnitt in bericht.Abschnitt)
                {
                    // A section is rendered only when its display condition evaluated to true and
                    // it is switched on; CreateAbschnitt may still drop it when it has no content.
                    if (aktuellerAbschnitt.BedingungShowAbschnittResult && aktuellerAbschnitt.Anzeigen)
                    {
                        CreateAbschnitt(aktuellerAbschnitt);
                    }
                }

                if (bericht.Inhaltsverzeichnis)
                {
                    // Inhaltsverzeichnis
                    RenderArea ra = new RenderArea();
                    // The TOC page is built after the sections because CreateAbschnitt adds an
                    // entry for each rendered section; its heading uses the 10pt bold font with
                    // 1cm spacing below.
                    RenderText rt = new RenderText();
                    rt.Text = Resources.Inhaltsverzeichnis;
                    rt.Style.Font = FontUeberschrift3;
                    rt.Style.FontBold = true;
                    rt.Style.Spacing.Bottom = "1cm";
                    rt.Width = "80%";
                    ra.Children.Add(rt);
                    ra.Children.Add(this.inhaltsverzeichnis);
                    // Page break after the TOC; SimplePageFrame gives it a footer without page
                    // text.
                    ra.BreakAfter = BreakEnum.Page;
                    SimplePageFrame(ra);

                    document.Body.Children.Insert(0, ra);
                }

                if (bericht.Deckblatt)
                {
                    // Deckblatt
                    RenderArea ra = new RenderArea();
                    // Cover page, also built after the sections and inserted at index 0, so it
                    // ends up in front of the TOC.
                    RenderText rt = new RenderText();

                    rt.Text = bericht.Bezeichnung;
                    rt.Style.Font = FontUeberschrift1;
                    rt.Style.FontBold = true;
                    rt.Style.Spacing.Bottom = "1cm";
                    rt.Style.Spacing.Top = "4cm";
                    rt.Style.TextAlignHorz = AlignHorzEnum.Center;

                    ra.Children.Add(rt);

                    // A comparison report adds a subtitle and a line naming the chosen display
                    // mode under the report title.
                    if (this.isVergleichsbericht)
                    {
                        rt = new RenderText();
                        rt.Text = Resources.Vergleichsbericht;
                        rt.Style.Font = FontUeberschrift1;
                        rt.Style.FontBold = true;
                        rt.Style.Spacing.Bottom = "0.5cm";
                        rt.Style.Spacing.Top = "0cm";
                        rt.Style.TextAlignHorz = AlignHorzEnum.Center;

                        ra.Children.Add(rt);

                        rt = new RenderText();
                        rt.Text = rt.Text + Resources.VergleichsberichtAnzeigemodus + ": " + this.diffAnzeigeModusText;
                        rt.Style.Font = FontUeberschrift3;
                        rt.Style.FontBold = true;
                        rt.Style.Spacing.Bottom = "2cm";
                        rt.Style.Spacing.Top = "0cm";
                        rt.Style.TextAlignHorz = AlignHorzEnum.Center;

                        ra.Children.Add(rt);
                    }

                    // Cover data comes from SQLDeckblatt: it is read from the current database
                    // and, in a comparison, again from the comparison database, separated by a
                    // dashed line.
                    if (this.bericht.SQLDeckblatt != null && this.bericht.SQLDeckblatt.Length > 0)
                    {
                        this.HoleDBDeckblattdaten(ra, this.db, this.db.Basename, false);

                        if (this.isVergleichsbericht)
                        {
                            rt = new RenderText();
                            rt.Text = " -------------------------------------------- ";
                            rt.Style.Font = FontStandard;
                            rt.Style.Spacing.Bottom = "0.5cm";
                            rt.Style.Spacing.Bottom = "1cm";
                            rt.Style.TextAlignHorz = AlignHorzEnum.Center;

                            ra.Children.Add(rt);

                            this.HoleDBDeckblattdaten(ra, this.dbVergleich, this.dbVergleich.Basename, true);
                        }
                    }


                    // Report state date, formatted with the short date pattern of the current
                    // culture.
                    if (bericht.MitDatum)
                    {
                        rt = new RenderText();
                        rt.Text = string.Format(Resources.Stand, berichtsdatum.ToShortDateString());
                        rt.Style.Font = FontStandard;
                        rt.Style.Spacing.Bottom = "1cm";
                        rt.Style.Spacing.Top = "1cm";
                        rt.Style.TextAlignHorz = AlignHorzEnum.Center;
                        ra.Children.Add(rt);
                    }

                    // Page break and page-number-free footer as for the TOC; inserting at 0 after
                    // the TOC insert places the cover first.
                    ra.BreakAfter = BreakEnum.Page;
                    SimplePageFrame(ra);

                    // become first page
                    document.Body.Children.Insert(0, ra);
                }

                // Layout and pagination happen here. Any exception while building the body, TOC or
                // cover is logged and shown in a message box, and Generate is then skipped.
                document.Generate();

            }
            catch (Exception exc)
            {
                Logger.Log.Message(exc);
                MessageBox.Show(exc.Message);
            }
        }

        /// <param name="isVergleichstext">true wenn das der Text für die Vergleichsdatenbank ist</param>
        private void HoleDBDeckblattdaten(RenderArea ra, DirectDatabase database, string dbName, bool isVergleichstext)
        {
            // Only the first row is read. Columns 0 to 2 become centred lines in 12pt bold, 10pt
            // bold and 10pt bold with extra spacing, each skipped when DBNull, so the query has to
            // deliver at least three columns.
            DbDataReader dbr_deckblatt = database.ReadSelect(this.bericht.SQLDeckblatt);
            if (dbr_deckblatt.Read())
            {
                if (!dbr_deckblatt.IsDBNull(0))
                {
                    RenderText rt2 = new RenderText();
                    rt2.Text = dbr_deckblatt.GetString(0).Trim();
                    rt2.Style.Font = FontUeberschrift2;
                    rt2.Style.FontBold = true;
                    rt2.Style.Spacing.Bottom = "0.5cm";
                    rt2.Style.TextAlignHorz = AlignHorzEnum.Center;
                    ra.Children.Add(rt2);
                }
                if (!dbr_deckblatt.IsDBNull(1))
                {
                    RenderText rt3 = new RenderText();
                    rt3.Text = dbr_deckblatt.GetString(1).Trim();
                    rt3.Style.Font = FontUeberschrift3;
                    rt3.Style.FontBold = true;
                    rt3.Style.Spacing.Bottom = "0.5cm";
                    rt3.Style.TextAlignHorz = AlignHorzEnum.Center;
                    ra.Children.Add(rt3);
                }
                if (!dbr_deckblatt.IsDBNull(2))
                {
                    RenderText rt4 = new RenderText();
                    rt4.Text = dbr_deckblatt.GetString(2).Trim();
                    rt4.Style.Font = FontUeberschrift3;
                    rt4.Style.FontBold = true;
                    rt4.Style.Spacing.Bottom = "1cm";
                    rt4.Style.Spacing.Top = "0.5cm";
                    rt4.Style.TextAlignHorz = AlignHorzEnum.Center;
                    ra.Children.Add(rt4);
                }
                // In a comparison the database name follows the block; for the comparison database
                // it gets a grey background so both blocks can be told apart.
                if (isVergleichsbericht)
                {
                    RenderText rt = new RenderText();
                    rt.Text = dbName;
                    rt.Style.Font = FontUeberschrift3;
                    rt.Style.FontBold = true;
                    rt.Style.Spacing.Bottom = "1cm";
                    rt.Style.Spacing.Left = "3cm";
                    rt.Style.Spacing.Right = "3cm";
                    rt.Style.TextAlignHorz = AlignHorzEnum.Center;
                    if (isVergleichstext)
                    {
                        rt.Style.BackColor = Color.LightGray;
                    }
                    ra.Children.Add(rt);
                }
            }
            // The reader is closed also when the query returned no row; in that case nothing is
            // added to the cover.
            dbr_deckblatt.Close();

        }

		private void CreatePageHeader()
		{
			// Header area with 5mm spacing below; its content depends on whether the letterhead is
			// wanted.
			RenderArea header = new RenderArea();
			header.Style.Spacing.Bottom = new Unit("5mm");

			if (bericht.MitBerichtskopf)
			{
				RenderArea ra = new RenderArea();
				// Logo, a 0.5cm gap and the block of rules and address data are placed side by
				// side.
				ra.Stacking = StackingRulesEnum.BlockLeftToRight;

				RenderImage ri = new RenderImage();
				// Logo box is 3cm by 1.7cm with the image centred.
				ri.Width = "3cm";
				ri.Height = new Unit("1.7cm");
				ri.Style.ImageAlign.AlignHorz = ImageAlignHorzEnum.Center;

			    if (ViewerManager.Settings.Firmendaten.Logo != null && ViewerManager.Settings.Firmendaten.Logo.Length > 0)
			    {
                    // The logo file name from the company settings is resolved relative to
                    // CommonAppDataPath; a missing file shows a message, and the header is still
                    // built with an empty image box.
                    string logostring = ViewerManager.Manager.CommonAppDataPath + "\\" + ViewerManager.Settings.Firmendaten.Logo;
                    if (System.IO.File.Exists(logostring))
                    {

                        ri.Image = Image.FromFile(logostring);
                    }
                    else
                    {
                        MessageBox.Show(string.Format(Resources.LogoNichtGefunden, logostring));
                    }			        
			    }

			    // The image box is added even without a logo so the address block keeps its
			    // position.
			    ra.Children.Add(ri);

				RenderEmpty re = new RenderEmpty();
				re.Width = "0.5cm";
				ra.Children.Add(re);

				// Linien
				RenderArea ra2 = new RenderArea();
				// Right part of the letterhead: two rules followed by the address table, stacked
				// top to bottom.
				ra2.Stacking = StackingRulesEnum.BlockTopToBottom;

				// Two thin black rules 0.6mm apart sit above the address table; the same pair is
				// repeated under the whole letterhead further below.
				RenderLine rl = new RenderLine();
				rl.Style.ShapeLine = new LineDef(new Unit("0.2mm"), Color.Black);
				rl.Width = "parent";
				rl.Line.Y1 = new Unit("0.2mm");
				rl.Line.Y2 = new Unit("0.2mm");
				rl.Style.Spacing.Top = "0.3cm";
				ra2.Children.Add(rl);

				rl = new RenderLine();
				rl.Style.ShapeLine = new LineDef(new Unit("0.2mm"), Color.Black);
				rl.Width = "parent";
				rl.Line.Y1 = new Unit("0.8mm");
				rl.Line.Y2 = new Unit("0.8mm");
				rl.Style.Spacing.Bottom = new Unit("0.2cm");
				rl.Style.Spacing.Top = new Unit("0.5mm");
				ra2.Children.Add(rl);


				// Four rows by three columns without padding; only columns 0 and 1 get fixed
				// widths of 5.5cm and 3.7cm.
				RenderTable rt2 = new RenderTable(4, 3);
				rt2.ColumnSizingMode = TableSizingModeEnum.Fixed;
				rt2.CellStyle.Padding.All = new Unit("0mm");
				rt2.Cols[0].Width = new Unit("5.5cm");
				rt2.Cols[1].Width = new Unit("3.7cm");
				rt2.Style.Font = FontStandard;
                // Column 0 holds two office lines, street and place in rows 0 to 3.
                rt2.Cells[0, 0].Text = ViewerManager.Settings.Firmendaten.Buero1;
                rt2.Cells[1, 0].Text = ViewerManager.Settings.Firmendaten.Buero2;
                rt2.Cells[2, 0].Text = ViewerManager.Settings.Firmendaten.Strasse;
                rt2.Cells[3, 0].Text = ViewerManager.Settings.Firmendaten.Ort;

                // Columns 1 and 2 use only rows 2 and 3: phone and fax, e-mail and web, each
                // formatted through a resource text.
                rt2.Cells[2, 1].Text = string.Format(Resources.Telefon, ViewerManager.Settings.Firmendaten.Telefon);
                rt2.Cells[3, 1].Text = string.Format(Resources.Fax, ViewerManager.Settings.Firmendaten.Fax);

                rt2.Cells[2, 2].Text = string.Format(Resources.EMail, ViewerManager.Settings.Firmendaten.EMail);
                rt2.Cells[3, 2].Text = string.Format(Resources.Internet, ViewerManager.Settings.Firmendaten.Web);

				ra2.Children.Add(rt2);

				ra.Children.Add(ra2);
				header.Children.Add(ra);
				// Closing pair of rules under the whole letterhead, spanning the full width.
				rl = new RenderLine();
				rl.Style.ShapeLine = new LineDef(new Unit("0.2mm"), Color.Black);
				rl.Width = "parent";
				rl.Line.Y1 = new Unit("0.1mm");
				rl.Line.Y2 = new Unit("0.1mm");
				rl.Style.Spacing.Top = "0.2cm";
				header.Children.Add(rl);

				rl = new RenderLine();
				rl.Style.ShapeLine = new LineDef(new Unit("0.2mm"), Color.Black);
				rl.Width = "parent";
				rl.Line.Y1 = new Unit("0.8mm");
				rl.Line.Y2 = new Unit("0.8mm");
				rl.Style.Spacing.Bottom = new Unit("0.2cm");
				rl.Style.Spacing.Top = new Unit("0.5mm");
				header.Children.Add(rl);
			}
			else
			{
				// Without letterhead only an empty header 2cm high is reserved.
				header.Height = "2cm";
			}

			// Header and footer go to the base layout; nested layouts created later clone or
			// replace them.
			document.PageLayout.PageHeader = header;
			// Whether page text appears depends on MitSeitenzahl; cover and TOC replace this
			// footer through SimplePageFrame.
			document.PageLayout.PageFooter = CreatePageFooter(bericht.MitSeitenzahl);
		}

		private RenderObject CreatePageFooter(bool mitSeitenanzahl)
		{
			// abst is the gap above each footer rule, dicke the cell padding and the gap between
			// rule and text.
			string abst = "0.1cm";
			string dicke = "0.05cm";
			LineDef dunkel = new LineDef(new Unit("0.2mm"), Color.Black);

			RenderArea footer = new RenderArea();
			footer.Name = "fuss";
			footer.Style.Spacing.Top = new Unit("0.2cm");
			// Footer consists of a fixed left block and a right block that fills the rest of the
			// width.
			footer.Stacking = StackingRulesEnum.BlockLeftToRight;

			// Left block is 5.35cm wide: a 4.25cm column with rule and program line plus the 1.1cm
			// logo image (4.25 + 1.1 = 5.35).
			RenderArea ra = new RenderArea();
			ra.Name = "fussL";
			ra.Stacking = StackingRulesEnum.BlockLeftToRight;
			ra.Width = new Unit("5.35cm");

			RenderArea ra2 = new RenderArea();
			ra2.Stacking = StackingRulesEnum.BlockTopToBottom;
			ra2.Width = new Unit("4.25cm");

			RenderLine rl2 = new RenderLine();
			rl2.Style.ShapeLine = dunkel;
			rl2.Width = "parent";
			rl2.Line.Y1 = new Unit("0.2mm");
			rl2.Line.Y2 = new Unit("0.2mm");
			rl2.Style.Spacing.Top = new Unit(abst);
			ra2.Children.Add(rl2);

			RenderText rt = new RenderText();
			rt.Style.Font = FontStandard;
			rt.Style.Spacing.Top = new Unit(dicke);
			rt.Width = "4.25cm";
            // Program name and version of the current view mode, separated by a space.
            rt.Text = viewModus.Programmname + " " + viewModus.Programmversion;          
			ra2.Children.Add(rt);

			ra.Children.Add(ra2);

			RenderImage ri = new RenderImage();
			ri.Width = "1.1cm";
            ri.Height = new Unit("0.6cm");

            // 0.2cm spacing on both sides of the logo separates it from the program line and the
            // right block.
            ri.Style.Spacing.Left = new Unit("0.2cm");
            ri.Style.Spacing.Right = new Unit("0.2cm");

            // von einer Ressource lesen
            Assembly a = System.Reflection.Assembly.GetExecutingAssembly();
            // The footer logo is an EMF embedded in this assembly under this exact manifest name;
            // renaming the file or the default namespace requires changing this string.
            Stream st = a.GetManifestResourceStream("Evdania.Viewer.Core.Logo-Evdania-Bericht.emf");
            ri.Image = System.Drawing.Image.FromStream(st);

			ra.Children.Add(ri);
			footer.Children.Add(ra);

			ra = new RenderArea();
			ra.Stacking = StackingRulesEnum.BlockTopToBottom;
			// The right block takes the parent width minus the left block and holds a rule and a
			// one-row table.
			ra.Width = new Unit("parent - prev.width");

			rl2 = new RenderLine();
			rl2.Style.ShapeLine = dunkel;
			rl2.Width = "parent";
			rl2.Line.Y1 = new Unit("0.2mm");
			rl2.Line.Y2 = new Unit("0.2mm");
			rl2.Style.Spacing.Top = new Unit(abst);
			ra.Children.Add(rl2);

			// One row, two columns: imprint text left and page text right.
			RenderTable rtab = new RenderTable(1, 2);
			rtab.ColumnSizingMode = TableSizingModeEnum.Fixed;
			rtab.Width = "parent";
			rtab.CellStyle.Padding.All = new Unit(dicke);
			rtab.Cols[0].Width = "9cm";
			// Column 0 is 9cm wide and stretches on the last row of the page, pushing the page
			// text to the right edge.
			rtab.Cols[0].Stretch = StretchColumnEnum.LastVectorOnPage;
			rtab.Style.Font = FontStandard;
            rtab.Cells[0, 0].Text = Resources.ReportImpressumEvdania;
            string footerString = string.Empty;
            // mitSeitenanzahl false leaves the page cell empty. Otherwise the report's
            // MitSeitenanzahl picks the resource PageFooter or PageFooterOhneSAnzahl.
            if (mitSeitenanzahl)
            {
                if (bericht.MitSeitenanzahl)
                {
                    footerString = Resources.PageFooter;
                }
                else
                {
                    footerString = Resources.PageFooterOhneSAnzahl;
                }
            }
            rtab.Cells[0, 1].Text = footerString;
			// Page text is right-aligned in the second cell.
			rtab.Cells[0, 1].Style.TextAlignHorz = AlignHorzEnum.Right;
			ra.Children.Add(rtab);
			footer.Children.Add(ra);

			return footer;
		}
		
		private void SimplePageFrame(RenderObject obj)
		{
			// A nested layout change starts a new page whose layout applies to this object only;
			// it gets a footer without page text and no header is set on the new layout here.
			LayoutChangeNewPage lc = new LayoutChangeNewPage();
			obj.LayoutChangeBefore = lc;
			lc.Nested = true;
			lc.PageLayout = new PageLayout();
			lc.PageLayout.PageFooter = CreatePageFooter(false);
		}

        private static string MaskiereSqlWert(string wert)
        {
            // Doubles single quotes for use inside a quoted SQL literal, e.g. A'B becomes A''B.
            return wert.Replace("'", "''");
        }

		private bool CreateTabelle(BerichtAbschnitt aktuellerAbschnitt, RenderArea abschnitt)
		{
			// Three ways to build a table section. Without Variable, the section query runs once.
			// A Variable starting with SELECT in any letter case yields one sub-table per result
			// row. Any other Variable is treated as an enumeration list.
			BerichtAbschnittTabelle tabelle = aktuellerAbschnitt.Item as BerichtAbschnittTabelle;
            DataTable tableVariablen = new DataTable();
            if (tabelle.Variable != null && tabelle.Variable.Length > 0)
            {
                if (tabelle.Variable.ToUpper().StartsWith("SELECT"))
                {
                    // The variable query runs on the current database only; its first column
                    // supplies the value for the @1 placeholder of the section query.
                    DbDataReader dr = db.ReadSelect(tabelle.Variable);
                    tableVariablen.Load(dr);
                    dr.Close();

                    bool teilTabellenInhaltVorhanden = false;
                    bool ersteTeiltabelle = true;
                    // No rows, or a single row whose first value is DBNull, counts as an empty
                    // table: a bold note is written and the section reports no content.
                    if (tableVariablen.Rows.Count < 1 || (tableVariablen.Rows.Count == 1 && tableVariablen.Rows[0][0] is DBNull))
                    {
                        RenderText hinweistext = new RenderText();
                        hinweistext.Text = string.Format(Resources.TabelleIstLeer, aktuellerAbschnitt.Bezeichnung);
                        hinweistext.Style.FontBold = true;
                        abschnitt.Children.Add(hinweistext);
                        return false;
                    }
                    else
                    {
                        // One sub-table per variable row, each with its own copy of the section
                        // query.
                        foreach (DataRow dr1 in tableVariablen.Rows)
                        {
                            string tempAbfrage = aktuellerAbschnitt.Abfrage;
                            string wertBerichtVar = string.Empty;
                            // DBNull converts to an empty string, so DBNull and empty values both
                            // take the IS NULL branch and are labelled with the 'not defined'
                            // text.
                            if (dr1[0].ToString().Equals(""))
                            {
                                // Only the exact text = '@1' is rewritten, e.g. WHERE X = '@1'
                                // becomes WHERE X  IS NULL; other spellings keep the placeholder.
                                tempAbfrage = tempAbfrage.Replace("= '@1'", " IS NULL");
                                wertBerichtVar = Resources.WertNichtDefiniert;
                            }
                            else
                            {
                                // Other values replace every @1 after quote doubling, e.g. value
                                // A'B turns = '@1' into = 'A''B'.
                                tempAbfrage = tempAbfrage.Replace("@1", MaskiereSqlWert(dr1[0].ToString()));
                                wertBerichtVar = dr1[0].ToString();
                            }

                            // Each sub-table gets a bold headline with its variable value; every
                            // headline but the first gets 0.5cm padding above, all get 0.2cm
                            // below.
                            RenderText teilHeadline = new RenderText();
                            teilHeadline.Text = wertBerichtVar;
                            teilHeadline.Style.FontBold = true;
                            if (ersteTeiltabelle)
                            {
                                ersteTeiltabelle = false;
                            }
                            else
                            {
                                teilHeadline.Style.Padding.Top = new Unit("0.5cm");
                            }
                            teilHeadline.Style.Padding.Bottom = new Unit("0.2cm");
                            abschnitt.Children.Add(teilHeadline);

                            // The non-short-circuit | makes every sub-table get built; the result
                            // is true when any sub-table had data.
                            teilTabellenInhaltVorhanden = teilTabellenInhaltVorhanden
                                | CreateTabellenInhalte(aktuellerAbschnitt, abschnitt, tempAbfrage, wertBerichtVar);
                        }
                        return teilTabellenInhaltVorhanden;
                    }
                }
                else
                {
                    // Non-SELECT variables are parsed as enumeration lists.
                    return CreateTabellenInhalteFuerEnumerationen(aktuellerAbschnitt, abschnitt, tabelle.Variable);
                }
            }

            // Plain table section: one query, no variable headline.
            return CreateTabellenInhalte(aktuellerAbschnitt, abschnitt, aktuellerAbschnitt.Abfrage, "");
		}

        /// <summary>
        /// Aneinanderreihung der Tabellenbestandteile in einer Enumeration
        /// </summary>
        private bool CreateTabellenInhalteFuerEnumerationen(BerichtAbschnitt aktuellerAbschnitt, RenderArea abschnitt, string variablentext)
        {
            // variablentext is a ;-separated list of value,headline or value,headline,class
            // entries, e.g. 1,Open;2,Closed,X. Entries with other part counts are skipped without
            // notice.
            bool ret = false;
            bool ersteTeiltabelle = true;
           
            string[] bedingungsListe = variablentext.Split(';');
            
            foreach (string enumWert in bedingungsListe)
            {
                string[] enumWertTuple = enumWert.Split(',');
                if (enumWertTuple.Length == 2 || enumWertTuple.Length == 3)
                {
                    bool reentrance = false;
                    string unsichtbareKlasse = null;
                    // A third part names a class that is hidden while this sub-table is built, so
                    // columns tagged with it are removed in CreateTabellenInhalte.
                    if (enumWertTuple.Length == 3)
                    {
                        unsichtbareKlasse = enumWertTuple[2];
                        // The class is added only when it is not empty and not already hidden;
                        // reentrance records this so only this method's own addition is undone
                        // afterwards.
                        if (unsichtbareKlasse.Length > 0 && !ViewerManager.Manager.AktuelleDatenbank.CurrentMode.InvisibleKlassen.Contains(unsichtbareKlasse))
                        {
                            // Klasse für diesen Abschnitt vorübergehend unsichtbar schalten
                            reentrance = true;
                            ViewerManager.Manager.AktuelleDatenbank.CurrentMode.InvisibleKlassen.Add(unsichtbareKlasse);
                        }
                    }
                    

                    string tempAbfrage = aktuellerAbschnitt.Abfrage;
                    // The first part replaces every @1 as it stands; the second part is the
                    // headline and the name used in empty-table notes.
                    tempAbfrage = tempAbfrage.Replace("@1", enumWertTuple[0]);
                    string wertBerichtVar = enumWertTuple[1];

                    RenderText teilHeadline = new RenderText();
                    teilHeadline.Text = wertBerichtVar;
                    teilHeadline.Style.FontBold = true;
                    // First headline without top padding, later ones with 0.5cm, as in
                    // CreateTabelle.
                    if (ersteTeiltabelle)
                    {
                        ersteTeiltabelle = false;
                    }
                    else
                    {
                        teilHeadline.Style.Padding.Top = new Unit("0.5cm");
                    }
                    teilHeadline.Style.Padding.Bottom = new Unit("0.2cm");
                    abschnitt.Children.Add(teilHeadline);

                    // Non-short-circuit | again, so every entry is built; the result is true when
                    // any entry produced rows.
                    ret = ret | CreateTabellenInhalte(aktuellerAbschnitt, abschnitt, tempAbfrage, wertBerichtVar);

                    if (reentrance)
                    {
                        // Restores the hidden-class set as it was before this entry.
                        ViewerManager.Manager.AktuelleDatenbank.CurrentMode.InvisibleKlassen.Remove(unsichtbareKlasse);
                    }
                }
            }

            return ret;

        }

        private DataTable FilterByGroup(BerichtAbschnitt aktuellerAbschnitt, DataTable tabelle)
        {
            // Key column is picked in the order KNOTEN, KANTE, NAME. A table with none of them is
            // returned unchanged, and the caller detects this by reference to skip the group note.
            string columnFilter = string.Empty;
            if (tabelle.Columns.Contains("KNOTEN"))
            {
                columnFilter = "KNOTEN";
            }
            else if (tabelle.Columns.Contains("KANTE"))
            {
                columnFilter = "KANTE";
            }
            else if (tabelle.Columns.Contains("NAME"))
            {
                columnFilter = "Name";
            }
            else
            {
                return tabelle;
            }

            // Tri-state type filter: null means no type check, true keeps only elements assigned
            // as nodes, false only elements assigned as edges.
            bool? istKnotenTabelle = null;
            if (!string.IsNullOrEmpty(aktuellerAbschnitt.RelevanteTabelle))
            {
                // hole das Viewsetup
                ViewModus sel = ViewerManager.Manager.AktuelleDatenbank.CurrentMode;
                // Without a view mode or its configuration the type filter stays null.
                if (sel != null && sel.Config != null)
                {
                    XmlNode xConfigNode = null;
                    // The view definition XML is searched first for a Tabelle element and then for
                    // an Abschnitt element whose Name equals RelevanteTabelle.
                    string tableXPath = string.Format(@"/Viewdefinition/Tabelle[@Name=""{0}""]", aktuellerAbschnitt.RelevanteTabelle);
                    xConfigNode = sel.Config.SelectSingleNode(tableXPath);
                    if (xConfigNode == null)
                    {
                        tableXPath = string.Format(@"/Viewdefinition/Abschnitt[@Name=""{0}""]", aktuellerAbschnitt.RelevanteTabelle);
                        xConfigNode = sel.Config.SelectSingleNode(tableXPath);
                    }

                    if (xConfigNode != null)
                    {
                        XmlNode xAttribute = xConfigNode.SelectSingleNode("@Objekttyp");
                        if (xAttribute != null)
                        {
                            // Objekttyp Kante or Knoten sets the filter; any other value, or a
                            // missing attribute, leaves it null.
                            if (xAttribute.Value == "Kante")
                            {
                                istKnotenTabelle = false;
                            }
                            if (xAttribute.Value == "Knoten")
                            {
                                istKnotenTabelle = true;
                            }
                        }
                    }
                }
            }

            // erstelle neue Tabelle
            DataTable table = tabelle.Clone();

            // Clone copies only the schema, so the result starts empty and receives copies of the
            // kept rows.
            foreach (DataRow dr in tabelle.Rows)
            {
                bool filtereRow = true;
                List<Gruppenzuordnung> listGrupp;
                // Rows whose key value is not an element of the group are dropped.
                if (!groupDictionary.TryGetValue(dr[columnFilter].ToString(), out listGrupp))
                {
                    continue;
                }

                if (filtereRow)
                {
                    // Wenn es einen Typfilter gibt (Knoten/oder Kante), dann wird nach Typ gefiltert
                    if (istKnotenTabelle != null)
                    {
                        // With a type filter a row is kept when any assignment of its element has
                        // the matching type; an element assigned only as edge is dropped from a
                        // node table.
                        bool filtereType = false;
                        foreach (Gruppenzuordnung actGrpZuordnung in listGrupp)
                        {
                            if (istKnotenTabelle.Value && actGrpZuordnung.IsKnoten)
                            {
                                filtereType = true;
                                break;
                            }
                            if (!istKnotenTabelle.Value && actGrpZuordnung.IsKante)
                            {
                                filtereType = true;
                                break;
                            }
                        }

                        if (!filtereType)
                        {
                            filtereRow = false;
                        }
                    }

                    if (filtereRow)
                    {
                        // diese Zeile soll angezeigt werden
                        DataRow newDr = table.NewRow();
                        // Values are copied through ItemArray into a new row, because a DataRow
                        // cannot be added to a second table.
                        newDr.ItemArray = dr.ItemArray;
                        table.Rows.Add(newDr);
                    }
                }
            }

            return table;
        }

        /// <summary>
        /// Builds one table from abfrage. It loads and group-filters the data, describes each
        /// column from its TypSpalte definition and writes the data rows, paired with comparison
        /// rows when comparing. It then inserts header rows on top and appends aggregate rows.
        /// Returns false and writes an empty-table note when no line was written.
        /// </summary>
        private bool CreateTabellenInhalte(
            BerichtAbschnitt aktuellerAbschnitt,
            RenderArea abschnitt,
            string abfrage,
            string variablenname)
		{
            BerichtAbschnittTabelle tabelle = aktuellerAbschnitt.Item as BerichtAbschnittTabelle;

            #region Tabelle aus DB holen
            DbDataReader dr = db.ReadSelect(abfrage);
            // A null reader ends the table without any note.
            if (dr == null)
            {
                return false;
            }

            this.table = new DataTable();
            this.table.Load(dr);
            dr.Close();
            #endregion

            #region Zeilen ausfiltern
            if (!string.IsNullOrEmpty(this.bericht.GruppenFilter))
            {
                DataTable dt = this.table;
                this.table = this.FilterByGroup(aktuellerAbschnitt, this.table);
                // A different instance means the group filter was applied; the group name is then
                // printed above the table, even if no row survived.
                if (this.table != dt)
                {
                    RenderArea ra = new RenderArea();
                    RenderText rt = new RenderText();

                    rt.Text = string.Format(Resources.BerichtGruppe, this.bericht.GruppenFilter);

                    rt.Style.Font = FontStandard;
                    rt.Style.FontBold = true;
                    rt.Style.Spacing.Bottom = "0.3cm";
                    rt.Width = "80%";
                    ra.Children.Add(rt);

                    abschnitt.Children.Add(ra);
                }
            }
            #endregion

            // Index of the next free row in rtab; CreateTabellenzeile writes there and increments
            // it. Header rows are inserted at the top afterwards and shift all data rows down.
            int tableRows = 0;

            bool tabelleHatDaten = this.table.Rows.Count > 0;

            // An empty result writes the note and skips all table building.
            if (!tabelleHatDaten)
            {
                WriteTabelleHatKeineDaten(aktuellerAbschnitt, abschnitt, variablenname);
            }
            else
            {
                int pkIdx = -1;
                // Pairing by key works only when the column named in PKeySpalte exists in the
                // result; otherwise pkIdx stays -1 and rows are paired by position.
                if (this.isVergleichsbericht && this.table.Columns[tabelle.PKeySpalte] != null)
                {
                    pkIdx = this.table.Columns[tabelle.PKeySpalte].Ordinal;
                }

                // falls Vergleichsbericht:
                // temporaere Tabelle fuer die Vergleichsdaten erstellen
                DataTable dtVergl = new DataTable();
                bool hatVerglDB = false;

                // Laden der temporären Tabelle für den Vergleichsbericht
                if (this.isVergleichsbericht)
                {
                    // The same SQL text runs on the comparison database; hatVerglDB records
                    // whether it returned any row.
                    DbDataReader dr_vergl = this.dbVergleich.ReadSelect(abfrage);
                    dtVergl.Load(dr_vergl);
                    dr_vergl.Close();
                    hatVerglDB = dtVergl.Rows.Count > 0;
                }

                bool hatAggregat = false;

                // The render table starts empty and grows as cells beyond its current size are
                // written.
                RenderTable rtab = new RenderTable();
                rtab.Style.GridLines.Vert = LineDef.Default;
                rtab.Style.GridLines.Left = LineDef.Default;
                rtab.Style.GridLines.Right = LineDef.Default;
                rtab.Style.GridLines.Bottom = LineDef.Default;
                rtab.Style.GridLines.Top = LineDef.Default;

                // Vertical and outer lines are always drawn; horizontal lines between rows only
                // with MitZellenRahmen.
                if (tabelle.MitZellenRahmen)
                {
                    rtab.Style.GridLines.Horz = LineDef.Default;
                }

                // Default alignment is centred; each data cell is later set to right for numbers
                // or left for text.
                rtab.Style.TextAlignHorz = AlignHorzEnum.Center;
                rtab.Style.Font = FontStandard;
                rtab.Style.TextColor = Color.Black;
                rtab.CellStyle.Padding.Left = new Unit("0.5mm");
                rtab.CellStyle.Padding.Right = new Unit("0.5mm");

                #region Initialisieren der Tabellenstruktur
                // One SpaltenInfo per visible column in column order; all later steps index
                // infoRenderArea with the same column number as the data table.
                List<SpaltenInfo> infoRenderArea = new List<SpaltenInfo>();
                bool hatUnit = false;
                // Spalten Info merken
                for (int i = 0; i < this.table.Columns.Count; i++)
                {
                    // Column lookup by name ignores letter case, so a result column Wert matches a
                    // definition named WERT.
                    SpaltenInfo abc = new SpaltenInfo();
                    abc.Name = this.table.Columns[i].ColumnName;
                    // Every Zeile definition is searched for a column with this name and the first
                    // match is used.
                    IEnumerable<TypSpalte> spalte = tabelle.Zeile.Where(t => t.Spalte.Where(s => s.Name.ToUpper() == abc.Name.ToUpper()).Count() > 0).Select(t => t.Spalte.First(s => s.Name.ToUpper() == abc.Name.ToUpper()));
                    if (spalte != null && spalte.Count() > 0)
                    {
                        TypSpalte s = spalte.First();
                        if (!string.IsNullOrEmpty(s.InvisibleKlasse) && ViewerManager.Manager.AktuelleDatenbank.CurrentMode.IsInVisible(s.InvisibleKlasse))
                        {
                            // Spalte ausfiltern
                            this.table.Columns.Remove(this.table.Columns[i]);
                            // The comparison table loses the column at the same position, so both
                            // tables keep matching column indexes; i-- makes the loop look at the
                            // column that moved into this slot.
                            if (this.isVergleichsbericht)
                            {
                                dtVergl.Columns.Remove(dtVergl.Columns[i]);
                            }

                            i--;
                            continue;
                        }

                        // Spaltenheader
                        if (s.Enum != null && s.Enum.Length > 0)
                        {
                            // Enum columns get a value-to-display dictionary built from the first
                            // report enum with the column's enum name.
                            abc.enumTyp = s.Enum;
                            abc.enumInSpalte = new Dictionary<int, string>();
                            List<TypEnum> enums = bericht.Enum;
                            IEnumerable<List<TypEnumWertepaar>> listpaare = enums.Where(e => e.Name == s.Enum).Select(e => e.Wertepaar);
                            foreach (TypEnumWertepaar paar in listpaare.First())
                            {
                                abc.enumInSpalte.Add(paar.Wert, paar.DisplayName);
                            }
                        }

                        // Header text is the definition's display name instead of the raw column
                        // name.
                        abc.DisplayName = s.DisplayName;

                        // Zahlenformate
                        if (s.Nachkommastellen > 0)
                        {
                            // Nachkommastellen 2 gives #,0.00, so 1234.5 prints as 1,234.50 with
                            // the current culture's separators; 0 gives #,0.
                            abc.Numberformat = "#,0." + "".PadRight(s.Nachkommastellen, '0');
                        }
                        else
                        {
                            abc.Numberformat = "#,0";
                        }
                        // Einheiten
                        if (s.Unit != null)
                        {
                            // Any column with a unit makes the header two rows high, the second
                            // row showing [unit].
                            abc.Unit = s.Unit;
                            hatUnit = true;
                        }
                        if (s.BreiteSpecified)
                        {
                            // Width stored as invariant text such as 2.5cm, which
                            // ValidateTabellendarstellung later parses back.
                            abc.breite = s.Breite.ToString(System.Globalization.CultureInfo.InvariantCulture) + "cm";
                        }
                        // Aggregatemerken
                        abc.aggregat = s.Aggregat;
                        // Seeds: Maximum starts at double.MinValue and Minimum at double.MaxValue
                        // so the first value replaces them; sum, average and count start at 0.
                        switch (s.Aggregat)
                        {
                            case TypAggregat.Durchschnitt:
                                hatAggregat = true;
                                abc.aggregatwert = 0;
                                break;
                            case TypAggregat.Maximum:
                                hatAggregat = true;
                                abc.aggregatwert = double.MinValue;
                                break;
                            case TypAggregat.Minimum:
                                hatAggregat = true;
                                abc.aggregatwert = double.MaxValue;
                                break;
                            case TypAggregat.Summe:
                                hatAggregat = true;
                                abc.aggregatwert = 0;
                                break;
                            case TypAggregat.Anzahl:
                                hatAggregat = true;
                                abc.aggregatwert = 0;
                                break;
                            default:
                                break;
                        }

                        // Faktor
                        abc.faktor = s.Faktor;
                        // Toleranz im Vergleich
                        abc.toleranzVergleich = s.GetToleranz(this.bericht.ParametergruppenToleranz);

                    }
                    else
                    {
                        // Columns without a definition show their raw name and take part in no
                        // aggregate.
                        abc.DisplayName = abc.Name;
                        abc.aggregat = TypAggregat.Ohne;
                    }

                    // Only double columns count as decimal numbers and only int or short as
                    // integers; all other types are shown as text and only counted.
                    abc.isDouble = this.table.Columns[i].DataType == typeof(double);
                    abc.isInteger = this.table.Columns[i].DataType == typeof(int) || this.table.Columns[i].DataType == typeof(short);

                    infoRenderArea.Add(abc);
                }

                // Table name is the section name plus __ and a random number;
                // ValidateTabellendarstellung recovers the section name from it after generation.
                string tableName = BerichtsTabellenTyp.CreateTabellenId(aktuellerAbschnitt.Bezeichnung);
                rtab.Name = tableName;
                // Landscape sections register their type as landscape, which makes
                // ValidateTabellendarstellung ignore predefined widths for them.
                bool isLandscape = aktuellerAbschnitt.Orientierung == BerichtAbschnittOrientierung.Querformat;

                double? predTableWidth = null;
                if (tabelle.BreiteSpecified)
                {
                    predTableWidth = tabelle.Breite;
                }

                // Registered once per section name: equality compares names only, so later tables
                // of the same section reuse the first entry and its flags.
                BerichtsTabellenTyp defaultTableTyp =
                    new BerichtsTabellenTyp(aktuellerAbschnitt.Bezeichnung, false, isLandscape, infoRenderArea, predTableWidth);

                if (!this.listBerichtsTabellenTyps.Contains(defaultTableTyp))
                {
                    this.listBerichtsTabellenTyps.Add(defaultTableTyp);
                }
                // Looks up the registered entry by exact section name.
                BerichtsTabellenTyp tableTypToUse = this.listBerichtsTabellenTyps.Find(ts => ts.BerichtsAbschnittsName == aktuellerAbschnitt.Bezeichnung);

                if (tableTypToUse != null)
                {
                    // The first registered entry whose name starts with this section's name is
                    // used; that is this section's own entry unless an earlier section's name
                    // begins with the same text.
                    string currentUsedName = BerichtsTabellenTyp.GetBerichtsAbschnittName(rtab.Name);

                    // find container element!
                    foreach (BerichtsTabellenTyp typ in this.listBerichtsTabellenTyps)
                    {
                        if (typ.BerichtsAbschnittsName.StartsWith(currentUsedName))
                        {
                            tableTypToUse = typ;
                            break;
                        }
                    }
                }

                // falls vorgegeben, dann Breite im Prototypen (sonst keine Breite gesetzt!)
                if (tabelle.BreiteSpecified && !tableTypToUse.IgnorePredefinedWidth)
                {
                    // A fixed table width applies only while the type does not ignore predefined
                    // widths.
                    rtab.Width = string.Format(CultureInfo.InvariantCulture, "{0}cm", tabelle.Breite);
                }

                // Tabelle der Vergleichsdaten wird für den paarweisen Vergleich in eine Liste überführt
                if (this.isVergleichsbericht)
                {
                    // Comparison rows are copied into a list so matched rows can be removed one by
                    // one.
                    this.listVerglDaten = new List<DataRow>();

                    for (int dtVerglRowIdx = 0; dtVerglRowIdx < dtVergl.Rows.Count; dtVerglRowIdx++)
                    {
                        DataRow drVergl = dtVergl.Rows[dtVerglRowIdx];
                        this.listVerglDaten.Add(drVergl);                        
                    }
                }
                #endregion

                bool writeTableAfterGroup = false;
                string prevValue = null;
                int tableElementsInGroup = 0;
                for (int rowCnt = 0; rowCnt < this.table.Rows.Count; rowCnt++)
                {
                    // Counts rows since the last spacing break; CheckStartNeueGruppe resets it to
                    // 1 whenever it asks for spacing.
                    tableElementsInGroup++;

                    DataRow row = this.table.Rows[rowCnt];


                    if (!this.isVergleichsbericht)
                    {
                        // Normal report: group check, then one line per row.
                        writeTableAfterGroup = this.CheckStartNeueGruppe(aktuellerAbschnitt, tabelle, this.table, rowCnt, infoRenderArea, ref prevValue, row, ref tableElementsInGroup);

                        // falls keine Vergleichsdatenbank vorhanden ist, normale Tabellendarstellung
                        CreateTabellenzeile(aktuellerAbschnitt, this.table, ref tableRows, rtab, infoRenderArea, ref writeTableAfterGroup, row, false, null);
                    }
                    else
                    {
                        // paarweiser Vergleich
                        DataRow verglRow = null;
                        // Pairing needs at least one unmatched comparison row; otherwise verglRow
                        // stays null and the row counts as a deviation.
                        if (hatVerglDB && (this.listVerglDaten != null && this.listVerglDaten.Count > 0))
                        {
                            currentItem = null;
                            // pkIdx kann zu Fehlern führen, wenn unterschiedliche abzufragende Spalten vorhanden sind
                            if (pkIdx > -1 && pkIdx < row.ItemArray.Length)
                            {
                                // Key text of the current row; the length check keeps rows with
                                // fewer columns than pkIdx from throwing.
                                currentItem = row.ItemArray[pkIdx].ToString();
                            }

                            if (currentItem == null)
                            {
                                // falls currentItem null, dann nehme erste Row (Tabelle ohne PKey)
                                verglRow = this.listVerglDaten.First();
                                // Without a key the next unmatched comparison row is taken, so
                                // rows pair purely by position.
                                this.listVerglDaten.RemoveAt(0);
                            }
                            else
                            {
                                DataRow tempVergl = null;
                                // Linear search for the first unmatched comparison row with the
                                // same key text; a hit is removed, so each comparison row is
                                // paired at most once.
                                for (int i = 0; i < this.listVerglDaten.Count; i++)
                                {
                                    tempVergl = this.listVerglDaten[i];
                                    if (pkIdx < tempVergl.ItemArray.Length)
                                    {
                                        if (tempVergl.ItemArray[pkIdx].ToString().Equals(currentItem))
                                        {
                                            verglRow = tempVergl;
                                            this.listVerglDaten.RemoveAt(i);
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // Prüfen ob gleiche Inhalte vorhanden sind
                        bool isAbweichung = false;
                        // A row without partner counts as a deviation.
                        if (verglRow == null)
                        {
                            isAbweichung = true;
                        }
                        else
                        {
                            bool unequal = false;
                            // Compares column by column using the column's format, enum flag and
                            // tolerance; a missing comparison column is unequal, and once a
                            // difference is found isAbweichung stays true.
                            for (int i = 0; i < row.ItemArray.Length; i++)
                            {
                                object wert = row.ItemArray[i];
                                object wertVergl = null;
                                if (i < verglRow.ItemArray.Length)
                                {
                                    wertVergl = verglRow.ItemArray[i];
                                }

                                if (wertVergl == null)
                                {
                                    unequal = true;
                                }
                                else
                                {
                                    unequal = !this.WertEqualsWertVergleich(wert, wertVergl, infoRenderArea[i]);
                                }

                                if (!isAbweichung)
                                {
                                    isAbweichung = unequal;
                                }
                            }
                        }

                        // The group check runs once per current row, before either line is
                        // written, so spacing lands on the first line of the pair.
                        writeTableAfterGroup = this.CheckStartNeueGruppe(aktuellerAbschnitt, tabelle, this.table, rowCnt, infoRenderArea, ref prevValue, row, ref tableElementsInGroup);

                        // Alles writes each row and its partner. NurAbweichungenLang writes every
                        // row but the partner only when they differ. NurAbweichungenKurz writes a
                        // pair only when it differs. Partner lines are grey with differing cells
                        // bold.
                        switch (this.eDiffAnzeigeModus) 
                        {
                            case EReportDiffAnzeigeModus.Alles:
                                CreateTabellenzeile(aktuellerAbschnitt, this.table, ref tableRows, rtab, infoRenderArea, ref writeTableAfterGroup, row, false, null);
                                if (verglRow != null)
                                {
                                    CreateTabellenzeile(aktuellerAbschnitt, this.table, ref tableRows, rtab, infoRenderArea, ref writeTableAfterGroup, verglRow, true, row);
                                }
                                break;
                            case EReportDiffAnzeigeModus.NurAbweichungenLang:
                                CreateTabellenzeile(aktuellerAbschnitt, this.table, ref tableRows, rtab, infoRenderArea, ref writeTableAfterGroup, row, false, null);
                                if (isAbweichung && verglRow != null)
                                {
                                    CreateTabellenzeile(aktuellerAbschnitt, this.table, ref tableRows, rtab, infoRenderArea, ref writeTableAfterGroup, verglRow, true, row);
                                }
                                break;
                            case EReportDiffAnzeigeModus.NurAbweichungenKurz:
                                if (isAbweichung) 
                                {
                                    CreateTabellenzeile(aktuellerAbschnitt, this.table, ref tableRows, rtab, infoRenderArea, ref writeTableAfterGroup, row, false, null);
                                    if (verglRow != null)
                                    {
                                        CreateTabellenzeile(aktuellerAbschnitt, this.table, ref tableRows, rtab, infoRenderArea, ref writeTableAfterGroup, verglRow, true, row);
                                    }
                                }
                                break; 
                        }
                        
                    }
                } // row - for-schleife, Ende Zeilen erstellen

                // falls Vergleichsbericht
                // Tabellenzeilen adden, die noch nicht in der Ergebnistabelle enthalten sind
                if (hatVerglDB && this.listVerglDaten != null)
                {
                    // korrekte Formatierung bei neuen Tabellenzeilen
                    writeTableAfterGroup = false;
                    // Leftover comparison rows have no current counterpart; they are appended as
                    // grey lines without bold marks because no original row is passed.
                    int rowNum = 0;
                    // restliche Zeilen der Vergleichstabelle ausgeben
                    while (this.listVerglDaten.Count > 0)
                    {
                        // The spacing counter and prevValue continue from the main loop, so
                        // grouping runs on across the boundary.
                        tableElementsInGroup++;

                        DataRow tempRow = this.listVerglDaten.First();

                        // Aktualisierung der Gruppenprüfung
                        writeTableAfterGroup = this.CheckStartNeueGruppe(aktuellerAbschnitt, tabelle, this.table, rowNum, infoRenderArea, ref prevValue, tempRow, ref tableElementsInGroup);

                        // Leftover rows are formatted with the current table's column infos; as
                        // comparison values they do not touch the aggregates.
                        CreateTabellenzeile(aktuellerAbschnitt, this.table, ref tableRows, rtab, infoRenderArea, ref writeTableAfterGroup, tempRow, true, null);

                        // Removing the written row ends the loop once the list is empty.
                        this.listVerglDaten.RemoveAt(0);
                        rowNum++;
                    }
                }

                if (hatUnit)
                {
                    // neue Zeile an erster Stelle
                    rtab.Rows.Insert(0, 2);
                    // With units two header rows are inserted at the top, names and [unit];
                    // TableHeaderEnum.All repeats them on every page the table spans.
                    rtab.RowGroups[0, 2].Header = TableHeaderEnum.All; // wiederholt die Kopfzeilen bei Seitenumbrüchen
                    rtab.RowGroups[0, 2].Style.TextColor = Color.Black;       // Schriftfarbe
                    rtab.RowGroups[0, 2].Style.FontBold = true;
                    rtab.RowGroups[0, 2].Style.BackColor = Color.LightGray;
                    // Light grey bold header block with a line above its first and below its last
                    // row.
                    rtab.Rows[1].Style.GridLines.Bottom = LineDef.Default;
                    rtab.Rows[1].CellStyle.Padding.Bottom = new Unit("1mm");
                    rtab.Rows[0].Style.GridLines.Top = LineDef.Default;
                }
                else
                {
                    // neue Zeile an erster Stelle
                    rtab.Rows.Insert(0, 1);
                    // Without units a single header row is inserted and repeated on every page.
                    rtab.RowGroups[0, 1].Header = TableHeaderEnum.All; // wiederholt die Kopfzeilen bei Seitenumbrüchen
                    rtab.RowGroups[0, 1].Style.TextColor = Color.Black;       // Schriftfarbe
                    rtab.RowGroups[0, 1].Style.FontBold = true;
                    rtab.RowGroups[0, 1].Style.BackColor = Color.LightGray;
                    rtab.Rows[0].Style.GridLines.Bottom = LineDef.Default;
                    rtab.Rows[0].CellStyle.Padding.Bottom = new Unit("1mm");
                    rtab.Rows[0].Style.GridLines.Top = LineDef.Default;
                }



                // Spaltenheader aktualisieren
                for (int col = 0; col < this.table.Columns.Count; col++)
                {
                    // Header texts and column widths are filled only now, after the data rows,
                    // because the header rows were just inserted at index 0.
                    rtab.Cells[0, col].Text = infoRenderArea[col].DisplayName;

                    if (hatUnit)
                    {
                        if (infoRenderArea[col].Unit != null)
                        {
                            // Unit row stays empty for columns without a unit.
                            rtab.Cells[1, col].Text = "[" + infoRenderArea[col].Unit + "]";
                        }
                    }

                    // Widths from the definitions are dropped while the type ignores predefined
                    // widths, letting the table size itself to the page.
                    if (infoRenderArea[col].breite.Length > 0 && !tableTypToUse.IgnorePredefinedWidth)
                    {
                        rtab.Cols[col].Width = infoRenderArea[col].breite;
                    }
                }

                // Aggregierungszeilen
                if (hatAggregat)
                {
                    // Aggregate block: a label row and a value row appended after the last written
                    // line.
                    int aggrZeile = rtab.Rows.Count;
                    for (int col = 0; col < this.table.Columns.Count; col++)
                    {
                        if (infoRenderArea[col].aggregat != TypAggregat.Ohne)
                        {
                            string bez = "";
                            switch (infoRenderArea[col].aggregat)
                            {
                                case TypAggregat.Durchschnitt:
                                    // Average divides the running sum by anzahl, the number of
                                    // values counted for current rows, e.g. 3 + 4 + 8 over 3
                                    // values gives 5.
                                    infoRenderArea[col].aggregatwert = infoRenderArea[col].aggregatwert / infoRenderArea[col].anzahl;
                                    bez = Resources.AggregatDurchschnitt;
                                    break;
                                case TypAggregat.Anzahl:
                                    bez = Resources.AggregatAnzahl;
                                    break;
                                case TypAggregat.Maximum:
                                    bez = Resources.AggregatMaximum;
                                    break;
                                case TypAggregat.Minimum:
                                    bez = Resources.AggregatMinimum;
                                    break;
                                case TypAggregat.Summe:
                                    bez = Resources.AggregatSumme;
                                    break;
                                default:
                                    break;
                            }

                            rtab.Cells[aggrZeile, col].Text = bez;
                            if (infoRenderArea[col].aggregat == TypAggregat.Anzahl)
                            {
                                // Count shows anzahl: for number columns the values that parsed,
                                // for text and enum columns every current line written.
                                rtab.Cells[aggrZeile + 1, col].Text = infoRenderArea[col].anzahl.ToString();
                            }
                            else
                            {
                                // Other aggregates use the column's number format, e.g. a sum of
                                // 1234.5 with two decimals prints as 1,234.50.
                                rtab.Cells[aggrZeile + 1, col].Text = infoRenderArea[col].aggregatwert.ToString(infoRenderArea[col].Numberformat);
                            }
                            bool istZahl = infoRenderArea[col].isDouble || infoRenderArea[col].isInteger;
                            // Values are right-aligned for number columns and left-aligned
                            // otherwise, like the data cells.
                            rtab.Cells[aggrZeile + 1, col].Style.TextAlignHorz = istZahl ? AlignHorzEnum.Right : AlignHorzEnum.Left;
                        }
                    }

                    // The two aggregate rows get a light yellow background, bold text and a bold
                    // line above them.
                    rtab.RowGroups[aggrZeile, 2].Footer = TableFooterEnum.None;
                    rtab.RowGroups[aggrZeile, 2].MinVectorsBefore = 1;
                    rtab.RowGroups[aggrZeile, 2].Style.TextColor = Color.Black;
                    rtab.RowGroups[aggrZeile, 2].Style.FontBold = true;
                    rtab.RowGroups[aggrZeile, 2].Style.BackColor = Color.LightYellow;
                    rtab.RowGroups[aggrZeile, 2].Style.GridLines.Top = LineDef.DefaultBold;
                }


                // Zero written lines are possible even with data, e.g. in NurAbweichungenKurz when
                // no pair differs; the section then shows the empty-table note and reports no
                // content.
                if (tableRows > 0)
                {
                    // Only a table with at least one written line is added to the section area.
                    abschnitt.Children.Add(rtab);
                    // falls Tabellenbreite größer als physische Pagebreite, dann aktualisiere Typ
                    // aktualisiert innerhalb der ValidateTabellendarstellung
                }
                else
                {
                    WriteTabelleHatKeineDaten(aktuellerAbschnitt, abschnitt, variablenname);
                    tabelleHatDaten = false;
                }

            }
            return tabelleHatDaten;

		}

        /// <summary>
        /// stellt fest, ob ein neuer Gruppenwert vorliegt
        /// </summary>
        private bool CheckStartNeueGruppe(BerichtAbschnitt aktuellerAbschnitt, BerichtAbschnittTabelle tabelle, DataTable table, int idxRow, 
            List<SpaltenInfo> info, ref string prevGruppenValue, DataRow row, ref int itemsInGruppe)
        {
            // Returns true when this row should get extra top spacing: either the value of
            // SpezGruppierungSpalte differs from the previous one, or, without cell borders, the
            // row count since the last break has passed five.
            bool writeTableAfterGroup = false;

            bool neueGruppe = false;
            string actGruppenValue = null;
            // Grouping by value applies only when the column is configured and present in the
            // result.
            if (!string.IsNullOrEmpty(tabelle.SpezGruppierungSpalte) && table.Columns.Contains(tabelle.SpezGruppierungSpalte))
            {
                // hole Column Index
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    if (table.Columns[i].ColumnName.Equals(tabelle.SpezGruppierungSpalte))
                    {
                        // The group value is formatted like the cell text, so numbers compare by
                        // their printed form.
                        actGruppenValue = TryConvertZelleninhalt(aktuellerAbschnitt, info, row, i, false);
                        break;
                    }
                }

                // An empty previous value is taken over, so the first row never starts a new
                // group.
                if (string.IsNullOrEmpty(prevGruppenValue))
                {
                    // prevValue initialisieren
                    prevGruppenValue = actGruppenValue;
                }

                // String comparison by value; a change both triggers spacing and becomes the new
                // previous value.
                if (actGruppenValue != prevGruppenValue)
                {
                    neueGruppe = true;
                }
            }

            if (neueGruppe)
            {
                prevGruppenValue = actGruppenValue;
                writeTableAfterGroup = true;
            }
            else
            {
                // Without cell borders the counter is incremented before each call, so it passes 5
                // on the sixth row (index 5); the reset to 1 then puts the next break at index 10,
                // 15 and so on.
                if (!tabelle.MitZellenRahmen && itemsInGruppe > 5)
                {
                    writeTableAfterGroup = true;
                }
            }

            // Zähler der Elemente in der Gruppe zurücksetzen
            if (writeTableAfterGroup)
            {
                // A group change restarts the five-row count as well.
                itemsInGruppe = 1;
            }

            return writeTableAfterGroup;
        }

        private static void WriteTabelleHatKeineDaten(BerichtAbschnitt aktuellerAbschnitt, RenderArea abschnitt, string variablenname)
        {
            RenderText hinweistext = new RenderText();
            if (string.IsNullOrEmpty(variablenname))
            {
                // Plain tables name only the section; sub-tables name section and variable value.
                hinweistext.Text = string.Format(Resources.TabelleIstLeer, aktuellerAbschnitt.Bezeichnung);
            }
            else
            {
                hinweistext.Text = string.Format(Resources.TeilTabelleIstLeer, aktuellerAbschnitt.Bezeichnung, variablenname);
            }
            
            hinweistext.Style.FontBold = true;
            abschnitt.Children.Add(hinweistext);
        }

        /// <summary>
        /// baut die Tabellenzeile des übergebenen datensatzes ein
        /// </summary>
        /// <param name="rowOrig">ursprüngliche Row, falls Vergleichsdaten übergeben werden</param>
        private void CreateTabellenzeile(BerichtAbschnitt aktuellerAbschnitt, DataTable table, ref int rowNum, RenderTable rtab, List<SpaltenInfo> info, ref bool neueGruppe, DataRow row, bool sindVergleichsdaten, DataRow rowOrig)
        {
            // Writes one cell per table column into rtab row rowNum, numbers right-aligned and
            // text left-aligned.
            for (int col = 0; col < table.Columns.Count; col++)
            {
                string outvalue;
                // Cell text comes from TryConvertZelleninhalt, which also feeds the aggregates
                // unless these are comparison values.
                outvalue = this.TryConvertZelleninhalt(aktuellerAbschnitt, info, row, col, sindVergleichsdaten);

                rtab.Cells[rowNum, col].Text = outvalue;

                bool isZahl = info[col].isDouble || info[col].isInteger;
                rtab.Cells[rowNum, col].Style.TextAlignHorz = isZahl ? AlignHorzEnum.Right : AlignHorzEnum.Left;
                // Group spacing of 2mm is set on the row once; resetting the ref flag keeps the
                // following rows unpadded.
                if (neueGruppe)
                {
                    rtab.Rows[rowNum].CellStyle.Padding.Top = new Unit("2mm");
                    neueGruppe = false;
                }

                if (sindVergleichsdaten)
                {
                    // Comparison lines are grey; when rowOrig is given each cell differing from
                    // the original is bold.
                    rtab.Cells[rowNum, col].Style.BackColor = Color.LightGray;

                    bool unequal = false;
                    if (rowOrig != null)
                    {
                        // The comparison row is measured against the current row column by column,
                        // with the same rules as the pairing check.
                        object wert = row.ItemArray[col];
                        object wertVergl = null;
                        if (col < rowOrig.ItemArray.Length)
                        {
                            wertVergl = rowOrig.ItemArray[col];
                        }

                        if (wertVergl == null)
                        {
                            unequal = true;
                        }
                        else
                        {
                            unequal = !this.WertEqualsWertVergleich(wert, wertVergl, info[col]);
                        }
                    }
                    rtab.Cells[rowNum, col].Style.FontBold = unequal;
                }
            }

            // Advances the caller's row counter to the next free row.
            rowNum++;
        }

		private string TryConvertZelleninhalt(BerichtAbschnitt aktuellerAbschnitt, List<SpaltenInfo> info, DataRow row, int col, bool isVergleichswert)
		{
			// Formats a cell and, unless it is a comparison value, feeds the column's aggregate:
			// sum, minimum, maximum and count.
			string outvalue = "";
            if (info[col].isDouble)
            {
                double tempout;
                // Value times factor is shown and aggregated: e.g. 0.25 with factor 1000 and
                // format #,0 prints 250. DBNull or unparsable text gives an empty cell and is not
                // counted.
                if (double.TryParse(row[col].ToString(), out tempout))
                {
                    tempout = tempout * info[col].faktor;
                    outvalue = tempout.ToString(info[col].Numberformat);
                    if (!isVergleichswert)
                    {
                        switch (info[col].aggregat)
                        {
                            case TypAggregat.Durchschnitt:
                                info[col].aggregatwert += tempout;
                                break;
                            case TypAggregat.Maximum:
                                info[col].aggregatwert = Math.Max(info[col].aggregatwert, tempout);
                                break;
                            case TypAggregat.Minimum:
                                info[col].aggregatwert = Math.Min(info[col].aggregatwert, tempout);
                                break;
                            case TypAggregat.Summe:
                                info[col].aggregatwert += tempout;
                                break;
                            default:
                                break;
                        }

                        // Every parsed current double counts, also for columns without aggregate.
                        info[col].anzahl += 1;
                    }
                }
                else
                {
                    outvalue = string.Empty;
                }
            }
            else if (info[col].enumInSpalte != null)
            {
                List<TypEnum> enums = bericht.Enum;
                IEnumerable<bool> istEnmuImmerUmsetzen = enums.Where(e => e.Name == info[col].enumTyp).Select(e => e.ImmerUebersetzen);
                // Takes the first report enum with the column's enum name.
                if (istEnmuImmerUmsetzen.First())
                {
                    // ImmerUebersetzen shows the display name regardless of the section's
                    // EnumDisplayMode.
                    FrmShowReport.TryTranslateEnum(info[col].enumInSpalte, row[col].ToString(), out outvalue);
                }
                else
                {
                    // NurWert prints the raw value; WertMitDisplayName prints e.g. 3 - Open for
                    // value 3; other modes print only the display name. If translation fails the
                    // raw value is kept without prefix.
                    if (aktuellerAbschnitt.EnumDisplayMode != BerichtAbschnittEnumDisplayMode.NurWert)
                    {
                        string wertMitnameVonEnum = "";
                        if (aktuellerAbschnitt.EnumDisplayMode == BerichtAbschnittEnumDisplayMode.WertMitDisplayName)
                        {
                            wertMitnameVonEnum = row[col].ToString() + " - ";
                        }
                        if (FrmShowReport.TryTranslateEnum(info[col].enumInSpalte, row[col].ToString(), out outvalue))
                        {
                            outvalue = wertMitnameVonEnum + outvalue;
                        }
                    }
                    else
                    {
                        outvalue = row[col].ToString();
                    }
                }

                if (!isVergleichswert)
                {
                    // Enum cells always count toward the number of values.
                    info[col].anzahl += 1;
                }
            }
            else if (info[col].isInteger)
            {
                int tempout;
                if (int.TryParse(row[col].ToString(), out tempout))
                {
                    // Integers print without thousands grouping here, unlike in line-wise output.
                    outvalue = tempout.ToString();
                    if (!isVergleichswert)
                    {
                        switch (info[col].aggregat)
                        {
                            case TypAggregat.Durchschnitt:
                                info[col].aggregatwert += tempout;
                                break;
                            case TypAggregat.Maximum:
                                info[col].aggregatwert = Math.Max(info[col].aggregatwert, (double)tempout);
                                break;
                            case TypAggregat.Minimum:
                                info[col].aggregatwert = Math.Min(info[col].aggregatwert, (double)tempout);
                                break;
                            case TypAggregat.Summe:
                                info[col].aggregatwert += tempout;
                                break;
                            default:
                                break;
                        }

                        // Every parsed current integer counts, also for columns without aggregate.
                        info[col].anzahl += 1;
                    }
                }
                else
                {
                    outvalue = string.Empty;
                }
            }
            else
            {
                // All other types print their text form and are only counted.
                outvalue = row[col].ToString();
                if (!isVergleichswert)
                {
                    info[col].anzahl += 1;
                }
            }

            return outvalue;
		}

        private string Achsenbeschriftung(TypDiagrammAchse achse)
        {
            // Axis label is the display name plus unit in brackets, e.g. Flow [m3/s]; a missing
            // axis definition gives an empty label.
            string abc = "";
            if (achse != null)
            {
                abc = achse.DisplayName;
                if (achse.Unit != null)
                {
                    abc += string.Format(" [{0}]", achse.Unit);
                }
            }
            return abc;
        }

        private bool CreateDiagramm(BerichtAbschnitt aktuellerAbschnitt, RenderArea abschnitt, OutlineNode outline)
        {
            // Builds one chart per chart variable, then renders the charts as images into the
            // section; the result reports whether any variable existed, even if no chart had
            // enough data.
            TypGanglinie ganglinie = aktuellerAbschnitt.Item as TypGanglinie;
            TypDiagrammAchse xachse = ganglinie.XAchse;
            TypDiagrammAchse yachse = ganglinie.YAchse;

            DataTable table = new DataTable();
            string name = ganglinie.DisplayName;

            // Variablen holen
            if (bericht.MitEigenerGanglinienliste)
            {
                // Own variable list: entries whose Abschnittsname equals this section's Name (not
                // its Bezeichnung) become rows of a single Name column.
                if (bericht.ListeEigeneGanglinien != null)
                {
                    DataColumn dc;
                    dc = new DataColumn();
                    dc.DataType = System.Type.GetType("System.String");
                    dc.ColumnName = "Name";
                    table.Columns.Add(dc);

                    foreach (TypDiagrammausgabe var in bericht.ListeEigeneGanglinien)
                    {
                        if (var.Abschnittsname.Equals(aktuellerAbschnitt.Name))
                        {
                            DataRow row = table.NewRow();
                            row["Name"] = var.Name;
                            table.Rows.Add(row);
                        }
                    }
                }
            }
            else
            {
                // Otherwise the variables come from the predefined query for this chart
                // definition.
                table = Bericht.GetVordefinierteVariablen(ganglinie, db);
            }

            if (table == null)
            {
                // No variable table at all ends the section without a note.
                return false;
            }

            List<Diagramm> listDiagramme = new List<Diagramm>(); // enthält das Array mit allen Diagrammen für evtl.vereinheitlichung

            // Largest X and Y spans over all charts, used only for common scaling.
            double maxRangeX = double.MinValue;
            double maxRangeY = double.MinValue;

            // An empty variable list writes a bold note and reports no content.
            if (table.Rows.Count < 1)
            {
                // Warnung
                RenderText hinweistext = new RenderText();
                hinweistext.Text = string.Format(Resources.KeineDiagramme, aktuellerAbschnitt.Bezeichnung);
                hinweistext.Style.FontBold = true;
                abschnitt.Children.Add(hinweistext);
                return false;
            }

            #region für alle Variablen Charts bauen
            // The first column of each variable row replaces @1 in every query of this chart.
            foreach (DataRow r in table.Rows)
            {
                #region Erstellung der Konstanten (falls vorhanden)
                List<Konstante> listeKonstanten = new List<Konstante>();
                // Constants are queried per variable, so each chart can show its own values.
                if (ganglinie.Konstante.Count > 0)
                {
                    // Konstante sind vorhanden
                    foreach (TypGanglinieKonstante gck in ganglinie.Konstante)
                    {
                        string eigenbezeichnung;
                        // Numeric results are converted to double; null and DBNull results are
                        // skipped.
                        eigenbezeichnung = gck.Abfrage.Replace("@1", MaskiereSqlWert(r[0].ToString()));
                        object wert = db.ReadSingleValue(eigenbezeichnung);
                        if (wert != null && wert != DBNull.Value)
                        {
                            Konstante tempKon = new Konstante();
                            tempKon.Bezeichnung = gck.Bezeichnung;
                            // Value as double is kept for drawing; the text below is built from
                            // the original result.
                            tempKon.wert = Convert.ToDouble(wert);
                            tempKon.linieZeichnen = gck.LinieZeichnen;
                            listeKonstanten.Add(tempKon);

                            // Printed text is name, formatted value and unit, e.g. Max with 12.3,
                            // two decimals and unit m gives Max: 12.30 m; only double results are
                            // formatted, others use ToString.
                            string ausgabe = "";
                            if (wert is double)
                            {
                                string tempformat;
                                if (gck.Nachkommastellen > 0)
                                {
                                    tempformat = "#,0." + "".PadRight(gck.Nachkommastellen, '0');
                                }
                                else
                                {
                                    tempformat = "#,0";
                                }
                                ausgabe = ((double)wert).ToString(tempformat);
                            }
                            else
                            {
                                ausgabe = wert.ToString();
                            }

                            ausgabe = gck.Bezeichnung + ": " + ausgabe;
                            if (gck.Unit != null && gck.Unit.Length > 0)
                            {
                                ausgabe += " " + gck.Unit;
                            }
                            tempKon.ausgabe = ausgabe;
                        }
                    }
                }
                #endregion


                // A fresh chart per variable, without header and footer, white background and
                // legend on top.
                C1Chart chart = new C1Chart();
                chart.Header.Visible = false;
                chart.Footer.Visible = false;
                chart.BackColor = Color.White;
                chart.Legend.Visible = true;
                chart.Legend.Compass = CompassEnum.North;
                chart.ChartArea.AxisX.Text = this.Achsenbeschriftung(xachse);
                chart.ChartArea.AxisY.Text = this.Achsenbeschriftung(yachse);

                // The first chart group's series list is emptied; all series below are added to
                // it.
                ChartDataSeriesCollection datenserien = chart.ChartGroups[0].ChartData.SeriesList;
                datenserien.Clear();
                chart.Font = FontStandard;

                // The dataset is the chart's data source; each series binds to columns by
                // table-qualified names such as T1.col.
                DataSet dataset = new DataSet();
                chart.DataSource = dataset;

                string sql_ganglinie = aktuellerAbschnitt.Abfrage;
                // First query uses table T1; false means fewer than two rows, and the variable
                // then gets only a placeholder.
                bool wertvorhanden = this.HoleDatenGanglinien(ganglinie, name, listDiagramme, r, listeKonstanten, ref chart, datenserien, sql_ganglinie, dataset, 1);
                if (wertvorhanden)
                {
                    try
                    {
                        // Second query uses table T2; its errors are only logged, so the first
                        // series still shows.
                        if (aktuellerAbschnitt.Abfrage2 != null)
                        {
                            string sql_ganglinie2 = aktuellerAbschnitt.Abfrage2;
                            HoleDatenGanglinien(ganglinie, name, listDiagramme, r, listeKonstanten, ref chart, datenserien, sql_ganglinie2, dataset, 2);
                        }
                    }
                    catch (Exception exc)
                    {
                        Logger.Log.Message(exc);
                    }
                    // Default chart type is an XY line, which the SQL chart type may change.
                    chart.ChartGroups[0].ChartType = Chart2DTypeEnum.XYPlot;

                    // The chart type can come from SQL: an integer result is looked up in the
                    // chart-type dictionary; Step draws steps, while Double and unmatched or
                    // unparsable results draw XY lines.
                    if (ganglinie.SqlChartType != null && ganglinie.SqlChartType.SQL != null)
                    {
                        try
                        {
                            string abfrage_charttype = ganglinie.SqlChartType.SQL;
                            // ersetze ID des Abschnittes
                            abfrage_charttype = abfrage_charttype.Replace("@1", MaskiereSqlWert(r[0].ToString()));
                            // @1 is replaced by the quote-doubled variable value, like in the
                            // other chart queries.
                            object charttype = db.ReadSingleValue(abfrage_charttype);
                            int intcharttype = -1;
                            if (charttype != null)
                            {
                                if (int.TryParse(charttype.ToString(), out intcharttype))
                                {
                                    // prüfe, ob Int im Dictionary ist
                                    string chartTypAusSQL = "";
                                    foreach (TypDictionaryValueChartTypeWertezuordnung wzuo in ganglinie.SqlChartType.DictionaryValueChartType)
                                    {
                                        if (intcharttype.Equals(wzuo.Value))
                                        {
                                            chartTypAusSQL = wzuo.ChartType.ToString();
                                            break;
                                        }
                                    }
                                    switch (chartTypAusSQL)
                                    {
                                        case "Step":
                                            chart.ChartGroups[0].ChartType = Chart2DTypeEnum.Step;
                                            break;
                                        case "Double":
                                            chart.ChartGroups[0].ChartType = Chart2DTypeEnum.XYPlot;
                                            break;
                                        default:
                                            chart.ChartGroups[0].ChartType = Chart2DTypeEnum.XYPlot;
                                            break;
                                    }
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            Logger.Log.Message(exc);
                        }
                    }

                    #region Test auf Min./Max-Werte
                    // sind Daten vorhanden ...
                    if (dataset.Tables.Count >= 1)
                    {
                        // Column 1 is X and column 0 is Y in every table of the dataset.
                        bool isDoubleAchse = false;
                        bool isProfil = false;

                        // Double and Profilbreite axes are numeric; any other type is treated as
                        // DateTime.
                        if (xachse.Typ.ToString().Equals("Double"))
                        {
                            isDoubleAchse = true;
                        }

                        if (xachse.Typ.ToString().Equals("Profilbreite"))
                        {
                            isDoubleAchse = true;
                            isProfil = true;
                        }

                        object minXWert;
                        object maxXWert;

                        if (isDoubleAchse)
                        {
                            #region Maximum und Minimum der X-Achse berechnen
                            // Datenbereich und X-Achsenbeschriftung anpassen
                            double min = double.MinValue;
                            // The first row of the first table seeds min and max and has to hold a
                            // double in column 1; all tables, including comparison data, widen the
                            // range.
                            double max = double.MinValue;
                            double tempZahl = 0;
                            min = (double)dataset.Tables[0].Rows[0][1];
                            max = min;

                            foreach (DataTable t in dataset.Tables)
                            {
                                foreach (DataRow prowX in t.Rows)
                                {
                                    tempZahl = (double)prowX[1];
                                    if (tempZahl > max)
                                    {
                                        max = tempZahl;
                                    }

                                    if (tempZahl < min)
                                    {
                                        min = tempZahl;
                                    }
                                }
                            }

                            // Span for common scaling, e.g. X from 2 to 10 gives 8.
                            maxRangeX = Math.Max(maxRangeX, max - min);
                            minXWert = min;
                            maxXWert = max;
                            #endregion
                        }
                        else
                        {
                            #region Maximum und Minimum der X-Achse berechnen
                            // Datenbereich und X-Achsenbeschriftung anpassen
                            DateTime min = DateTime.MaxValue;
                            DateTime max = DateTime.MinValue;
                            DateTime tempZahl;
                            // Time axis: the first row of the first table must hold a DateTime in
                            // column 1.
                            min = (DateTime)dataset.Tables[0].Rows[0][1];
                            max = min;
                            foreach (DataTable t in dataset.Tables)
                            {
                                foreach (DataRow prowX in t.Rows)
                                {
                                    tempZahl = (DateTime)prowX[1];
                                    if (tempZahl > max)
                                    {
                                        max = tempZahl;
                                    }

                                    if (tempZahl < min)
                                    {
                                        min = tempZahl;
                                    }
                                }
                            }
                            TimeSpan diff = max - min;
                            minXWert = min;
                            maxXWert = max;
                            // Date labels when the span exceeds one whole day, time labels
                            // otherwise, e.g. 1.5 days has Days = 1 and shows times.
                            if (diff.Days > 1)
                            {
                                chart.ChartArea.AxisX.AnnoFormat = FormatEnum.DateShort;
                            }
                            else
                            {
                                chart.ChartArea.AxisX.AnnoFormat = FormatEnum.TimeShort;
                            }

                            #endregion
                        }

                        #region Volumen-Berechnung, falls gefordert
                        // Y types starting with Volumen show running totals; those ending with
                        // Sekunde are passed as rates per second to the accumulator.
                        bool isVolumen = false;
                        bool isProSekunde = false;
                        // Test ob es um Volumen-Berechnungen geht
                        if (yachse.Typ.ToString().StartsWith("Volumen"))
                        {
                            isVolumen = true;
                            if (yachse.Typ.ToString().EndsWith("Sekunde"))
                            {
                                isProSekunde = true;
                            }
                        }

                        DataRow drPrev = null;
                        double tsPrev = 0;
                        // beginn bei 0
                        double accumulatedVal = 0;
                        // Y range after any accumulation, with DBNull values skipped.
                        double maxVal = double.MinValue;
                        double minVal = double.MaxValue;

                        foreach (DataTable t in dataset.Tables)
                        {
                            foreach (DataRow dr in t.Rows)
                            {
                                if (isVolumen)
                                {
                                    if (drPrev != null)
                                    {
                                        // The running total is updated from the previous row and
                                        // its original Y value; the first row stays at 0.
                                        accumulatedVal = HelperClass.KumuliereZeitschrittwerte(isProSekunde, accumulatedVal, drPrev, tsPrev, dr, true);
                                    }

                                    // The raw value is saved before column 0 is overwritten with
                                    // the running total, so the next step still sees the original
                                    // reading.
                                    tsPrev = (double)dr[0];
                                    dr[0] = accumulatedVal;
                                    drPrev = dr;
                                }

                                if (dr[0] != DBNull.Value)
                                {
                                    if (maxVal < (double)dr[0])
                                    {
                                        maxVal = (double)dr[0];
                                    }

                                    if (minVal > (double)dr[0])
                                    {
                                        minVal = (double)dr[0];
                                    }
                                }
                            }
                        }
                        #endregion

                        #region Shading-Logik, falls Niederschlag
                        // Ergänze, falls gefordert, die Rain-Wertepaare für die Gradientendarstellung
                        if (yachse != null && yachse.Typ.ToString() == "Rain")
                        {
                            // Ergänze in jeder Tabelle, die Shading Werte
                            foreach (DataTable t in dataset.Tables)
                            {
                                // Rain: each table gets a closing row with Y 0 at the last X, so
                                // the step line returns to zero.
                                DataRow newZero = t.NewRow();
                                newZero[0] = 0.0;
                                newZero[1] = maxXWert;
                                t.Rows.Add(newZero);
                            }
                            // Rain is always drawn as steps, overriding any SQL chart type.
                            chart.ChartGroups[0].ChartType = Chart2DTypeEnum.Step;
                            // Eigene Y-Achse für Gradient Inverted
                            chart.ChartArea.AxisY.Reversed = true;
                            // Reversed Y axis plus an invisible zero series spanning the X range,
                            // hidden from the legend.
                            ChartDataSeries shading = datenserien.AddNewSeries();

                            shading.SymbolStyle.Shape = SymbolShapeEnum.None;
                            shading.LineStyle.Pattern = LinePatternEnum.None;
                            shading.LineStyle.Color = Color.Black;
                            shading.LineStyle.Thickness = 1;
                            shading.X.Add(minXWert);
                            shading.X.Add(maxXWert);

                            shading.Y.Add(0);
                            shading.Y.Add(0);
                            shading.LegendEntry = false;
                            // The axis maximum is 10% above the largest value, e.g. 20 gives 22.
                            chart.ChartArea.AxisY.Max = maxVal * 1.1;
                        }
                        #endregion

                        #region konstanten einbauen (falls es sie gibt)
                        // Each drawn constant is a flat two-point series over the X range and
                        // widens the Y range so it stays inside the scale.
                        foreach (Konstante tempKon in listeKonstanten)
                        {
                            if (tempKon.linieZeichnen)
                            {
                                ChartDataSeries kons = datenserien.AddNewSeries();
                                kons.SymbolStyle.Shape = SymbolShapeEnum.None;
                                kons.X.Add(minXWert);
                                kons.X.Add(maxXWert);
                                kons.Y.Add(tempKon.wert);
                                kons.Y.Add(tempKon.wert);
                                kons.Label = tempKon.Bezeichnung;
                                maxVal = Math.Max(maxVal, tempKon.wert);
                                minVal = Math.Min(minVal, tempKon.wert);
                            }
                        }
                        #endregion

                        #region falls Y-Achse eine Min oder Maxwert fordert
                        // MaxOffset raises the Y maximum above the data, e.g. 20 + 5 = 25,
                        // replacing the rain margin if both apply.
                        if (yachse != null && yachse.MaxOffset > 0)
                        {
                            chart.ChartArea.AxisY.Max = maxVal + yachse.MaxOffset;
                        }
                        #endregion

                        // Largest Y span across charts, including constants, for common scaling.
                        maxRangeY = Math.Max(maxRangeY, maxVal - minVal);

                        Diagramm d;
                        if (isDoubleAchse)
                        {
                            // Numeric axes record their X range for scaling; time axes use the
                            // short constructor and keep X at 0.
                            d = new Diagramm(r[0].ToString(), chart, listeKonstanten, minVal, maxVal, (double)minXWert, (double)maxXWert);
                        }
                        else
                        {
                            d = new Diagramm(r[0].ToString(), chart, listeKonstanten, minVal, maxVal);
                        }
                        // Profile charts are later rendered square.
                        d.istProfil = isProfil;
                        listDiagramme.Add(d);
                    }
                    #endregion
                } // end wertvorhanden
            } // end for each Variable in Ganglinievariablen
            #endregion

            #region Renderobjekte für alle fachlichen Diagramme bauen
            // Placeholders without chart are skipped; each chart sits in an area that is not split
            // across pages, under its constant texts.
            foreach (Diagramm d in listDiagramme)
            {
                if (d.chart != null)
                {
                    RenderArea ra = new RenderArea();
                    ra.SplitVertBehavior = SplitBehaviorEnum.Never;
                    ra.Style.Font = FontStandard;
                    // Constant texts are printed right-aligned above the chart, one line each.
                    if (ganglinie.Konstante.Count > 0)
                    {
                        foreach (Konstante tempKon in d.listeKonstanten)
                        {
                            RenderText rt = new RenderText();
                            rt.Style.TextAlignHorz = AlignHorzEnum.Right;
                            rt.Text = tempKon.ausgabe;
                            ra.Children.Add(rt);
                        }
                    }

                    // Common scaling: Y runs from the chart's own minimum over the largest span
                    // plus 0.5, e.g. min 3 and span 10 give 3 to 13.5; X likewise with 0.2 margins
                    // when any numeric X axis was seen.
                    if (bericht.GemeinsameSkalierung)
                    {
                        d.chart.ChartArea.AxisY.Min = d.minY;
                        d.chart.ChartArea.AxisY.Max = d.minY + maxRangeY + 0.5;
                        if (maxRangeX != double.MinValue)
                        {
                            d.chart.ChartArea.AxisX.Min = d.minX - 0.2;
                            d.chart.ChartArea.AxisX.Max = d.minX + maxRangeX + 0.2;
                        }
                    }

                    Size sz;

                    // Profiles are rendered at 640x640, other charts at 640x350.
                    if (d.istProfil)
                    {
                        sz = new Size(640, 640);

                    }
                    else
                    {
                        sz = new Size(640, 350);
                    }

                    // The chart is rendered to an EMF image, which is what the document holds.
                    RenderImage ri = new RenderImage(d.chart.GetImage(System.Drawing.Imaging.ImageFormat.Emf, sz));
                    ri.Style.Spacing.Bottom = new Unit("10mm");
                    // Each chart becomes an outline child of the section heading, titled with its
                    // variable.
                    outline.Children.Add(d.title, ri);
                    ra.Children.Add(ri);
                    abschnitt.Children.Add(ra);
                }
            }
            #endregion

            return table.Rows.Count > 0;
		}
		
		private bool HoleDatenGanglinien(
                TypGanglinie ganglinie,
                string header,
                List<Diagramm> listeDiagramme,
                DataRow varRow,
                List<Konstante> listeKonstanten,
                ref C1Chart chart,
                ChartDataSeriesCollection dsc,
                string abfrage,
                DataSet dataset,
                int counterAbfrage )
		{
            // Loads one query for the current database as T<n> and, in a comparison, as TVgl<n>,
            // then adds a series for each; fewer than two current rows add a placeholder Diagramm
            // and return false.
            bool createDiag = false;

            // es können bis zu zwei verschiedene Datenbanken (für Vergleiche) geladen werden

            string tableName = "T" + counterAbfrage.ToString();
            // Distinct table names keep both databases and both queries apart inside one dataset.
            string tableNameVgl = "TVgl" + counterAbfrage.ToString();

            // default Tabelle fuer die Aktuelle Datenbank
            DataTable table = this.HoleDatenEinerGanglinie(ganglinie, varRow, abfrage, this.db, tableName);
            DataTable dtWerteDiff = null;
            bool hatWerteDB = false;
            
            // falls Vergleichsbericht anzeigen ist, zweite Tabelle füttern
            if (this.isVergleichsbericht)
            {
                // Comparison data is added only when it has rows; an empty comparison result just
                // omits its line.
                dtWerteDiff = this.HoleDatenEinerGanglinie(ganglinie, varRow, abfrage, this.dbVergleich, tableNameVgl);
                if (dtWerteDiff != null && dtWerteDiff.Rows.Count > 0)
                {
                    hatWerteDB = true;
                }
            }            
            
            // A line needs at least two points; with 0 or 1 rows no series is added, and a failed
            // second query also adds a placeholder.
            if (table.Rows.Count <= 1)
            {
                listeDiagramme.Add(new Diagramm(varRow[0].ToString(), null, listeKonstanten, 0, 0));
                createDiag = false;
            }
            else
            {
                createDiag = true;
            }

            if (createDiag)
            {
                // Series for the current database with no symbols and no data labels, listed in
                // the legend.
                ChartDataSeries line = dsc.AddNewSeries();
                dataset.Tables.Add(table);
                // Legend text is the chart display name and the variable, with (2) appended for
                // the second query.
                line.Label = header + " - " + varRow[0].ToString();
                if (counterAbfrage > 1)
                {
                    line.Label = line.Label + " (" + counterAbfrage.ToString() + ")";
                }
                line.LegendEntry = true;
                line.DataLabel.Visible = false;
                line.SymbolStyle.Size = 0;
                line.SymbolStyle.Shape = SymbolShapeEnum.None;
                // X binds to column 1 and Y to column 0 of the named table.
                line.X.DataField = tableName + "." + table.Columns[1].ColumnName;
                line.Y.DataField = tableName + "." + table.Columns[0].ColumnName;

                // Folgezeitreihe anhängen
                if (hatWerteDB)
                {
                    ChartDataSeries diffLine = dsc.AddNewSeries();
                    dataset.Tables.Add(dtWerteDiff);
                    // The comparison series is labelled with the comparison database name and
                    // bound to TVgl<n> using the current table's column names, so both results
                    // must use the same column names.
                    diffLine.Label = this.dbVergleich.Basename;
                    if (counterAbfrage > 1)
                    {
                        diffLine.Label = diffLine.Label + " (" + counterAbfrage.ToString() + ")";
                    }
                    diffLine.LegendEntry = true;
                    diffLine.DataLabel.Visible = false;
                    diffLine.SymbolStyle.Size = 0;
                    diffLine.SymbolStyle.Shape = SymbolShapeEnum.None;
                    diffLine.X.DataField = tableNameVgl + "." + table.Columns[1].ColumnName;
                    diffLine.Y.DataField = tableNameVgl + "." + table.Columns[0].ColumnName;
                }
            }
            return createDiag;
        }

        /// <summary>
        /// zieht die Daten einer Ganglinie aus der Datenbank
        /// </summary>
        /// <param name="tabellenname">wichtig, um ggf. zwei Tabellen später im Diagramm aufzuteilen!</param>
        private DataTable HoleDatenEinerGanglinie(TypGanglinie ganglinie, DataRow varRow, string abfrage, DirectDatabase database, string tabellenname)
        {
            // default Tabelle
            DataTable table = new DataTable();

            // Plugin path: an IExtras class from the named assembly delivers the table; otherwise
            // the SQL query runs with @1 replaced.
            if (ganglinie.Assembly != null)
            {
                IExtras extrainterface = ExtraFabrik.GetInterface<IExtras>(ganglinie.Assembly, ganglinie.Klasse);

                DateTime? start = null;
                DateTime? end = null;
                if (ganglinie.NurSimulationszeitraum != null)
                {
                    // Berechnungszeitraum holen
                    DbDataReader dr = database.ReadSelect(
                        ganglinie.NurSimulationszeitraum);
                    // Optional period query: its first row's two DateTime columns are passed as
                    // start and end to the plugin.
                    dr.Read();
                    start = (DateTime)dr[0];
                    end = (DateTime)dr[1];
                    dr.Close();
                }

                try
                {
                    // The plugin receives the database, the variable value and the optional
                    // period.
                    table = extrainterface.GetTable(database, varRow[0].ToString(), start, end);

                    // Namen korrigieren
                    table.TableName = tabellenname;
                }
                catch (Exception exc)
                {
                    // Plugin errors are logged and shown as a warning naming the database; the
                    // empty table then yields no chart.
                    Logger.Log.Message(exc);
                    MessageBox.Show(string.Format(
                        Resources.KeineOberflaechenwelle + "\n\n", database.Basename) + exc.Message, Resources.Warnung,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                // @1 gets the quote-doubled variable value.
                abfrage = abfrage.Replace("@1", MaskiereSqlWert(varRow[0].ToString()));

                DbDataReader dr = database.ReadSelect(abfrage);
                // muss drin bleiben!
                table = new DataTable();
                // Name set before loading so the chart binding finds T<n> or TVgl<n>.
                table.TableName = tabellenname;
                table.Load(dr);
                dr.Close();

                if (ganglinie.XAchse.Typ.ToString().Equals("Profilbreite"))
                {

                    // tausche Zeile für Zeile aus!
                    DataTable t2 = new DataTable();
                    // Profilbreite: rows of (height, width) become a closed outline, walked
                    // forward with x = offset - width/2 and backward with x = offset + width/2,
                    // doubling the row count.
                    t2.Columns.Add(new DataColumn(table.Columns[0].ColumnName, table.Columns[0].DataType));
                    t2.Columns.Add(new DataColumn(table.Columns[1].ColumnName, table.Columns[1].DataType));
                    t2.TableName = table.TableName;

                    double maxX = double.MinValue;
                    double minX = double.MaxValue;

                    double maxX2 = double.MinValue;
                    double minX2 = double.MaxValue;
                    double x;
                    double x2;

                    foreach (DataRow temprow in table.Rows)
                    {
                        if (temprow[1] != DBNull.Value)
                        {
                            x = (double)temprow[1];
                            if (x > maxX)
                            {
                                maxX = x;
                            }
                            if (x < minX)
                            {
                                minX = x;
                            }
                        }
                        if (temprow[0] != DBNull.Value)
                        {
                            x2 = (double)temprow[0];
                            if (x2 > maxX2)
                            {
                                maxX2 = x2;
                            }
                            if (x2 < minX2)
                            {
                                minX2 = x2;
                            }
                        }
                    }

                    // offset is half of the width range, e.g. widths 0 to 10 give 5; width 4 then
                    // maps to 3 on the way out and 7 on the way back.
                    double offset = (maxX - minX) / 2;
                    int rc = table.Rows.Count;

                    // Wenn Wert am Ende des Profildatensatzes rechts von der Mitte keinen Wert hat,
                    // dann tauschen mit den Wert davor!
                    if (rc > 2)
                    {
                        // When the second-to-last row is width 0 at height 0 and the last row has
                        // the maximum width at height 0, their widths are swapped so the outline
                        // ends at width 0; this needs non-null doubles in both rows.
                        double secondLastX = (double)table.Rows[rc - 2][1];
                        double lastX = (double)table.Rows[rc - 1][1];

                        double secondLastX2 = (double)table.Rows[rc - 2][0];
                        double lastX2 = (double)table.Rows[rc - 1][0];


                        if (secondLastX == 0 && secondLastX2 == 0 && lastX == maxX && lastX2 == 0)
                        {
                            table.Rows[rc - 2][1] = lastX;
                            table.Rows[rc - 1][1] = secondLastX;
                        }
                    }

                    // Forward pass builds the left half of the outline in original row order.
                    foreach (DataRow temprow in table.Rows)
                    {
                        DataRow newrow = t2.NewRow();
                        newrow[0] = temprow[0];
                        double val = (double)temprow[1];
                        // muss mit der Profildist. und mit "/2"

                        newrow[1] = offset - val / 2;

                        t2.Rows.Add(newrow);
                    }

                    // Backward pass builds the right half from the last row to the first, closing
                    // the shape.
                    for (int i = rc - 1; i >= 0; i--)
                    {
                        DataRow temprow = table.Rows[i];
                        DataRow newrow = t2.NewRow();
                        newrow[0] = temprow[0];
                        double val = (double)temprow[1];
                        // muss mit der Profildist. und mit "/2"
                        newrow[1] = offset + val / 2;
                        t2.Rows.Add(newrow);
                    }
                    table = t2;
                }
            }

            return table;
        }

        private void SetAuszeichnung(RenderObject rt, TypAuszeichnung auszeichnung)
        {
            // Applies bold, italic, underline or the combinations; any other value leaves the
            // style unchanged.
            switch (auszeichnung)
            {
                case TypAuszeichnung.Fett:
                    rt.Style.FontBold = true;
                    break;
                case TypAuszeichnung.Kursiv:
                    rt.Style.FontItalic = true;
                    break;
                case TypAuszeichnung.Unterstrichen:
                    rt.Style.FontUnderline = true;
                    break;
                case TypAuszeichnung.FettKursiv:
                    rt.Style.FontBold = true;
                    rt.Style.FontItalic = true;
                    break;
                case TypAuszeichnung.FettUnterstrichen:
                    rt.Style.FontBold = true;
                    rt.Style.FontUnderline = true;
                    break;
                default:
                    break;
            }
        }

        private bool CreateZeilen(BerichtAbschnitt aktuellerAbschnitt, RenderArea abschnitt)
        {
            bool abfrageErgebnisVorhanden = this.isVergleichsbericht;
            BerichtAbschnittZeilenweise zeilenweise = aktuellerAbschnitt.Item as BerichtAbschnittZeilenweise;
            // Each defined line becomes an inline row of label, value table or tables, and
            // trailing text.
            foreach (BerichtAbschnittZeilenweiseZeile aktuelleZeile in zeilenweise.Zeile)
            {
                // ist die aktuelle Zeile sichtbar?
                if (!string.IsNullOrEmpty(aktuelleZeile.InvisibleKlasse))
                {
                    // Lines whose InvisibleKlasse is hidden in the current mode are skipped
                    // entirely.
                    if (ViewerManager.Manager.AktuelleDatenbank.CurrentMode.IsInVisible(aktuelleZeile.InvisibleKlasse))
                    {
                        continue;
                    }
                    else
                    {
                        // prüfen, ob die Zeile in der Vergleichsdatenbank unsichtbar ist
                        if (abfrageErgebnisVorhanden && this.vergleichsDatenbank.CurrentMode.IsInVisible(aktuelleZeile.InvisibleKlasse))
                        {
                            abfrageErgebnisVorhanden = false;
                        }
                    }
                }

                // aktuelle Version: hole die aktuellen Zeilendaten
                RenderArea zeile = new RenderArea();
                // Inline stacking keeps label, content tables and trailing text on one line.
                zeile.Stacking = StackingRulesEnum.InlineLeftToRight;
                zeile.Style.Font = FontStandard;
                zeile.Style.Padding.Bottom = new Unit("1mm");

                if (aktuelleZeile.Abstand != null)
                {
                    // Optional spacing above the line, as given by Abstand.
                    zeile.Style.Spacing.Top = new Unit(aktuelleZeile.Abstand);
                }

                // zuerst Beschriftung
                if (aktuelleZeile.Beschriftung != null)
                {
                    RenderText rt = new RenderText();
                    rt.Text = aktuelleZeile.Beschriftung.Text;
                    // Label width is the line's own width, else the section default, else
                    // automatic.
                    if (aktuelleZeile.Beschriftung.Breite != null)
                    {
                        rt.Width = aktuelleZeile.Beschriftung.Breite;
                    }
                    else if (zeilenweise.BreiteBeschriftung != null)
                    {
                        rt.Width = zeilenweise.BreiteBeschriftung;
                    }
                    else
                    {
                        rt.Width = Unit.Auto;
                    }
                    // Ueberschrift format makes the label bold before any extra markup is applied.
                    if (aktuelleZeile.Format == TypZeileFormat.Ueberschrift)
                    {
                        rt.Style.FontBold = true;
                    }
                    SetAuszeichnung(rt, aktuelleZeile.Beschriftung.Auszeichnung);
                    zeile.Children.Add(rt);

                }

                // flag merken: sind darzustellenden Variablen zu finden?
                bool bedingungerfuellt = true;

                // With a content query, a line whose values cannot be read is dropped completely,
                // label included.
                if (aktuelleZeile.Inhalt != null && aktuelleZeile.Inhalt.Abfrage != null)
                {
                    bedingungerfuellt = this.CreateZeileninhalt(aktuelleZeile, aktuellerAbschnitt, zeilenweise, ref zeile);
                    // falls Inhalt aus der DB nicht geholt werden konnte, dann keinen Folgetext darstellen!
                    if (!bedingungerfuellt)
                    {
                        continue;
                    }
                }

                // Folgetext
                if (aktuelleZeile.TextHinten != null && aktuelleZeile.TextHinten.Text != null)
                {
                    if (bedingungerfuellt)
                    {
                        RenderText rt = new RenderText();
                        rt.Text = aktuelleZeile.TextHinten.Text;
                        rt.Width = Unit.Auto;
                        if (aktuelleZeile.Format == TypZeileFormat.Ueberschrift)
                        {
                            rt.Style.FontBold = true;
                        }
                        SetAuszeichnung(rt, aktuelleZeile.TextHinten.Auszeichnung);
                        zeile.Children.Add(rt);
                    }
                }

                // Lines without a content query are always added, with label and trailing text
                // only.
                abschnitt.Children.Add(zeile);
            }
            // Line-wise sections always report content, so they are never dropped as empty.
            return true;
        }

        private bool CreateZeileninhalt(TypZeile aktuelleZeile, BerichtAbschnitt aktuellerAbschnitt, BerichtAbschnittZeilenweise zeilenweise, ref RenderArea zeile)
        {
            // Reads the content row of both databases and writes one small table per value.
            // Returns false when the row is missing or any value is DBNull; the caller then drops
            // the line, so partial content written before is never shown.
            bool bedingungerfuellt = true;
            bool istVergleich = this.isVergleichsbericht;
            List<object> tableRow = null;
            List<object> tableRowVgl = null;

            tableRow = this.getWerteListeVonDirectDatabase(this.db, aktuelleZeile);
            if (istVergleich)
            {
                tableRowVgl = this.getWerteListeVonDirectDatabase(this.dbVergleich, aktuelleZeile);
            } 

            // holen der Beschriftungen, falls vorhanden
            string[] beschriftungen = null;
            if (aktuelleZeile.Inhalt.TextPraefix != null)
            {
                // TextPraefix holds one prefix per value, separated by ;, indexed by value
                // position.
                beschriftungen = aktuelleZeile.Inhalt.TextPraefix.Split(';');
            }

            // Variable zum Testen, ob Werte vorhanden sind
            bool wertvorhanden = false;
            // für jede Spalte (Besonderheit mehrere Spalten können im Inhalt sein)
            for (int i = 0; i < aktuelleZeile.Inhalt.AnzahlWerte; i++)
            {
                if (tableRow == null)
                {
                    return false;
                }

                object wert = tableRow[i];
                if (wert == null)
                {
                    return false;
                }

                // A DBNull value ends the line through the else branch.
                if (wert != DBNull.Value)
                {
                    wertvorhanden = true;

                    // A missing or DBNull comparison value is compared as empty text.
                    object wertVergl = "";
                    bool unequal = false;
                    if (this.isVergleichsbericht)
                    {
                        if (tableRowVgl != null && i < tableRowVgl.Count)
                        { 
                            wertVergl = tableRowVgl[i];
                            if (wertVergl == null || wertVergl == DBNull.Value)
                            {
                                wertVergl = "";
                            }
                        }
                        else
                        {
                            wertVergl = "";
                        }
                        unequal = !this.WertEqualsWertVergleich(wert, wertVergl, aktuelleZeile);
                        // In Alles mode the comparison cell is always filled; in the other modes
                        // only when the values differ.
                        istVergleich = this.eDiffAnzeigeModus == EReportDiffAnzeigeModus.Alles ? true : unequal;
                    }
                    
                    StringBuilder rt = new StringBuilder();
                    // Both values are formatted the same way before being written.
                    wert = TryConvertZeileninhalt(aktuelleZeile, aktuellerAbschnitt, wert);
                        rt.Append(wert.ToString());


                        StringBuilder rtVergl = new StringBuilder();
                        wertVergl = TryConvertZeileninhalt(aktuelleZeile, aktuellerAbschnitt, wertVergl);
                        rtVergl.Append(wertVergl.ToString());
                        // With a single shown comparison the unit follows only the comparison
                        // value, e.g. 12.30 | 12.50 m; with several values or no comparison it
                        // follows the current value.
                        if (aktuelleZeile.Inhalt.Unit != null)
                        {
                            if (!istVergleich || aktuelleZeile.Inhalt.AnzahlWerte > 1)
                            {
                                rt.Append(" ");
                                rt.Append(aktuelleZeile.Inhalt.Unit);
                            }

                            if (istVergleich)
                            {
                                rtVergl.Append(" ");
                                rtVergl.Append(aktuelleZeile.Inhalt.Unit);
                            }
                        }

                        bool istListItem = false;
                        int cols = 0;
                        int rows = 0;
                        // Outside comparisons the table is 1x2. In a comparison one value gives
                        // 1x3 with the comparison at [0,2], n values give n rows by 2 with it at
                        // [n-1,1], and single values labelled Anwender or Kommentar give 2x2 with
                        // it under the value at [1,1].
                        RenderTable rt2 = new RenderTable(1, 2);
                        if (this.isVergleichsbericht)
                        {
                            int zeilen = aktuelleZeile.Inhalt.AnzahlWerte;
                            int spalten = aktuelleZeile.Inhalt.AnzahlWerte > 1 ? 2 : 3;

                            if (aktuelleZeile.Inhalt.AnzahlWerte == 1) 
                            {
                                if (aktuelleZeile.Beschriftung.Text.Contains("Anwender") || aktuelleZeile.Beschriftung.Text.Contains("Kommentar"))
                                {
                                    zeilen = 2;
                                    spalten = 2;
                                    istListItem = true;
                                }
                            }

                            rt2 = new RenderTable(zeilen, spalten);
                            rows = zeilen - 1;
                            cols = spalten - 1;
                        }

                        
                        if (beschriftungen != null)
                        {
                            // Column 0 holds the prefix for this value position.
                            rt2.Cells[0, 0].Text = beschriftungen[i];
                            rt2.Cells[0, 0].Style.TextAlignHorz = AlignHorzEnum.Left;
                        }

                        // The current value always goes to cell [0,1].
                        rt2.Cells[0, 1].Text = rt.ToString();
                        if (istVergleich)
                        {
                            rt2.Cells[rows, cols].Text = rtVergl.ToString();
                            rt2.Cells[rows, cols].Style.BackColor = Color.LightGray;
                        }

                        // RechtsbündigInhalt right-aligns every column but the prefix column.
                        if (zeilenweise.RechtsbündigInhalt)
                        {
                            for (int ix = 0; ix < rt2.Rows.Count; ix++)
                            {
                                for (int iy = 0; iy < rt2.Cols.Count; iy++)
                                {
                                    if (iy != 0)
                                    {
                                        rt2.Cells[ix, iy].Style.TextAlignHorz = AlignHorzEnum.Right;
                                    }
                                }
                            }
                        }

                        if (aktuelleZeile.Inhalt.Breite != null)
                        {
                            rt2.Width = aktuelleZeile.Inhalt.Breite;
                        }
                        else if (zeilenweise.BreiteInhalt != null)
                        {
                            rt2.Width = zeilenweise.BreiteInhalt;
                        }
                        else
                        {
                            // Comparison tables get a fixed 9cm width unless they are list items
                            // or a width is configured.
                            if (this.isVergleichsbericht && !istListItem)
                            {
                                rt2.Width = "9cm";
                            }
                            else
                            {
                                rt2.Width = Unit.Auto;
                            }
                        }

                        rt2.ColumnSizingMode = TableSizingModeEnum.Auto;
                        rt2.CellStyle.Padding.All = new Unit("0mm");
                        if (aktuelleZeile.Format == TypZeileFormat.Ueberschrift)
                        {
                            rt2.Style.FontBold = true;
                        }

                        else if (istVergleich)
                        {
                            // In Alles mode a differing comparison value is bold; Ueberschrift
                            // lines are bold as a whole instead.
                            if (this.eDiffAnzeigeModus == EReportDiffAnzeigeModus.Alles)
                            {
                                if (unequal)
                                {
                                    rt2.Cells[rows, cols].Style.FontBold = true;
                                }
                            }
                        }

                        SetAuszeichnung(rt2, aktuelleZeile.Inhalt.Auszeichnung);
                        // 2mm gap between label and content.
                        rt2.Style.Spacing.Left = new Unit("2mm");
                        zeile.Children.Add(rt2);  
                }
                else
                {
                    return false;
                }
            
            }
            // Reached only when every value was present, so this is true whenever the loop ran at
            // least once.
            bedingungerfuellt = wertvorhanden;

            return bedingungerfuellt;
        }

        private List<object> getWerteListeVonDirectDatabase(DirectDatabase database, TypZeile aktuelleZeile)
        {
            // No database yields an empty list, which the content builder treats as no comparison
            // values.
            if (database == null)
            {
                return new List<object>();
            }

            List<object> tableRow = null;

            // Reads AnzahlWerte columns of the first row; a result counts as found only when some
            // value's text is non-empty, DBNull counting as empty.
            DbDataReader dr = database.ReadSelect(aktuelleZeile.Inhalt.Abfrage);
            if (dr == null)
            {
                Logger.Log.Message("Fehler beim Ausführen der Abfrage " + aktuelleZeile.Inhalt.Abfrage);
                return null;
            }
            tableRow = new List<object>(aktuelleZeile.Inhalt.AnzahlWerte);
            bool abfrageErgebnisVorhanden = false;
            if (dr != null && dr.Read())
            {
                for (int i = 0; i < aktuelleZeile.Inhalt.AnzahlWerte; i++)
                {
                    object readContent = dr.GetValue(i);
                    tableRow.Add(readContent);
                    if (!readContent.ToString().Equals(""))
                    {
                        abfrageErgebnisVorhanden = true;
                    }
                }
            }

            // Test, ob eine alternative Abfrage zum Test  auf Vorhandensein von Werten vorhanden und ausführbar ist, 
            // falls keine Werte gefunden wurden
            if (!abfrageErgebnisVorhanden && aktuelleZeile.Inhalt.AbfrageAlternativ != null)
            {
                // When all values are empty the alternative query gets a chance to supply them.
                dr = database.ReadSelect(aktuelleZeile.Inhalt.AbfrageAlternativ);
                if (dr.Read())
                {
                    tableRow = new List<object>(aktuelleZeile.Inhalt.AnzahlWerte);
                    for (int i = 0; i < aktuelleZeile.Inhalt.AnzahlWerte; i++)
                    {
                        object readContent = dr.GetValue(i);
                        tableRow.Add(readContent);
                        if (!readContent.ToString().Equals(""))
                        {
                            abfrageErgebnisVorhanden = true;
                        }
                    }
                }
            }
            dr.Close();

            // Still no value: null, so the line is not shown.
            if (!abfrageErgebnisVorhanden)
            {
                tableRow = null;
            }

            return tableRow;
        }
        
        private object TryConvertZeileninhalt(TypZeile aktuelleZeile, BerichtAbschnitt aktuellerAbschnitt, object wert)
		{
			// Formats a value for line output: enums translated per setting, doubles with
			// Nachkommastellen, integers grouped, other types unchanged.
			if (aktuelleZeile.Inhalt.Enum != null && aktuelleZeile.Inhalt.Enum.Length > 0)
			{
                string ersatzEnumWert = wert.ToString();

				// Hier wird keine Richtlinientreue eingehalten (Altlast).
				// Richtlinientreu wäre, immer alle Enums zu übersetzen (Feldsicht).
				// Deshalb wird hier noch der Switch ImmerUebersetzen eingebracht und 
				// ansonsten die alternative Enum-Darstellung vom Bericht gesetzt. 
				List<TypEnum> enums = bericht.Enum;
                // Takes the first report enum with the line's enum name.
                IEnumerable<bool> istEnmuImmerUmsetzen = enums.Where(e => e.Name == aktuelleZeile.Inhalt.Enum).Select(e => e.ImmerUebersetzen);
				if (istEnmuImmerUmsetzen.First())
				{
					// A failed translation leaves the raw text.
					TryTranslateEnum(aktuelleZeile.Inhalt.Enum, wert.ToString(), out ersatzEnumWert);
				}
				else
				{
					// NurWert keeps the raw value; WertMitDisplayName gives value - name; other
					// modes give only the name.
					if (aktuellerAbschnitt.EnumDisplayMode != BerichtAbschnittEnumDisplayMode.NurWert)
					{
						string wertMitnameVonEnum = "";
						if (aktuellerAbschnitt.EnumDisplayMode == BerichtAbschnittEnumDisplayMode.WertMitDisplayName)
						{
							wertMitnameVonEnum = wert.ToString() + " - ";
						}
						if (TryTranslateEnum(aktuelleZeile.Inhalt.Enum, wert.ToString(), out ersatzEnumWert))
						{
							ersatzEnumWert = wertMitnameVonEnum + ersatzEnumWert;
						}
					}
				}

                wert = ersatzEnumWert;
			}
			else if (wert is double)
			{
				string tempformat;
				// Decimal places as in tables, e.g. 2 gives #,0.00.
				if (aktuelleZeile.Inhalt.Nachkommastellen > 0)
				{
					tempformat = "#,0." + "".PadRight(aktuelleZeile.Inhalt.Nachkommastellen, '0');
				}
				else
				{
					tempformat = "#,0";
				}
				wert = ((double)wert).ToString(tempformat);
			}
			else if (wert is Int16)
			{
				// Integers get thousands grouping, e.g. 12345 prints as 12,345 with the current
				// culture's separator.
				wert = ((Int16)wert).ToString("#,0");
			}
			else if (wert is Int32)
			{
				wert = ((Int32)wert).ToString("#,0");
			}
			else if (wert is Int64)
			{
				wert = ((Int64)wert).ToString("#,0");
			}
			return wert;
		}

        private bool TryTranslateEnum(string enumName, string enumWert, out string enumDisplayname)
        {
            // Looks up the first report enum named enumName; non-numeric text or a missing entry
            // returns false with the raw text as display name.
            bool result = false;
            int temp = -1;
            enumDisplayname = enumWert;
            if (int.TryParse(enumWert, out temp))
            {
                List<TypEnum> enums = bericht.Enum;
                IEnumerable<List<TypEnumWertepaar>> listpaare = enums.Where(e => e.Name == enumName).Select(e => e.Wertepaar);
                foreach (TypEnumWertepaar paar in listpaare.First())
                {
                    if (paar.Wert == temp)
                    {
                        enumDisplayname = paar.DisplayName;
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }

        private static bool TryTranslateEnum(Dictionary<int, string> enumWertepaare, string enumWert, out string enumDisplayname)
        {
            bool result = false;
            int temp = -1;
            enumDisplayname = enumWert;
            // Dictionary variant for table columns, whose mapping was built once per column in
            // CreateTabellenInhalte.
            if (int.TryParse(enumWert, out temp) && enumWertepaare.TryGetValue(temp, out enumDisplayname))
            {
                result = true;
            }
            return result;
        }
		
		private void CreateAbschnitt(BerichtAbschnitt aktuellerAbschnitt)
		{
			// render stays true when the item matches none of the three section types.
			bool render = true;

			RenderArea ra = new RenderArea();
			// Each section starts on a new page.
			ra.BreakBefore = BreakEnum.Page; // neuer Abschnitt - Seitenumbruch davor!
			if (aktuellerAbschnitt.Orientierung == BerichtAbschnittOrientierung.Querformat)
			{
				// Landscape sections get a nested layout cloned from the base layout with
				// landscape set, keeping header and footer.
				LayoutChangeNewPage ln = new LayoutChangeNewPage();
				ra.LayoutChangeBefore = ln;
				ln.Nested = true;
				ln.PageLayout = document.PageLayout.Clone();
				ln.PageLayout.PageSettings.Landscape = true;
			}

			// Überschrift und Datum
			RenderArea ra2 = new RenderArea();
			// Heading at 80% width and date at 20% share one line.
			ra2.Stacking = StackingRulesEnum.BlockLeftToRight;
			RenderText rt = new RenderText();
			rt.Text = aktuellerAbschnitt.Bezeichnung;
			rt.Style.Font = FontUeberschrift3;
			rt.Style.FontBold = true;

			// The heading keeps 1cm spacing only without hint text; with hint text the spacing
			// moves below the hint.
			if (string.IsNullOrEmpty(aktuellerAbschnitt.Hinweistext))
			{
				rt.Style.Spacing.Bottom = "1cm";
			}
			rt.Width = "80%";
			// The outline node points at the heading; charts add their images as children.
			OutlineNode on = new OutlineNode(aktuellerAbschnitt.Bezeichnung, rt);
			ra2.Children.Add(rt);
			if (bericht.MitDatum)
			{
				rt = new RenderText();
				rt.Style.Font = FontStandard;
				if (string.IsNullOrEmpty(aktuellerAbschnitt.Hinweistext))
				{
					rt.Style.Spacing.Bottom = "1cm";
				}
				rt.Text = string.Format(Resources.Stand, berichtsdatum.ToShortDateString());
				rt.Width = "20%";
				rt.Style.TextAlignHorz = AlignHorzEnum.Right;
				ra2.Children.Add(rt);
			}
			ra.Children.Add(ra2);

			// Optional hint text under the heading, 1cm above the content.
			if (!string.IsNullOrEmpty(aktuellerAbschnitt.Hinweistext))
			{
				RenderArea ra3 = new RenderArea();
				RenderText rt_2 = new RenderText();
				rt_2.Text = aktuellerAbschnitt.Hinweistext;
				rt_2.Style.Font = FontStandard;
				rt_2.Style.Spacing.Bottom = "1cm";
				rt_2.Width = "80%";
				ra3.Children.Add(rt_2);
				ra.Children.Add(ra3);
			}
		
			RenderArea ra4 = new RenderArea();
			// Content area handed to the type-specific builder.
			ra.Children.Add(ra4);
			if (aktuellerAbschnitt.Item is BerichtAbschnittTabelle)
			{
				render = CreateTabelle(aktuellerAbschnitt, ra4);
			}
			if (aktuellerAbschnitt.Item is TypGanglinie)
			{
				render = CreateDiagramm(aktuellerAbschnitt, ra4, on);
			}
			if (aktuellerAbschnitt.Item is BerichtAbschnittZeilenweise)
			{
				render = CreateZeilen(aktuellerAbschnitt, ra4);
			}

            // leere Abschnitte nur drucken, wenn gewünscht
            if (render || bericht.LeereAbschnitteDrucken)
            {
                // Sections without content are dropped unless LeereAbschnitteDrucken is set; the
                // first kept section restarts numbering at ersteSeitennummer.
                if (ersterAbschnitt)
                {
                    ra.PageNumberingChange = new PageNumberingChange(PageNumberingChangeModeEnum.Set, ersteSeitennummer);
                    ersterAbschnitt = false;
                }
                // Abschnitt in Inhaltsverzeichnis schreiben
                inhaltsverzeichnis.AddItem(aktuellerAbschnitt.Bezeichnung, ra, 1);
                document.Body.Children.Add(ra);
                // Body, TOC entry and outline node are added together, so dropped sections appear
                // in none of them.
                document.Outlines.Add(on);

            }
		}

        private bool WertEqualsWertVergleich(object wert, object wertVergleich, TypZeile aktuelleZeile)
        {
            // Compares line values using the line's decimals, enum flag and tolerance; HelperClass
            // makes the decision.
            bool isEnumZeile = aktuelleZeile.Inhalt.Enum != null && aktuelleZeile.Inhalt.Enum.Length > 0;
            string numberFormat;
            if (aktuelleZeile.Inhalt.Nachkommastellen > 0)
            {
                numberFormat = "#,0." + "".PadRight(aktuelleZeile.Inhalt.Nachkommastellen, '0');
            }
            else
            {
                numberFormat = "#,0";
            }

            return HelperClass.WertEqualsWertVergleich(wert, wertVergleich, isEnumZeile, numberFormat, aktuelleZeile.Inhalt.GetToleranz(this.bericht.ParametergruppenToleranz));
        }

        private bool WertEqualsWertVergleich(object wert, object wertVarl, SpaltenInfo spaltenInfo)
        {
            // Same comparison for table cells, using the settings held in SpaltenInfo.
            return HelperClass.WertEqualsWertVergleich(wert, wertVarl, spaltenInfo.IsEnumSpalte, spaltenInfo.Numberformat, spaltenInfo.toleranzVergleich);
        }

        #region C1PreviewEvents
        private void c1PrintPreviewControl1_PreviewPane_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // der Benutzer hat die Seitenansicht verändert
            if (e.PropertyName.Equals("PageSettings"))
            {
                // Only page-settings changes are handled; a rebuild follows only when some width
                // flag changed.
                bool hatAktualisierteTabelleEinLandscapigZuBearbeiten = this.ValidateTabellendarstellung();
                if (hatAktualisierteTabelleEinLandscapigZuBearbeiten)
                {
                    MakeDocument();
                }
            }
        }

        private class BerichtsTabellenTyp : IEquatable<BerichtsTabellenTyp>
        {
            /// <summary>
            /// Layout info per section name: orientation, optional fixed width and column infos,
            /// plus the IgnorePredefinedWidth flag that validation toggles.
            /// </summary>
            private readonly string abschnittsName;
            private readonly bool landscape;
            private readonly double? tabellenBreite;
            private readonly List<SpaltenInfo> spaltenInfos;

            /// <summary>
            /// Konstruktor für die Wiederverwendung von Tabellentypen (Tabellenabschnitten) 
            /// (ersetzt das Statische Array berichtsTabellenTypen für die Mehrfach-Erstellung der Tabelle).
            /// </summary>
            public BerichtsTabellenTyp(string berichtsAbschnittsName, bool ignorePredefinedWidth, bool isLandscape, List<SpaltenInfo> spaltenInfos,
                double? predefinedTabellenbreite)
            {
                this.abschnittsName = berichtsAbschnittsName;
                this.IgnorePredefinedWidth = ignorePredefinedWidth;
                this.landscape = isLandscape;
                this.spaltenInfos = spaltenInfos;
                // tabellenBreite stays null when no width is predefined.
                if (predefinedTabellenbreite.HasValue)
                {
                    this.tabellenBreite = predefinedTabellenbreite.Value;
                }
            }

            public string BerichtsAbschnittsName 
            {
                get { return abschnittsName; }
            }

            public bool IgnorePredefinedWidth
            {
                get;
                set;
            }

            public bool Landscape
            {
                get { return this.landscape; }
            }

            public IEnumerable<SpaltenInfo> SpaltenInfos
            {
                get { return this.spaltenInfos; }
            }

            public double? TabellenBreite
            {
                get { return this.tabellenBreite; }
            }

            #region static methods

            /// <summary>
            /// Separator between section name and random number in table names.
            /// </summary>
            private const string separator_BerAbschnittId = "__";

            private static readonly Random m_randomValue = new Random();

            internal static string CreateTabellenId(string aktuellerAbschnittsName)
            {
                // e.g. section A gives A__137; Next(1, 10000) yields 1 to 9999.
                int rnd = m_randomValue.Next(1, 10000);
                return aktuellerAbschnittsName + separator_BerAbschnittId + rnd;
            }

            internal static string GetBerichtsAbschnittName(string tabellenId)
            {
                // Takes the text before the first __, so a section name that itself contains __
                // comes back shortened.
                string[] splitArray = tabellenId.Split(new string[] { separator_BerAbschnittId }, StringSplitOptions.None);
                return splitArray[0];
            }
            #endregion

            #region IEquatable

            public bool Equals(BerichtsTabellenTyp other)
            {
                // Equality by section name only; List.Contains relies on this to register each
                // section once.
                if (this.abschnittsName.Equals(other.abschnittsName))
                {
                    return true;
                }
                return false;
            }
            #endregion
        }
        #endregion

        protected bool ValidateTabellendarstellung()
        {
            // Checks each top-level body element's table against the printable width and flips
            // IgnorePredefinedWidth where needed; returns true when any flag changed.
            bool hasChanged = false;
            RenderTable rt;
            double widthTableInCm;

            foreach (RenderObject ro in document.Body.Children)
            {
                // TryGetRenderTable searches the element's subtree; elements yielding no table are
                // skipped.
                rt = this.TryGetRenderTable(ro);
                widthTableInCm = 0;
                if (rt != null)
                {
                    // vorgegebene Spaltenbreiten im BerAbschnitt ignorieren?
                    string abschnittsName =  BerichtsTabellenTyp.GetBerichtsAbschnittName(rt.Name);
                    // The section name is recovered from the table name set in
                    // CreateTabellenInhalte.
                    BerichtsTabellenTyp tableTypToUse = this.listBerichtsTabellenTyps.Find(ts => ts.BerichtsAbschnittsName == abschnittsName);
                    if (tableTypToUse != null)
                    {
                        if (tableTypToUse.Landscape)
                        {
                            // falls Tabelle im Landscape ist, die Auszeichnung immer ignorieren!
                            hasChanged = true;
                            // Landscape tables always ignore predefined widths and always report a
                            // change, so every page-setup change rebuilds a document holding one.
                            tableTypToUse.IgnorePredefinedWidth = true;
                        }
                        else
                        {
                            if (tableTypToUse.TabellenBreite.HasValue)
                            {
                                // Table width comes from the fixed table width, else from the sum
                                // of the column widths.
                                widthTableInCm = tableTypToUse.TabellenBreite.Value;
                            }
                            else
                            {
                                foreach (SpaltenInfo info in tableTypToUse.SpaltenInfos)
                                {
                                    // falls breite an der Spalte vorgegeben ist
                                    if (!string.IsNullOrEmpty(info.breite))
                                    {
                                        // 2.5cm becomes 2.5 and is parsed with the invariant
                                        // culture; widths in other units fail to parse and are
                                        // left out of the sum.
                                        string tempbreite = info.breite.Replace("cm", "");
                                        double tempbreitedouble;
                                        if (double.TryParse(tempbreite, NumberStyles.Float, CultureInfo.InvariantCulture, out tempbreitedouble))
                                        {
                                            widthTableInCm += tempbreitedouble;
                                        }
                                    }
                                }
                            }

                            // now we got the rendere area width
                            double renderAreaWidth = this.GetRenderAreaWidth(tableTypToUse.Landscape);

                            // e.g. A4 portrait, 21cm wide with 1.5cm margins, leaves 18cm; columns
                            // of 5, 6 and 8cm (19cm) exceed it, so widths are ignored until the
                            // page is wide enough again.
                            if (renderAreaWidth < widthTableInCm)
                            {
                                if (!tableTypToUse.IgnorePredefinedWidth)
                                {
                                    tableTypToUse.IgnorePredefinedWidth = true;
                                    hasChanged = true;
                                }
                            }
                            else
                            {
                                // falls die Tabellenbreite wieder unterschritten wird, dann wieder die Breitenvorgabe aktiv setzen
                                if (tableTypToUse.IgnorePredefinedWidth)
                                {
                                    tableTypToUse.IgnorePredefinedWidth = false;
                                    hasChanged = true;
                                }
                            }
                        }
                    }
                }
            }
            return hasChanged;
        }

        /// <summary>
        /// berechnet die Rendering-Areabreite ohne Ränder und ohne Druckanteil
        /// </summary>
        private double GetRenderAreaWidth(bool landscape)
        {
            // Printable width in cm is page width minus left and right margin; for landscape,
            // height and top and bottom margins stand in.
            double pageWidth;
            double leftMargin;
            double rightMargin;
            if (!landscape)
            {
                pageWidth = this.document.ConvertUnit(document.PageLayout.PageSettings.Width.AsUnit, UnitTypeEnum.Cm);
                leftMargin = document.ConvertUnit(document.PageLayout.PageSettings.LeftMargin.AsUnit, UnitTypeEnum.Cm);
                rightMargin = document.ConvertUnit(document.PageLayout.PageSettings.RightMargin.AsUnit, UnitTypeEnum.Cm);
            }
            else
            {
                pageWidth = this.document.ConvertUnit(document.PageLayout.PageSettings.Height.AsUnit, UnitTypeEnum.Cm);
                leftMargin = document.ConvertUnit(document.PageLayout.PageSettings.TopMargin.AsUnit, UnitTypeEnum.Cm);
                rightMargin = document.ConvertUnit(document.PageLayout.PageSettings.BottomMargin.AsUnit, UnitTypeEnum.Cm);
            }

            return pageWidth - leftMargin - rightMargin;
        }


        private RenderTable TryGetRenderTable(RenderObject renderObj)
        {
            // Every child overwrites ret, so the result comes from the last child: that child
            // itself if it is a table, else whatever its own subtree yields, possibly null.
            RenderTable ret = null;
            if (renderObj.Children.Count > 0)
            {
                foreach (RenderObject ro in renderObj.Children)
                {
                    if (ro is RenderTable)
                    {
                        ret = ro as RenderTable;
                    }
                    else
                    {
                        ret = this.TryGetRenderTable(ro);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Designer setup: toolbar images and texts from resources, the list of export formats, and
        /// a default A4 page layout with 1.5cm margins.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmShowReport));
            ((System.ComponentModel.ISupportInitialize)(this.c1PrintPreviewControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1PrintPreviewControl1.PreviewPane)).BeginInit();
            this.c1PrintPreviewControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.document)).BeginInit();
            this.SuspendLayout();
            // 
            // c1PrintPreviewControl1.PreviewOutlineView
            // 
            this.c1PrintPreviewControl1.PreviewOutlineView.LineColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.c1PrintPreviewControl1.PreviewOutlineView, "c1PrintPreviewControl1.OutlineView");
            // 
            // c1PrintPreviewControl1.PreviewPane
            // 
            this.c1PrintPreviewControl1.PreviewPane.Document = null;
            this.c1PrintPreviewControl1.PreviewPane.ExportOptions.Content = new C1.Win.C1Preview.ExporterOptions[] {
        new C1.Win.C1Preview.ExporterOptions("C1dExportProvider", "C1.C1Preview.Export.C1dOptionsForm", false, true, false),
        new C1.Win.C1Preview.ExporterOptions("DocxExportProvider", "C1.C1Preview.Export.DocxOptionsForm", false, true, true),
        new C1.Win.C1Preview.ExporterOptions("XlsExportProvider", "C1.C1Preview.Export.XlsOptionsForm", false, true, true),
        new C1.Win.C1Preview.ExporterOptions("XlsxExportProvider", "C1.C1Preview.Export.XlsxOptionsForm", false, true, true),
        new C1.Win.C1Preview.ExporterOptions("EmfExportProvider", "C1.C1Preview.Export.EmfOptionsForm", false, true, true),
        new C1.Win.C1Preview.ExporterOptions("TiffExportProvider", "C1.C1Preview.Export.ImagesOptionsForm", false, true, true),
        new C1.Win.C1Preview.ExporterOptions("PngExportProvider", "C1.C1Preview.Export.ImagesOptionsForm", false, true, true),
        new C1.Win.C1Preview.ExporterOptions("JpegExportProvider", "C1.C1Preview.Export.ImagesOptionsForm", false, true, true),
        new C1.Win.C1Preview.ExporterOptions("GifExportProvider", "C1.C1Preview.Export.ImagesOptionsForm", false, true, true),
        new C1.Win.C1Preview.ExporterOptions("BmpExportProvider", "C1.C1Preview.Export.ImagesOptionsForm", false, true, true),
        new C1.Win.C1Preview.ExporterOptions("HtmlExportProvider", "C1.C1Preview.Export.HtmlOptionsForm", false, true, true),
        new C1.Win.C1Preview.ExporterOptions("C1dxExportProvider", "C1.C1Preview.Export.C1dOptionsForm", false, true, false),
        new C1.Win.C1Preview.ExporterOptions("C1dbExportProvider", "C1.C1Preview.Export.C1dOptionsForm", false, true, false),
        new C1.Win.C1Preview.ExporterOptions("C1mdxExportProvider", "C1.C1Preview.Export.C1mdxOptionsForm", false, true, false),
        new C1.Win.C1Preview.ExporterOptions("ReportHTMLExportProvider", "C1.C1Preview.Export.ReportHtmlOptionsForm", false, true, true),
        new C1.Win.C1Preview.ExporterOptions("ReportRTFExportProvider", "C1.C1Preview.Export.ReportRtfOptionsForm", false, true, true),
        new C1.Win.C1Preview.ExporterOptions("ReportTextExportProvider", "C1.C1Preview.Export.ReportTextOptionsForm", false, true, true),
        new C1.Win.C1Preview.ExporterOptions("ReportMetafileExportProvider", "C1.C1Preview.Export.DefaultExportOptionsForm", false, true, true),
        new C1.Win.C1Preview.ExporterOptions("ReportExcelExportProvider", "C1.C1Preview.Export.DefaultExportOptionsForm", false, true, true),
        new C1.Win.C1Preview.ExporterOptions("ReportOpenXmlExportProvider", "C1.C1Preview.Export.DefaultExportOptionsForm", false, true, true)};
            resources.ApplyResources(this.c1PrintPreviewControl1.PreviewThumbnailView, "c1PrintPreviewControl1.ThumbnailView");
            this.c1PrintPreviewControl1.ToolBars.File.Open.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.File.Open.Image")));
            this.c1PrintPreviewControl1.ToolBars.File.Open.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("c1PrintPreviewControl1.ToolBars.File.Open.ImageTransparentColor")));
            this.c1PrintPreviewControl1.ToolBars.File.Open.Name = "btnFileOpen";
            this.c1PrintPreviewControl1.ToolBars.File.Open.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.File.Open.Size")));
            this.c1PrintPreviewControl1.ToolBars.File.Open.Tag = "C1PreviewActionEnum.FileOpen";
            this.c1PrintPreviewControl1.ToolBars.File.Open.ToolTipText = resources.GetString("c1PrintPreviewControl1.ToolBars.File.Open.ToolTipText");
            this.c1PrintPreviewControl1.ToolBars.File.Open.Visible = ((bool)(resources.GetObject("c1PrintPreviewControl1.ToolBars.File.Open.Visible")));
            this.c1PrintPreviewControl1.ToolBars.File.PageSetup.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.File.PageSetup.Image")));
            this.c1PrintPreviewControl1.ToolBars.File.PageSetup.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("c1PrintPreviewControl1.ToolBars.File.PageSetup.ImageTransparentColor")));
            this.c1PrintPreviewControl1.ToolBars.File.PageSetup.Name = "btnPageSetup";
            this.c1PrintPreviewControl1.ToolBars.File.PageSetup.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.File.PageSetup.Size")));
            this.c1PrintPreviewControl1.ToolBars.File.PageSetup.Tag = "C1PreviewActionEnum.PageSetup";
            this.c1PrintPreviewControl1.ToolBars.File.PageSetup.ToolTipText = resources.GetString("c1PrintPreviewControl1.ToolBars.File.PageSetup.ToolTipText");
            this.c1PrintPreviewControl1.ToolBars.File.Print.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.File.Print.Image")));
            this.c1PrintPreviewControl1.ToolBars.File.Print.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("c1PrintPreviewControl1.ToolBars.File.Print.ImageTransparentColor")));
            this.c1PrintPreviewControl1.ToolBars.File.Print.Name = "btnPrint";
            this.c1PrintPreviewControl1.ToolBars.File.Print.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.File.Print.Size")));
            this.c1PrintPreviewControl1.ToolBars.File.Print.Tag = "C1PreviewActionEnum.Print";
            this.c1PrintPreviewControl1.ToolBars.File.Print.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("c1PrintPreviewControl1.ToolBars.File.Print.TextImageRelation")));
            this.c1PrintPreviewControl1.ToolBars.File.Print.ToolTipText = resources.GetString("c1PrintPreviewControl1.ToolBars.File.Print.ToolTipText");
            this.c1PrintPreviewControl1.ToolBars.File.Reflow.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.File.Reflow.Image")));
            this.c1PrintPreviewControl1.ToolBars.File.Reflow.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("c1PrintPreviewControl1.ToolBars.File.Reflow.ImageTransparentColor")));
            this.c1PrintPreviewControl1.ToolBars.File.Reflow.Name = "btnReflow";
            this.c1PrintPreviewControl1.ToolBars.File.Reflow.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.File.Reflow.Size")));
            this.c1PrintPreviewControl1.ToolBars.File.Reflow.Tag = "C1PreviewActionEnum.Reflow";
            this.c1PrintPreviewControl1.ToolBars.File.Reflow.ToolTipText = resources.GetString("c1PrintPreviewControl1.ToolBars.File.Reflow.ToolTipText");
            this.c1PrintPreviewControl1.ToolBars.File.Save.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.File.Save.Image")));
            this.c1PrintPreviewControl1.ToolBars.File.Save.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("c1PrintPreviewControl1.ToolBars.File.Save.ImageTransparentColor")));
            this.c1PrintPreviewControl1.ToolBars.File.Save.Name = "btnFileSave";
            this.c1PrintPreviewControl1.ToolBars.File.Save.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.File.Save.Size")));
            this.c1PrintPreviewControl1.ToolBars.File.Save.Tag = "C1PreviewActionEnum.FileSave";
            this.c1PrintPreviewControl1.ToolBars.File.Save.ToolTipText = resources.GetString("c1PrintPreviewControl1.ToolBars.File.Save.ToolTipText");
            this.c1PrintPreviewControl1.ToolBars.Navigation.GoFirst.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Navigation.GoFirst.Image")));
            this.c1PrintPreviewControl1.ToolBars.Navigation.GoFirst.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Navigation.GoFirst.ImageTransparentColor")));
            this.c1PrintPreviewControl1.ToolBars.Navigation.GoFirst.Name = "btnGoFirst";
            this.c1PrintPreviewControl1.ToolBars.Navigation.GoFirst.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Navigation.GoFirst.Size")));
            this.c1PrintPreviewControl1.ToolBars.Navigation.GoFirst.Tag = "C1PreviewActionEnum.GoFirst";
            this.c1PrintPreviewControl1.ToolBars.Navigation.GoFirst.ToolTipText = resources.GetString("c1PrintPreviewControl1.ToolBars.Navigation.GoFirst.ToolTipText");
            this.c1PrintPreviewControl1.ToolBars.Navigation.GoLast.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Navigation.GoLast.Image")));
            this.c1PrintPreviewControl1.ToolBars.Navigation.GoLast.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Navigation.GoLast.ImageTransparentColor")));
            this.c1PrintPreviewControl1.ToolBars.Navigation.GoLast.Name = "btnGoLast";
            this.c1PrintPreviewControl1.ToolBars.Navigation.GoLast.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Navigation.GoLast.Size")));
            this.c1PrintPreviewControl1.ToolBars.Navigation.GoLast.Tag = "C1PreviewActionEnum.GoLast";
            this.c1PrintPreviewControl1.ToolBars.Navigation.GoLast.ToolTipText = resources.GetString("c1PrintPreviewControl1.ToolBars.Navigation.GoLast.ToolTipText");
            this.c1PrintPreviewControl1.ToolBars.Navigation.GoNext.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Navigation.GoNext.Image")));
            this.c1PrintPreviewControl1.ToolBars.Navigation.GoNext.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Navigation.GoNext.ImageTransparentColor")));
            this.c1PrintPreviewControl1.ToolBars.Navigation.GoNext.Name = "btnGoNext";
            this.c1PrintPreviewControl1.ToolBars.Navigation.GoNext.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Navigation.GoNext.Size")));
            this.c1PrintPreviewControl1.ToolBars.Navigation.GoNext.Tag = "C1PreviewActionEnum.GoNext";
            this.c1PrintPreviewControl1.ToolBars.Navigation.GoNext.ToolTipText = resources.GetString("c1PrintPreviewControl1.ToolBars.Navigation.GoNext.ToolTipText");
            this.c1PrintPreviewControl1.ToolBars.Navigation.GoPrev.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Navigation.GoPrev.Image")));
            this.c1PrintPreviewControl1.ToolBars.Navigation.GoPrev.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Navigation.GoPrev.ImageTransparentColor")));
            this.c1PrintPreviewControl1.ToolBars.Navigation.GoPrev.Name = "btnGoPrev";
            this.c1PrintPreviewControl1.ToolBars.Navigation.GoPrev.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Navigation.GoPrev.Size")));
            this.c1PrintPreviewControl1.ToolBars.Navigation.GoPrev.Tag = "C1PreviewActionEnum.GoPrev";
            this.c1PrintPreviewControl1.ToolBars.Navigation.GoPrev.ToolTipText = resources.GetString("c1PrintPreviewControl1.ToolBars.Navigation.GoPrev.ToolTipText");
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryNext.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Navigation.HistoryNext.Image")));
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryNext.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Navigation.HistoryNext.ImageTransparentColor")));
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryNext.Name = "btnHistoryNext";
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryNext.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Navigation.HistoryNext.Size")));
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryNext.Tag = "C1PreviewActionEnum.HistoryNext";
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryNext.ToolTipText = resources.GetString("c1PrintPreviewControl1.ToolBars.Navigation.HistoryNext.ToolTipText");
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryPrev.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Navigation.HistoryPrev.Image")));
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryPrev.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Navigation.HistoryPrev.ImageTransparentColor")));
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryPrev.Name = "btnHistoryPrev";
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryPrev.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Navigation.HistoryPrev.Size")));
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryPrev.Tag = "C1PreviewActionEnum.HistoryPrev";
            this.c1PrintPreviewControl1.ToolBars.Navigation.HistoryPrev.ToolTipText = resources.GetString("c1PrintPreviewControl1.ToolBars.Navigation.HistoryPrev.ToolTipText");
            this.c1PrintPreviewControl1.ToolBars.Navigation.LblOfPages.Name = "lblOfPages";
            this.c1PrintPreviewControl1.ToolBars.Navigation.LblOfPages.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Navigation.LblOfPages.Size")));
            this.c1PrintPreviewControl1.ToolBars.Navigation.LblOfPages.Tag = "C1PreviewActionEnum.GoPageCount";
            this.c1PrintPreviewControl1.ToolBars.Navigation.LblOfPages.Text = resources.GetString("c1PrintPreviewControl1.ToolBars.Navigation.LblOfPages.Text");
            this.c1PrintPreviewControl1.ToolBars.Navigation.LblPage.Name = "lblPage";
            this.c1PrintPreviewControl1.ToolBars.Navigation.LblPage.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Navigation.LblPage.Size")));
            this.c1PrintPreviewControl1.ToolBars.Navigation.LblPage.Tag = "C1PreviewActionEnum.GoPageLabel";
            this.c1PrintPreviewControl1.ToolBars.Navigation.LblPage.Text = resources.GetString("c1PrintPreviewControl1.ToolBars.Navigation.LblPage.Text");
            this.c1PrintPreviewControl1.ToolBars.Navigation.ToolTipPageNo = null;
            this.c1PrintPreviewControl1.ToolBars.Page.Continuous.Checked = true;
            this.c1PrintPreviewControl1.ToolBars.Page.Continuous.CheckState = System.Windows.Forms.CheckState.Checked;
            this.c1PrintPreviewControl1.ToolBars.Page.Continuous.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Page.Continuous.Image")));
            this.c1PrintPreviewControl1.ToolBars.Page.Continuous.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Page.Continuous.ImageTransparentColor")));
            this.c1PrintPreviewControl1.ToolBars.Page.Continuous.Name = "btnPageContinuous";
            this.c1PrintPreviewControl1.ToolBars.Page.Continuous.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Page.Continuous.Size")));
            this.c1PrintPreviewControl1.ToolBars.Page.Continuous.Tag = "C1PreviewActionEnum.PageContinuous";
            this.c1PrintPreviewControl1.ToolBars.Page.Continuous.ToolTipText = resources.GetString("c1PrintPreviewControl1.ToolBars.Page.Continuous.ToolTipText");
            this.c1PrintPreviewControl1.ToolBars.Page.Facing.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Page.Facing.Image")));
            this.c1PrintPreviewControl1.ToolBars.Page.Facing.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Page.Facing.ImageTransparentColor")));
            this.c1PrintPreviewControl1.ToolBars.Page.Facing.Name = "btnPageFacing";
            this.c1PrintPreviewControl1.ToolBars.Page.Facing.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Page.Facing.Size")));
            this.c1PrintPreviewControl1.ToolBars.Page.Facing.Tag = "C1PreviewActionEnum.PageFacing";
            this.c1PrintPreviewControl1.ToolBars.Page.Facing.ToolTipText = resources.GetString("c1PrintPreviewControl1.ToolBars.Page.Facing.ToolTipText");
            this.c1PrintPreviewControl1.ToolBars.Page.FacingContinuous.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Page.FacingContinuous.Image")));
            this.c1PrintPreviewControl1.ToolBars.Page.FacingContinuous.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Page.FacingContinuous.ImageTransparentColor")));
            this.c1PrintPreviewControl1.ToolBars.Page.FacingContinuous.Name = "btnPageFacingContinuous";
            this.c1PrintPreviewControl1.ToolBars.Page.FacingContinuous.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Page.FacingContinuous.Size")));
            this.c1PrintPreviewControl1.ToolBars.Page.FacingContinuous.Tag = "C1PreviewActionEnum.PageFacingContinuous";
            this.c1PrintPreviewControl1.ToolBars.Page.FacingContinuous.ToolTipText = resources.GetString("c1PrintPreviewControl1.ToolBars.Page.FacingContinuous.ToolTipText");
            this.c1PrintPreviewControl1.ToolBars.Page.Single.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Page.Single.Image")));
            this.c1PrintPreviewControl1.ToolBars.Page.Single.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Page.Single.ImageTransparentColor")));
            this.c1PrintPreviewControl1.ToolBars.Page.Single.Name = "btnPageSingle";
            this.c1PrintPreviewControl1.ToolBars.Page.Single.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Page.Single.Size")));
            this.c1PrintPreviewControl1.ToolBars.Page.Single.Tag = "C1PreviewActionEnum.PageSingle";
            this.c1PrintPreviewControl1.ToolBars.Page.Single.ToolTipText = resources.GetString("c1PrintPreviewControl1.ToolBars.Page.Single.ToolTipText");
            this.c1PrintPreviewControl1.ToolBars.Text.Find.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Text.Find.Image")));
            this.c1PrintPreviewControl1.ToolBars.Text.Find.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Text.Find.ImageTransparentColor")));
            this.c1PrintPreviewControl1.ToolBars.Text.Find.Name = "btnFind";
            this.c1PrintPreviewControl1.ToolBars.Text.Find.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Text.Find.Size")));
            this.c1PrintPreviewControl1.ToolBars.Text.Find.Tag = "C1PreviewActionEnum.Find";
            this.c1PrintPreviewControl1.ToolBars.Text.Find.ToolTipText = resources.GetString("c1PrintPreviewControl1.ToolBars.Text.Find.ToolTipText");
            this.c1PrintPreviewControl1.ToolBars.Text.Hand.Checked = true;
            this.c1PrintPreviewControl1.ToolBars.Text.Hand.CheckState = System.Windows.Forms.CheckState.Checked;
            this.c1PrintPreviewControl1.ToolBars.Text.Hand.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Text.Hand.Image")));
            this.c1PrintPreviewControl1.ToolBars.Text.Hand.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Text.Hand.ImageTransparentColor")));
            this.c1PrintPreviewControl1.ToolBars.Text.Hand.Name = "btnHandTool";
            this.c1PrintPreviewControl1.ToolBars.Text.Hand.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Text.Hand.Size")));
            this.c1PrintPreviewControl1.ToolBars.Text.Hand.Tag = "C1PreviewActionEnum.HandTool";
            this.c1PrintPreviewControl1.ToolBars.Text.Hand.ToolTipText = resources.GetString("c1PrintPreviewControl1.ToolBars.Text.Hand.ToolTipText");
            this.c1PrintPreviewControl1.ToolBars.Text.SelectText.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Text.SelectText.Image")));
            this.c1PrintPreviewControl1.ToolBars.Text.SelectText.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Text.SelectText.ImageTransparentColor")));
            this.c1PrintPreviewControl1.ToolBars.Text.SelectText.Name = "btnSelectTextTool";
            this.c1PrintPreviewControl1.ToolBars.Text.SelectText.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Text.SelectText.Size")));
            this.c1PrintPreviewControl1.ToolBars.Text.SelectText.Tag = "C1PreviewActionEnum.SelectTextTool";
            this.c1PrintPreviewControl1.ToolBars.Text.SelectText.ToolTipText = resources.GetString("c1PrintPreviewControl1.ToolBars.Text.SelectText.ToolTipText");
            this.c1PrintPreviewControl1.ToolBars.Text.ToolStrip.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Text.ToolStrip.Dock")));
            this.c1PrintPreviewControl1.ToolBars.Text.ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.c1PrintPreviewControl1.ToolBars.Text.Hand,
            this.c1PrintPreviewControl1.ToolBars.Text.SelectText,
            this.c1PrintPreviewControl1.ToolBars.Text.Find});
            this.c1PrintPreviewControl1.ToolBars.Text.ToolStrip.Location = ((System.Drawing.Point)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Text.ToolStrip.Location")));
            this.c1PrintPreviewControl1.ToolBars.Text.ToolStrip.Name = "textStrip";
            this.c1PrintPreviewControl1.ToolBars.Text.ToolStrip.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Text.ToolStrip.Size")));
            this.c1PrintPreviewControl1.ToolBars.Text.ToolStrip.TabIndex = ((int)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Text.ToolStrip.TabIndex")));
            this.c1PrintPreviewControl1.ToolBars.Zoom.ToolTipZoomFactor = null;
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Zoom.ZoomIn.Image")));
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomIn.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Zoom.ZoomIn.ImageTransparentColor")));
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomIn.Name = "btnZoomIn";
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomIn.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Zoom.ZoomIn.Size")));
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomIn.Tag = "C1PreviewActionEnum.ZoomIn";
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomIn.ToolTipText = resources.GetString("c1PrintPreviewControl1.ToolBars.Zoom.ZoomIn.ToolTipText");
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomInTool.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Zoom.ZoomInTool.Image")));
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomInTool.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Zoom.ZoomInTool.ImageTransparentColor")));
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomInTool.Name = "itemZoomInTool";
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomInTool.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Zoom.ZoomInTool.Size")));
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomInTool.Tag = "C1PreviewActionEnum.ZoomInTool";
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomInTool.Text = resources.GetString("c1PrintPreviewControl1.ToolBars.Zoom.ZoomInTool.Text");
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomInTool.ToolTipText = resources.GetString("c1PrintPreviewControl1.ToolBars.Zoom.ZoomInTool.ToolTipText");
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Zoom.ZoomOut.Image")));
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomOut.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Zoom.ZoomOut.ImageTransparentColor")));
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomOut.Name = "btnZoomOut";
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomOut.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Zoom.ZoomOut.Size")));
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomOut.Tag = "C1PreviewActionEnum.ZoomOut";
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomOut.ToolTipText = resources.GetString("c1PrintPreviewControl1.ToolBars.Zoom.ZoomOut.ToolTipText");
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomOutTool.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Zoom.ZoomOutTool.Image")));
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomOutTool.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Zoom.ZoomOutTool.ImageTransparentColor")));
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomOutTool.Name = "itemZoomOutTool";
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomOutTool.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Zoom.ZoomOutTool.Size")));
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomOutTool.Tag = "C1PreviewActionEnum.ZoomOutTool";
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomOutTool.Text = resources.GetString("c1PrintPreviewControl1.ToolBars.Zoom.ZoomOutTool.Text");
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomOutTool.ToolTipText = resources.GetString("c1PrintPreviewControl1.ToolBars.Zoom.ZoomOutTool.ToolTipText");
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomTool.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomInTool,
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomOutTool});
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomTool.Image = ((System.Drawing.Image)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Zoom.ZoomTool.Image")));
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomTool.ImageTransparentColor = ((System.Drawing.Color)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Zoom.ZoomTool.ImageTransparentColor")));
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomTool.Name = "btnZoomTool";
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomTool.Size = ((System.Drawing.Size)(resources.GetObject("c1PrintPreviewControl1.ToolBars.Zoom.ZoomTool.Size")));
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomTool.Tag = "C1PreviewActionEnum.ZoomInTool";
            this.c1PrintPreviewControl1.ToolBars.Zoom.ZoomTool.ToolTipText = resources.GetString("c1PrintPreviewControl1.ToolBars.Zoom.ZoomTool.ToolTipText");
            this.document.PageLayouts.Default.PageSettings = new C1.C1Preview.C1PageSettings(false, ((System.Drawing.Printing.PaperKind)(System.Drawing.Printing.PaperKind.A4)), false, "1.5cm", "1.5cm", "1.5cm", "1.5cm", ((System.Drawing.Printing.PaperSourceKind)(System.Drawing.Printing.PaperSourceKind.FormSource)), 15, null, ((System.Drawing.Printing.PrinterResolutionKind)(System.Drawing.Printing.PrinterResolutionKind.Custom)), 600, 600);
    
            resources.ApplyResources(this, "$this");
            this.Name = "FrmShowReport";
            ((System.ComponentModel.ISupportInitialize)(this.c1PrintPreviewControl1.PreviewPane)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1PrintPreviewControl1)).EndInit();
            this.c1PrintPreviewControl1.ResumeLayout(false);
            this.c1PrintPreviewControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.document)).EndInit();
            this.ResumeLayout(false);

        }
    }
}

/*
 * Shows a network of nodes, links and Einzeleinleiter elements, plus background and
 * Regenrasterbild images, in a Northwoods GoView. The SQL for the elements comes from the current
 * mode's XML configuration, and the results go into four named layers. ShowNetzansicht is the
 * entry point. A full redraw reads the database, moves real coordinates into a small positive
 * range with ConvertRealCoord2FakeCoord, and then sets the zoom. A lighter call only reattaches
 * menu handlers and tooltips to the layers that already exist. Zoom states go on a back stack and
 * a forward stack so the toolbar methods can step through them. The view also switches between
 * zoom, pan and default tools, brings back a tool suspended by a right click, counts node and link
 * colors for selection by color, and passes the Längsschnitt interface calls on to DiagramNode,
 * DiagramLink and the shared ViewerManager state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Evdania.Gui.Controls;
using Northwoods.Go;
using System.Xml;
using Evdania.Extran.Database;
using Evdania.Gui.Forms;

namespace Evdania.Viewer.Core
{
    /// <summary>
    /// The view implements INetzelementAuswahlNachFarbe through SetElementauswahlNachFarbe and the
    /// color counters, and IEvdaniaLaengsschnittNetzansicht through the members in the
    /// ILaengsschnittNetzansicht region.
    /// </summary>
    public class NetzansichtView : Northwoods.Go.GoView, INetzelementAuswahlNachFarbe, IEvdaniaLaengsschnittNetzansicht
    {
        /// <summary>
        /// These identifiers are written to GoLayer.Identifier when ShowNetzansicht creates the
        /// layers, and compared again in its refresh branch to find the same layers. Both places
        /// must use these constants, or the refresh leaves the layer fields pointing at old layers.
        /// </summary>
        private const string STR_LayerIdentKnoten = "Knotenlayer";
        private const string STR_LayerIdentKanten = "Kantenlayer";
        private const string STR_LayerIdentEEL = "EELlayer";
        private const string STR_LayerHintergrundbild = "HintergrundLayer";
        /// <summary>
        /// Filled from resources in InitializeComponent and set as the view's ImageList. It is also
        /// handed to every DiagramEel built in ShowNetzansicht, so the constructor must have run
        /// InitializeComponent before any network is read.
        /// </summary>
        private ImageList imageListEinzeleinleiterIcons;
        /// <summary>
        /// Container that owns the image list created in InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Hauptformular. Wird für das InputBinding benötigt.
        /// </summary>
        public Form CurrentForm { get; set; }
        /// <summary>
        /// SetToolZooming replaces this with a new instance on every real switch, while toolPan is
        /// created once and then reused.
        /// </summary>
        private NetzansichtToolZooming toolZoomer = null;
        private NetzansichtToolPanning toolPan = null;
        /// <summary>
        /// Stored and returned only through ViewToolStartedEvent. Subscribers set it from outside;
        /// this class does not build it.
        /// </summary>
        private ViewToolEvent viewToolStartedEvt;
        private ViewToolEvent viewToolStoppedEvt;
        /// <summary>
        /// Enthält den Verweis, ob der zum Anzeigezeitpunkt gültige 
        /// Netzansichts-Tool eine der 'eigentlichen' Netzansichts-Tools ist.
        /// Diese Tools werden in der Anwendung an unterschiedlichen Stellen
        /// (zumindest in der Viewer-Anwendung) mehrfach instanziiert.
        /// </summary>
        internal ENetzansichtTool currentNetzansichtTool = ENetzansichtTool.Default;
        /// <summary>
        /// Divisor applied to every converted coordinate. A full read in ShowNetzansicht sets it to
        /// at least 1, so the converted extent stays within 32000 units per axis. It is 0 until the
        /// first full read, so KorrigiereBildKoordinate and ConvertRealCoord2FakeCoord depend on
        /// that read having run.
        /// </summary>
        private float korrekturSkalierung = 0;

        /// <summary>
        /// Enthält das Werkzeug, das durch einen Rechtsklick in den Hintergrund
        /// vorübergehend ausgesetzt wurde.
        /// </summary>
        internal ESuspendedViewTool suspendedNetzansichtTool = ESuspendedViewTool.None;

        /// <summary>
        /// Liefert ein Ereignis, wenn ein View-Tool gestartet wird.
        /// </summary>
        public ViewToolEvent ViewToolStartedEvent
        {
            get
            {
                return this.viewToolStartedEvt;
            }
            set
            {
                this.viewToolStartedEvt = value;
            }
        }

        /// <summary>
        /// Liefert ein Ereignis, wenn ein View-Tool gestoppt wird.
        /// </summary>
        public ViewToolEvent ViewToolStoppedEvent
        {
            get
            {
                return this.viewToolStoppedEvt;
            }
            set
            {
                this.viewToolStoppedEvt = value;
            }
        }

        /// <summary>
        /// Stack, der zur Verwaltung der Zoom-Skalenverläufe benutzt wird
        /// </summary>
        private Stack<DocumentPositionSize> zoomVerlauf;
        /// <summary>
        /// Stack, der zur Verwaltung der Zoom-Skalenverläufe benutzt wird
        /// </summary>
        private Stack<DocumentPositionSize> zoomVerlaufVorwaerts;

        /// <summary>
        /// The top of zoomVerlauf is always the state currently shown, because
        /// RememberZoomScaleStatus pushes after every change. With one entry there is nothing to go
        /// back to, so Count &lt;= 1 counts as empty.
        /// </summary>
        public Boolean IsZoomSkaleVerlaufLeer
        {
            get
            {
                return ((zoomVerlauf == null) || (zoomVerlauf.Count <= 1));
            }
        }

        /// <summary>
        /// The forward stack only holds states popped by SetLastZoomScaleStatus, so any entry at
        /// all means the user can step forward again.
        /// </summary>
        public Boolean IsZoomSkaleVerlaufVorwaertsLeer
        {
            get { return ((zoomVerlaufVorwaerts == null) || (zoomVerlaufVorwaerts.Count <= 0)); }
        }

        /// <summary>
        /// Invoked with null EventArgs after InitNetzansichtView and after every push in
        /// RememberZoomScaleStatus, so listeners can re-read IsZoomSkaleVerlaufLeer and
        /// IsZoomSkaleVerlaufVorwaertsLeer.
        /// </summary>
        private EventHandler listeZoomVerlaufChanged;
        public EventHandler ListeZoomVerlaufChanged
        {
            get
            {
                return this.listeZoomVerlaufChanged;
            }
            set
            {
                this.listeZoomVerlaufChanged = value;
            }
        }
        /// <summary>
        /// Systemfarben der Knoten
        /// </summary>
        private Dictionary<Color, int> listeFarbenKnoten;
        /// <summary>
        /// SystemColor entspricht der von .NET zur Verfügung gestellten
        /// Farbe.
        /// </summary>
        public List<Color> ListeFarbenKnoten
        {
            // Returns a new list of the distinct node colors currently counted. The dictionary is
            // created only by a full redraw in ShowNetzansicht, so this needs such a redraw to
            // have happened first.
            get { return listeFarbenKnoten.Keys.ToList(); }
        }
        /// <summary>
        /// Systemfarben der Kanten
        /// </summary>
        private Dictionary<Color, int> listeFarbenKanten;
        /// <summary>
        /// SystemColor entspricht der von .NET zur Verfügung gestellten
        /// Farbe.
        /// </summary>
        public List<Color> ListeFarbenKanten
        {
            // Same as ListeFarbenKnoten, for link pen colors counted through InfoFarbeErhalten and
            // InfoFarbeAufgegeben.
            get { return listeFarbenKanten.Keys.ToList(); }
        }

        /// <summary>
        /// Set by ReadNetzansichtsEinstellungen in the constructor and again on every full redraw.
        /// That method falls back to defaults, so it is never null after construction.
        /// </summary>
        private ProduktabhaengigeEinstellung einstellungen;
        public ProduktabhaengigeEinstellung Einstellungen
        {
            get { return einstellungen; }
        }

        /// <summary>
        /// The four layer fields are assigned when a full read creates the layers, and rebound by
        /// identifier in the refresh branch of ShowNetzansicht. They stay null until then, which is
        /// why the visibility helpers check them.
        /// </summary>
        private Northwoods.Go.GoLayer linkLayer;
        private Northwoods.Go.GoLayer schachtLayer;
        private Northwoods.Go.GoLayer layerHintergrundbild;
        private Northwoods.Go.GoLayer layerEinzeleinleiter;
        /// <summary>
        /// The label flags survive redraws. ShowNetzansicht applies them to newly created labels
        /// through the two Set...LabelVisibility calls at its end.
        /// </summary>
        private bool knotenlabelsVisible = false;
        private bool kantenlabelsVisible = false;

        /// <summary>
        /// The setter only walks the layer when the value really changes, so setting the same value
        /// again costs nothing.
        /// </summary>
        public bool KnotenLabelsVisible
        {
            get
            {
                return knotenlabelsVisible;
            }
            set
            {
                if (knotenlabelsVisible != value)
                {
                    knotenlabelsVisible = value;
                    SetKnotenLabelVisibility();
                }
            }
        }

        /// <summary>
        /// Same pattern as KnotenLabelsVisible, for the mid labels of links.
        /// </summary>
        public bool KantenLabelsVisible
        {
            get
            {
                return kantenlabelsVisible;
            }
            set
            {
                if (kantenlabelsVisible != value)
                {
                    kantenlabelsVisible = value;
                    SetKantenLabelVisibility();
                }
            }
        }

        /// <summary>
        /// Walks only schachtLayer, where ShowNetzansicht places the DiagramNode objects, and
        /// toggles each node's Label. Before the first read the layer is null and nothing happens.
        /// </summary>
        private void SetKnotenLabelVisibility()
        {
            if (this.schachtLayer != null)
            {
                foreach (GoObject netzObj in this.schachtLayer)
                {
                    if (netzObj is GoNode && (netzObj as GoNode).Label != null)
                    {
                        ((netzObj as GoNode).Label as GoObject).Visible = knotenlabelsVisible;
                    }
                }
            }
        }

        /// <summary>
        /// Walks linkLayer and toggles each GoLabeledLink's MidLabel. During the full read this
        /// MidLabel is the italic gray short-name text.
        /// </summary>
        private void SetKantenLabelVisibility()
        {
            if (this.linkLayer != null)
            {
                foreach (GoObject netzObj in this.linkLayer)
                {
                    if (netzObj is GoLabeledLink && (netzObj as GoLabeledLink).MidLabel != null)
                    {
                        (netzObj as GoLabeledLink).MidLabel.Visible = kantenlabelsVisible;
                    }
                }
            }
        }

        /// <summary>
        /// The requested flag is stored on the current database first. If there are no background
        /// images (null or empty list), the flag is forced back to false whatever was requested.
        /// For example, calling this with true on a database without images leaves
        /// HintergrundbildVisible false.
        /// </summary>
        public void SetHintergrundbildVisible(bool visible)
        {
            ViewerManager.Manager.AktuelleDatenbank.HintergrundbildVisible = visible;
            if (ViewerManager.Manager.AktuelleDatenbank.ListeHintergrundbild != null && ViewerManager.Manager.AktuelleDatenbank.ListeHintergrundbild.Any())
            {
                foreach (DiagramBild bild in ViewerManager.Manager.AktuelleDatenbank.ListeHintergrundbild)
                {
                    bild.Visible = visible;
                }
            }
            else
            {
                ViewerManager.Manager.AktuelleDatenbank.HintergrundbildVisible = false;
            }
        }

        /// <summary>
        /// Same rule as SetHintergrundbildVisible, applied to the Regenrasterbild list and its own
        /// flag on the current database.
        /// </summary>
        public void SetRegenrasterbildVisible(bool visible)
        {
            ViewerManager.Manager.AktuelleDatenbank.RegenrasterbildVisible = visible;
            if (ViewerManager.Manager.AktuelleDatenbank.ListeRegenrasterbild != null && ViewerManager.Manager.AktuelleDatenbank.ListeRegenrasterbild.Any())
            {
                foreach (DiagramBild bild in ViewerManager.Manager.AktuelleDatenbank.ListeRegenrasterbild)
                {
                    bild.Visible = visible;
                }
            }
            else
            {
                ViewerManager.Manager.AktuelleDatenbank.RegenrasterbildVisible = false;
            }
        }

        /// <summary>
        /// The flag is stored even when the layer does not exist yet. Each DiagramEel's label is
        /// hidden whichever value is passed, so only the icons change visibility.
        /// </summary>
        public void SetEinzeleinleiterVisible(bool visible)
        {
            ViewerManager.Manager.AktuelleDatenbank.EinzeleinleiterVisible = visible;
            if (this.layerEinzeleinleiter != null)
            {
                foreach (GoObject netzObj in this.layerEinzeleinleiter)
                {
                    if (netzObj is DiagramEel)
                    {
                        netzObj.Visible = visible;
                        ((netzObj as DiagramEel).Label as GoObject).Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Achtung! Diese Membervariable sollte nur genau an einer Stelle - der einzigen Stelle im
        /// Lesedurchlauf, bei der es möglich ist dass Knoten oder Kante wirklich mal auf 0/0 liegt - auf 
        /// false gesetzt werden.
        /// Ansonsten bleibt dieser Member standardmäßig true!
        /// Grund: Während der Syncronisierung, nach der Durchführung von signifikanten aber im
        /// Sinne des gesamten Datensatzes nicht ausschlaggebenden Veränderungen, kann es temporär
        /// dazu kommen dass ein Netzelement auf 0/0 'zurückgsetzt'. Da diese Art Veränderung nicht im eigentlichen
        /// Sinne wirkt bin ich zum Entschluss gekommen dass der ganze Systempart einfach robuster dargestellt
        /// werden soll wenn eben diese Bedingung immer auf true ist.
        /// </summary>
        private bool koordinaten0Ignoriert = true;
        /// <summary>
        /// In ShowNetzansicht, a true value hides nodes and Einzeleinleiter with an x or y of
        /// exactly 0 and leaves them out of the bounds. A true value also rejects Einzeleinleiter
        /// that lie too far below the node bounds.
        /// </summary>
        public bool Koordinaten0Ignoriert
        {
            get { return koordinaten0Ignoriert; }
            set
            {
                if (koordinaten0Ignoriert != value)
                {
                    koordinaten0Ignoriert = value;
                }
            }
        }

        /// <summary>
        /// Recomputed on every ShowNetzansicht call that gets past the configuration checks. It is
        /// true when the configuration has an Einfaerben entry under Kanten or Knoten.
        /// </summary>
        private bool hatEinfaerben = false;
        public bool HatEinfaerben
        {
            get { return hatEinfaerben; }
            set { hatEinfaerben = value; }
        }

        /// <summary>
        /// Bounding box of the accepted real coordinates. It is reset to these sentinels on each
        /// full redraw, and any side still at a sentinel after reading becomes 0. minX and maxY are
        /// the origin for ConvertRealCoord2FakeCoord.
        /// </summary>
        private double minX = double.MaxValue;
        private double minY = double.MaxValue;
        private double maxX = double.MinValue;
        private double maxY = double.MinValue;

        /// <summary>
        /// Standard-Konstruktor
        /// </summary>
        public NetzansichtView()
        {
            // InitializeComponent has to come first so the Einzeleinleiter image list exists.
            // Reading the settings next makes Einstellungen non-null before ShowNetzansicht uses
            // its TextHeight.
            this.InitializeComponent();
            this.ReadNetzansichtsEinstellungen();
        }

        /// <summary>
        /// Intialisiert das View-Control
        /// </summary>
        /// <param name="resetZoomScaleLists">Reset of ZoomScale-Lists?</param>
        public void InitNetzansichtView(bool resetZoomScaleLists)
        {
            // Only the back stack is replaced here; the forward stack is left as it is. Listeners
            // are notified even when nothing was reset. RememberZoomScaleStatus dereferences
            // zoomVerlauf, so this must have run with true before the first zoom is recorded.
            if (resetZoomScaleLists)
            {
                this.zoomVerlauf = new Stack<DocumentPositionSize>();
            }
            if (this.listeZoomVerlaufChanged != null) { this.listeZoomVerlaufChanged(this, null); }
        }

        /// <summary>
        /// While a GoToolRubberBanding tool is active and the manager's zoom mode is on, the move
        /// switches to NetzansichtToolZooming instead of reaching the base handler. Once that tool
        /// is active, or zoom mode is off, moves go through normally.
        /// </summary>
        public override void DoMouseMove()
        {
            if ((this.Tool) is GoToolRubberBanding)
            {
                if (ViewerManager.Manager.IsZoomToolOn && !((this.Tool) is NetzansichtToolZooming))
                {
                    this.SetToolZooming();
                }
                else
                {
                    base.DoMouseMove();
                }
            }
            else
            {
                base.DoMouseMove();
            }
        }

        /// <summary>
        /// Setzt das Werkzeug 'Ziehen (Rubberband)' und erzeugt ein mit dem Werkzeug 
        /// konformes neues Cursor-Objekt
        /// </summary>
        public void SetToolZooming()
        {
            // Returns early when the zoom tool is already active, so repeated calls from
            // OnMouseMove do not recreate it.
            if (this.Tool == this.toolZoomer)
            {
                return;
            }

            // Modal is set only when the previous tool is not rubber banding. When DoMouseMove
            // switches over from a rubber-band tool, Modal is left as the new instance sets it.
            this.toolZoomer = new NetzansichtToolZooming(this);
            if (!(this.Tool is GoToolRubberBanding))
            {
                this.toolZoomer.Modal = true;
            }

            this.Tool = this.toolZoomer;
            // Clearing the suspended tool keeps OnMouseUp and DoObjectEnterLeave from switching
            // tools again once a tool has been chosen.
            this.currentNetzansichtTool = ENetzansichtTool.RubberbandZoom;
            this.suspendedNetzansichtTool = ESuspendedViewTool.None;
        }

        /// <summary>
        /// Setzt das Werkzeug 'Pan' und erzeugt ein mit dem Werkzeug konformes
        /// neues Cursor-Objekt
        /// </summary>
        public void SetToolPan()
        {
            // Returns early when panning is already active. Otherwise it reuses the single panning
            // instance, creating it on first use.
            if (this.Tool == this.toolPan)
            {
                return;
            }

            if (this.toolPan == null)
            {
                this.toolPan = new NetzansichtToolPanning(this);
            }

            this.Tool = this.toolPan;
            this.currentNetzansichtTool = ENetzansichtTool.Pan;
            this.suspendedNetzansichtTool = ESuspendedViewTool.None;
        }

        /// <summary>
        /// Setzt das Werkzeug und Cursorobjekt zurück in den Standard
        /// </summary>
        public void SetToolDefault()
        {
            // Returns to the view's DefaultTool and records Default, so OnMouseMove stops forcing
            // the pan or zoom tool back.
            if (this.Tool == this.DefaultTool)
            {
                return;
            }

            this.Tool = this.DefaultTool;
            this.currentNetzansichtTool = ENetzansichtTool.Default;
            this.suspendedNetzansichtTool = ESuspendedViewTool.None;
        }

        #region Zoom-Methoden für Toolbar

        /// <summary>
        /// Erhöht den Floor-Factor um 1/0,9 %.
        /// Änderung um 1/0,9 % ist gleich dem reziproken Wert der Änderung in der vorherigen "Zoom Out" Operation.
        /// Die Erhöhung bezieht sich auf den Mittelpunkt der Zeichenfläche
        /// </summary>
        public void ExecuteZoomIn()
        {
            // Divides the scale by 0.9; the *100/100 leaves the value as it is. From DocScale 1.0
            // this gives about 1.111, and ExecuteZoomOut then brings it back to 1.0. The view's
            // center pixel, converted to document coordinates, is the fixed point, so the middle
            // of the screen stays in place.
            float scaleMin = (float)((this.DocScale / 0.9f) * 100 / 100);
            this.RescaleWithCenter(scaleMin, this.ConvertViewToDoc(new Point((int)(base.Size.Width / 2.0f), (int)(base.Size.Height / 2.0f))));
            // Recorded as a new state, so the forward stack is cleared. A scale clamped by
            // LimitDocScale that does not change is filtered out as a duplicate.
            this.RememberZoomScaleStatus(true);
        }

        /// <summary>
        ///Verringert den Floor-Factor um 0,9 %.
        ///Veränderung ist gleich dem reziproken Wert der Änderung in der vorherigen "Zoom In" Operation.
        ///Die Erhöhung bezieht sich auf den Mittelpunkt der Zeichenfläche
        /// </summary>
        public void ExecuteZoomOut()
        {
            // Multiplies by 0.9, for example 1.0 to 0.9, again around the view's center. It is
            // recorded the same way as ExecuteZoomIn.
            float scaleMin = (float)((this.DocScale * 0.9f) * 100 / 100);
            this.RescaleWithCenter(scaleMin, this.ConvertViewToDoc(new Point((int)(base.Size.Width / 2.0f), (int)(base.Size.Height / 2.0f))));
            this.RememberZoomScaleStatus(true);
        }

        /// <summary>
        /// Zoomt die gerade angezeigt Sicht auf das Hintergrundbild-Gesamtbild oder bei nicht Vorhandensein von Hintergrundbild auf
        /// die Netzgesamtansicht.
        /// </summary>
        public void ExecuteZoomToFit()
        {
            // The bounds are computed before RescaleToFit so the fit uses the current contents,
            // and computed again after it. Then, when the fit left a scale of at least 1 and the
            // view is larger than the bounds on both axes, the scale is raised to the smaller
            // ratio. For example, a view of 800x600 and bounds of 400x200 give hw 2 and hh 3, so
            // DocScale becomes 2.
            this.Document.Bounds = this.ComputeDocumentBounds();
            this.RescaleToFit();
            this.Document.Bounds = this.ComputeDocumentBounds();
            if (this.DocScale >= 1.0f)
            {
                if ((base.Size.Width > this.Document.Bounds.Width) && (base.Size.Height > this.Document.Bounds.Height))
                {
                    float hw = (base.Size.Width) / this.Document.Bounds.Width;
                    float hh = (base.Size.Height) / this.Document.Bounds.Height;
                    this.DocScale = Math.Min(hw, hh);
                }
            }
            // Fitting counts as a new state and clears any forward history.
            this.RememberZoomScaleStatus(true);
        }

        /// <summary>
        /// Setzt die Größe auf das Maximum der Einzel-Skalenveränderung,
        /// so dass das gesamte Netz ins Sichtfenster passt.
        /// Siehe auch <see cref="InitNetzansichtView"/> "Zoom to Fit Page" Sonderfall des <see cref="RememberZoomScaleStatus"/>
        /// </summary>
        public override float LimitDocScale(float s)
        {
            // Clamps every requested scale to the range 0.01 to 100. For example, 250 becomes 100,
            // 0.001 becomes 0.01, and 3 stays 3.
            float result = s;

            // Now constrain the new scale factor to be in the range specified by
            // the auto-scroll sub-system or to be within some fraction of
            // either 1.0 or the original initial document scale
            float limitLow = 0.01f;
            float limitHigh = 100f;
            if (s < limitLow)
                result = limitLow;
            if (s > limitHigh)
                result = limitHigh;
            return result;
        }

        /// <summary>
        /// Remembering of zooms scales in the NetzansichtView.
        /// Prevents double storage when neighboring scales are equal.
        /// <see cref="LimitDocScale"/> "Zoom to Fit Page" exception of <see cref="RememberZoomScaleStatus"/> within <see cref="InitNetzansichtView"/>.
        /// </summary>
        /// <param name="isNeuerStatus">Clears the forward-stack in the case of a new zoom status. </param>
        public void RememberZoomScaleStatus(bool isNeuerStatus)
        {
            // When the top entry already has the same position and scale, the method returns
            // before pushing, before clearing the forward stack and before notifying. This avoids
            // stacking the same state twice. zoomVerlauf must already exist (see
            // InitNetzansichtView).
            if (zoomVerlauf.Count > 0)
            {
                DocumentPositionSize docPositSize = zoomVerlauf.Peek();
                if (this.DocPosition.X == docPositSize.DocPosition.X &&
                    this.DocPosition.Y == docPositSize.DocPosition.Y &&
                    this.DocScale == docPositSize.DocScale)
                {
                    return;
                }
            }

            this.zoomVerlauf.Push(new DocumentPositionSize(new PointF(this.DocPosition.X, this.DocPosition.Y), this.DocScale));
            if (isNeuerStatus)
            {
                // A user-made change discards the forward history. Navigation passes false through
                // SetZoomScaleInNetzansicht so stepping back and forward keeps it.
                this.zoomVerlaufVorwaerts = new Stack<DocumentPositionSize>();
            }
            if (this.listeZoomVerlaufChanged != null) { this.listeZoomVerlaufChanged(this, null); }
        }

        /// <summary>
        /// Zurücksetzen einer Zoom- und Ausschnittsveränderung
        /// </summary>
        public void SetLastZoomScaleStatus()
        {
            // The top entry is the current view, so it moves to the forward stack and the next
            // entry is popped and shown. SetZoomScaleInNetzansicht pushes that entry back as the
            // new top. For example, the back stack [A,B,C] with C on top becomes [A,B] with
            // forward [C], and the view shows B. With a single entry the same state is popped,
            // shown and pushed again.
            if (this.zoomVerlauf.Count > 0)
            {
                this.Cursor = Cursors.WaitCursor;
                DocumentPositionSize docPositSize = this.zoomVerlauf.Pop();
                this.zoomVerlaufVorwaerts.Push(docPositSize);
                if (zoomVerlauf.Count > 0)
                {
                    docPositSize = this.zoomVerlauf.Pop();
                }
                this.SetZoomScaleInNetzansicht(docPositSize);
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// NextScaleFactorToolBar Klick
        /// </summary>
        public void SetNextZoomScaleStatus()
        {
            // Pops the newest forward state and shows it. It is pushed onto the back stack through
            // SetZoomScaleInNetzansicht, so [A,B] with forward [C] becomes [A,B,C] with an empty
            // forward stack.
            if (this.zoomVerlaufVorwaerts.Count > 0)
            {
                this.Cursor = Cursors.WaitCursor;
                DocumentPositionSize docPositSize = this.zoomVerlaufVorwaerts.Pop();
                this.SetZoomScaleInNetzansicht(docPositSize);
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Setzen der DocScale und DocPosition in der NetzansichtView.
        /// </summary>
        /// <param name="status">The Forward- </param>
        private void SetZoomScaleInNetzansicht(DocumentPositionSize status)
        {
            // Applies a stored state and records it without clearing the forward stack. If it
            // equals the current top of the back stack, nothing is pushed.
            this.DocScale = status.DocScale;
            this.DocPosition = status.DocPosition;
            this.RememberZoomScaleStatus(false);
        }

        #endregion Zoom-Methoden für Toolbar

        /// <summary>
        /// Überschreiben von Methoden der Basisklasse
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // A right click stores its document-space position. OnMouseUp picks the context-menu
            // object at this point, and OnObjectGotSelection centers its overlap test on it.
            base.OnMouseClick(e);
            if (e.Button == MouseButtons.Right)
            {
                this.isMouseRightDown = true;
                this.mouseCoordDoc = new PointF();
                this.mouseCoordDoc = this.ConvertViewToDoc(new Point(e.X, e.Y));
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Runs the base handling first, then clears the right-button flag that gates
            // OnObjectGotSelection.
            base.OnMouseUp(e);

            if (e.Button == MouseButtons.Right && this.isMouseRightDown)
            {
                this.isMouseRightDown = false;
            }
            // Only acts while a tool is suspended. The object is picked at the stored click point,
            // not at the release point, and a hit GoText stands for its parent element so the
            // element's own menu opens.
            if (e.Button == MouseButtons.Right && this.suspendedNetzansichtTool != ESuspendedViewTool.None)
            {
                GoObject netzObj = this.PickObject(true, true, this.mouseCoordDoc, true);
                if (netzObj != null)
                {
                    if (netzObj is GoText)
                    {
                        netzObj = netzObj.Parent;
                    }

                    // The picked element is added to the current selection before its
                    // type-specific context menu opens at the release position.
                    this.Selection.Add(netzObj);
                    if (netzObj is DiagramLink)
                    {
                        (netzObj as DiagramLink).GetContextMenu(this).Show(this, new System.Drawing.Point(e.X, e.Y));
                    }
                    else if (netzObj is DiagramNode)
                    {
                        (netzObj as DiagramNode).GetContextMenu(this).Show(this, new System.Drawing.Point(e.X, e.Y));
                    }
                    else if (netzObj is DiagramEel)
                    {
                        (netzObj as DiagramEel).GetContextMenu(this).Show(this, new System.Drawing.Point(e.X, e.Y));
                    }
                }
                // After the menu, the suspended tool is restored. SetToolPan and SetToolZooming
                // also reset suspendedNetzansichtTool to None.
                if (this.suspendedNetzansichtTool == ESuspendedViewTool.Pan)
                {
                    SetToolPan();
                }
                else if (this.suspendedNetzansichtTool == ESuspendedViewTool.Zoom)
                {
                    SetToolZooming();
                }
            }
        }

        /// <summary>
        /// Keeps the active tool in line with currentNetzansichtTool. If the base view has put
        /// another tool in place, pan or zoom is set again on the next move. Any other non-default
        /// value falls back to the default tool.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs evt)
        {
            base.OnMouseMove(evt);
            if (this.currentNetzansichtTool == ENetzansichtTool.Pan)
            {
                if (!(this.Tool is Evdania.Viewer.Core.NetzansichtToolPanning))
                {
                    this.SetToolPan();
                }
            }
            else if (this.currentNetzansichtTool == ENetzansichtTool.RubberbandZoom)
            {
                if (!(this.Tool is Evdania.Viewer.Core.NetzansichtToolZooming))
                {
                    this.SetToolZooming();
                }
            }
            else if (this.currentNetzansichtTool != ENetzansichtTool.Default)
            {
                this.SetToolDefault();
            }
        }

        /// <summary>
        /// True from a right click until that button is released; OnObjectGotSelection does nothing
        /// while it is false.
        /// </summary>
        private bool isMouseRightDown = false;
        private PointF mouseCoordDoc;
        /// <summary>
        /// Reentrancy guard. Adding objects to the selection inside OnObjectGotSelection raises
        /// that handler again, and this flag makes the nested calls return at once.
        /// </summary>
        private bool isChangeGoSelectionRunning = false;
        /// <summary>
        /// Wenn mit Rght-Doppelklick in New-Selection-Mode gewechselt wird, 
        /// dann wird in genau diesem Zustand der GoObjectEventArgs aufgerufen.
        /// Dann wurde die Selection aber noch nicht im neuen Selection-Mode erzeugt.
        /// </summary>
        /// <param name="evt"></param>
        protected override void OnObjectGotSelection(GoSelectionEventArgs evt)
        {
            // Only reacts to selections made during a right click. It then extends the selection
            // with same-kind objects that lie on top of the primary selection.
            base.OnObjectGotSelection(evt);
            if (!this.isMouseRightDown)
            {
                return;
            }

            if (this.isChangeGoSelectionRunning == true)
            {
                return;
            }

            // Aufräumen: Die Debug-Rechtecke die bei MouseOver aufgerufen werden.
            List<GoObject> listDebugRectangles = new List<GoObject>();
            // Objects are collected first and removed afterwards, so the top layer is not changed
            // while it is being enumerated.
            foreach (GoObject netzDebugObj in this.Layers.Top)
            {
                if (netzDebugObj is MyDebugGoRectangle)
                {
                    listDebugRectangles.Add(netzDebugObj);
                }
            }
            foreach (GoObject netzDebugObj2 in listDebugRectangles)
            {
                this.Layers.Top.Remove(netzDebugObj2);
            }


            if (this.Selection.Count == 0)
            {
                return;
            }

            // Builds a 4x4 document-unit square centered on the right-click point. It picks up to
            // 999 selectable objects with the SelectableOnlyContained style; with only one hit
            // there is nothing to add.
            float delta = 2;
            RectangleF rectDoc = new RectangleF(new PointF(this.mouseCoordDoc.X - delta, this.mouseCoordDoc.Y - delta),
                new SizeF(2 * delta, 2 * delta));
            IGoCollection xy = this.PickObjectsInRectangle(true, true, rectDoc, GoPickInRectangleStyle.SelectableOnlyContained, null, 999);
            if (xy.Count > 1)
            {
                this.isChangeGoSelectionRunning = true;
                // Achtung: Vereinfachung! Nur im gleiche Layer.
                Type type = this.Selection.Primary.GetType();

                foreach (GoObject goObj in xy)
                {
                    // A candidate counts when it has the primary's exact type, when it is a
                    // labeled link whose SelectionObject has that type, or when it is the parent
                    // of a selected GoText. Anything else is skipped.
                    bool isSelectablePrimaryObj = false;
                    if (goObj.GetType().Equals(type))
                    {
                        isSelectablePrimaryObj = true;
                    }
                    else if (goObj is GoLabeledLink && (goObj as GoLabeledLink).SelectionObject.GetType().Equals(type))
                    {
                        isSelectablePrimaryObj = true;
                    }
                    else if (this.Selection.Primary != null && this.Selection.Primary is GoText && (this.Selection.Primary as GoText).Parent.Equals(goObj))
                    {
                        isSelectablePrimaryObj = true;
                    }

                    if (!isSelectablePrimaryObj)
                    {
                        continue;
                    }
                    // Despite its name, this holds the candidate's bounds area (height times
                    // width). It is the denominator of the overlap ratio below.
                    float goObjWidth = goObj.Bounds.Size.Height * goObj.Bounds.Size.Width;
                    // l, r, t and b form the intersection of the candidate's bounds and the
                    // primary's bounds. Their width and height multiply into the overlap area.
                    float l = Math.Max(goObj.Bounds.Left, this.Selection.Primary.Bounds.Left);
                    float r = Math.Min(goObj.Bounds.Right, this.Selection.Primary.Bounds.Right);
                    float t = Math.Max(goObj.Bounds.Top, this.Selection.Primary.Bounds.Top);
                    float b = Math.Min(goObj.Bounds.Bottom, this.Selection.Primary.Bounds.Bottom);
                    float goObjWidthIntersect = r - l;
                    float goObjHeightIntersect = b - t;
                    float goObjSurfaceIntersectAbs = Math.Abs(goObjHeightIntersect * goObjWidthIntersect);
                    // For example, a 10x10 candidate overlapping the primary by 9x10 gives 90/100
                    // = 0.9 and is added. An overlap of 7x10 gives 0.7 and is skipped.
                    if (goObjSurfaceIntersectAbs / goObjWidth < 0.8f) //über 80% Übereinstimmung muss ein Netzobjekt sich mit dem anderen
                    {
                        //zum Primary-Objekt überlappen, um adoptiert zu werden.
                        continue;
                    }
                    // This Add raises OnObjectGotSelection again, which returns immediately
                    // because isChangeGoSelectionRunning is set.
                    this.Selection.Add(goObj);
                }
                this.isChangeGoSelectionRunning = false;
            }
        }

        /// <summary>
        /// When the pointer leaves every object (to is null) while a tool is suspended, that tool
        /// is restored without waiting for a mouse release.
        /// </summary>
        public override void DoObjectEnterLeave(GoObject from, GoObject to, GoInputEventArgs evt)
        {
            base.DoObjectEnterLeave(from, to, evt);
            if (this.suspendedNetzansichtTool != ESuspendedViewTool.None && to == null)
            {
                if (this.suspendedNetzansichtTool == ESuspendedViewTool.Pan)
                {
                    SetToolPan();
                }
                else if (this.suspendedNetzansichtTool == ESuspendedViewTool.Zoom)
                {
                    SetToolZooming();
                }
            }
        }

        /// <summary>
        /// Any invisible object is not selectable, and a visible non-link object always is. A
        /// visible link also needs both end nodes present and visible, so a link whose end node is
        /// hidden cannot be picked by color selection.
        /// </summary>
        public static bool GetIsSelectable(GoObject netzObj)
        {
            bool result = netzObj.Visible;
            if (netzObj.Visible)
            {
                if (netzObj is GoLabeledLink || netzObj is IGoLink)
                {
                    IGoNode fromNode = null;
                    IGoNode toNode = null;
                    if (netzObj is GoLabeledLink)
                    {
                        fromNode = (netzObj as GoLabeledLink).FromNode;
                        toNode = (netzObj as GoLabeledLink).ToNode;
                    }
                    else if (netzObj is IGoLink)
                    {
                        fromNode = (netzObj as IGoLink).FromNode;
                        toNode = (netzObj as IGoLink).ToNode;
                    }
                    if (fromNode == null || toNode == null)
                    {
                        result = false;
                    }
                    else if (fromNode != null && !fromNode.GoObject.Visible)
                    {
                        result = false;
                    }
                    else if (toNode != null && !toNode.GoObject.Visible)
                    {
                        result = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Double clicks arrive on the child object, a port or the inner link. The parent
        /// DiagramNode, DiagramLink or DiagramEel then opens its info window through its
        /// MenueHandler.
        /// </summary>
        protected override void OnObjectDoubleClicked(GoObjectEventArgs evt)
        {
            base.OnObjectDoubleClicked(evt);

            if (evt.GoObject is GoPort && evt.GoObject.Parent is DiagramNode)
            {
                (evt.GoObject.Parent as DiagramNode).MenueHandler.ShowInfofenster();
            }
            else if (evt.GoObject is GoLink && evt.GoObject.Parent is DiagramLink)
            {
                (evt.GoObject.Parent as DiagramLink).MenueHandler.ShowInfofenster();
            }
            else if (evt.GoObject is GoPort && evt.GoObject.Parent is DiagramEel)
            {
                (evt.GoObject.Parent as DiagramEel).MenueHandler.ShowInfofenster();
            }
        }

        /// <summary>
        /// Picks up to 10 objects under a 1x1 document rectangle at the pointer. Text labels are
        /// mapped to their parent element, so an element can appear twice when both it and its
        /// label are hit.
        /// </summary>
        public override bool DoMouseOver(GoInputEventArgs evt)
        {
            List<IEvdaniaNetzElement> lstDoc = new List<IEvdaniaNetzElement>();
            IGoCollection objLstNetz = this.PickObjectsInRectangle(true, true,
                new RectangleF(new PointF(evt.DocPoint.X, evt.DocPoint.Y),
                new SizeF(1, 1)),
                GoPickInRectangleStyle.AnyContained,
                null, 10);
            foreach (GoObject obj in objLstNetz.Backwards)
            {
                if (obj is IEvdaniaNetzElement)
                {
                    lstDoc.Add(obj as IEvdaniaNetzElement);
                }
                else if (obj is GoText && obj.Parent is IEvdaniaNetzElement)
                {
                    lstDoc.Add(obj.Parent as IEvdaniaNetzElement);
                }
            }
            // With zero or one element under the pointer, the normal tooltip handling of the base
            // view applies.
            if (lstDoc.Count <= 1)
            {
                return base.DoMouseOver(evt);
            }

            // Joins the non-empty tooltips with line breaks. The element that shows the combined
            // text is the last one in the list.
            string strToolTip = "";
            IEvdaniaNetzElement tipObj = null;
            foreach (IEvdaniaNetzElement netzElem in lstDoc)
            {
                string netzElemToolTip = netzElem.GetNetzElementToolTip(this);
                if (!string.IsNullOrEmpty(netzElemToolTip))
                {
                    if (strToolTip.Length > 0)
                    {
                        strToolTip += "\n";
                    }
                    strToolTip += netzElemToolTip;
                }
                tipObj = netzElem;
            }
            if (tipObj != null)
            {
                // The combined text is set only for this one display and replaced with
                // StandardTooltipText right after, so the element's own tooltip is unchanged for
                // later hovers. Returning true marks the hover as handled.
                tipObj.SetNetzElementToolTip(strToolTip);
                this.DoToolTipObject(tipObj);
                tipObj.SetNetzElementToolTip(tipObj.StandardTooltipText);
            }
            return true;
        }

        /// <summary>
        /// Lets the tooltip logic pass an IEvdaniaNetzElement. It casts the element to GoObject for
        /// the base method.
        /// </summary>
        private void DoToolTipObject(IEvdaniaNetzElement netzElem)
        {
            base.DoToolTipObject(netzElem as GoObject);
        }

        /// <summary>
        /// Returns false, without reading anything, when the mode, its config or the document is
        /// missing. When the config has no Netzansicht section, it shows an empty document and also
        /// returns false. isNetzGelesen is set to true as soon as a full read starts, so the
        /// caller's later calls do only the refresh unless they force a redraw.
        /// </summary>
        public bool ShowNetzansicht(GoDocument document, bool erzwingeNeuzeichnen, 
            DarstellungEinstellungen darstellungEinstellungen, ref bool isNetzGelesen, bool returnToLastZoomScaleState, bool keepEELState)
        {
            // A network that was never read cannot be refreshed, so the first call always does a
            // full redraw.
            if (!isNetzGelesen)
            {
                erzwingeNeuzeichnen = true;
            }

            if (erzwingeNeuzeichnen)
            {
                // The color counters and bounds are reset only for a full redraw. The counters are
                // rebuilt through InfoFarbeErhalten as elements take their colors.
                this.listeFarbenKnoten = new Dictionary<System.Drawing.Color, int>();
                this.listeFarbenKanten = new Dictionary<System.Drawing.Color, int>();
                this.minX = double.MaxValue;
                this.minY = double.MaxValue;
                this.maxX = double.MinValue;
                this.maxY = double.MinValue;
            }
            if (ViewerManager.Manager.AktuelleDatenbank.CurrentMode == null || document == null ||
                ViewerManager.Manager.AktuelleDatenbank.CurrentMode.Config == null)
            {
                return false;
            }
            // Lesen der XML-Beschreibung, was wie zu lesen ist aus der Datenbank.
            XmlNode root = ViewerManager.Manager.AktuelleDatenbank.CurrentMode.Config.
                SelectSingleNode("/Viewdefinition/Netzansicht");
            if (root == null)
            {
                // A missing Netzansicht section replaces the shown document with an empty one
                // instead of keeping the old network.
                this.Document = new GoDocument();
                return false;
            }


            this.Document = document;
            if (erzwingeNeuzeichnen)
            {
                // Clearing removes the old layers' contents before new layers are created. The
                // settings are read again so the label font uses the current TextHeight.
                this.Document.Clear();
                this.ReadNetzansichtsEinstellungen();
            }

            // hatEinfaerben is true when either Kanten or Knoten has at least one Einfaerben
            // element.
            if (ViewerManager.Manager.AktuelleDatenbank.CurrentMode.Config.SelectNodes("/Viewdefinition/Netzansicht/Kanten/Einfaerben").Count > 0 ||
                ViewerManager.Manager.AktuelleDatenbank.CurrentMode.Config.SelectNodes("/Viewdefinition/Netzansicht/Knoten/Einfaerben").Count > 0)
            {
                this.hatEinfaerben = true;
            }
            else
            {
                this.hatEinfaerben = false;
            }

            List<XmlNode> listeKnotenDiag = new List<XmlNode>();
            List<XmlNode> listeKantenDiag = new List<XmlNode>();
            Dictionary<int, XmlNode> listeKnotenInfos = new Dictionary<int, XmlNode>();
            Dictionary<int, XmlNode> listeKantenInfos = new Dictionary<int, XmlNode>();
            Dictionary<int, XmlNode> listeEelInfos = new Dictionary<int, XmlNode>();

            if (erzwingeNeuzeichnen)
            {
                string strDoitName = "";
                try
                {
                    //Um zu die Reihenfolge der Zugriffe aktuell zu halten:
                    //1) Lesen der Ausgangsdaten aus der DB/Config-Datei
                    //2) Anschließend sofortige Erzeugung der Netzansicht
                    Dictionary<string, DiagramNode> dicNodes = new Dictionary<string, DiagramNode>();
                    // Set before any query runs, so a read that throws halfway still counts as
                    // read for later calls.
                    isNetzGelesen = true;

                    // The diagram and info lists are loaded once here and passed to every
                    // element's constructor instead of being queried per element.
                    listeKnotenDiag = ViewerManager.Manager.AktuelleDatenbank.GetListeAllerKnotenDiagramme();
                    listeKnotenInfos = ViewerManager.Manager.AktuelleDatenbank.GetListeAllerKnotenInfos();
                    listeKantenDiag = ViewerManager.Manager.AktuelleDatenbank.GetListeAllerKantenDiagramme();
                    listeKantenInfos = ViewerManager.Manager.AktuelleDatenbank.GetListeAllerKantenInfos();
                    listeEelInfos = ViewerManager.Manager.AktuelleDatenbank.GetListeAllerEELInfos();

                    // Each layer is created after the previous one: background, links, nodes, then
                    // Einzeleinleiter. Nodes therefore draw over links, and Einzeleinleiter over
                    // both. The identifiers let the refresh branch find these layers again.
                    layerHintergrundbild = this.Document.Layers.CreateNewLayerAfter(this.Document.DefaultLayer);
                    layerHintergrundbild.Identifier = STR_LayerHintergrundbild;
                    this.linkLayer = this.Document.Layers.CreateNewLayerAfter(layerHintergrundbild);
                    this.linkLayer.Identifier = STR_LayerIdentKanten;
                    this.schachtLayer = this.Document.Layers.CreateNewLayerAfter(this.linkLayer);
                    this.schachtLayer.Identifier = STR_LayerIdentKnoten;
                    this.layerEinzeleinleiter = this.Document.Layers.CreateNewLayerAfter(this.schachtLayer);
                    this.layerEinzeleinleiter.Identifier = STR_LayerIdentEEL;

                    #region Knoten

                    // The node query is expected to return id, name, short name, x and y in
                    // columns 0 to 4. Null coordinates are read as 0.
                    XmlNode sql = root.SelectSingleNode("Knoten/SQL");
                    DbDataReader reader = ViewerManager.Manager.AktuelleDatenbank.DB.ReadSelect(sql.InnerText);
                    float textHeight = this.Einstellungen.TextHeight;
                    // Es ist wichtig, dass nur bei einem Neuzeichnen 
                    // (Aufruf mit flag something_change = true) die Datenbank
                    // gelesen wird!
                    //
                    // 1. wird die Datenbank bei Initalaufbau
                    // 2. wird Datenbank nach vollzogener Änderung invalidiert - dann ebenfalls wieder
                    // gelesen
                    // --> MESSAGE 31406, 136134
                    Font font = new Font("Arial", textHeight);
                    // 12.11.13 Änderung der Kantenlabels: Nicht mehr sichtbar standardmäßige beim Programmstart sondern
                    //nachdem Usertastendruck.
                    Font fontLabelsEdges = new Font("Arial", textHeight, FontStyle.Italic);
                    while (reader.Read())
                    {
                        int id = reader.GetInt32(0);
                        strDoitName = reader.GetString(1).Trim();
                        string shortname = reader.GetString(2);
                        DiagramNode netzElement = new DiagramNode(this, id, strDoitName, shortname, listeKnotenDiag, listeKnotenInfos);
                        try
                        {
                            double x = 0;
                            double y = 0;
                            if (!reader.IsDBNull(3))
                            {
                                x = reader.GetDouble(3);
                            }
                            if (!reader.IsDBNull(4))
                            {
                                y = reader.GetDouble(4);
                            }
                            netzElement.Location = new PointF((float) x, (float) y); //DB in UTM -> http://msdn.microsoft.com/de-de/library/system.windows.forms.panel.autoscrollposition.aspx
                            // With koordinaten0Ignoriert true, an x or y of exactly 0 throws. The
                            // catch below hides the node, and the bounds update is skipped. For
                            // example, a node at (0, 5400000) stays in the layer but invisible.
                            if (x == 0 || y == 0)
                            {
                                if (this.koordinaten0Ignoriert == true)
                                {
                                    throw new ArgumentOutOfRangeException();
                                }
                            }
                            if (x < this.minX) { this.minX = x; }
                            if (x > this.maxX) { this.maxX = x; }
                            if (y < this.minY) { this.minY = y; }
                            if (y > this.maxY) { this.maxY = y; }
                        }
                        catch (Exception)
                        {
                            // A hidden node is still added to the layer and to dicNodes, so links
                            // can attach to it. Later it is moved to (minX, minY).
                            netzElement.Visible = false;
                        }
                        GoText label = new GoText();
                        
                        // Anzeige des Schachtlabels festgelegt
                        if (shortname != null)
                            label.Text = shortname;
                        else
                            label.Text = "";
                        label.Font = font;
                        netzElement.Label = label;
                       
                        this.schachtLayer.Add(netzElement);
                        // dicNodes is keyed by the short name that the link query returns in
                        // columns 3 and 4. A duplicate or null short name makes Add throw, and the
                        // outer catch then ends the read.
                        dicNodes.Add(shortname, netzElement);
                    }
                    reader.Close();
                    #endregion Knoten

                    #region Einzeleinleiter

                    ViewerManager.Manager.AktuelleDatenbank.ListeEinzeleinleiter = new List<DiagramEel>();
                    // These spans come from the node bounds only. An Einzeleinleiter farther than
                    // one span below minX or minY is rejected. For example, nodes with x from 1000
                    // to 3000 give a span of 2000, so x = 500 passes and x = -1500 does not. If no
                    // node was accepted, the span is negative infinity, and every Einzeleinleiter
                    // fails this check.
                    double eelxmax = maxX - minX;
                    double eelymax = maxY - minY;
                    XmlNode sqlEels = root.SelectSingleNode("Einzeleinleiter/SQL");
                    if (sqlEels != null)
                    {
                        reader = ViewerManager.Manager.AktuelleDatenbank.DB.ReadSelect(sqlEels.InnerText);
                        while (reader.Read())
                        {
                            // The Einzeleinleiter query uses a different column order: name, short
                            // name, x, y, then id in column 4.
                            strDoitName = reader.GetString(0).Trim();
                            string shortname = reader.GetString(1);
                            int id = reader.GetInt32(4);
                            DiagramEel netzElement = new DiagramEel(this, id, strDoitName, shortname, null, listeEelInfos, this.imageListEinzeleinleiterIcons);
                            try
                            {
                                double x = 0;
                                double y = 0;
                                if (!reader.IsDBNull(2))
                                {
                                    x = reader.GetDouble(2);
                                }
                                if (!reader.IsDBNull(3))
                                {
                                    y = reader.GetDouble(3);
                                }
                                netzElement.Location = new PointF((float)x, (float)y); //DB in UTM -> http://msdn.microsoft.com/de-de/library/system.windows.forms.panel.autoscrollposition.aspx
                                // Both rejection rules apply only while koordinaten0Ignoriert is
                                // true. A rejected element is hidden by the catch and does not
                                // extend the bounds.
                                if (this.koordinaten0Ignoriert == true)
                                {
                                    if (x == 0 || y == 0)
                                    {
                                        throw new ArgumentOutOfRangeException();
                                    }
                                    if (x < (minX - eelxmax) || y < (minY - eelymax))
                                    {
                                        throw new ArgumentOutOfRangeException();
                                    }
                                }
                                // Accepted Einzeleinleiter extend the bounds, so the later
                                // conversion of nodes and images uses the combined extent.
                                if (x < this.minX) { this.minX = x; }
                                if (x > this.maxX) { this.maxX = x; }
                                if (y < this.minY) { this.minY = y; }
                                if (y > this.maxY) { this.maxY = y; }
                            }
                            catch (Exception)
                            {
                                netzElement.Visible = false;
                            }
                            GoText label = new GoText();

                            if (shortname != null)
                                label.Text = shortname;
                            else
                                label.Text = "";
                            label.Font = font;
                            netzElement.Label = label;
                            (netzElement.Label as GoObject).Visible = false;

                            this.layerEinzeleinleiter.Add(netzElement);
                            // The database list is what the conversion loop and keepEELState use
                            // later. The layer is what SetEinzeleinleiterVisible walks.
                            ViewerManager.Manager.AktuelleDatenbank.ListeEinzeleinleiter.Add(netzElement);
                        }
                        reader.Close();
                    }

                    #endregion Einzeleinleiter
                    // With nothing accepted, each side still at its sentinel becomes 0. All
                    // elements then convert relative to the origin.
                    if (minX == double.MaxValue) { minX = 0; }
                    if (maxX == double.MinValue) { maxX = 0; }
                    if (maxY == double.MinValue) { maxY = 0; }
                    if (minY == double.MaxValue) { minY = 0; }
                    //Sonderfall wenn alle Koordinaten auf null sind
                    double korrekturSkalierungX = Math.Ceiling((maxX-minX) / 32000);
                    double korrekturSkalierungY = Math.Ceiling((maxY-minY) / 32000);
                    this.korrekturSkalierung = (float)Math.Max(korrekturSkalierungX, korrekturSkalierungY);
                    if (korrekturSkalierung <= 1)
                    {
                        korrekturSkalierung = 1;
                    }
                    // Hidden nodes are first placed at (minX, minY), which converts to (0, (maxY -
                    // minY) / korrekturSkalierung), the lower-left corner of the area. Then each
                    // location is replaced by its converted value.
                    foreach (var obj in dicNodes)
                    {
                        if (!obj.Value.Visible)
                        {
                            obj.Value.Location = new PointF((float) minX, (float) minY);
                        }
                        PointF realCoord = obj.Value.Location;

                        // For example, with minX 1000, maxY 9000 and a divisor of 2, the real
                        // point (3000, 5000) becomes (1000, 2000). Y is flipped so larger real y
                        // values appear higher on screen.
                        PointF fakeCoordForScrolling = ConvertRealCoord2FakeCoord(realCoord, minX, maxY, korrekturSkalierung);
                        obj.Value.Location = fakeCoordForScrolling;
                    }
                    foreach (var obj in ViewerManager.Manager.AktuelleDatenbank.ListeEinzeleinleiter)
                    {
                        if (!obj.Visible)
                        {
                            obj.Location = new PointF((float) minX, (float) minY);
                        }
                        PointF realCoord = obj.Location;

                        PointF fakeCoordForScrolling = ConvertRealCoord2FakeCoord(realCoord, minX, maxY, korrekturSkalierung);
                        obj.Location = fakeCoordForScrolling;
                    }
                    // Without keepEELState, Einzeleinleiter are shown whenever any exist. With it,
                    // the flag stored on the database from the previous state is applied again.
                    if (!keepEELState)
                    {
                        SetEinzeleinleiterVisible((ViewerManager.Manager.AktuelleDatenbank.ListeEinzeleinleiter.Count > 0));
                    }
                    else
                    {
                        SetEinzeleinleiterVisible(ViewerManager.Manager.AktuelleDatenbank.EinzeleinleiterVisible);
                    }

                    #region Kanten

                    // The link query returns id, name, short name, and the short names of the
                    // upper and lower node in columns 0 to 4.
                    sql = root.SelectSingleNode("Kanten/SQL");
                    reader = ViewerManager.Manager.AktuelleDatenbank.DB.ReadSelect(sql.InnerText);
                    while (reader.Read())
                    {
                        int id = reader.GetInt32(0);
                        strDoitName = reader.GetString(1).Trim();
                        string shortname = reader.GetString(2);
                        string shortnameOben = reader.GetString(3);
                        string shortnameUnten = reader.GetString(4);
                        DiagramLink netzELement = new DiagramLink(this, id, strDoitName, shortname, listeKantenDiag, listeKantenInfos);
                        DiagramNode fromNode = null;
                        DiagramNode toNode = null;
                        bool validLink = true;
                        // When the upper node is found, the link attaches to its port, copies its
                        // visibility, and gets the link's short name as an italic dim-gray mid
                        // label.
                        if (dicNodes.TryGetValue(shortnameOben, out fromNode))
                        {
                            netzELement.FromPort = fromNode.Port;
                            netzELement.Visible = fromNode.Visible;
                            GoText linkLabelOben = new GoText();
                            linkLabelOben.Text = shortname;
                            linkLabelOben.Font = fontLabelsEdges;
                            linkLabelOben.TextColor = Color.DimGray;
                            netzELement.MidLabel = linkLabelOben;
                        }
                        else
                        {
                            validLink = false;
                        }
                        // The lower node is looked up only when the upper one was found. The AND
                        // makes the link visible only when both end nodes are visible.
                        if (validLink && dicNodes.TryGetValue(shortnameUnten, out toNode))
                        {
                            netzELement.ToPort = toNode.Port;
                            netzELement.Visible &= toNode.Visible;
                        }
                        else
                        {
                            validLink = false;
                        }
                        // A link whose two short names resolve to the same node is discarded.
                        if (validLink && fromNode == toNode)
                        {
                            validLink = false;
                        }
                        // Links with a missing end node or a self loop are never added to the
                        // layer.
                        if (validLink)
                        {
                            this.linkLayer.Add(netzELement);
                        }
                    }
                    reader.Close();

                    #endregion Kanten

                    #region Visibility of LivingMap

                    // A null list means the images were never loaded for this database. They are
                    // read and converted once. Later full redraws add the same objects to the new
                    // layer, keeping the location converted when they were first loaded.
                    if (ViewerManager.Manager.AktuelleDatenbank.ListeHintergrundbild == null)
                    {
                        ViewerManager.Manager.AktuelleDatenbank.ListeHintergrundbild = new List<DiagramBild>();

                        XmlNode sqlGif = root.SelectSingleNode("Hintergrundbild/SQL");
                        if (sqlGif != null)
                        {
                            reader = ViewerManager.Manager.AktuelleDatenbank.DB.ReadSelect(sqlGif.InnerText);
                            while (reader.Read())
                            {
                                reader.GetString(0);
                                reader.GetString(1);
                                string name = reader.GetString(2);
                                // Column 2 holds the image name, columns 3 to 6 position and size,
                                // and column 7 the transparency. A row whose image cannot be
                                // built, or builds with a null Image, is logged or skipped, and
                                // the other rows still load.
                                double x = reader.GetDouble(3);
                                double y = reader.GetDouble(4);
                                double width = reader.GetDouble(5);
                                double height = reader.GetDouble(6);
                                int trans = reader.GetInt32(7);
                                try
                                {
                                    Hintergrundbild imageTemp = new Hintergrundbild(name, x, y, width, height, trans);
                                    if (imageTemp.Image != null)
                                    {
                                        ViewerManager.Manager.AktuelleDatenbank.ListeHintergrundbild.Add(imageTemp);
                                        this.layerHintergrundbild.Add(imageTemp);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Evdania.IO.Logger.Log.Message(ex);
                                }
                            }
                            reader.Close();
                        }

                        // Achtung!: Die Koordinatenkorrektur musss nach der letzten Abfrage erfolgen.
                        this.KorrigiereBildKoordinate(ViewerManager.Manager.AktuelleDatenbank.ListeHintergrundbild);
                    }
                    else
                    {
                        foreach (DiagramBild bitmapTemp in ViewerManager.Manager.AktuelleDatenbank.ListeHintergrundbild)
                        {
                            this.layerHintergrundbild.Add(bitmapTemp);
                        }
                    }
                    // Background images are switched visible on every full redraw when any exist,
                    // whatever the flag said before.
                    SetHintergrundbildVisible((ViewerManager.Manager.AktuelleDatenbank.ListeHintergrundbild.Count > 0));
                    //EndIF: HintergrundBild

                    if (ViewerManager.Manager.AktuelleDatenbank.ListeRegenrasterbild == null)
                    {
                        // Regenrasterbild rows come from a fixed query rather than from the
                        // configuration. The image bytes are read from column 2, and the
                        // transparency is always 0.
                        ViewerManager.Manager.AktuelleDatenbank.ListeRegenrasterbild = new List<DiagramBild>();

                        //Die Bilder immer vollständig aus der DB laden, um zu testen ob alle benötigten Felder vorhanden sind
                        string strSqlBmp = "SELECT Name, Kommentar, Bitmapobj, XKoordinate, YKoordinate, AusdehnungX, AusdehnungY, Transparenz" +
                            " FROM Regenrasterbild";
                        reader = ViewerManager.Manager.AktuelleDatenbank.DB.ReadSelect(strSqlBmp);
                        // A null reader leaves the list empty but non-null, so the next full
                        // redraw does not query again.
                        if (reader != null)
                        {
                            while (reader.Read())
                            {
                                reader.GetString(0);
                                reader.GetString(1);
                                byte[] imageData = (byte[])reader.GetValue(2);
                                double x = reader.GetDouble(3);
                                double y = reader.GetDouble(4);
                                double width = reader.GetDouble(5);
                                double height = reader.GetDouble(6);
                                int trans = 0;
                                try
                                {
                                    Regenrasterbild imageTemp = new Regenrasterbild(imageData, x, y, width, height, trans);
                                    if (imageTemp.Image != null)
                                    {
                                        ViewerManager.Manager.AktuelleDatenbank.ListeRegenrasterbild.Add(imageTemp);
                                        this.layerHintergrundbild.Add(imageTemp);
                                    }
                                }
                                catch(Exception ex)
                                {
                                    Evdania.IO.Logger.Log.Message(ex);
                                }
                            }
                            reader.Close();

                            // Achtung!: Die Koordinatenkorrektur muss nach der letzten Abfrage erfolgen.
                            KorrigiereBildKoordinate(ViewerManager.Manager.AktuelleDatenbank.ListeRegenrasterbild);
                        }
                    }
                    else
                    {
                        foreach (DiagramBild bitmapTemp in ViewerManager.Manager.AktuelleDatenbank.ListeRegenrasterbild)
                        {
                            this.layerHintergrundbild.Add(bitmapTemp);
                        }
                    }
                    SetRegenrasterbildVisible((ViewerManager.Manager.AktuelleDatenbank.ListeRegenrasterbild.Count > 0));
                    //EndIF: RegenBild

                    this.layerHintergrundbild.AllowSelect = false;

                    #endregion Visibility of LivingMap

                    #region ProjektEinstellungsDatei

                    // Optional entry. Column 2 of each row is a path relative to the database
                    // directory. The relative path is stored even when loading fails, and the
                    // loaded settings only on success. With several rows, the last one wins.
                    XmlNode sqlProjEinstDatei = root.SelectSingleNode("ProjektEinstellungsDatei/SQL");
                    if (sqlProjEinstDatei != null)
                    {
                        reader = ViewerManager.Manager.AktuelleDatenbank.DB.ReadSelect(sqlProjEinstDatei.InnerText);
                        while (reader.Read())
                        {
                            reader.GetString(0);
                            reader.GetString(1);
                            string relPfad = reader.GetString(2);
                            string absPfad = HelperClass.GetAbsolutenDateipfad(ViewerManager.Manager.AktuelleDatenbank.DB.DatabaseDirectory, relPfad);
                            ViewerManager.Manager.AktuelleDatenbank.RelPathLaengsschnittdatei = relPfad;
                            Exception ex = null;
                            Projekteinstellung einst = null;
                            if (Projekteinstellung.LoadFromFile(absPfad, ref einst, ref ex))
                            {
                                ViewerManager.Manager.AktuelleDatenbank.ProjEinstLaengsschnitt = einst;
                            }
                            if (ex != null)
                            {
                                Evdania.IO.Logger.Log.Message(ex);
                            }
                        }
                        reader.Close();
                    }

                    #endregion ProjektEinstellungsDatei
                }
                catch (Exception ex)
                {
                    // Any failure in the full read is logged. The document keeps whatever was
                    // added up to that point, and isNetzGelesen stays true.
                    Evdania.IO.Logger.Log.Message(ex);
                }
                finally
                {
                    // Bounds are recomputed in all cases, so scrolling and ExecuteZoomToFit match
                    // whatever the layers now contain.
                    this.Document.Bounds = this.Document.ComputeBounds();
                }
            }
            else if(isNetzGelesen)
            {//Sichtbarkeitseinstellungen:
                // The refresh branch reuses existing elements. It reloads the diagram and info
                // lists and gives them to every element's menu handler.
                listeKnotenDiag = ViewerManager.Manager.AktuelleDatenbank.GetListeAllerKnotenDiagramme();
                listeKnotenInfos = ViewerManager.Manager.AktuelleDatenbank.GetListeAllerKnotenInfos();
                listeKantenDiag = ViewerManager.Manager.AktuelleDatenbank.GetListeAllerKantenDiagramme();
                listeKantenInfos = ViewerManager.Manager.AktuelleDatenbank.GetListeAllerKantenInfos();
                listeEelInfos = ViewerManager.Manager.AktuelleDatenbank.GetListeAllerEELInfos();

                // The layer fields are rebound from the identifiers set during the full read, so
                // the visibility helpers work on the shown document's layers.
                foreach (GoLayer layer in this.Layers)
                {
                    if (layer.Identifier.ToString().Equals(STR_LayerIdentKanten))
                    {
                        GoLayerEnumerator ienum = layer.Backwards;
                        foreach (GoObject obj in ienum)
                        {
                            if (obj is DiagramLink)
                            {
                                (obj as DiagramLink).ResetMenueHandler(listeKantenDiag, listeKantenInfos);
                                (obj as DiagramLink).ResetTooptip(); //Tooltip auf Links nach Projekteinstellungsänderungen belassen
                            }
                        }
                        this.linkLayer = layer;
                    }
                    else if (layer.Identifier.ToString().Equals(STR_LayerIdentKnoten))
                    {
                        GoLayerEnumerator ienum = layer.Backwards;
                        foreach (GoObject obj in ienum)
                        {
                            if (obj is DiagramNode)
                            {
                                (obj as DiagramNode).ResetMenueHandler(listeKnotenDiag, listeKnotenInfos);
                                (obj as DiagramNode).ResetTooptip(); //Tooltip auf Knoten nach Projekteinstellungsänderungen belassen
                            }
                        }
                        this.schachtLayer = layer;
                    }
                    else if (layer.Identifier.ToString().Equals(STR_LayerIdentEEL))
                    {
                        GoLayerEnumerator ienum = layer.Backwards;
                        foreach (GoObject obj in ienum)
                        {
                            if (obj is DiagramEel)
                            {
                                (obj as DiagramEel).ResetMenueHandler(null, listeEelInfos);
                            }
                        }
                        this.layerEinzeleinleiter = layer;
                    }
                    else if (layer.Identifier.ToString().Equals(STR_LayerHintergrundbild))
                    {
                        this.layerHintergrundbild = layer;
                    }
                }
            }
            // The scale and position changes below are made between BeginUpdate and EndUpdate.
            this.BeginUpdate();
            
            // returnToLastZoomScaleState keeps the back stack and the current view. Otherwise the
            // history is reset, and the network is fitted only on a full redraw with no saved
            // view; in every other case the saved scale and position are applied.
            if (returnToLastZoomScaleState)
            {
                this.InitNetzansichtView(false);
            }
            else
            {
                this.InitNetzansichtView(true);
                if (darstellungEinstellungen.isViewSaved == false && erzwingeNeuzeichnen == true)
                {
                    this.ExecuteZoomToFit();
                }
                else
                {
                    this.DocScale = darstellungEinstellungen.docScale;
                    this.DocPosition = darstellungEinstellungen.docPosition;
                }
            }

            this.EndUpdate();
            // The resulting view becomes the newest back-stack entry and clears the forward stack,
            // unless it equals the current top.
            this.RememberZoomScaleStatus(true);

            //Der Aufruf muss hierher einmalig von ausserhalb
            // kommend hierher verschoben werden, da
            // die Labelliste der Knoten in dieser Methode erst
            // einmal aufgebaut wird und die einzelnen Netzelemente
            // noch keine Ahnung/Information darüber besitzen,
            // dass sie bei einem Aufruf von DrawingHat-SetProperties
            // auch mit der bereits gesetzten Knoten-Bezeichnung aktualisiert
            // werden sollen.
            this.SetKnotenLabelVisibility();
            // Applies the same rule to the link mid labels created during the full read.
            this.SetKantenLabelVisibility();
            return true;

        }

        /// <summary>
        /// Converts each image location with the current bounds and divisor. It needs the node and
        /// Einzeleinleiter reads to have finished, and an empty list leaves nothing to do.
        /// </summary>
        private void KorrigiereBildKoordinate(List<DiagramBild> listBilder)
        {
            if (listBilder.Any())
            {
                foreach (DiagramBild bild in listBilder)
                {
                    PointF realCoord = bild.Location;
                    PointF fakeCoordForScrolling = ConvertRealCoord2FakeCoord(realCoord, minX, maxY, korrekturSkalierung);
                    bild.Location = fakeCoordForScrolling;
                }
            }
        }

        /// <summary>
        /// Konvertieren der realen Koordinaten in fake-Koordinaten
        /// </summary>
        /// <param name="realCoord">Reale Kooriante für Scrollposition</param>
        /// <param name="xMin">Kleinste X-Koordinate.</param>
        /// <param name="yMax">Größte letzte Y-Koordinate</param>
        ///<param name="korrekturSkalierung">Korrekturfaktor über 32.000 dadurch herrschende negative Koordinate</param> 
        /// <returns></returns>
        private static PointF ConvertRealCoord2FakeCoord(PointF realCoord, double xMin, double yMax, float korrekturSkalierung)
        {
            // Shifts x by xMin and flips y against yMax before dividing both by
            // korrekturSkalierung. With a divisor of 1 this is a plain shift. The point (xMin,
            // yMax) always maps to (0, 0).
            PointF fakeCoordForScrolling = new PointF((float) (realCoord.X - xMin) / korrekturSkalierung,
                (float) (yMax - realCoord.Y) / korrekturSkalierung);
            return fakeCoordForScrolling;
        }

        /// <summary>
        /// Counts how many links currently use each pen color. The first link with a color adds an
        /// entry of 1; later ones increment it. Null is ignored.
        /// </summary>
        public void InfoFarbeErhalten(DiagramLink kante)
        {
            if (kante == null)
            {
                return;
            }
            Color kantenFarbe = kante.PenColor;
            int kantensum = 0;
            if (listeFarbenKanten.TryGetValue(kantenFarbe, out kantensum))
            {
                listeFarbenKanten[kantenFarbe] = ++kantensum;
            }
            else
            {
                listeFarbenKanten.Add(kantenFarbe, 1);
            }
        }

        /// <summary>
        /// Same counting for node brush colors, which feed ListeFarbenKnoten.
        /// </summary>
        public void InfoFarbeErhalten(DiagramNode knoten)
        {
            if (knoten == null)
            {
                return;
            }
            Color knotenFarbe = knoten.Shape.BrushColor;
            int knotensum = 0;
            if (listeFarbenKnoten.TryGetValue(knotenFarbe, out knotensum))
            {
                listeFarbenKnoten[knotenFarbe] = ++knotensum;
            }
            else
            {
                listeFarbenKnoten.Add(knotenFarbe, 1);
            }
        }

        /// <summary>
        /// Decrements the count and removes the color once it reaches 0. For example, two red links
        /// give 2; releasing both removes red from ListeFarbenKanten. A color that was never
        /// counted is ignored.
        /// </summary>
        public void InfoFarbeAufgegeben(DiagramLink kante)
        {
            if (kante == null)
            {
                return;
            }
            Color kantenFarbe = kante.PenColor;
            int kantensum = 0;
            if (listeFarbenKanten.TryGetValue(kantenFarbe, out kantensum))
            {
                listeFarbenKanten[kantenFarbe] = --kantensum;
                if (listeFarbenKanten[kantenFarbe] <= 0)
                {
                    listeFarbenKanten.Remove(kantenFarbe);
                }
            }
        }

        /// <summary>
        /// Same as the link overload, for node brush colors.
        /// </summary>
        public void InfoFarbeAufgegeben(DiagramNode knoten)
        {
            if (knoten == null)
            {
                return;
            }
            Color knotenFarbe = knoten.Shape.BrushColor;
            int knotensum = 0;
            if (listeFarbenKnoten.TryGetValue(knotenFarbe, out knotensum))
            {
                listeFarbenKnoten[knotenFarbe] = --knotensum;
                if (listeFarbenKnoten[knotenFarbe] <= 0)
                {
                    listeFarbenKnoten.Remove(knotenFarbe);
                }
            }
        }

        #region Methoden für INetzelementAuswahlNachFarbe

        /// <summary>
        /// Selektiert alle Knoten- oder Kantenelemente, deren Farbe in der übergebenen Liste enthalten ist.
        /// </summary>
        /// <param name="typ"></param>
        /// <param name="colors">Liste der Farben, die für die Selektion berücksichtigt werden sollen</param>
        public void SetElementauswahlNachFarbe(ENetzelementtyp typ, List<Color> colors)
        {
            // The selection is always cleared first, so an empty or null color list deselects
            // everything.
            this.Selection.Clear();
            if (colors == null || colors.Count == 0)
            {
                return;
            }

            // For each color the whole document is scanned again, so the cost grows with colors
            // times objects. A type of Knoten or Link limits the match to that element class.
            foreach(Color color in colors)
            {
                var iterator = this.Document.GetEnumerator();
                foreach (GoObject obj in iterator)
                {
                    if (typ == ENetzelementtyp.Knoten && !(obj is DiagramNode))
                    {
                        continue;
                    }
                    else if (typ == ENetzelementtyp.Link && !(obj is DiagramLink))
                    {
                        continue;
                    }
                    Color systemColor = this.BackColor;//Achtung: Problem von "shape != null" wird nicht abgedeckt;
                    if (obj is DiagramLink)
                    {
                        systemColor = (obj as DiagramLink).PenColor;
                    }
                    else if (obj is DiagramNode)
                    {
                        systemColor = (obj as DiagramNode).Shape.BrushColor;
                    }
                    if (systemColor == color)
                    {
                        // Only objects that pass GetIsSelectable are added, so hidden elements and
                        // links with hidden end nodes stay unselected.
                        bool isSelectable = GetIsSelectable(obj);
                        if (isSelectable)
                        {
                            this.Selection.Add(obj);
                        }
                    }
                }
            }
        }

        #endregion

        #region Methoden für ILaengsschnittNetzansicht

        /// <summary>
        /// Hauptformular der Anwendung.
        /// </summary>
        public Form Hauptformular
        {
            get
            {
                // Taken from the shared ViewerManager, not from CurrentForm.
                return ViewerManager.Manager.Form;
            }
        }

        /// <summary>
        /// Zugriff auf die Liste der im View vorhandenen Knoten.
        /// </summary>
        public List<string> ListeNetzansichtNodes
        {
            // Builds a new list on each call with the names of every DiagramNode in the document,
            // hidden ones included.
            get
            {
                List<String> dic = new List<string>();
                DiagramNode dn;
                foreach (var obj in this.Document)
                {
                    if (obj is DiagramNode)
                    {
                        dn = obj as DiagramNode;
                        dic.Add(dn.Name);
                    }
                }
                return dic;
            }
        }

        /// <summary>
        /// Gibt alle im Netzansicht selektierte Knoten und Kanten frei.
        /// </summary>
        public void NetzansichtClearSelection()
        {
            // Clears the whole selection, including objects that are neither nodes nor links.
            this.Selection.Clear();
        }

        /// <summary>
        /// Gibt den Datenbanknamen der aktuellen Datenbank zurück.
        /// </summary>
        public string DatenbankName
        {
            get
            {
                // Returns the current database's Basename.
                return ViewerManager.Manager.AktuelleDatenbank.Basename;
            }
        }

        /// <summary>
        /// Methode zum Zeichnen des Längsschnitts: Dieser Aufruf startet die komplette 
        /// Messwertanzeigelogik.
        /// </summary>
        /// <param name="id">ID der in Datenbank eingetragenen Zeichnung</param>
        /// <param name="laengsschnittDefintion">Liste der Knoten/Kanten, die im Läng</param>
        public void ShowLaengsschnitt (int id, TypLaengsschnitt laengsschnittDefintion)
        {
            //Erstellen des Launchers
            LaengsschnittLauncher launcher = new LaengsschnittLauncher(laengsschnittDefintion);
            // The control is given the main form, the launcher built from the definition, the
            // current database file and the mode's program name, and then places itself.
            UcShowLaengsschnitt uc = new UcShowLaengsschnitt(ViewerManager.Manager.MainForm, launcher,
                                                            new System.IO.FileInfo(ViewerManager.Manager.AktuelleDatenbank.Dateiname),
                                                            ViewerManager.Manager.AktuelleDatenbank.CurrentMode.Programmname);
            uc.PlaceUserControl();

        }

        /// <summary>
        /// Creates the group first, because its returned id is needed for the node and link
        /// assignments. Commit is called after both assignments.
        /// </summary>
        public void GroupLaengsschnitt(string bezeichnung, string kommentar, TypLaengsschnitt laengsschnittDefinition)
        {
            GruppenHelper helper = new GruppenHelper(ViewerManager.Manager.AktuelleDatenbank.DB);
            int id = helper.CreateGruppe(bezeichnung, kommentar);
            helper.CreateGruppezuordnungKnoten(bezeichnung, id, laengsschnittDefinition.Knotenliste);
            helper.CreateGruppenzuordnungKanten(bezeichnung, id, laengsschnittDefinition.Kantenliste);
            helper.Commit();

        }

        public bool CheckIsDbAvailable()
        {
            // Returns false when the current database has no DB object or the DB is not open.
            if (ViewerManager.Manager.AktuelleDatenbank.DB == null || ViewerManager.Manager.AktuelleDatenbank.DB.IsOpen == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the name of the first DiagramNode in selection order, or an empty string when no
        /// node is selected.
        /// </summary>
        public string GetSelectedNetzansichtNodeName()
        {
            string name = "";
            DiagramNode dn;
            foreach (var obj in this.Selection)
            {
                if (obj is DiagramNode)
                {
                    dn = obj as DiagramNode;
                    name = dn.Name;
                    break;
                }
            }
            return name;
        }

        /// <summary>
        /// Same as GetSelectedNetzansichtNodeName, for the first selected DiagramLink.
        /// </summary>
        public string GetSelectedNetzansichtLinkName()
        {
            string name = "";
            DiagramLink dl;
            foreach (var obj in this.Selection)
            {
                if (obj is DiagramLink)
                {
                    dl = obj as DiagramLink;
                    name = dl.Name;
                    break;
                }
            }
            return name;
        }

        /// <summary>
        /// Passes the names and this view to DiagramLink.SelectList.
        /// </summary>
        public void SelectLinksInNetzansicht(List<string> listeLinks)
        {
            DiagramLink.SelectList(listeLinks, this);
        }

        /// <summary>
        /// Passes the names and this view to DiagramLink.DeSelectList.
        /// </summary>
        public void DeSelectLinksInNetzansicht(List<string> listeLinks)
        {
            DiagramLink.DeSelectList(listeLinks, this);
        }

        /// <summary>
        /// Collects the name of every DiagramLink in the document and passes them to DeSelectList
        /// in one call. A wait cursor is shown meanwhile.
        /// </summary>
        public void DeSelectAllLinksInNetzansicht()
        {
            this.Cursor = Cursors.WaitCursor;
            List<string> listeLinks = new List<string>();
            foreach (GoObject goObj in this.Document)
            {
                if (goObj is DiagramLink)
                {
                    listeLinks.Add((goObj as DiagramLink).Name);
                }
            }
            DiagramLink.DeSelectList(listeLinks, this);
            this.Cursor = Cursors.Default;
        }

        public IEvdaniaNetzansichtLSLink GetNetzansichtLink(string linkName)
        {
            // Looks the link up by name in the shown document.
            return DiagramLink.FindLink(linkName, this.Document);

        }

        public IEvdaniaNetzansichtLSNode GetNetzansichtNode(string nodeName)
        {
            // Looks the node up by name in the shown document.
            return DiagramNode.FindNode(nodeName, this.Document);
        }

        public List<string> GetAllOtherLinksOfNode(IEvdaniaNetzansichtLSNode node, IEvdaniaNetzansichtLSLink linkKnown)
        {
            // Both arguments are cast to the diagram classes before the call.
            return DiagramNode.GetAlleAnderenKanten(node as DiagramNode, linkKnown as DiagramLink);
        }

        public bool SaveProjEinstPathInDB(string fileName, Projekteinstellung projEinstellgLaengsschnitt)
        {
            // An invalid name returns false without a message. A valid name of a missing file
            // shows a message box and returns false. Only an existing file gets its relative path
            // stored in the database and on the current database.
            if (Projekteinstellung.ValidateDateiname(fileName, HelperClassLaengsschnitt.FileExtension))
            {
                if (!System.IO.File.Exists(fileName))
                {
                    System.Windows.Forms.MessageBox.Show("Datei existiert nicht");
                    return false;
                }
                System.IO.FileInfo file = new System.IO.FileInfo(fileName);
                string relpath = HelperClass.GetRelativpfad(ViewerManager.Manager.AktuelleDatenbank.DB.DatabaseDirectory, fileName);
                string relProjEinstellgFilePath = System.IO.Path.Combine(relpath, file.Name);
                //Evtl. musste ich hier noch DB.DatabaseDirectory übergeben - zur Beschleunigung
                ProjektEinstellDateiViewer.SaveProjEinstellDateipfadInDB(file.Name, relProjEinstellgFilePath);
                ViewerManager.Manager.AktuelleDatenbank.RelPathLaengsschnittdatei = relProjEinstellgFilePath;
                //WICHTIG: SONST BEKOMME ICH XML-ERROR!
                ViewerManager.Manager.AktuelleDatenbank.ProjEinstLaengsschnitt = projEinstellgLaengsschnitt;
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes the relative path to ProjektEinstellDateiViewer.DeleteProjEinstellgDateipfadInDB.
        /// </summary>
        public void DeleteProjEinstPathInDB(string relDateipfad)
        {
            ProjektEinstellDateiViewer.DeleteProjEinstellgDateipfadInDB(relDateipfad);
        }

        /// <summary>
        /// Wird von Einstellungsform verwendet, um die Gültigkeit der ProjEinstellungsdatei (Xml, Längsschnittdatei, etc)
        /// zu erfahren. Gibt die Exception-Message der Integritätsprüfung zurück.
        /// </summary>
        /// <returns>Exception-Nachricht der Integritätsdatei-Prüfung der Laengsschnittdatei oder Empty-String</returns>
        public string GetIsRelDateipfadLaengsschnittdateiValid()
        {
            // No stored path counts as valid and gives an empty string. Otherwise the file is
            // loaded, and only the exception, not the return value, decides the result: none gives
            // an empty string, any gives the resource message.
            if (string.IsNullOrEmpty(ViewerManager.Manager.AktuelleDatenbank.RelPathLaengsschnittdatei))
            {
                return "";
            }
            string absolutDateipfad = HelperClass.GetAbsolutenDateipfad(ViewerManager.Manager.AktuelleDatenbank.
                DB.DatabaseDirectory, ViewerManager.Manager.AktuelleDatenbank.RelPathLaengsschnittdatei);
            Exception ex = null;
            Projekteinstellung einst = null;
            Projekteinstellung.LoadFromFile(absolutDateipfad, ref einst, ref ex);
            if (ex == null)
            {
                return "";
            }
            return Evdania.Viewer.Core.Properties.Resources.LS_RelDateipfadInvalid;
        }

        #endregion Methoden für ILaengsschnittNetzansicht

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetzansichtView));
            this.imageListEinzeleinleiterIcons = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // imageListEinzeleinleiterIcons
            // 
            this.imageListEinzeleinleiterIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListEinzeleinleiterIcons.ImageStream")));
            this.imageListEinzeleinleiterIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListEinzeleinleiterIcons.Images.SetKeyName(0, "Haus40x40.png");
            this.imageListEinzeleinleiterIcons.Images.SetKeyName(1, "Gewerbe40x40.png");
            this.imageListEinzeleinleiterIcons.Images.SetKeyName(2, "Industrie42x42.png");
            this.imageListEinzeleinleiterIcons.Images.SetKeyName(3, "Regen40x40.gif");
            // 
            // NetzansichtView
            //
            this.ImageList = this.imageListEinzeleinleiterIcons;
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code

        /// <summary>
        /// The defaults come from the application settings. Any exception while building from the
        /// config files is swallowed, and a null or failed result is replaced by the defaults, so
        /// einstellungen is never left null.
        /// </summary>
        private void ReadNetzansichtsEinstellungen()
        {
            ProduktabhaengigeEinstellung defaultSettings = ProduktabhaengigeEinstellung
                .GetDefaults(Evdania.Viewer.Core.Properties.Settings.Default);

            try
            {
                //Wenn der User die settings.config Datei löscht bekomme ich hier 
                //Einstellungen - um überhaupt zu starten setze ich sie auf default:
                //Siehe:http://msdn.microsoft.com/en-us/library/69fk114b(v=vs.90).aspx
                this.einstellungen = ProduktabhaengigeEinstellung.
                    CreateFromConfig(Evdania.Gui.Controls.HelperClassGeneral.GetLocalApplicationPath(),
                    Evdania.Gui.Controls.HelperClassGeneral.GetCommonApplicationPath(),
                     Evdania.Gui.Controls.HelperClassGeneral.ProductName,
                    Evdania.Gui.Controls.HelperClassGeneral.GetConfigFilePath(),
                    defaultSettings);
            }
            catch
            {
                this.einstellungen = null;
            }
            if (this.einstellungen == null)
            {
                this.einstellungen = defaultSettings;
            }
        }
   }
}

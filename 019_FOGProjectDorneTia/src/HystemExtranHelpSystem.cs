/*
 * Converts the application-wide FogHelpCodes topic codes into numeric topic ids for one help file
 * stored at a fixed subpath. The constructor fills a private dictionary that maps FogHelpCodes to
 * HystemExtranHelpCodes, and the overridden GetTopicIdByCode looks up a code in it. The lookup
 * returns the integer value of the matching HystemExtranHelpCodes member, or -1 when the code has
 * no entry. The base HelpSystem receives the configuration manager and declares GetTopicIdByCode
 * as an overridable hook. In the code shown, the table is written only in the constructor and
 * never changed afterwards.
 */
using FOG.Interfaces;
using FOG.Project.DorneTia.Settings;
using System.Collections.Generic;

namespace FOG.Project.DorneTia
{
/// <summary>
/// The mapping is many-to-one, since several FogHelpCodes members share one HystemExtranHelpCodes
/// value. A FogHelpCodes member therefore cannot be recovered from a topic id by reversing this
/// table.
/// </summary>
public class HystemExtranHelpSystem : HelpSystem
{
    /// <summary>
    /// C# runs the inline initializer of m_heCodesBySystem before the base constructor call. The
    /// dictionary therefore already exists when the assignments in this body run, and they need no
    /// null check or separate setup step.
    /// </summary>
    public HystemExtranHelpSystem(IFogConfigurationManager configurationManager)
        : base(configurationManager)
    {
        // This is an inherited member. The escaped backslash gives the runtime text
        // Help\foghilfe.chm, a relative path that uses a Windows separator.
        HelpFileSubpath = "Help\\foghilfe.chm";

        #region MapFogHelpCodesToHystemExtranHelpCodes

        // Entries are set through the indexer rather than with Add. Assigning a key that is
        // already present replaces its value instead of throwing ArgumentException, so for a
        // repeated key the last assignment in this region wins.
        m_heCodesBySystem[FogHelpCodes.Verwaltungsleiste] = HystemExtranHelpCodes.verwleiste;
        m_heCodesBySystem[FogHelpCodes.Toolsleiste] = HystemExtranHelpCodes.toolsleiste;
        m_heCodesBySystem[FogHelpCodes.Objektauswahlleiste] = HystemExtranHelpCodes.auswahlleiste;
        m_heCodesBySystem[FogHelpCodes.Informationsleiste] = HystemExtranHelpCodes.infoeditleiste;
        m_heCodesBySystem[FogHelpCodes.Zeichnenleiste] = HystemExtranHelpCodes.flaechenleiste;
        m_heCodesBySystem[FogHelpCodes.Flaechenbearbeitungleiste] = HystemExtranHelpCodes.flaecheneditleiste;
        m_heCodesBySystem[FogHelpCodes.Apunktleiste] = HystemExtranHelpCodes.apunktleiste;
        m_heCodesBySystem[FogHelpCodes.Netzleiste] = HystemExtranHelpCodes.netzleiste;
        m_heCodesBySystem[FogHelpCodes.Netzbearbeitungleiste] = HystemExtranHelpCodes.netzeditleiste;
        m_heCodesBySystem[FogHelpCodes.Aktivierenleiste] = HystemExtranHelpCodes.zuweisenleiste;
        m_heCodesBySystem[FogHelpCodes.Interpolationsleiste] = HystemExtranHelpCodes.interpolierenleiste;
        m_heCodesBySystem[FogHelpCodes.Zusatzleiste] = HystemExtranHelpCodes.importleiste;
        m_heCodesBySystem[FogHelpCodes.ErgebnisseEditleiste] = HystemExtranHelpCodes.ergebnisleiste;
        // Simulationsleiste, assigned further down, maps to this same simulation01leiste value.
        // Both codes therefore return the same topic id.
        m_heCodesBySystem[FogHelpCodes.Simulation01leiste] = HystemExtranHelpCodes.simulation01leiste;
        m_heCodesBySystem[FogHelpCodes.LLeiste] = HystemExtranHelpCodes.lsleiste;
        m_heCodesBySystem[FogHelpCodes.Logondialog] = HystemExtranHelpCodes.logondialog;
        m_heCodesBySystem[FogHelpCodes.Newprojektdialog] = HystemExtranHelpCodes.newprojdialog;
        m_heCodesBySystem[FogHelpCodes.Openprojektdialog] = HystemExtranHelpCodes.openprojdialog;
        m_heCodesBySystem[FogHelpCodes.Editprojektdialog] = HystemExtranHelpCodes.editprojdialog;
        m_heCodesBySystem[FogHelpCodes.Copyprojektdialog] = HystemExtranHelpCodes.copyprojdialog;
        m_heCodesBySystem[FogHelpCodes.Cutprojektdialog] = HystemExtranHelpCodes.cutprojdialog;
        m_heCodesBySystem[FogHelpCodes.Uploadprojektdialog] = HystemExtranHelpCodes.uploadprojdialog;
        m_heCodesBySystem[FogHelpCodes.Downlprojektdialog] = HystemExtranHelpCodes.downlprojdialog;
        m_heCodesBySystem[FogHelpCodes.Externeditdialog] = HystemExtranHelpCodes.externeditdialog;
        m_heCodesBySystem[FogHelpCodes.DarstellOptimdialog] = HystemExtranHelpCodes.darstelloptimdialog;
        m_heCodesBySystem[FogHelpCodes.Einstellungendialog] = HystemExtranHelpCodes.einstellungendialog;
        m_heCodesBySystem[FogHelpCodes.Auswoberunterhalbfunktion] = HystemExtranHelpCodes.auswoberunterhalb;
        m_heCodesBySystem[FogHelpCodes.Auswahlmanagerfunktion] = HystemExtranHelpCodes.auswmanager;
        m_heCodesBySystem[FogHelpCodes.Auswahlvervollfunktion] = HystemExtranHelpCodes.auswvervoll;
        // Value names do not always follow key names. Here Suchenfunktion maps to
        // suchenschachthaltung, and above, Zusatzleiste maps to importleiste. The correct pairing
        // has to be read from this table, not inferred from the names.
        m_heCodesBySystem[FogHelpCodes.Suchenfunktion] = HystemExtranHelpCodes.suchenschachthaltung;
        m_heCodesBySystem[FogHelpCodes.Infoschachtfunktion] = HystemExtranHelpCodes.infoschacht00;
        m_heCodesBySystem[FogHelpCodes.Infohaltungskantefunktion] = HystemExtranHelpCodes.infohaltung00;
        // InfoEZGtabdialog and InfoEZGpropdialog both map to infoezg, so either code yields the
        // same id.
        m_heCodesBySystem[FogHelpCodes.InfoEZGtabdialog] = HystemExtranHelpCodes.infoezg;
        m_heCodesBySystem[FogHelpCodes.InfoEZGpropdialog] = HystemExtranHelpCodes.infoezg;
        // These three keys all resolve to infoeinzelflaechegebaeude. The two keys that follow each
        // map to a value of their own.
        m_heCodesBySystem[FogHelpCodes.InfoEinzelflgebaeudetabdialog] = HystemExtranHelpCodes.infoeinzelflaechegebaeude;
        m_heCodesBySystem[FogHelpCodes.InfoEinzelflgebaeudepropdialog] = HystemExtranHelpCodes.infoeinzelflaechegebaeude;
        m_heCodesBySystem[FogHelpCodes.InfoEinzelflgebaeudepic3ddialog] = HystemExtranHelpCodes.infoeinzelflaechegebaeude;
        m_heCodesBySystem[FogHelpCodes.InfoEinzelflgewaessertabdialog] = HystemExtranHelpCodes.infoeinzelflaechegewaesser;
        m_heCodesBySystem[FogHelpCodes.InfoEinzelflschmutzflachetabdialog] = HystemExtranHelpCodes.infoeinzelflaecheschmutzflaeche;
        m_heCodesBySystem[FogHelpCodes.Gruppeneditdialog] = HystemExtranHelpCodes.gruppeedit;
        m_heCodesBySystem[FogHelpCodes.Profilviewerdialog] = HystemExtranHelpCodes.profilviewer;
        m_heCodesBySystem[FogHelpCodes.MaQZfunktion] = HystemExtranHelpCodes.manflaechenzuordn;
        m_heCodesBySystem[FogHelpCodes.AuQZfunktion] = HystemExtranHelpCodes.autoflaechenzuordn;
        m_heCodesBySystem[FogHelpCodes.flcheridentifyfunction] = HystemExtranHelpCodes.flaechenberechnen;
        m_heCodesBySystem[FogHelpCodes.TEZGeditorfunction] = HystemExtranHelpCodes.tezgeditor;
        m_heCodesBySystem[FogHelpCodes.TopoPruefunction] = HystemExtranHelpCodes.topologiepruef;
        m_heCodesBySystem[FogHelpCodes.TopoRegelnfunction] = HystemExtranHelpCodes.topologieregeln;
        m_heCodesBySystem[FogHelpCodes.TopoFehlerlistefunction] = HystemExtranHelpCodes.topologiefehlerliste;
        m_heCodesBySystem[FogHelpCodes.flcheridentify2function] = HystemExtranHelpCodes.flaechenverbinden;
        m_heCodesBySystem[FogHelpCodes.StatusAenderuifunction] = HystemExtranHelpCodes.statusaendern;
        m_heCodesBySystem[FogHelpCodes.TrankediteurVonbisfunction] = HystemExtranHelpCodes.haltungstrangparam;
        m_heCodesBySystem[FogHelpCodes.HaltungfindFlaeche4function] = HystemExtranHelpCodes.haltungfangen;
        m_heCodesBySystem[FogHelpCodes.NetzEditFehlerFinderfunction] = HystemExtranHelpCodes.netzfehlerpruefung;
        m_heCodesBySystem[FogHelpCodes.QProfiledit1Dialog] = HystemExtranHelpCodes.querprofiledit;
        m_heCodesBySystem[FogHelpCodes.QProfiledit1MDBimport] = HystemExtranHelpCodes.querprofilmdbimport;
        m_heCodesBySystem[FogHelpCodes.QProfiledit1MDBexport] = HystemExtranHelpCodes.querprofilmdbexport;
        m_heCodesBySystem[FogHelpCodes.Profilimportfunction] = HystemExtranHelpCodes.querprofilsonimport;
        m_heCodesBySystem[FogHelpCodes.Profilpicturedialog] = HystemExtranHelpCodes.querprofilbild;
        m_heCodesBySystem[FogHelpCodes.NetzStatfunction] = HystemExtranHelpCodes.netzstatistik;
        m_heCodesBySystem[FogHelpCodes.InfopConverter] = HystemExtranHelpCodes.infopunkte;
        m_heCodesBySystem[FogHelpCodes.Ansichtinddrwindow] = HystemExtranHelpCodes.LSAnsicht;
        m_heCodesBySystem[FogHelpCodes.Managerinddrwindow] = HystemExtranHelpCodes.LSManager;
        m_heCodesBySystem[FogHelpCodes.Batchindrwindow] = HystemExtranHelpCodes.LSbatchdruck;
        m_heCodesBySystem[FogHelpCodes.Optionenindrwindow] = HystemExtranHelpCodes.LSoptionen;
        m_heCodesBySystem[FogHelpCodes.ImportAssi] = HystemExtranHelpCodes.importassi;
        m_heCodesBySystem[FogHelpCodes.PlaeneinfelderAssi] = HystemExtranHelpCodes.importfelderassi;
        m_heCodesBySystem[FogHelpCodes.NetzImportAssi] = HystemExtranHelpCodes.netimport;
        m_heCodesBySystem[FogHelpCodes.NetzExportAssi] = HystemExtranHelpCodes.netexport;
        m_heCodesBySystem[FogHelpCodes.ErgebnisManager] = HystemExtranHelpCodes.ergebnismanager;
        m_heCodesBySystem[FogHelpCodes.ErgebnisNeuerLayer] = HystemExtranHelpCodes.ergebnislayer;
        m_heCodesBySystem[FogHelpCodes.ErgebnisGanggeschw] = HystemExtranHelpCodes.ergebnisgang;
        m_heCodesBySystem[FogHelpCodes.ErgebnisZRManager] = HystemExtranHelpCodes.ergebnisZRmanager;
        m_heCodesBySystem[FogHelpCodes.ObjektInfoAbfrage] = HystemExtranHelpCodes.objektidentify;
        m_heCodesBySystem[FogHelpCodes.Simulationsleiste] = HystemExtranHelpCodes.simulation01leiste;
        m_heCodesBySystem[FogHelpCodes.MeldungenFehlerprufungNetzwerk] = HystemExtranHelpCodes.MeldungenFehlrprufungNetzwerk;
        // From this entry to the end of the region, each key maps to the HystemExtranHelpCodes
        // member with the same name. The id returned is still the integer value of that
        // HystemExtranHelpCodes member, not the value of the FogHelpCodes member.
        m_heCodesBySystem[FogHelpCodes.LongitudinalProfileConvertToGraphics] = HystemExtranHelpCodes.LongitudinalProfileConvertToGraphics;
        m_heCodesBySystem[FogHelpCodes.ToolbarFlooding2D] = HystemExtranHelpCodes.ToolbarFlooding2D;
        m_heCodesBySystem[FogHelpCodes.SegmentAndGroundclassEditor] = HystemExtranHelpCodes.SegmentAndGroundclassEditor;
        m_heCodesBySystem[FogHelpCodes.SelectManholesWithinModelBoundary] = HystemExtranHelpCodes.SelectManholesWithinModelBoundary;
        m_heCodesBySystem[FogHelpCodes.AnimationExportImages] = HystemExtranHelpCodes.AnimationExportImages;
        m_heCodesBySystem[FogHelpCodes.AnimationMovieGeneration] = HystemExtranHelpCodes.AnimationMovieGeneration;
        m_heCodesBySystem[FogHelpCodes.ClipToModelBoundary] = HystemExtranHelpCodes.ClipToModelBoundary;
        m_heCodesBySystem[FogHelpCodes.AutomaticManholeToInletAssigner] = HystemExtranHelpCodes.AutomaticManholeToInletAssigner;
        m_heCodesBySystem[FogHelpCodes.ExportModelDefinition] = HystemExtranHelpCodes.ExportModelDefinition;
        m_heCodesBySystem[FogHelpCodes.GroupEditingBySelection] = HystemExtranHelpCodes.GroupEditingBySelection;
        m_heCodesBySystem[FogHelpCodes.LoadModel] = HystemExtranHelpCodes.LoadModel;
        m_heCodesBySystem[FogHelpCodes.ParametersExtran2DSimulation] = HystemExtranHelpCodes.ParametersExtran2DSimulation;
        m_heCodesBySystem[FogHelpCodes.ParametersExtran2DSimulation] = HystemExtranHelpCodes.ParametersExtran2DSimulation;
        m_heCodesBySystem[FogHelpCodes.ParameterModelGeneration] = HystemExtranHelpCodes.ParameterModelGeneration;
        m_heCodesBySystem[FogHelpCodes.FieldMapping] = HystemExtranHelpCodes.FieldMapping;
        m_heCodesBySystem[FogHelpCodes.FieldMapping] = HystemExtranHelpCodes.FieldMapping;
        m_heCodesBySystem[FogHelpCodes.ShowSimulationResults] = HystemExtranHelpCodes.ShowSimulationResults;
        m_heCodesBySystem[FogHelpCodes.ValidateTopology] = HystemExtranHelpCodes.ValidateTopology;

        #endregion
    }

    /// <summary>
    /// The table is keyed by the application-wide code. GetTopicIdByCode casts the stored
    /// HystemExtranHelpCodes value to int, so the numeric values of that enum are the topic ids
    /// this class returns.
    /// </summary>
    private Dictionary<FogHelpCodes, HystemExtranHelpCodes> m_heCodesBySystem = new Dictionary<FogHelpCodes, HystemExtranHelpCodes>();

    /// <summary>
    /// For example, FogHelpCodes.Logondialog is found and returns the integer value of
    /// HystemExtranHelpCodes.logondialog. Any FogHelpCodes member not assigned in the constructor
    /// fails the lookup and returns -1.
    /// </summary>
    protected override int GetTopicIdByCode(FogHelpCodes topicCode)
    {
        HystemExtranHelpCodes systemCode;
        // TryGetValue avoids the KeyNotFoundException that the indexer getter would throw for an
        // unmapped code.
        if (m_heCodesBySystem.TryGetValue(topicCode, out systemCode))
            return (int)systemCode;

        // -1 signals that no mapping exists. It is distinguishable from a real id only as long as
        // no HystemExtranHelpCodes member has the value -1.
        return -1;
    }
}
}

/*
 * Maps named entries to fixed Int32 codes in mostly ascending blocks. A few members sit outside
 * numeric order, and two pairs share one value. The enum is internal, so only this assembly can
 * name its members.
 */
using System;

namespace FOG.Project.DorneTia
{
  /// <summary>
  /// Every value is explicit, so declaration order carries no meaning. An integer cast to this type
  /// is never checked, so a code with no member passes through unchanged.
  /// </summary>
  internal enum HystemExtranHelpCodes: Int32
  {
    /// <summary>
    /// startpg at 1002 is the smallest value and no member is zero, so
    /// default(HystemExtranHelpCodes) is 0 and matches no member.
    /// </summary>
    startpg = 1002,
    teileins = 1010,
    zuarcgis = 1014,
    features = 1018,
    lizenzen = 1022,
    handling = 1026,
    handlingallg = 1030,
    layerkonzept = 1034,
    ersteschritte = 1038,
    teilzwei = 1100,
    toolsleiste = 1105,
    verwleiste = 1110,
    logondialog = 1114,
    newprojdialog = 1118,
    openprojdialog = 1122,
    editprojdialog = 1126,
    copyprojdialog = 1130,
    cutprojdialog = 1134,
    uploadprojdialog = 1138,
    downlprojdialog = 1142,
    externeditdialog = 1146,
    darstelloptimdialog = 1150,
    einstellungendialog = 1154,
    einstellnutzer = 1157,
    einstellprojekt = 1160,
    einstellunglayer = 1163,
    einstellmasse = 1166,
    einstellunginhalt = 1169,
    einstellungformat = 1172,
    einstellsymbolik = 1175,
    lizenzdialog = 1185,
    importleiste = 1200,
    importassi = 1204,
    importnetzassi = 1216,
    importflaechenassi = 1220,
    importfelderassi = 1222,
    importDGMassi = 1224,
    netimport = 1208,
    netexport = 1212,
    netzleiste = 1250,
    querprofiledit = 1254,
    querprofilsonimport = 1256,
    querprofilmdbimport = 1258,
    querprofilmdbexport = 1260,
    querprofilbild = 1262,
    netzstatistik = 1270,
    infopunkte = 1276,
    interpolierenleiste = 1280,
    hoeheninterpolieren = 1282,
    statusaendern = 1284,
    zuweisenleiste = 1300,
    netzeditleiste = 1335,
    haltungstrangparam = 1340,
    haltungfangen = 1345,
    netzfehlerpruefung = 1350,
    flaechenleiste = 1400,
    manflaechenzuordn = 1404,
    autoflaechenzuordn = 1408,
    flaechenberechnen = 1412,
		/// <summary>
		/// tezgeditor is declared among the 14xx codes but holds 1930, so numeric sorting places it
		/// between 1808 and 2010.
		/// </summary>
		tezgeditor = 1930,
    topologiepruef = 1416,
    topologieregeln = 1420,
    topologiefehlerliste = 1424,
    apunktleiste = 1450,
    flaecheneditleiste = 1460,
    flaechenverbinden = 1464,
    simulation01leiste = 1500,
    ergebnisleiste = 1530,
    ergebnismanager = 1533,
    ergebnislayer = 1536,
    ergebnisgang = 1539,
    ergebnisZRmanager = 1542,
    auswahlleiste = 1600,
    auswoberunterhalb = 1605,
    auswvervoll = 1610,
    auswmanager = 1615,
    suchenschachthaltung = 1620,
    infoeditleiste = 1650,
    objektinfoallgemein = 1655,
    objektidentify = 1657,
    infohaltung00 = 1660,
    infohaltunghaltung = 1662,
    infohaltungschacht = 1664,
    infohaltungwehr = 1666,
    infohaltungpumpe = 1668,
    infohaltungschieber = 1670,
    infohaltungGSauslass = 1672,
    infoschacht00 = 1680,
    infoschachtschacht = 1682,
    infoschachthaltung = 1684,
    infoschachtspeicher = 1686,
    infoschachtauslass = 1688,
    infoezg = 1692,
    infoeinzelflaeche00 = 1700,
    infoeinzelflaecheschmutzezg = 1703,
    infoeinzelflaecheschmutzflaeche = 1706,
    infoeinzelflaechegewaesser = 1709,
    infoeinzelflaechegebaeude = 1712,
    profilviewer = 1716,
    gruppeedit = 1720,
    lsleiste = 1760,
    /// <summary>
    /// LSAnsicht holds 1768 ahead of entries with 1763 and 1764, so this block's declaration order
    /// differs from its numeric order.
    /// </summary>
    LSAnsicht = 1768,
    MeldungenFehlrprufungNetzwerk = 1763,
    LSManager = 1764,
    LSbatchdruck = 1772,
    LSoptionen = 1780,
    LSoptallgemein = 1783,
    LSoptzoom = 1786,
    LSoptachsen = 1789,
    LSoptprofil = 1792,
    LSoptelemente = 1795,
    LSopthilfslinie = 1798,
    LSopttabelle = 1800,
    LSoptsimulation = 1803,
		LongitudinalProfileConvertToGraphics = 1808,

    ToolbarFlooding2D = 2010,
    SegmentAndGroundclassEditor = 2025,

		SelectManholesWithinModelBoundary = 2180,

    AnimationExportImages = 2510,
    AnimationMovieGeneration = 2511,
    ClipToModelBoundary = 2515,
		AutomaticManholeToInletAssigner = 2520,

    ExportModelDefinition = 2530,

    GroupEditingBySelection = 2550,
    LoadModel = 2555,
    ParametersExtran2DSimulation = 2560,
    /// <summary>
    /// ParametersExtran2DSimulation and ParametersGroundclass share 2560, so they are the same
    /// value: they compare equal, and ToString yields one name for both.
    /// </summary>
    ParametersGroundclass = 2560,
    ParameterModelGeneration = 2565,
    FieldMapping = 2570,
    /// <summary>
    /// FieldMapping and ParameterSegmentClass likewise share 2570 and cannot be told apart at run
    /// time.
    /// </summary>
    ParameterSegmentClass = 2570,
    ShowSimulationResults = 2585,

    ValidateTopology = 2610,

    /// <summary>
    /// teildrei at 3010 is the largest value, and every other member lies between 1002 and 2610.
    /// </summary>
    teildrei = 3010
  }

}

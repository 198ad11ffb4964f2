/*
 * Steps a simulation result through time and recolors the network view for each reporting instant.
 * The constructor builds parameterized SQL commands from the XML settings and the view
 * configuration. It derives the query window half-width and the step count from the database
 * manager's simulation times, places bar-chart controls, and then calls Reset. Every time change
 * (Step, SetzeStep, Reset) runs through Einfaerben, which reads node and edge values inside the
 * window and maps them to colors. It passes those colors to NetzEinfaerben and then updates the
 * graph, longitudinal-section and bar windows. Close ends the animation in those windows and
 * closes the bar controls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Evdania.Extran.Data.DataObjects;
using System.Data.Common;
using System.Xml;
using Evdania.Gui.Controls;
using Evdania.HEManagerInterface;
using System.Drawing;
using System.Data;

namespace Evdania.Viewer.Core
{
    /// <summary>
    /// Holds one reusable command per query. Parameter values are overwritten before each read, so
    /// AktuellerZeitpunkt is the only state that changes between calls.
    /// </summary>
    public class Animation
    {
        private DatenbankManager dbManager;
        private XmlNode knotenDefinition;
        private XmlNode kantenDefinition;
        private EinfaerbungAbfrage abfrageGespeicherteFarben;
        private DataTable tableKnoten;
        private DataTable tableKanten;
        private DbCommand commandKnoten;
        private DbCommand commandKanten;
        private DbCommand commandLaengsschnitt;
        /// <summary>
        /// Number of whole reporting steps between simulation begin and end; set once in the
        /// constructor.
        /// </summary>
        private int maxAnzahlSteps;
        /// <summary>
        /// Half-width of the time window around AktuellerZeitpunkt used by every query. The
        /// constructor always replaces this initial value.
        /// </summary>
        private TimeSpan delta = new TimeSpan(0, 0, 10);
        private bool ganglinien;
        private bool laengsschnitte;
        /// <summary>
        /// Half of the time span shown in graph windows around the current instant.
        /// </summary>
        private TimeSpan ganglinienDauer;

        public DateTime AktuellerZeitpunkt { get; set; }

        public int MaxAnzahlSteps
        {
            get { return maxAnzahlSteps; }
        }

        public Animation(DatenbankManager dbManager, AnimationEinstellungen einstellungen)
        {
            this.dbManager = dbManager;
            knotenDefinition = einstellungen.KnotenDefinition;
            kantenDefinition = einstellungen.KantenDefinition;
            abfrageGespeicherteFarben = new ViewerEinfaerbungAbfrage(dbManager);
            tableKnoten = einstellungen.TableKnoten;
            tableKanten = einstellungen.TableKanten;

            commandKnoten = CreateCommand(knotenDefinition);
            commandKanten = CreateCommand(kantenDefinition);

            // Half the reporting step, shrunk by 5% so a timestamp exactly halfway between two
            // report times falls in neither window rather than both. Example: a 10 min step gives
            // 5 min, then 4.75 min, so the window at 12:00 is 11:55:15 to 12:04:45.
            double delta = (dbManager.Berichtszeitschritt.TotalMinutes) / 2.0;
            this.delta = TimeSpan.FromMinutes(delta * 0.95);

            var gesamtZeitspanne = dbManager.Simulationsende - dbManager.Simulationsbeginn;
            // Integer division drops any remainder: 24 h with a 15 min step gives 96, and 24 h
            // with a 25 min step gives 57. A zero step throws DivideByZeroException.
            var steps = gesamtZeitspanne.Ticks / dbManager.Berichtszeitschritt.Ticks;
            maxAnzahlSteps = (int)steps;

            this.AktuellerZeitpunkt = dbManager.Simulationsbeginn;
            this.ganglinien = einstellungen.AnimateGanglinien;
            this.laengsschnitte = einstellungen.AnimateLaengsschnitt;
            this.ganglinienDauer = einstellungen.GanglinieDauer;

            // The longitudinal-section command gets a third string parameter for the edge name. It
            // must be added after @1 and @2 because GetLaengsschnittData sets parameters by index
            // 0, 1, 2.
            if (laengsschnitte)
            {
                XmlNode nodeLängsschnitt = GetLaengsschnittAnimationXmlNode(dbManager);
                if (nodeLängsschnitt != null) 
                {
                    string sql = nodeLängsschnitt.InnerText;
                    commandLaengsschnitt = CreateSimpleCommand(sql);
                    DbParameter pNamen = commandLaengsschnitt.CreateParameter();
                    pNamen.ParameterName = "@3";
                    pNamen.DbType = System.Data.DbType.String;
                    commandLaengsschnitt.Parameters.Add(pNamen);
                }
            }

            var balken = einstellungen.Balken;
            if (balken != null)
            {
                foreach (var item in balken)
                {
                    // Each selected bar is looked up by its DisplayName; names with no matching
                    // Balken element are skipped.
                    XmlNode nodeBalken = dbManager.CurrentMode.Config.SelectSingleNode(String.Format("/Viewdefinition/Balken[@DisplayName=\"{0}\"]", item));
                    if (nodeBalken != null)
                    {
                        string sql = nodeBalken.SelectSingleNode("SQLAnimation").InnerText;
                        DbCommand command = CreateSimpleCommand(sql);
                        // No reference to the control is kept here; BalkenSetzen and Close reach
                        // bar controls only through dbManager.fensterListe.
                        UcShowBalken ucBalken = new UcShowBalken(item, nodeBalken, command, dbManager);
                        ucBalken.PlaceUserControl();
                    }
                }
            }

            // Runs last because it queries with the commands built above, so the view shows the
            // first instant as soon as the object exists.
            Reset();
        }

        private DbCommand CreateSimpleCommand(string sql)
        {
            DbCommand command = dbManager.DB.NewCommand(sql);
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = "@1";
            parameter.DbType = System.Data.DbType.DateTime;
            command.Parameters.Add(parameter);

            parameter = command.CreateParameter();
            parameter.ParameterName = "@2";
            parameter.DbType = System.Data.DbType.DateTime;
            command.Parameters.Add(parameter);
            return command;
        }

        /// <summary>
        /// Returns null when the definition or its Animation child is missing; Einfaerben then
        /// skips that layer and passes a null color map. The SQL is taken from the first child's
        /// text.
        /// </summary>
        private DbCommand CreateCommand(XmlNode nodeEinfaerben)
        {
            //Erzeuge Animation-Befehl
            if (nodeEinfaerben == null)
            {
                return null;
            }
            XmlNode nodeAnimation = nodeEinfaerben.SelectSingleNode("Animation");
            if (nodeAnimation != null)
            {
                string sql = nodeAnimation.FirstChild.InnerText;
                return CreateSimpleCommand(sql);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Advances one reporting step while before the end and recolors; otherwise returns false
        /// and does nothing. Example: begin 0:00, end 1:00, step 30 min gives 0:30 (true), 1:00
        /// (true), then false.
        /// </summary>
        public bool Step()
        {
            if (AktuellerZeitpunkt < dbManager.Simulationsende)
            {
                AktuellerZeitpunkt += dbManager.Berichtszeitschritt;
                Einfaerben();
                return true;
            }
            else
            {
                return false;
            }
        }

        public void Reset()
        {
            AktuellerZeitpunkt = dbManager.Simulationsbeginn;
            Einfaerben();
        }

        public void Einfaerben()
        {
            Dictionary<string, Color> htKnoten = null;
            Dictionary<string, Color> htKanten = null;

            /*
             * Knotenwerte auslesen
             */
            if (commandKnoten != null)
            {
                // The map is created only when a command exists, so NetzEinfaerben receives null
                // for a layer without an animation query.
                htKnoten = new Dictionary<string, Color>();
                /*
                 * Setze Parameter
                 * Wähle gültigen Wert aus +/- delta
                 */
                commandKnoten.Parameters[0].Value = AktuellerZeitpunkt - delta;
                commandKnoten.Parameters[1].Value = AktuellerZeitpunkt + delta;
                DbDataReader reader = dbManager.DB.ReadSelect(commandKnoten);
                while (reader.Read())
                {
                    string name = reader.GetString(0);
                    double wert = reader.GetDouble(1);
                    foreach (DataRow row in tableKnoten.Rows)
                    {
                        // Each class row is (color, lower, upper) with the lower bound exclusive
                        // and the upper bound inclusive. For row (red, 0, 5), a value of 5 is red
                        // and 0 gets no color. Overlapping rows or a repeated name make
                        // Dictionary.Add throw ArgumentException.
                        if (wert > (double)row[1] && wert <= (double)row[2])
                        {
                            htKnoten.Add(name, (Color)row[0]);
                        }
                    }
                }
                reader.Close();
            }

            if (commandKanten != null)
            {
                htKanten = new Dictionary<string, Color>();
                /*
                 * Setze Parameter
                 * Wähle gültigen Wert aus +/- delta
                 */
                commandKanten.Parameters[0].Value = AktuellerZeitpunkt - delta;
                commandKanten.Parameters[1].Value = AktuellerZeitpunkt + delta;
                DbDataReader reader = dbManager.DB.ReadSelect(commandKanten);
                while (reader.Read())
                {
                    string name = reader.GetString(0);
                    double wert = reader.GetDouble(1);
                    foreach (DataRow row in tableKanten.Rows)
                    {
                        if (wert > (double)row[1] && wert <= (double)row[2])
                        {
                            htKanten.Add(name, (Color)row[0]);
                        }
                    }
                }
                reader.Close();
            }
            // Coloring the network comes first; the dependent windows are then synchronized to the
            // same instant.
            NetzEinfaerben.EinfaerbenAusfuehren(htKnoten, htKanten, true);
            GanglinienSetzen();
            LaengsschnittSetzen();
            BalkenSetzen();

        }

        /// <summary>
        /// Gives each bar control the current instant and delta so it queries the same window as
        /// the network coloring.
        /// </summary>
        private void BalkenSetzen()
        {
            foreach (HEManagerInterface.IUcManager ucManager in dbManager.fensterListe)
            {
                if (ucManager is UcShowBalken)
                {
                    (ucManager as UcShowBalken).Animation(AktuellerZeitpunkt, delta);
                }
            }
        }


        /// <summary>
        /// Each open longitudinal-section window's launcher receives this object so it can call
        /// GetLaengsschnittData for the current instant.
        /// </summary>
        private void LaengsschnittSetzen()
        {
            if (!laengsschnitte)
                return;

            foreach (var item in ViewerManager.Manager.GetFensterliste())
            {
                if (item is Evdania.Gui.Controls.UcShowLaengsschnitt)
                {
                    var launcher = (item as UcShowLaengsschnitt).GetLauncher() as LaengsschnittLauncher;
                    launcher.SetzeAktuellerWasserstand(this);
                }
            }
        }


        private void GanglinienSetzen()
        {
            if (!ganglinien)
                return;

            DateTime tMin, tMax;
            // Builds a window of width 2 × ganglinienDauer, shifted to stay inside the simulation.
            // Example: begin 0:00, end 24:00, Dauer 2 h gives 0:00–4:00 at 1:00, 20:00–24:00 at
            // 23:00 and 10:00–14:00 at 12:00.
            if (AktuellerZeitpunkt - ganglinienDauer < dbManager.Simulationsbeginn)
            {
                tMin = dbManager.Simulationsbeginn;
                tMax = tMin + ganglinienDauer + ganglinienDauer;
            }
            else if (AktuellerZeitpunkt + ganglinienDauer > dbManager.Simulationsende)
            {
                tMax = dbManager.Simulationsende;
                tMin = tMax - ganglinienDauer - ganglinienDauer;
            }
            else
            {
                tMin = AktuellerZeitpunkt - ganglinienDauer;
                tMax = AktuellerZeitpunkt + ganglinienDauer;
            }

            foreach (IUcManager ucManager in dbManager.fensterListe)
            {
                if (ucManager is UcShowGraph)
                {
                    (ucManager as UcShowGraph).Animation(tMin, tMax, AktuellerZeitpunkt);
                }
            }
        }

        /// <summary>
        /// For each window at most one branch applies. Graph and longitudinal-section windows are
        /// handled only if they were animated, while bar controls are always closed.
        /// </summary>
        public void Close()
        {
            // A copy, because a closed bar chart removes itself from fensterListe.
            foreach (IUcManager ucManager in new List<IUcManager>(dbManager.fensterListe))
            {
                if (ganglinien&&ucManager is UcShowGraph)
                {
                    (ucManager as UcShowGraph).AnimationBeendet();
                }
                else if (laengsschnitte && ucManager is UcShowLaengsschnitt)
                {
                    (ucManager as UcShowLaengsschnitt).ShowLaengsschnitt(true);
                }
                else if (ucManager is UcShowBalken)
                {
                    (ucManager as UcShowBalken).Close();
                }
            }
        }

        /// <summary>
        /// Jumps directly to begin + step × reporting step, for example step 3 with 15 min gives
        /// begin + 45 min. The step is not clamped, so values above MaxAnzahlSteps land past the
        /// end.
        /// </summary>
        public void SetzeStep(int step)
        {
            long delta = dbManager.Berichtszeitschritt.Ticks * step;
            AktuellerZeitpunkt = dbManager.Simulationsbeginn + TimeSpan.FromTicks(delta);
            Einfaerben();
        }

        /// <summary>
        /// Runs one query per edge and adds an entry only when a row comes back, so the result can
        /// be shorter than kantenliste and need not line up with it by index. Without a
        /// longitudinal-section command, the list is empty.
        /// </summary>
        public List<AnimationLaengsschnitt> GetLaengsschnittData(List<string> kantenliste)
        {
            List<AnimationLaengsschnitt> liste = new List<AnimationLaengsschnitt>();
            if (commandLaengsschnitt != null)
            {
                foreach (var item in kantenliste)
                {
                    commandLaengsschnitt.Parameters[0].Value = AktuellerZeitpunkt - delta;
                    commandLaengsschnitt.Parameters[1].Value = AktuellerZeitpunkt + delta;
                    commandLaengsschnitt.Parameters[2].Value = item;
                    DbDataReader reader = dbManager.DB.ReadSelect(commandLaengsschnitt);
                    if (reader.Read())
                    {
                        AnimationLaengsschnitt eintrag = new AnimationLaengsschnitt();
                        liste.Add(eintrag);

                        // A NULL column leaves the matching value null.
                        if (!reader.IsDBNull(0))
                        {
                            eintrag.oben = reader.GetDouble(0);
                        }
                        if (!reader.IsDBNull(1))
                        {
                            eintrag.unten = reader.GetDouble(1);
                        }
                    }
                    reader.Close();
                }
            }

            return liste;
        }

        public class EinfaerbenItem
        {
            public string DisplayName { get; set; }
            public XmlNode XML { get; set; }

            /// <summary>
            /// Lets list controls show the item by its DisplayName.
            /// </summary>
            public override string ToString()
            {
                return this.DisplayName;
            }

            public override int GetHashCode()
            {
                return this.DisplayName.GetHashCode();
            }

            public EinfaerbenItem(string name, XmlNode xml)
            {
                this.DisplayName = name;
                this.XML = xml;
            }
        }

        /// <summary>
        /// Returns the SQLAnimation node under Netzansicht/Laengsschnitt, or null when either
        /// element is missing.
        /// </summary>
        public static XmlNode GetLaengsschnittAnimationXmlNode(DatenbankManager dbManager)
        {
            XmlNode node = dbManager.CurrentMode.Config.SelectSingleNode("/Viewdefinition/Netzansicht/Laengsschnitt");
            if (node == null)
            {
                return null;
            }
            else
            {
                return node.SelectSingleNode("SQLAnimation");
            }
        }

        /// <summary>
        /// Lists bar DisplayNames. A bar with a RelevanteTabelle attribute is included only if that
        /// table appears in Uebersicht with Anzahl greater than 0; a bar without the attribute is
        /// always included.
        /// </summary>
        public static List<string> GetBalkenliste(DatenbankManager dbManager)
        {
            XmlNodeList nodes = dbManager.CurrentMode.Config.SelectNodes("/Viewdefinition/Balken");
            List<string> retVal = new List<string>();
            bool add;
            foreach (XmlNode node in nodes)
            {
                add = true;
                if (node.Attributes["RelevanteTabelle"] != null)
                {
                    add = false;
                    if (ViewerManager.Manager.AktuelleDatenbank.Uebersicht.ContainsKey(node.Attributes["RelevanteTabelle"].Value))
                    {
                        add = ViewerManager.Manager.AktuelleDatenbank.Uebersicht[node.Attributes["RelevanteTabelle"].Value].Anzahl > 0;
                    }
                }

                if (add)
                {
                    retVal.Add(node.Attributes["DisplayName"].Value);
                }
            }
            return retVal;
        }
    }

    /// <summary>
    /// One longitudinal-section value pair for an edge; null marks a NULL column.
    /// </summary>
    public class AnimationLaengsschnitt
    {
        public double? oben;
        public double? unten;

        public AnimationLaengsschnitt()
        {
            oben = null;
            unten = null;
        }
    }


    /// <summary>
    /// Settings read once by the Animation constructor; later changes to this object have no effect
    /// on a running animation.
    /// </summary>
    public class AnimationEinstellungen
    {
        public XmlNode KnotenDefinition { get; set; }
        public XmlNode KantenDefinition { get; set; }
        public DataTable TableKnoten { get; set; }
        public DataTable TableKanten { get; set; }
        public bool AnimateGanglinien { get; set; }
        public bool AnimateLaengsschnitt { get; set; }
        public TimeSpan GanglinieDauer { get; set; }
        public List<string> Balken { get; set; }
    }
}

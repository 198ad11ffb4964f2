using System;
using System.Xml.Serialization;

namespace Evdania.Viewer.Core.Report 
{
	using System.Xml;
	using System.Collections.Generic;
	using Evdania.Extran.Database;
	using System.Data;
	using System.Text;
	using Evdania.Gui.Controls;
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class Bericht {

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		private List<string> includeField;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		private string sQLDeckblattField;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		private List<TypEnum> enumField;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		private List<BerichtAbschnitt> abschnittField;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		private List<TypDiagrammausgabe> listeEigeneGanglinienField;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		private List<TypParametergruppeToleranzWertepaar> parametergruppenToleranzField;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		private string nameField;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		private string bezeichnungField;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		private bool inhaltsverzeichnisField;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		private bool deckblattField;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		private BerichtOrientierung orientierungField;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		private bool mitDatumField;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		private bool mitSeitenzahlField;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		private bool mitBerichtskopfField;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		private bool mitSeitenanzahlField;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		private bool mitSeitenanzahlFieldSpecified;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		private bool leereAbschnitteDruckenField;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		private bool gemeinsameSkalierungField;

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		private bool mitEigenerGanglinienlisteField;

		public Bericht() {
			this.parametergruppenToleranzField = new List<TypParametergruppeToleranzWertepaar>();
			this.listeEigeneGanglinienField = new List<TypDiagrammausgabe>();
			this.abschnittField = new List<BerichtAbschnitt>();
			this.enumField = new List<TypEnum>();
			this.includeField = new List<string>();
			this.inhaltsverzeichnisField = false;
			this.deckblattField = false;
			this.orientierungField = BerichtOrientierung.Hochformat;
			this.mitDatumField = true;
			this.mitSeitenzahlField = true;
			this.mitBerichtskopfField = true;
			this.leereAbschnitteDruckenField = false;
			this.gemeinsameSkalierungField = false;
			this.mitEigenerGanglinienlisteField = false;
		}
		
		[System.Xml.Serialization.XmlElementAttribute("Include")]
		public List<string> Include {
			get {
				return this.includeField;
			}
			set {
				this.includeField = value;
			}
		}

        [System.Xml.Serialization.XmlElementAttribute()]
        public string SQLDeckblatt
        {
            get
            {
                return this.sQLDeckblattField;
            }
            set
            {
                this.sQLDeckblattField = value;
            }
        }

		[System.Xml.Serialization.XmlElementAttribute("Enum")]
		public List<TypEnum> Enum {
			get {
				return this.enumField;
			}
			set {
				this.enumField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("Abschnitt")]
		public List<BerichtAbschnitt> Abschnitt {
			get {
				return this.abschnittField;
			}
			set {
				this.abschnittField = value;
			}
		}

        [System.Xml.Serialization.XmlElementAttribute("ListeEigeneGanglinien")]
        public List<TypDiagrammausgabe> ListeEigeneGanglinien
        {
            get
            {
                return this.listeEigeneGanglinienField;
            }
            set
            {
                this.listeEigeneGanglinienField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("Wertepaar", IsNullable = false)]
        public List<TypParametergruppeToleranzWertepaar> ParametergruppenToleranz
        {
            get
            {
                return this.parametergruppenToleranzField;
            }
            set
            {
                this.parametergruppenToleranzField = value;
            }
        }


		[System.Xml.Serialization.XmlAttributeAttribute(DataType="Name")]
		public string Name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Bezeichnung {
			get {
				return this.bezeichnungField;
			}
			set {
				this.bezeichnungField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool Inhaltsverzeichnis {
			get {
				return this.inhaltsverzeichnisField;
			}
			set {
				this.inhaltsverzeichnisField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool Deckblatt {
			get {
				return this.deckblattField;
			}
			set {
				this.deckblattField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(BerichtOrientierung.Hochformat)]
		public BerichtOrientierung Orientierung
        {
			get {
				return this.orientierungField;
			}
			set {
				this.orientierungField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(true)]
		public bool MitDatum {
			get {
				return this.mitDatumField;
			}
			set {
				this.mitDatumField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(true)]
		public bool MitSeitenzahl {
			get {
				return this.mitSeitenzahlField;
			}
			set {
				this.mitSeitenzahlField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(true)]
		public bool MitBerichtskopf {
			get {
				return this.mitBerichtskopfField;
			}
			set {
				this.mitBerichtskopfField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool MitSeitenanzahl {
			get {
				return this.mitSeitenanzahlField;
			}
			set {
				this.mitSeitenanzahlField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool MitSeitenanzahlSpecified {
			get {
				return this.mitSeitenanzahlFieldSpecified;
			}
			set {
				this.mitSeitenanzahlFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool LeereAbschnitteDrucken {
			get {
				return this.leereAbschnitteDruckenField;
			}
			set {
				this.leereAbschnitteDruckenField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool GemeinsameSkalierung {
			get {
				return this.gemeinsameSkalierungField;
			}
			set {
				this.gemeinsameSkalierungField = value;
			}
		}

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool MitEigenerGanglinienliste 
        {
            get 
            {
                return this.mitEigenerGanglinienlisteField;
            }
            set 
            {
                this.mitEigenerGanglinienlisteField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string GruppenFilter { get; set; }

        private static XmlSerializer serializer;

        private static XmlSerializer Serializer
        {
            get
            {
                if (serializer == null)
                    serializer = new XmlSerializer(typeof(Bericht));
                return serializer;
            }
        }

        public virtual string Serialize()
        {
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;
            try
            {
                memoryStream = new System.IO.MemoryStream();
                Serializer.Serialize(memoryStream, this);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                streamReader = new System.IO.StreamReader(memoryStream);
                return streamReader.ReadToEnd();
            }
            finally
            {
                if ((streamReader != null))
                    streamReader.Dispose();
                if ((memoryStream != null))
                    memoryStream.Dispose();
            }
        }

        public static System.Boolean Deserialize(System.String xml, out Bericht obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = Deserialize(xml);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static System.Boolean Deserialize(string xml, out Bericht obj)
        {
            System.Exception exception = null;
            return Deserialize(xml, out obj, out exception);
        }

        public static Bericht Deserialize(string xml)
        {
            System.IO.StringReader stringReader = null;
            try
            {
                stringReader = new System.IO.StringReader(xml);
                return ((Bericht)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally
            {
                if ((stringReader != null))
                    stringReader.Dispose();
            }
        }
        public virtual System.Boolean SaveToFile(string fileName, out System.Exception exception)
        {
            exception = null;
            try
            {
                SaveToFile(fileName);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public virtual void SaveToFile(string fileName)
        {
            System.IO.StreamWriter streamWriter = null;
            try
            {

                string xmlString = this.Serialize();
                System.IO.FileInfo xmlFile = new System.IO.FileInfo(fileName);
                streamWriter = xmlFile.CreateText();
                streamWriter.WriteLine(xmlString);
                streamWriter.Close();

            }
            finally
            {
                if ((streamWriter != null))
                    streamWriter.Dispose();
            }
        }


        public static System.Boolean LoadFromFile(string fileName, out Bericht obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public static System.Boolean LoadFromFile(string fileName, out Bericht obj)
        {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }

        public static Bericht LoadFromFile(string fileName)
        {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try
            {
                file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(file);
                string xmlString = sr.ReadToEnd();
                sr.Close();
                file.Close();

                return Deserialize(xmlString);
            }
            finally
            {
                if ((file != null))
                    file.Dispose();
                if ((sr != null))
                    sr.Dispose();
            }
        }

        private List<TypDiagrammausgabe> listVordefGLs;
        public List<TypDiagrammausgabe> GetListVordefinierteGanglinien(DirectDatabase db)
        {
            if (listVordefGLs == null)
            {
                List<TypDiagrammausgabe> ganglinien = new List<TypDiagrammausgabe>();
                foreach (BerichtAbschnitt abschnitt in this.Abschnitt)
                {
                    if (abschnitt.Item is TypGanglinie)
                    {
                        TypGanglinie varTypGL = abschnitt.Item as TypGanglinie;
                        DataTable table = GetVordefinierteVariablen(varTypGL, db);
                        if (table != null && table.Rows.Count >= 1)
                        {
                            for (int i = 0; i < table.Rows.Count; i++)
                            {
                                TypDiagrammausgabe diagAusgabe = new TypDiagrammausgabe();
                                diagAusgabe.Abschnittsname = abschnitt.Name;
                                diagAusgabe.Ganglinientyp = varTypGL.DisplayName;
                                diagAusgabe.Name = table.Rows[i].ItemArray[0].ToString();
                                ganglinien.Add(diagAusgabe);
                            }
                        }
                    }
                }
                listVordefGLs = ganglinien;
            }

            return listVordefGLs;
        }

        /// <summary>
        /// Holt die Namen und Typen aller auswählbaren Ganglinien
        /// </summary>
        /// <returns>Nach Abschnitt sortierte Liste aller Ganglinien, sortiert nach Erscheinen im BerichtGenerator</returns>
        public DataTable HoleGanglinienTypen(XmlDocument docConfigFile)
        {
            if (docConfigFile == null)
                return null;

            DataTable ret = new DataTable();
            DataColumn dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.ColumnName = "Abschnittsname";
            ret.Columns.Add(dataColumn);
            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.String");
            dataColumn.ColumnName = "Diagrammname";
            ret.Columns.Add(dataColumn);

            XmlNodeList xmlListGanglinien = docConfigFile.SelectNodes("/Bericht/Abschnitt/Diagramm");

            foreach (XmlNode node in xmlListGanglinien)
            {
                DataRow dataRow = ret.NewRow();
                dataRow["Abschnittsname"] = node.ParentNode.Attributes["Name"].Value;
                dataRow["Diagrammname"] = node.Attributes["DisplayName"].Value;
                ret.Rows.Add(dataRow);
            }
            return ret;
        }

        public bool HatSelektierbareGanglinien(XmlDocument docConfigFile) 
        {
            bool ret = false;
            if (!ViewerManager.Manager.AktuelleDatenbank.HatGanglinien)
            {
                return false;
            }
            if (docConfigFile == null)
                return ret;
            DataTable vordefGanglinienTypen = HoleGanglinienTypen(docConfigFile);
            DataTable table = new DataTable();
            if (vordefGanglinienTypen != null && vordefGanglinienTypen.Rows.Count > 0 && vordefGanglinienTypen.Columns.Count > 1)
            {
                XmlNodeList xmlListGanglinien = docConfigFile.SelectNodes("/Bericht/Abschnitt/Diagramm");
                if (xmlListGanglinien != null)
                {
                    XmlNode knoten = null;
                    foreach (DataRow row in vordefGanglinienTypen.Rows)
                    {
                        string diagName = row[1].ToString();
                        foreach (XmlNode node in xmlListGanglinien)
                        {
                            if (node.Attributes["DisplayName"].Value == diagName)
                            {
                                knoten = node;
                                break;
                            }
                        }
                        if (knoten != null)
                        {
                            XmlNode knotenVar = knoten.SelectSingleNode("Variable[@Nummer=\"2\"]");
                            if (knotenVar != null)
                            {
                                String sqlBefehl = knotenVar.SelectSingleNode("Select").InnerText;
                                try
                                {
                                    table = new DataTable();
                                    table.Load(ViewerManager.Manager.AktuelleDatenbank.DB.ReadSelect(sqlBefehl));
                                }
                                catch
                                {
                                }
                                if (table.Rows.Count > 0)
                                {
                                    ret = true;
                                    break;
                                }
                            }
                        }

                    }
                }
            }
            return ret;
        }


        /// <summary>
        /// Holt für die übergebene Ganglinie die in der Config-Datei vordefinierten Werte der Variablen zurück
        /// </summary>
        /// <param name="ganglinie">Abschnitt, welcher betrachtet wird</param>
        /// <returns>Datatable mit den vordefinierten Werten der angegebenen Ganglinien</returns>
        public static DataTable GetVordefinierteVariablen(TypGanglinie ganglinie, DirectDatabase db)
        {
            DataTable retVal = new DataTable();
            StringBuilder sqlBefehl = new StringBuilder();

            foreach (TypGanglinieVariable variable in ganglinie.Variable)
            {
                if (variable.Nummer.Equals("1"))
                {
                    XmlNode[] nodes = variable.Item as XmlNode[];
                    sqlBefehl.Append(nodes[0].InnerText);
                    break;
                }
            }
            if (sqlBefehl.Length > 0)
            {
                var r = db.ReadSelect(sqlBefehl.ToString());
                retVal.Load(r);
                r.Close();
            }

            return retVal;
        }

        public BerichtAbschnitt GetAbschnitt(string abschnittsBezeichnung)
        {
            BerichtAbschnitt retVal = null;
            foreach (var item in Abschnitt)
            {
                if (item.Bezeichnung.Equals(abschnittsBezeichnung))
                {
                    retVal = item;
                    break;
                }
            }
            return retVal;
        }
    }
}

using System;
using System.IO;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Xml;


namespace Evdania.Business.Framework
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
	public class ProgramConfig {
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		private ProgramConfigExtran extranField;
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		private ProgramConfigExtranIO extranIOField;
		
        public ProgramConfig()
        {
            if (this.extranIOField == null)
            {
                this.extranIOField = new ProgramConfigExtranIO();
            }
            if (this.extranField == null)
            {
                this.extranField = new ProgramConfigExtran();
            }
        }

		public ProgramConfigExtran Extran {
			get {
				return this.extranField;
			}
			set {
				this.extranField = value;
			}
		}
		
		public ProgramConfigExtranIO ExtranIO {
			get {
				return this.extranIOField;
			}
			set {
				this.extranIOField = value;
			}
		}
        public virtual string Serialize()
        {            
            XmlSerializer serializer = new XmlSerializer(this.GetType());
            MemoryStream memoryStream = new MemoryStream();
            serializer.Serialize(memoryStream, this);
            memoryStream.Seek(0, SeekOrigin.Begin);
            StreamReader reader = new StreamReader(memoryStream);
            return reader.ReadToEnd();
        }

        public static bool Deserialize(string xml, out ProgramConfig obj, out Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                StringReader read = new StringReader(xml);
                XmlTextReader xmlRead = new XmlTextReader(read);
                xmlRead.XmlResolver = null;
                XmlSerializer serializer = new XmlSerializer(typeof(ProgramConfig));
                obj = (ProgramConfig)serializer.Deserialize(xmlRead);
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public virtual bool SaveToFile(string fileName, out Exception exception)
        {
            exception = null;
            try
            {
                string xmlString = this.Serialize();
                FileInfo f = new FileInfo(fileName);
                StreamWriter sw = f.CreateText();
                sw.WriteLine(xmlString);
                sw.Close();
                return true;
            }
            catch (Exception e)
            {
                exception = e;
                return false;
            }
        }

        public static bool LoadFromFile(string fileName, out ProgramConfig obj, out Exception exception)
        {
            exception = null;
            obj = null;
            try
            {

                FileStream f = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(f);

                string xmlString = sr.ReadToEnd();
                sr.Close();
                f.Close();

                return Deserialize(xmlString, out obj, out exception);
            }
            catch (Exception e)
            {
                exception = e;
                return false;
            }
        }    
    }


    [XmlTypeAttribute(AnonymousType = true)]
    [GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    public class ProgramConfigExtran
    {

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        private bool runTestField;

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        private bool suppressCSVOutputField;

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        private bool waitOnExitField;
        public ProgramConfigExtran()
        {
            this.runTestField = true;
            this.suppressCSVOutputField = false;
            this.waitOnExitField = true;
            this.ansatzDoppeltrapezSWMMField = false;
        }

        [XmlAttributeAttribute()]
        [DefaultValueAttribute(true)]
        public bool RunTest
        {
            get
            {
                return this.runTestField;
            }
            set
            {
                this.runTestField = value;
            }
        }

        [XmlAttributeAttribute()]
        [DefaultValueAttribute(false)]
        public bool SuppressCSVOutput
        {
            get
            {
                return this.suppressCSVOutputField;
            }
            set
            {
                this.suppressCSVOutputField = value;
            }
        }

        [XmlAttributeAttribute()]
        [DefaultValueAttribute(true)]
        public bool WaitOnExit
        {
            get
            {
                return this.waitOnExitField;
            }
            set
            {
                this.waitOnExitField = value;
            }
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        private bool ansatzDoppeltrapezSWMMField;

        [DefaultValueAttribute(false)]
        [XmlAttributeAttribute()]
        public bool AnsatzDoppeltrapezSWMM
        {
            get
            {
                return this.ansatzDoppeltrapezSWMMField;
            }
            set
            {
                this.ansatzDoppeltrapezSWMMField = value;
            }
        }

        public virtual string Serialize()
        {
            XmlSerializer serializer = new XmlSerializer(this.GetType());
            MemoryStream memoryStream = new MemoryStream();
            serializer.Serialize(memoryStream, this);
            memoryStream.Seek(0, SeekOrigin.Begin);
            StreamReader reader = new StreamReader(memoryStream);
            return reader.ReadToEnd();
        }

        public static bool Deserialize(string xml, out ProgramConfigExtran obj, out Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                StringReader read = new StringReader(xml);
                XmlTextReader xmlRead = new XmlTextReader(read);
                xmlRead.XmlResolver = null;
                XmlSerializer serializer = new XmlSerializer(typeof(ProgramConfigExtran));
                obj = (ProgramConfigExtran)serializer.Deserialize(xmlRead);
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public virtual bool SaveToFile(string fileName, out Exception exception)
        {
            exception = null;
            try
            {
                string xmlString = this.Serialize();
                FileInfo f = new FileInfo(fileName);
                StreamWriter sw = f.CreateText();
                sw.WriteLine(xmlString);
                sw.Close();
                return true;
            }
            catch (Exception e)
            {
                exception = e;
                return false;
            }
        }

        public static bool LoadFromFile(string fileName, out ProgramConfigExtran obj, out Exception exception)
        {
            exception = null;
            obj = null;
            try
            {

                FileStream f = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(f);

                string xmlString = sr.ReadToEnd();
                sr.Close();
                f.Close();

                return Deserialize(xmlString, out obj, out exception);
            }
            catch (Exception e)
            {
                exception = e;
                return false;
            }
        }   
    }


    [XmlTypeAttribute(AnonymousType = true)]
    [GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    public class ProgramConfigExtranIO
    {

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        private int genauigkeitVolumenbilanzField;

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        private int genauigkeitVolumenfehlerField;

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        private int genauigkeitZeitschrittlaengeField;

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        private int genauigkeitHoeheField;

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        private int genauigkeitDurchflussField;

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        private int genauigkeitGeschwindigkeitField;

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        private int genauigkeitWasserstandField;

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        private bool welleNachReportDBField;

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        private bool wellendateiErzeugenField;

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        private int zeitschrittHystemField;

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        private string testdatenbankField;

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        private bool abbruchImportFehlerField;
        public ProgramConfigExtranIO()
        {
            this.genauigkeitVolumenbilanzField = 4;
            this.genauigkeitVolumenfehlerField = 2;
            this.genauigkeitZeitschrittlaengeField = 2;
            this.genauigkeitHoeheField = 3;
            this.genauigkeitDurchflussField = 4;
            this.genauigkeitGeschwindigkeitField = 4;
            this.genauigkeitWasserstandField = 3;
            this.welleNachReportDBField = false;
            this.wellendateiErzeugenField = true;
            this.zeitschrittHystemField = 1;
            this.abbruchImportFehlerField = true;
            this.genauigkeitFrachtrateField = 6;
            this.kosimCSVVersionField = 6;

        }

        [XmlAttributeAttribute]
        [DefaultValueAttribute(4)]
        public int GenauigkeitVolumenbilanz
        {
            get
            {
                return this.genauigkeitVolumenbilanzField;
            }
            set
            {
                this.genauigkeitVolumenbilanzField = value;
            }
        }

        [XmlAttributeAttribute()]
        [DefaultValueAttribute(2)]
        public int GenauigkeitVolumenfehler
        {
            get
            {
                return this.genauigkeitVolumenfehlerField;
            }
            set
            {
                this.genauigkeitVolumenfehlerField = value;
            }
        }

        [XmlAttributeAttribute()]
        [DefaultValueAttribute(2)]
        public int GenauigkeitZeitschrittlaenge
        {
            get
            {
                return this.genauigkeitZeitschrittlaengeField;
            }
            set
            {
                this.genauigkeitZeitschrittlaengeField = value;
            }
        }

        [XmlAttributeAttribute]
        [DefaultValueAttribute(3)]
        public int GenauigkeitHoehe
        {
            get
            {
                return this.genauigkeitHoeheField;
            }
            set
            {
                this.genauigkeitHoeheField = value;
            }
        }

        [XmlAttributeAttribute()]
        [DefaultValueAttribute(4)]
        public int GenauigkeitDurchfluss
        {
            get
            {
                return this.genauigkeitDurchflussField;
            }
            set
            {
                this.genauigkeitDurchflussField = value;
            }
        }

        [XmlAttributeAttribute()]
        [DefaultValueAttribute(4)]
        public int GenauigkeitGeschwindigkeit
        {
            get
            {
                return this.genauigkeitGeschwindigkeitField;
            }
            set
            {
                this.genauigkeitGeschwindigkeitField = value;
            }
        }

        [XmlAttributeAttribute]
        [DefaultValueAttribute(3)]
        public int GenauigkeitWasserstand
        {
            get
            {
                return this.genauigkeitWasserstandField;
            }
            set
            {
                this.genauigkeitWasserstandField = value;
            }
        }

        [XmlAttributeAttribute]
        [DefaultValueAttribute(false)]
        public bool WelleNachReportDB
        {
            get
            {
                return this.welleNachReportDBField;
            }
            set
            {
                this.welleNachReportDBField = value;
            }
        }

        [XmlAttributeAttribute()]
        [DefaultValueAttribute(true)]
        public bool WellendateiErzeugen
        {
            get
            {
                return this.wellendateiErzeugenField;
            }
            set
            {
                this.wellendateiErzeugenField = value;
            }
        }

        [XmlAttributeAttribute]
        [DefaultValueAttribute(1)]
        public int ZeitschrittHystem
        {
            get
            {
                return this.zeitschrittHystemField;
            }
            set
            {
                this.zeitschrittHystemField = value;
            }
        }

        [XmlAttributeAttribute]
        public string Testdatenbank
        {
            get
            {
                return this.testdatenbankField;
            }
            set
            {
                this.testdatenbankField = value;
            }
        }

        [XmlAttributeAttribute()]
        [DefaultValueAttribute(true)]
        public bool AbbruchImportFehler
        {
            get
            {
                return this.abbruchImportFehlerField;
            }
            set
            {
                this.abbruchImportFehlerField = value;
            }
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        private int genauigkeitFrachtrateField;

        [XmlAttributeAttribute]
        [DefaultValueAttribute(6)]
        public int GenauigkeitFrachtrate
        {
            get
            {
                return this.genauigkeitFrachtrateField;
            }
            set
            {
                this.genauigkeitFrachtrateField = value;
            }
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        private int kosimCSVVersionField;

        [XmlAttributeAttribute()]
        [DefaultValueAttribute(6)]
        public int KosimCSVVersion
        {
            get
            {
                return this.kosimCSVVersionField;
            }
            set
            {
                this.kosimCSVVersionField = value;
            }
        }

        public virtual string Serialize()
        {
            XmlSerializer serializer = new XmlSerializer(this.GetType());
            MemoryStream memoryStream = new MemoryStream();
            serializer.Serialize(memoryStream, this);
            memoryStream.Seek(0, SeekOrigin.Begin);
            StreamReader reader = new StreamReader(memoryStream);
            return reader.ReadToEnd();
        }

        public static bool Deserialize(string xml, out ProgramConfigExtranIO obj, out Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                StringReader read = new StringReader(xml);
                XmlTextReader xmlRead = new XmlTextReader(read);
                xmlRead.XmlResolver = null;
                XmlSerializer serializer = new XmlSerializer(typeof(ProgramConfigExtranIO));
                obj = (ProgramConfigExtranIO)serializer.Deserialize(xmlRead);
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public virtual bool SaveToFile(string fileName, out Exception exception)
        {
            exception = null;
            try
            {
                string xmlString = this.Serialize();
                FileInfo f = new FileInfo(fileName);
                StreamWriter sw = f.CreateText();
                sw.WriteLine(xmlString);
                sw.Close();
                return true;
            }
            catch (Exception e)
            {
                exception = e;
                return false;
            }
        }

        public static bool LoadFromFile(string fileName, out ProgramConfigExtranIO obj, out Exception exception)
        {
            exception = null;
            obj = null;
            try
            {

                FileStream f = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(f);

                string xmlString = sr.ReadToEnd();
                sr.Close();
                f.Close();

                return Deserialize(xmlString, out obj, out exception);
            }
            catch (Exception e)
            {
                exception = e;
                return false;
            }
        }
    }
}

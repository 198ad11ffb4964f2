namespace CalveNia.HE7Flooding2D.SegmentAndGroundClassEditing {
    using System.Xml.Serialization;

    
    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TypClass_segment))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TypClass_ground))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TypClass {
        
        private int numField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int num {
            get {
                return this.numField;
            }
            set {
                this.numField = value;
            }
        }
        
        /// <remarks/>
        public virtual System.String Serialize() {
          System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(this.GetType());
          System.IO.MemoryStream ms = new System.IO.MemoryStream();
          x.Serialize(ms,this);
          ms.Seek(0, System.IO.SeekOrigin.Begin);
          // Read back the XML into a string 
          System.IO.StreamReader s = new System.IO.StreamReader(ms);
          return s.ReadToEnd();
        }

        /// <remarks/>
      public static bool Deserialize(string xml, out TypClass obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                System.IO.StringReader ms = new System.IO.StringReader(xml);
                System.Xml.XmlTextReader tr = new System.Xml.XmlTextReader(ms);
                tr.XmlResolver = null;
                System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(typeof(TypClass));
                obj = (TypClass)x.Deserialize(tr);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }
        /// <remarks/>
    public virtual System.Boolean SaveToFile(string fileName, out System.Exception exception)
    {
      exception = null;
      try
      {
        string xml = this.Serialize();
        System.IO.FileInfo file = new System.IO.FileInfo(fileName);
        System.IO.StreamWriter sw = file.CreateText();
        sw.WriteLine(xml);
        sw.Close();
        return true;
      }
      catch (System.Exception ex)
      {
        exception = ex;
        return false;
      }
    }
        /// <remarks/>
    public static bool LoadFromFile(string fileName, out TypClass obj, out System.Exception exception)
    {
      exception = null;
      obj = null;
      try
      {
        System.IO.FileStream xFile = new System.IO.FileStream(fileName,System.IO.FileMode.Open, System.IO.FileAccess.Read);
        System.IO.StreamReader sr = new System.IO.StreamReader(xFile);
        string xml = sr.ReadToEnd();
        sr.Close();
        xFile.Close();
        return Deserialize(xml, out obj, out exception);
      }
      catch (System.Exception ex)
      {
        exception = ex;
        return false;
      }
    }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TypClass_ground : TypClass {
        
        private string methodField;
        
        private double factorField;
        
        private bool factorFieldSpecified;

        [XmlIgnore]
        public double StricklerValue
        {
          get { return manning == 0 ? 1 : 1 / manning; }
          set 
          {
            if (value != 0) { manning = 1 / value; } else { manning = 1; }
          }
        }

        

        [XmlAttribute]
        public double manning
        {
          get
          {
            return double.Parse(string.Format("{0:0.00000}", manningField));
          }
          set
          {
            manningField = value;
          }
        }
      
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string method
        {
            get
            {
                return this.methodField;
            }
            set
            {
                this.methodField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double factor {
            get {
                return this.factorField;
            }
            set {
                this.factorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool factorSpecified {
            get {
                return this.factorFieldSpecified;
            }
            set {
                this.factorFieldSpecified = value;
            }
        }
        
        private double horton_v0Field;
        
        private bool horton_v0FieldSpecified;
        
        private double horton_veField;
        
        private bool horton_veFieldSpecified;
        
        private double horton_kField;
        
        private bool horton_kFieldSpecified;
        
        private double deprlossField;
        
        private bool deprlossFieldSpecified;
        
        private double manningField;
        
        private double water_hField;
        
        private bool water_hFieldSpecified;
        
        private double water_zField;
        
        private bool water_zFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double horton_v0 {
            get {
                return this.horton_v0Field;
            }
            set {
                this.horton_v0Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool horton_v0Specified {
            get {
                return this.horton_v0FieldSpecified;
            }
            set {
                this.horton_v0FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double horton_ve {
            get {
                return this.horton_veField;
            }
            set {
                this.horton_veField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool horton_veSpecified {
            get {
                return this.horton_veFieldSpecified;
            }
            set {
                this.horton_veFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double horton_k {
            get {
                return this.horton_kField;
            }
            set {
                this.horton_kField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool horton_kSpecified {
            get {
                return this.horton_kFieldSpecified;
            }
            set {
                this.horton_kFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double deprloss {
            get {
                return this.deprlossField;
            }
            set {
                this.deprlossField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool deprlossSpecified {
            get {
                return this.deprlossFieldSpecified;
            }
            set {
                this.deprlossFieldSpecified = value;
            }
        }
        
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double water_h {
            get {
                return this.water_hField;
            }
            set {
                this.water_hField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool water_hSpecified {
            get {
                return this.water_hFieldSpecified;
            }
            set {
                this.water_hFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double water_z {
            get {
                return this.water_zField;
            }
            set {
                this.water_zField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool water_zSpecified {
            get {
                return this.water_zFieldSpecified;
            }
            set {
                this.water_zFieldSpecified = value;
            }
        }

        /// <remarks/>
        public override System.String Serialize() {
          System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(this.GetType());
          System.IO.MemoryStream ms = new System.IO.MemoryStream();
          x.Serialize(ms,this);
          ms.Seek(0, System.IO.SeekOrigin.Begin);
          // Read back the XML into a string 
          System.IO.StreamReader s = new System.IO.StreamReader(ms);
          return s.ReadToEnd();
        }

        /// <remarks/>
        public new static bool Deserialize(string xml, out TypClass_ground obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                System.IO.StringReader ms = new System.IO.StringReader(xml);
                System.Xml.XmlTextReader tr = new System.Xml.XmlTextReader(ms);
                tr.XmlResolver = null;
                System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(typeof(TypClass_ground));
                obj = (TypClass_ground)x.Deserialize(tr);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }
        /// <remarks/>
    public override System.Boolean SaveToFile(string fileName, out System.Exception exception)
    {
      exception = null;
      try
      {
        string xml = this.Serialize();
        System.IO.FileInfo file = new System.IO.FileInfo(fileName);
        System.IO.StreamWriter sw = file.CreateText();
        sw.WriteLine(xml);
        sw.Close();
        return true;
      }
      catch (System.Exception ex)
      {
        exception = ex;
        return false;
      }
    }
        /// <remarks/>
    public new static bool LoadFromFile(string fileName, out TypClass_ground obj, out System.Exception exception)
    {
      exception = null;
      obj = null;
      try
      {
        System.IO.FileStream xFile = new System.IO.FileStream(fileName,System.IO.FileMode.Open, System.IO.FileAccess.Read);
        System.IO.StreamReader sr = new System.IO.StreamReader(xFile);
        string xml = sr.ReadToEnd();
        sr.Close();
        xFile.Close();
        return Deserialize(xml, out obj, out exception);
      }
      catch (System.Exception ex)
      {
        exception = ex;
        return false;
      }
    }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TypClass_segment : TypClass {
        
        private double overflowhField;

        [XmlAttribute]
        public double overflowh
        {
          get
          {
            return double.Parse(string.Format("{0:0.000}", overflowhField));
          }
          set
          {
            overflowhField = value;
          }
        }

          /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int boundarytype {
            get {
                return this.boundarytypeField;
            }
            set {
                this.boundarytypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool boundarytypeSpecified {
            get {
                return this.boundarytypeFieldSpecified;
            }
            set {
                this.boundarytypeFieldSpecified = value;
            }
        }
        
        private int boundarytypeField;
        
        private bool boundarytypeFieldSpecified;

        /// <remarks/>
        public override System.String Serialize() {
          System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(this.GetType());
          System.IO.MemoryStream ms = new System.IO.MemoryStream();
          x.Serialize(ms,this);
          ms.Seek(0, System.IO.SeekOrigin.Begin);
          // Read back the XML into a string 
          System.IO.StreamReader s = new System.IO.StreamReader(ms);
          return s.ReadToEnd();
        }

        /// <remarks/>
        public new static bool Deserialize(string xml, out TypClass_segment obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                System.IO.StringReader ms = new System.IO.StringReader(xml);
                System.Xml.XmlTextReader tr = new System.Xml.XmlTextReader(ms);
                tr.XmlResolver = null;
                System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(typeof(TypClass_segment));
                obj = (TypClass_segment)x.Deserialize(tr);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }
        /// <remarks/>
    public override System.Boolean SaveToFile(string fileName, out System.Exception exception)
    {
      exception = null;
      try
      {
        string xml = this.Serialize();
        System.IO.FileInfo file = new System.IO.FileInfo(fileName);
        System.IO.StreamWriter sw = file.CreateText();
        sw.WriteLine(xml);
        sw.Close();
        return true;
      }
      catch (System.Exception ex)
      {
        exception = ex;
        return false;
      }
    }
        /// <remarks/>
    public new static bool LoadFromFile(string fileName, out TypClass_segment obj, out System.Exception exception)
    {
      exception = null;
      obj = null;
      try
      {
        System.IO.FileStream xFile = new System.IO.FileStream(fileName,System.IO.FileMode.Open, System.IO.FileAccess.Read);
        System.IO.StreamReader sr = new System.IO.StreamReader(xFile);
        string xml = sr.ReadToEnd();
        sr.Close();
        xFile.Close();
        return Deserialize(xml, out obj, out exception);
      }
      catch (System.Exception ex)
      {
        exception = ex;
        return false;
      }
    }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class RisoSim_table {
        public RisoSim_table()
        {
          if (this.segmentclassesField == null) {
            this.segmentclassesField = new System.Collections.Generic.List<TypClass_segment>();
          }
          if (this.groundclassesField == null) {
            this.groundclassesField = new System.Collections.Generic.List<TypClass_ground>();
          }
        }
        
        private System.Collections.Generic.List<TypClass_ground> groundclassesField;
        
        private System.Collections.Generic.List<TypClass_segment> segmentclassesField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("class", IsNullable=false)]
        public System.Collections.Generic.List<TypClass_ground> groundclasses {
            get {
                return this.groundclassesField;
            }
            set {
                this.groundclassesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("class", IsNullable=false)]
        public System.Collections.Generic.List<TypClass_segment> segmentclasses {
            get {
                return this.segmentclassesField;
            }
            set {
                this.segmentclassesField = value;
            }
        }

        /// <remarks/>
        public virtual System.String Serialize() {
          System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(this.GetType());
          System.IO.MemoryStream ms = new System.IO.MemoryStream();
          x.Serialize(ms,this);
          ms.Seek(0, System.IO.SeekOrigin.Begin);
          // Read back the XML into a string 
          System.IO.StreamReader s = new System.IO.StreamReader(ms);
          return s.ReadToEnd();
        }

        /// <remarks/>
      public static bool Deserialize(string xml, out RisoSim_table obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                System.IO.StringReader ms = new System.IO.StringReader(xml);
                System.Xml.XmlTextReader tr = new System.Xml.XmlTextReader(ms);
                tr.XmlResolver = null;
                System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(typeof(RisoSim_table));
                obj = (RisoSim_table)x.Deserialize(tr);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }
        /// <remarks/>
    public virtual System.Boolean SaveToFile(string fileName, out System.Exception exception)
    {
      exception = null;
      try
      {
        string xml = this.Serialize();
        System.IO.FileInfo file = new System.IO.FileInfo(fileName);
        System.IO.StreamWriter sw = file.CreateText();
        sw.WriteLine(xml);
        sw.Close();
        return true;
      }
      catch (System.Exception ex)
      {
        exception = ex;
        return false;
      }
    }
        /// <remarks/>
    public static bool LoadFromFile(string fileName, out RisoSim_table obj, out System.Exception exception)
    {
      exception = null;
      obj = null;
      try
      {
        System.IO.FileStream xFile = new System.IO.FileStream(fileName,System.IO.FileMode.Open, System.IO.FileAccess.Read);
        System.IO.StreamReader sr = new System.IO.StreamReader(xFile);
        string xml = sr.ReadToEnd();
        sr.Close();
        xFile.Close();
        return Deserialize(xml, out obj, out exception);
      }
      catch (System.Exception ex)
      {
        exception = ex;
        return false;
      }
    }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class groundclasses {
        
        private System.Collections.Generic.List<TypClass_ground> classField;
        public groundclasses()
        {
          if (this.classField == null) {
            this.classField = new System.Collections.Generic.List<TypClass_ground>();
          }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("class")]
        public System.Collections.Generic.List<TypClass_ground> @class {
            get {
                return this.classField;
            }
            set {
                this.classField = value;
            }
        }

        /// <remarks/>
        public virtual System.String Serialize() {
          System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(this.GetType());
          System.IO.MemoryStream ms = new System.IO.MemoryStream();
          x.Serialize(ms,this);
          ms.Seek(0, System.IO.SeekOrigin.Begin);
          // Read back the XML into a string 
          System.IO.StreamReader s = new System.IO.StreamReader(ms);
          return s.ReadToEnd();
        }

        /// <remarks/>
      public static bool Deserialize(string xml, out groundclasses obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                System.IO.StringReader ms = new System.IO.StringReader(xml);
                System.Xml.XmlTextReader tr = new System.Xml.XmlTextReader(ms);
                tr.XmlResolver = null;
                System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(typeof(groundclasses));
                obj = (groundclasses)x.Deserialize(tr);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }
        /// <remarks/>
    public virtual System.Boolean SaveToFile(string fileName, out System.Exception exception)
    {
      exception = null;
      try
      {
        string xml = this.Serialize();
        System.IO.FileInfo file = new System.IO.FileInfo(fileName);
        System.IO.StreamWriter sw = file.CreateText();
        sw.WriteLine(xml);
        sw.Close();
        return true;
      }
      catch (System.Exception ex)
      {
        exception = ex;
        return false;
      }
    }
        /// <remarks/>
    public static bool LoadFromFile(string fileName, out groundclasses obj, out System.Exception exception)
    {
      exception = null;
      obj = null;
      try
      {
        System.IO.FileStream xFile = new System.IO.FileStream(fileName,System.IO.FileMode.Open, System.IO.FileAccess.Read);
        System.IO.StreamReader sr = new System.IO.StreamReader(xFile);
        string xml = sr.ReadToEnd();
        sr.Close();
        xFile.Close();
        return Deserialize(xml, out obj, out exception);
      }
      catch (System.Exception ex)
      {
        exception = ex;
        return false;
      }
    }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class segmentclasses {
        public segmentclasses()
        {
          if (this.classField == null) {
            this.classField = new System.Collections.Generic.List<TypClass_segment>();
          }
        }
        
        private System.Collections.Generic.List<TypClass_segment> classField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("class")]
        public System.Collections.Generic.List<TypClass_segment> @class {
            get {
                return this.classField;
            }
            set {
                this.classField = value;
            }
        }

        /// <remarks/>
        public virtual System.String Serialize() {
          System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(this.GetType());
          System.IO.MemoryStream ms = new System.IO.MemoryStream();
          x.Serialize(ms,this);
          ms.Seek(0, System.IO.SeekOrigin.Begin);
          // Read back the XML into a string 
          System.IO.StreamReader s = new System.IO.StreamReader(ms);
          return s.ReadToEnd();
        }

        /// <remarks/>
      public static bool Deserialize(string xml, out segmentclasses obj, out System.Exception exception)
        {
            exception = null;
            obj = null;
            try
            {
                System.IO.StringReader ms = new System.IO.StringReader(xml);
                System.Xml.XmlTextReader tr = new System.Xml.XmlTextReader(ms);
                tr.XmlResolver = null;
                System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(typeof(segmentclasses));
                obj = (segmentclasses)x.Deserialize(tr);
                return true;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                return false;
            }
        }
        /// <remarks/>
    public virtual System.Boolean SaveToFile(string fileName, out System.Exception exception)
    {
      exception = null;
      try
      {
        string xml = this.Serialize();
        System.IO.FileInfo file = new System.IO.FileInfo(fileName);
        System.IO.StreamWriter sw = file.CreateText();
        sw.WriteLine(xml);
        sw.Close();
        return true;
      }
      catch (System.Exception ex)
      {
        exception = ex;
        return false;
      }
    }
        /// <remarks/>
    public static bool LoadFromFile(string fileName, out segmentclasses obj, out System.Exception exception)
    {
      exception = null;
      obj = null;
      try
      {
        System.IO.FileStream xFile = new System.IO.FileStream(fileName,System.IO.FileMode.Open, System.IO.FileAccess.Read);
        System.IO.StreamReader sr = new System.IO.StreamReader(xFile);
        string xml = sr.ReadToEnd();
        sr.Close();
        xFile.Close();
        return Deserialize(xml, out obj, out exception);
      }
      catch (System.Exception ex)
      {
        exception = ex;
        return false;
      }
    }
    }
}

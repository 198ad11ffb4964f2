using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Evdania.Gui.Controls;
using System.Xml;
using System.Xml.Serialization;

namespace Evdania.Viewer.Core {

  /// <remarks/>
  [GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
  [SerializableAttribute()]
  [DesignerCategoryAttribute("code")]
  [XmlTypeAttribute(AnonymousType = true)]
  [XmlRootAttribute(Namespace = "", IsNullable = false)]
  public class Einstellungen {

    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    private EinstellungenFirmendaten firmendatenField;

    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    private List<EinstellungenTabellenfenster> tabellenfensterField;

    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    private List<EinstellungenFenster> fensterField;

    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    private EinstellungenFrmViewerMain frmViewerMainField;

    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    private EinstellungenProjektverzeichnis projektverzeichnisField;

    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    private List<EinstellungenAbschaltbarerDialog> abschaltbarerDialogField;

    private static XmlSerializer serializer;

    public Einstellungen() {
      this.abschaltbarerDialogField = new List<EinstellungenAbschaltbarerDialog>();
      this.projektverzeichnisField = new EinstellungenProjektverzeichnis();
      this.frmViewerMainField = new EinstellungenFrmViewerMain();
      this.fensterField = new List<EinstellungenFenster>();
      this.tabellenfensterField = new List<EinstellungenTabellenfenster>();
      this.firmendatenField = new EinstellungenFirmendaten();
    }

    /// <remarks/>
    [XmlElementAttribute(Order = 0)]
    public EinstellungenFirmendaten Firmendaten {
      get
      {
        return this.firmendatenField;
      }
      set
      {
        this.firmendatenField = value;
      }
    }

    /// <remarks/>
    [XmlElementAttribute("Tabellenfenster", Order = 1)]
    public List<EinstellungenTabellenfenster> Tabellenfenster {
      get
      {
        return this.tabellenfensterField;
      }
      set
      {
        this.tabellenfensterField = value;
      }
    }

    /// <remarks/>
    [XmlElementAttribute("Fenster", Order = 2)]
    public List<EinstellungenFenster> Fenster {
      get
      {
        return this.fensterField;
      }
      set
      {
        this.fensterField = value;
      }
    }

    /// <remarks/>
    [XmlElementAttribute(Order = 3)]
    public EinstellungenFrmViewerMain FrmViewerMain {
      get
      {
        return this.frmViewerMainField;
      }
      set
      {
        this.frmViewerMainField = value;
      }
    }

    /// <remarks/>
    [XmlElementAttribute(Order = 4)]
    public EinstellungenProjektverzeichnis Projektverzeichnis {
      get
      {
        return this.projektverzeichnisField;
      }
      set
      {
        this.projektverzeichnisField = value;
      }
    }

    /// <remarks/>
    [XmlElementAttribute("AbschaltbarerDialog", Order = 5)]
    public List<EinstellungenAbschaltbarerDialog> AbschaltbarerDialog {
      get
      {
        return this.abschaltbarerDialogField;
      }
      set
      {
        this.abschaltbarerDialogField = value;
      }
    }

    private static XmlSerializer Serializer {
      get
      {
        if (serializer == null) {
          serializer = new XmlSerializer(typeof(Einstellungen));
        }
        return serializer;
      }
    }

    public virtual string Serialize() {
      using (MemoryStream memoryStream = new MemoryStream()) {
        Serializer.Serialize(memoryStream, this);
        memoryStream.Seek(0L, SeekOrigin.Begin);
        using (StreamReader streamReader = new StreamReader(memoryStream)) {
          return streamReader.ReadToEnd();
        }
      }
    }

    public static bool Deserialize(string xml, out Einstellungen obj, out Exception exception) {
      exception = null;
      obj = null;
      try {
        obj = Deserialize(xml);
        return true;
      }
      catch (Exception ex) {
        exception = ex;
        return false;
      }
    }

    public static bool Deserialize(string xml, out Einstellungen obj) {
      Exception exception;
      return Deserialize(xml, out obj, out exception);
    }

    public static Einstellungen Deserialize(string xml) {
      using (StringReader stringReader = new StringReader(xml)) {
        return (Einstellungen)Serializer.Deserialize(XmlReader.Create(stringReader));
      }
    }

    public virtual bool SaveToFile(string fileName, out Exception exception) {
      exception = null;
      try {
        SaveToFile(fileName);
        return true;
      }
      catch (Exception ex) {
        exception = ex;
        return false;
      }
    }

    public virtual void SaveToFile(string fileName) {
      string xml = Serialize();
      FileInfo fileInfo = new FileInfo(fileName);
      using (StreamWriter streamWriter = fileInfo.CreateText()) {
        streamWriter.WriteLine(xml);
        streamWriter.Close();
      }
    }

    public static bool LoadFromFile(string fileName, out Einstellungen obj, out Exception exception) {
      exception = null;
      obj = null;
      try {
        obj = LoadFromFile(fileName);
        return true;
      }
      catch (Exception ex) {
        exception = ex;
        return false;
      }
    }

    public static bool LoadFromFile(string fileName, out Einstellungen obj) {
      Exception exception;
      return LoadFromFile(fileName, out obj, out exception);
    }

    public static Einstellungen LoadFromFile(string fileName) {
      string xml;
      using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read)) {
        using (StreamReader streamReader = new StreamReader(fileStream)) {
          xml = streamReader.ReadToEnd();
        }
      }
      return Deserialize(xml);
    }

    private static string _saveDirectoryOld = ViewerManager.Manager.CommonAppDataPath;
    public static string SaveDirectoryOld {
      get
      {
        return _saveDirectoryOld;
      }
      set
      {
        _saveDirectoryOld = value;
      }
    }
    private static string _saveDirectory = System.Windows.Forms.Application.LocalUserAppDataPath;
    public static string SaveDirectory {
      get
      {
        return _saveDirectory;
      }
      set
      {
        _saveDirectory = value;
      }
    }

    public void Save() {
      Exception exception;
      SaveToFile(_saveDirectory + @"\Einstellungen.config.xml", out exception);
    }

  }
}

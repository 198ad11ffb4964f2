namespace Evdania.Viewer.Core.Viewer
{
   
    /// <summary>
    /// Addon type
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum TypAddonArt
    {
        Import,
        Export,
        Extras,
        Tools,
        Update,
    }
}

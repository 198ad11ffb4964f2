/*
 * Describes result layers and their legends as XML-serializable objects, and converts live
 * result-layer objects into that description. The converter walks a result-layer manager and
 * creates a standard or dynamic layer description for each layer. It also creates a class-breaks
 * or unique-values legend description for each layer and collects everything in a
 * ResultLayersDescription. ResultLayersUsualXmlSerializer writes that tree to, or reads it from, a
 * file, stream or XML reader. After reading, it calls Initialize on the root, which then
 * initializes each layer. Colors are stored as ColorDescription, four integer channels that
 * convert back to System.Drawing.Color.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using FOG.Common;

namespace FOG.Project.ExportImport.ResultLayers.ResultLayerDescription
{
    /// <summary>
    /// Base legend description. The XmlInclude attributes let XmlSerializer write and read the two
    /// derived legend types wherever this base type is declared, marking each instance with an
    /// xsi:type attribute.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(UniqueValuesLayerLegendDescription))]
    [XmlInclude(typeof(ClassBreaksLayerLegendDescription))]
    [XmlRoot(ElementName = "LayerLegend", IsNullable = false, Namespace = "http://www.layerschema.example")]
    public class LayerLegendDescription
    {
        [XmlAttribute("DisplayFieldName")]
        public string DisplayFieldName { set; get; }

        [XmlAttribute("BuildRendererAutomatically")]
        public bool BuildRendererAutomatically { set; get; }

        [XmlAttribute("BuildColorRampAutomatically")]
        public bool BuildColorRampAutomatically { set; get; }

        [XmlAttribute("InheritSymbolsFromBaseClass")]
        public bool InheritSymbolsFromBaseClass { set; get; }

        /// <summary>
        /// IsNullable is false, so a null array is left out of the output. A present array becomes
        /// a Labels element holding one Label element per string.
        /// </summary>
        [XmlArray(ElementName = "Labels", IsNullable = false)]
        [XmlArrayItem(ElementName = "Label")]
        public string[] Labels { set; get; }

        /// <summary>
        /// Each value is written under an element name that records its CLR type, so a double 2.5
        /// comes back as a double and an int 3 as an int. A value of any other type, such as a
        /// long, makes XmlSerializer throw InvalidOperationException.
        /// </summary>
        [XmlArrayItem(typeof(string), ElementName = "StringValue")]
        [XmlArrayItem(typeof(double), ElementName = "DoubleValue")]
        [XmlArrayItem(typeof(int), ElementName = "IntValue")]
        [XmlArrayItem(typeof(float), ElementName = "FloatValue")]
        [XmlArrayItem(typeof(short), ElementName = "ShortValue")]
        [XmlArray(ElementName = "Values", IsNullable = false)]
        public object[] Values { set; get; }

        [XmlArray(ElementName = "Colors", IsNullable = false)]
        public ColorDescription[] Colors { set; get; }

        [XmlElement(ElementName = "StartColor", IsNullable = false)]
        public ColorDescription StartColor { set; get; }

        [XmlElement(ElementName = "EndColor", IsNullable = false)]
        public ColorDescription EndColor { set; get; }
    }
    
    /// <summary>
    /// Legend description for class-breaks legends. It adds the class count, which the converter
    /// copies from the live legend.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "ClassBreaksLayerLegend", IsNullable = false, Namespace = "http://www.layerschema.example")]
    public class ClassBreaksLayerLegendDescription : LayerLegendDescription
    {
        [XmlAttribute("ClassBreaksAmount")]
        public int ClassBreaksAmount { set; get; }
    }

    /// <summary>
    /// Color stored as four integer attributes that XmlSerializer can read and write.
    /// </summary>
    [Serializable]
    public class ColorDescription
    {
        /// <summary>
        /// XmlSerializer needs a parameterless constructor to rebuild instances when reading.
        /// </summary>
        public ColorDescription() { }
        /// <summary>
        /// Copies the four 0–255 channels of a Color.
        /// </summary>
        public ColorDescription(System.Drawing.Color color)
        {
            R = color.R;
            G = color.G;
            B = color.B;
            A = color.A;
        }

        [XmlAttribute]
        public int R { set; get; }
        [XmlAttribute]
        public int G { set; get; }
        [XmlAttribute]
        public int B { set; get; }
        [XmlAttribute]
        public int A { set; get; }

        /// <summary>
        /// Color.FromArgb throws ArgumentException when any channel read from XML lies outside
        /// 0–255.
        /// </summary>
        public System.Drawing.Color ToColor()
        {
            return System.Drawing.Color.FromArgb(A, R, G, B);
        }

        /// <summary>
        /// Two descriptions are equal when all four channels match. Null or an object of any other
        /// type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is ColorDescription)
            {
                var color = (ColorDescription)obj;
                return color.R == this.R && color.A == this.A && color.B == this.B && color.G == this.G;
            }
            return false;
        }

        /// <summary>
        /// XORs the channels, so equal descriptions always hash alike. For R=1, G=2, B=3, A=255 the
        /// hash is 1^2^3^255 = 255.
        /// </summary>
        public override int GetHashCode()
        {
            return this.R.GetHashCode() ^ this.G.GetHashCode() ^ this.B.GetHashCode() ^ this.A.GetHashCode();
        }
    }

    /// <summary>
    /// Base layer description. XmlInclude lets standard and dynamic layers be stored in the
    /// ResultLayers list, each tagged with xsi:type.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(StandardResultLayerDescription))]
    [XmlInclude(typeof(DynamicResultLayerDescription))]
    [XmlRoot(ElementName = "ResultLayer", IsNullable = false, Namespace = "http://www.layerschema.example")]
    public class ResultLayerDescription
    {
        [XmlAttribute("Name")]
        public string Name { set; get; }

        [XmlAttribute("FeatureClassName")]
        public string FeatureClassName { set; get; }

        [XmlAttribute("Description")]
        public string Description { set; get; }

        [XmlAttribute("LayerCategory")]
        public string LayerCategory { set; get; }

        [XmlAttribute("Unit")]
        public string Unit { set; get; }

        [XmlAttribute("IsVisible")]
        public bool IsVisible { set; get; }

        /// <summary>
        /// Declared as the base legend type. Derived legend instances are written with xsi:type, so
        /// they come back as the same subclass.
        /// </summary>
        [XmlElement("Legend")]
        public LayerLegendDescription Legend { set; get; }

        public void Initialize()
        {

        }

        /// <summary>
        /// Copies visibility, description, category, name and unit from the live layer's full name.
        /// FeatureClassName is not touched, so a value already set stays.
        /// </summary>
        public void ReadFromFullName(FOG.Interfaces.IFogResultLayerFullName fullName)
        {
            this.IsVisible = fullName.IsVisible;
            this.Description = fullName.Description;
            this.LayerCategory = fullName.LayerCategory;
            this.Name = fullName.Name;
            this.Unit = fullName.Unit;
        }
    }
    
    /// <summary>
    /// Adds the settings of a dynamic result layer, which the converter fills from the live layer
    /// info.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "DynamicResultLayer", IsNullable = false, Namespace = "http://www.layerschema.example")]
    public class DynamicResultLayerDescription : ResultLayerDescription
    {
        [XmlAttribute("DynamicValueName")]
        public string DynamicValueName { set; get; }

        [XmlAttribute("DynamicValueTypeCode")]
        public int DynamicValueTypeCode { set; get; }

        [XmlAttribute("UseAbsoluteValues")]
        public bool UseAbsoluteValues { set; get; }

        [XmlAttribute("IsLiveLinkValues")]
        public bool IsLiveLinkValues { set; get; }
    }

    /// <summary>
    /// Root element of the document, holding all result layers.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "ResultLayers", IsNullable = false, Namespace = "http://www.layerschema.example")]
    public class ResultLayersDescription
    {
        /// <summary>
        /// Starts with an empty list so layers can be added at once, as the converter does.
        /// </summary>
        public ResultLayersDescription()
        {
            InitializeLayers();
        }

        /// <summary>
        /// Because XmlElement is on the list, each layer becomes a ResultLayer element directly
        /// under the root, with no wrapping array element.
        /// </summary>
        [XmlElement("ResultLayer", typeof(ResultLayerDescription))]
        public List<ResultLayerDescription> ResultLayers { set; get; }

        /// <summary>
        /// Called after deserialization. It recreates the list if it is null, so the loop never
        /// fails on a missing list, then lets every layer initialize itself.
        /// </summary>
        public void Initialize()
        {
            if (ResultLayers == null)
            {
                InitializeLayers();
            }

            foreach (var resultLayer in ResultLayers)
            {
                resultLayer.Initialize();
            }
        }

        private void InitializeLayers()
        {
            ResultLayers = new List<ResultLayerDescription>();
        }
    }

    /// <summary>
    /// Reads and writes ResultLayersDescription as XML. Every public overload opens its source or
    /// target on a fresh UsualXmlSerializer or UsualXmlDeserializer and hands it to a private
    /// worker. The using block disposes it when the call ends.
    /// </summary>
    public class ResultLayersUsualXmlSerializer : FOG.Interfaces.IObjectSerializer<ResultLayersDescription>
    {
        /// <summary>
        /// Open must come before Deserialize, so each overload opens its source first.
        /// </summary>
        public ResultLayersDescription Deserialize(string fileName)
        {
            using (var xmlDeserializer = new UsualXmlDeserializer(typeof(ResultLayersDescription)))
            {
                xmlDeserializer.Open(fileName);
                return Deserialize(xmlDeserializer);
            }
        }

        public ResultLayersDescription Deserialize(System.IO.Stream serializationStream)
        {
            using (var xmlDeserializer = new UsualXmlDeserializer(typeof(ResultLayersDescription)))
            {
                xmlDeserializer.Open(serializationStream);
                return Deserialize(xmlDeserializer);
            }
        }

        public ResultLayersDescription Deserialize(System.Xml.XmlReader reader)
        {
            using (var xmlDeserializer = new UsualXmlDeserializer(typeof(ResultLayersDescription)))
            {
                xmlDeserializer.Open(reader);
                return Deserialize(xmlDeserializer);
            }
        }

        /// <summary>
        /// Casts the deserialized object to the root type and initializes it before returning, so
        /// callers always get a non-null layer list.
        /// </summary>
        private ResultLayersDescription Deserialize(UsualXmlDeserializer xmlDeserializer)
        {
            var resultLayers = (ResultLayersDescription)xmlDeserializer.Deserialize();
            resultLayers.Initialize();

            return resultLayers;
        }

        public void Serialize(ResultLayersDescription resultLayers, string fileName)
        {
            using (var xmlSerializer = new UsualXmlSerializer(typeof(ResultLayersDescription)))
            {
                xmlSerializer.Open(fileName, false);
                Serialize(resultLayers, xmlSerializer);
            }
        }

        public void Serialize(ResultLayersDescription resultLayers, System.IO.Stream serializationStream)
        {
            using (var xmlSerializer = new UsualXmlSerializer(typeof(ResultLayersDescription)))
            {
                xmlSerializer.Open(serializationStream);
                Serialize(resultLayers, xmlSerializer);
            }
        }

        public void Serialize(ResultLayersDescription resultLayers, System.Xml.XmlWriter writer)
        {
            using (var xmlSerializer = new UsualXmlSerializer(typeof(ResultLayersDescription)))
            {
                xmlSerializer.Open(writer);
                Serialize(resultLayers, xmlSerializer);
            }
        }

        private void Serialize(ResultLayersDescription resultLayers, UsualXmlSerializer xmlSerializer)
        {
            xmlSerializer.Serialize(resultLayers);
        }
    }

    /// <summary>
    /// Builds a ResultLayersDescription from live result-layer objects, choosing each description
    /// subclass by the interfaces the object implements.
    /// </summary>
    public class ResultLayersToResultLayerDescriptionConverter
    {
        /// <summary>
        /// Layers appear in the description in the order in which the manager's ResultLayers.Values
        /// yields them.
        /// </summary>
        public ResultLayersDescription ToDescription(FOG.Interfaces.IFOGResultLayerManager resultLayerManager)
        {
            var description = new ResultLayersDescription();

            foreach (var resultLayer in resultLayerManager.ResultLayers.Values)
            {
                description.ResultLayers.Add(ToDescription(resultLayer));
            }

            return description;
        }

        /// <summary>
        /// Dynamic layer info becomes a DynamicResultLayerDescription. Anything else is cast to
        /// IFogStandardResultLayerInfo, so the input must implement one of the two interfaces or
        /// the cast throws InvalidCastException.
        /// </summary>
        ResultLayerDescription ToDescription(FOG.Interfaces.IFogResultLayerInfo resultLayer)
        {
            ResultLayerDescription descriptionResultLayer;

            if (resultLayer is FOG.Interfaces.IFOGDynamicResultLayerInfo)
            {
                var dynamicResult = ((FOG.Interfaces.IFOGDynamicResultLayerInfo)resultLayer);
                descriptionResultLayer = new DynamicResultLayerDescription()
                {
                    DynamicValueName = dynamicResult.DynamicValueName,
                    DynamicValueTypeCode = dynamicResult.DynamicValueCode,
                    FeatureClassName = dynamicResult.FeatureClassName,
                    IsLiveLinkValues = dynamicResult.IsLiveLinkValues,
                    UseAbsoluteValues = dynamicResult.UseAbsoluteValues,
                };
            }
            else
            {
                var standardResult = (FOG.Interfaces.IFogStandardResultLayerInfo)resultLayer;

                descriptionResultLayer = new StandardResultLayerDescription()
                {
                    DisplayFieldName = standardResult.DisplayFieldName,
                    FeatureClassName = standardResult.FeatureClassName,
                    TableName = standardResult.TableName
                };
            }

            // Runs after the subclass is chosen and fills the shared name fields.
            // FeatureClassName, set in the initializers, survives because ReadFromFullName leaves
            // it alone.
            descriptionResultLayer.ReadFromFullName(resultLayer.FullName);

            descriptionResultLayer.Legend = ToDescription(resultLayer.Legend);

            return descriptionResultLayer;
        }

        /// <summary>
        /// Class-breaks legends keep their class count; every other legend becomes a unique-values
        /// description. Only the three build flags are copied besides the count, so Labels, Values
        /// and Colors stay null and are left out when written.
        /// </summary>
        private LayerLegendDescription ToDescription(FOG.Interfaces.IFOGResultLayerLegend layerLegend)
        {
            LayerLegendDescription legendDescription;
            if (layerLegend is FOG.Interfaces.IFOGClassBreaksResultLayerLegend)
            {
                var classBreaks = (FOG.Interfaces.IFOGClassBreaksResultLayerLegend)layerLegend;
                legendDescription = new ClassBreaksLayerLegendDescription()
                {
                    ClassBreaksAmount = classBreaks.ClassBreaksAmount,
                };
            }
            else
            {
                legendDescription = new UniqueValuesLayerLegendDescription();
            }

            legendDescription.BuildColorRampAutomatically = layerLegend.BuildColorRampAutomatically;
            legendDescription.BuildRendererAutomatically = layerLegend.BuildRendererAutomatically;
            legendDescription.InheritSymbolsFromBaseClass = layerLegend.InheritSymbolsFromBaseClass;

            return legendDescription;
        }
    }
}

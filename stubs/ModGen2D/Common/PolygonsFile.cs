// Plain stand-in for the maker's 2D tools: reads the polygons file 018 writes (polygons.xml of a model
// definition, clip_boundaries.xml): RISURSIM/RisoDGM/group[@type]/polygon[@id,...]/point[@x,@y,@segmenttype].
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Union;

namespace Flooding2DTools
{
    internal class PolygonItem
    {
        public string GroupType;
        public int Id;
        public Coordinate[] Points;
        public Dictionary<string, string> Attributes = new Dictionary<string, string>();

        public double? Number(string attribute)
        {
            string text;
            double value;
            if (Attributes.TryGetValue(attribute, out text) && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return null;
        }
    }

    internal class PolygonsFile
    {
        public const string Boundaries = "boundaries";
        public const string Buildings = "buildings";
        public const string Courtyards = "courtyards";
        public const string Breaklines = "breaklines";
        public const string Measures = "measures";
        public const string Groundtypes = "groundtypes";

        public static readonly GeometryFactory Factory = new GeometryFactory();

        public readonly List<PolygonItem> Items = new List<PolygonItem>();
        public string SpatialReferenceName;
        public int SpatialReferenceCode;

        public static PolygonsFile Read(string path)
        {
            var doc = new XmlDocument { XmlResolver = null };
            doc.Load(path);
            var file = new PolygonsFile();
            file.SpatialReferenceName = doc.SelectSingleNode("/RISURSIM/spatial_reference_name")?.InnerText;
            int code;
            if (int.TryParse(doc.SelectSingleNode("/RISURSIM/spatial_reference_code")?.InnerText, NumberStyles.Integer, CultureInfo.InvariantCulture, out code))
            {
                file.SpatialReferenceCode = code;
            }
            foreach (XmlElement group in doc.SelectNodes("/RISURSIM/RisoDGM/group"))
            {
                string type = group.GetAttribute("type");
                foreach (XmlElement polygon in group.SelectNodes("polygon"))
                {
                    var item = new PolygonItem { GroupType = type };
                    foreach (XmlAttribute attribute in polygon.Attributes)
                    {
                        item.Attributes[attribute.Name] = attribute.Value;
                    }
                    int id;
                    int.TryParse(polygon.GetAttribute("id"), NumberStyles.Integer, CultureInfo.InvariantCulture, out id);
                    item.Id = id;
                    item.Points = polygon.SelectNodes("point").Cast<XmlElement>()
                        .Select(p => new Coordinate(
                            double.Parse(p.GetAttribute("x"), CultureInfo.InvariantCulture),
                            double.Parse(p.GetAttribute("y"), CultureInfo.InvariantCulture)))
                        .ToArray();
                    file.Items.Add(item);
                }
            }
            return file;
        }

        public IEnumerable<PolygonItem> Group(string type)
        {
            return Items.Where(i => string.Equals(i.GroupType, type, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The ring of an item as a polygon (closed here: the file does not repeat the first point), or null with fewer than 3 points.</summary>
        public static Polygon ToPolygon(PolygonItem item)
        {
            var points = item.Points.Where((c, i) => i == 0 || !c.Equals2D(item.Points[i - 1])).ToList();
            if (points.Count > 1 && points[0].Equals2D(points[points.Count - 1]))
            {
                points.RemoveAt(points.Count - 1);
            }
            if (points.Count < 3)
            {
                return null;
            }
            points.Add(points[0].Copy());
            var polygon = Factory.CreatePolygon(points.ToArray());
            return polygon;
        }

        /// <summary>The union of the (valid) polygons of a group, or an empty geometry.</summary>
        public Geometry Area(string type)
        {
            var polygons = Group(type).Select(ToPolygon).Where(p => p != null).Select(p => p.IsValid ? (Geometry)p : p.Buffer(0)).ToList();
            if (polygons.Count == 0)
            {
                return Factory.CreatePolygon();
            }
            return CascadedPolygonUnion.Union(polygons);
        }

        /// <summary>The area water can cover: inside the boundaries, outside buildings (and the boundaries' holes), inside courtyards.</summary>
        public Geometry Domain()
        {
            Geometry boundaries = Area(Boundaries);
            Geometry blocked = Area(Buildings).Difference(Area(Courtyards));
            return boundaries.Difference(blocked);
        }
    }
}

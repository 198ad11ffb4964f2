// Plain stand-in for the maker's 2D tools: the folder and file name suffixes the tools and 018 share.
// They must equal 018's Properties/Resources.resx values MODEL_DEFINITION_EXTENSION, MODEL_DIR_EXTENSION,
// MODEL_SHAPEFILE_POSTFIX, RESULT_DIR_EXTENSION and RESULT_SHAPEFILE_POSTFIX.
namespace Flooding2DTools
{
    internal static class Names
    {
        public const string ModelDefinitionExtension = "_definition";
        public const string ModelDirExtension = "_model";
        public const string ModelShapefilePostfix = "_model";
        public const string ResultDirExtension = "_result";
        public const string ResultShapefilePostfix = "_result";

        public const string PolygonsFile = "polygons.xml";
        public const string PolygFile = "polyg.xml";
        public const string CityFile = "city.xml";
        public const string TableFile = "table.xml";
    }
}

// Resources class keys naming ArcMap colour schemes, which callers name and no shipped designer file holds.
namespace FOG.Common.Properties {
    public partial class Resources {
        
        public static string ColorSchemaName_BasicRandom {
            get {
                return ResourceManager.GetString("ColorSchemaName_BasicRandom", resourceCulture);
            }
        }
    }
}

using FOG.Interfaces;
using CalveNia.HE7Flooding2D.Objects;

namespace CalveNia.HE7Flooding2D
{
    /// <summary>
    /// Fills the 2D class tables of a project with their default classes where they are empty.
    /// </summary>
    internal class DefaultData2DCreator : IDefaultDataCreator
    {
        public PluginMethodType MethodType => PluginMethodType.CreateDefaultData;

        public void InsertDefaultData()
        {
            GroundClass2D.CreateDefaultGoundClass_2D();
            SegmentClass2D.CreateDefaultSegmentClasses();
        }
    }
}

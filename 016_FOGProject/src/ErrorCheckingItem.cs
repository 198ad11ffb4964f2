/*
 * Holds the settings of one error-checking entry: a name, a feature class, a feature layer, a
 * title and whether the data must be recreated. All properties stay writable after construction.
 */
using FOG.Interfaces;

namespace FOG.Project
{
    public sealed class ErrorCheckingItem : IErrorCheckingItem
    {
        public string Name { get; set; }
        public string FeatureClass { get; set; }
        public bool NeedRecreate { get; set; }
        public string FeatureLayer { get; set; }
        public string Title { get; set; }

        public ErrorCheckingItem(string name, string featureClass, bool needRecreate, string featureLayer, string title)
        {
            Name = name;
            FeatureClass = featureClass;
            NeedRecreate = needRecreate;
            FeatureLayer = featureLayer;
            Title = title;
        }

        /// <summary>
        /// Uses the feature layer as the title, so an item built with layer "Pipes" also gets the
        /// title "Pipes".
        /// </summary>
        public ErrorCheckingItem(string name, string featureClass, bool needRecreate, string featureLayer)
            : this(name, featureClass, needRecreate, featureLayer, featureLayer)
        { }

        /// <summary>
        /// Sets NeedRecreate to false and, like the four-argument form, reuses the feature layer as
        /// the title.
        /// </summary>
        public ErrorCheckingItem(string name, string featureClass, string featureLayer)
            : this(name, featureClass, false, featureLayer, featureLayer)
        { }
    }
}

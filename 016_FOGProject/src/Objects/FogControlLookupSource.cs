/*
 * Two small holders: FogControlLookupSource pairs an element name with an optional invoking
 * button, which the one-argument constructor leaves null, and FogNamedControlStrategy is an
 * abstract base whose name is fixed at construction.
 */
using System.Windows.Forms;

namespace FOG.Project.Objects
{
    public class FogControlLookupSource
    {
        public FogControlLookupSource()
        {
        }

        public FogControlLookupSource(string elementName)
            : this(elementName, null)
        {
        }

        public FogControlLookupSource(string elementName, Button invokingButton)
        {
            ElementName = elementName;
            InvokingButton = invokingButton;
        }

        public string ElementName { get; set; }
        public Button InvokingButton { get; set; }
    }

    public abstract class FogNamedControlStrategy
    {
        protected FogNamedControlStrategy(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}

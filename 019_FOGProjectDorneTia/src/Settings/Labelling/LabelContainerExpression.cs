/*
 * A label expression that declares no members of its own beyond a constructor.
 */
using Fog.Application.Settings;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    class LabelContainerExpression : LabelExpression
    {
        public LabelContainerExpression()
        {
        }
    }
}

using System.Collections.Generic;

namespace FOG.Interfaces.Settings
{
    /// <summary>
    /// A setting container that also keeps its child containers in order; MoveUp and MoveDown shift
    /// one, found by name, a single step.
    /// </summary>
    public interface IOrderedSettingsContainer : ISettingContainer
    {
        ICollection<ISettingContainer> OrderedSettingsContainers { get; }

        void MoveUp(string itemName);
        void MoveDown(string itemName);
    }
}

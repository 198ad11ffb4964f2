/*
 * Passes the license key to the given object, built by joining two constant parts in order.
 */
namespace Fog.Evdania.Application.License {
    using FOG.Interfaces;
    using FOGMainExtensionLib;

    internal class HeKeyHolder : IKeyholder {
        #region IKeyholder Members

        public void ApplyKey(IKeyConcerned keyConcerned) {
            const string Part1 = "<LICENSE_KEY_PART_1>";
            const string Part2 = "<LICENSE_KEY_PART_2>";

            keyConcerned.ApplyKey(Part1 + Part2);
        }

        #endregion
    }
}

/*
 * Registers the network-structure validation group, holding one definition that wraps a
 * unique-name validator, and then applies the user's saved settings to the registered groups. The
 * definition is not configurable, so loading and storing settings skip it. Error checking also
 * never selects it, because it needs error-layer construction to be configurable.
 */
namespace FOG.Project.Validation
{
    using System.Collections.Generic;

    using ESRI.ArcGIS.Geodatabase;

    using FOG.Common;
    using FOG.Interfaces;

    public class FogBasicValidators : FogValidators
    {
        public FogBasicValidators(ICalveNia project)
            : base(project)
        {
            this.AddNetworkGroup();
            // Must follow AddNetworkGroup, because Load only updates groups already present in
            // m_validations.
            Load();
        }

        private void AddNetworkGroup()
        {
            #region Network
            var validationInfoCollection = new List<IFogValidationDefinition>
            {
                new FogValidationDefinition(
                    "FogUniqueNameValidator",
                    string.Empty,
                    string.Empty,
                    new IFogValidator[]
                    {
                        new FogUniqueNameValidator(this.m_project)
                    })
                {
                    IsConfigurable = false,
                    IsErrorLayerConstructionConfigurable = false,
                    IsErrorLayerConstructionOn = false
                }
            };

            m_validations.Add(FOG.Common.Properties.Resources.ERROR_CHECKING_GROUP_NETWORK_STRUCTURE, validationInfoCollection);
            #endregion
        }
    }
}

/*
 * Plugin method provider that returns validation definitions grouped under string keys.
 */
using System;
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IValidationInfoProvider : IPluginMethodProvider
    {
        List<KeyValuePair<String, List<IFogValidationDefinition>>> GetValidationInfos();
    }
}

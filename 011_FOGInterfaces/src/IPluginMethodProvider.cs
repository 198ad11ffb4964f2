/*
 * Base contract for every plugin method provider, reporting the method type it implements.
 */
namespace FOG.Interfaces
{
	public interface IPluginMethodProvider
	{
    PluginMethodType MethodType { get; }		
	}
}

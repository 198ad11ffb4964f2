using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet
{
	/// <summary>
	/// Represents Epanet help system.
	/// </summary>
	public class EpanetHelpSystem : HelpSystem
	{
		/// <summary>
		///	Initializes a new instance of the <see cref="EpanetHelpSystem"/> class.
		/// </summary>
		public EpanetHelpSystem(IFogConfigurationManager configurationManager)
			: base(configurationManager)
		{
			// The path is relative to the base help location.
			HelpFileSubpath = @"Help\FOG_Epanet.chm";
		}

		/// <summary>
		/// Returns the help topic identifier by its code <see cref="FogHelpCodes">code</see>.
		/// </summary>
		/// <param name="topicCode">The topic code.</param>
		/// <returns>The identifier of the topic.</returns>
		protected override int GetTopicIdByCode(FogHelpCodes topicCode)
		{
			// Every topic code maps to -1.
			return -1;
		}
	}
}

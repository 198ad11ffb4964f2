/*
 * One network statistic: name, title, integer result, message, and a flag saying whether it needs
 * recalculating.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
	public interface INetworkStatisticsItem
	{
		string Name { get; set; }

		string Title { get; set; }

		int Result { get; set; }

		bool NeedRecalculate { get; set; }

		string Message { get; set; }
	}
}

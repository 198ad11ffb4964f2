/*
 * Extension methods give data layer sets cursor shortcuts over their ESRI table and give elements
 * fresh unique ids. The cursor methods pass the set's ESRITable straight to the FOGCursor
 * factories. The id methods build a naming strategy for the element from the structure's
 * NamingPolitics and ask it for ids not equal to the prefix, using the element's own Prefix when
 * none is passed.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Common;

namespace FOG.Project.Structure
{
	public static class ElementExtensions
	{
		public static FOGCursor Search(this IFogDataLayerSet dataset, IQueryFilter filter)
		{
			return FOGCursor.MakeSearchCursor(dataset.ESRITable, filter, true);
		}

		public static FOGCursor Insert(this IFogDataLayerSet dataset)
		{
			return FOGCursor.MakeInsertCursor(dataset.ESRITable);
		}
		
		public static FOGCursor Update(this IFogDataLayerSet dataset, IQueryFilter filter)
		{
			return FOGCursor.MakeUpdateCursor(dataset.ESRITable, filter);
		}
	}

  public static class FogElementExtension
  {
    public static string GetNewUniqueId(this IFogElement element, string prefix)
    {
      return element.Structure.NamingPolitics.CreateSingleItemNamingStrategy(element).GetNextUniqueIdNotEqualToBase(prefix);
    }

    public static string GetNewUniqueId(this IFogElement element)
    {
      return GetNewUniqueId(element, element.Prefix);
    }

    /// <summary>
    /// One strategy instance serves the whole batch, unlike GetNewUniqueId, which builds a new one
    /// per call; a count of zero or less returns an empty list.
    /// </summary>
    public static IList<string> GetNewUniqueIds(this IFogElement element, string prefix, int count)
    {
      var strategy = element.Structure.NamingPolitics.CreateSingleItemNamingStrategy(element);
      var result = new List<string>();
      for (int i = 0; i < count; i++) {
        result.Add(strategy.GetNextUniqueIdNotEqualToBase(prefix));
      }
      return result;
    }

    public static IList<string> GetNewUniqueIds(this IFogElement element, int count)
    {
      return GetNewUniqueIds(element, element.Prefix, count);
    }
  }
}

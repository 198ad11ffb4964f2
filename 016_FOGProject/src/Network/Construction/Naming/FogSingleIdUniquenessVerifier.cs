/*
 * Checks an ID against the stored rows of every element in the given element's shared namespace
 * group. It queries each element's table for rows whose ID field equals the ID, and one match
 * makes the ID non-unique.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;

namespace FOG.Project.Network.Construction.Naming
{
	public class FogSingleIdUniquenessVerifier : IFogSingleIdUniquenessVerifier
	{
		public IFogSharedNamespaceElements SharedNamespaceElements { get; set;}

		public bool IsUniqueId(IFogElement element, string id)
		{
            if(element == null)
			{
				throw new ArgumentNullException("element");
			}
			if(string.IsNullOrEmpty(id))
			{
				// A null or empty ID counts as unique without any query.
				return true;
			}
			if(SharedNamespaceElements == null)
			{
				// With no groups defined, the namespace group is just the element itself.
				SharedNamespaceElements = new FogSharedNamespaceElements();
			}

            IEnumerable<string> namespaceGroup = SharedNamespaceElements.GetSharedNamespaceGroup(element);
			IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty, string.Empty);

			try
			{
				// Each group name is resolved through the element's structure, so members of one
				// group are checked across their own tables: with group {A, B}, an ID present only
				// in B is still reported as taken for A.
				foreach(IFogElement fogElement in namespaceGroup.Select(e => element.Structure[e]))
				{
					try
					{
						queryFilter.WhereClause = FogQueryConstructor.FieldEquals(fogElement.Fields.IDField.ESRIName, id);
						using(FOGCursor cursor = FOGCursor.MakeSearchCursor(fogElement.ESRITable, queryFilter, true))
						{
                            if(cursor.Rows.Any())
							{
                                return false;
							}
						}
					}
					catch
					{
						// Skip checks without element/table
					}
				}
			}
			finally
			{				
				// Runs on every exit, including the early return false from inside the loop.
				CommonUtils.ReleaseComObject(queryFilter);
			}

            return true;
		}
	}
}

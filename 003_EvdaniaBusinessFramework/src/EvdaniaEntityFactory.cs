/*
 * Creates a tp through Activator.CreateInstance, which needs a public parameterless constructor
 * and throws MissingMethodException otherwise.
 */
using Evdania.Business.Framework;
namespace Evdania.Business.Framework
{
    using System;
    using System.Linq.Expressions;
    using Evdania.Extran.Database;

    public class EvdaniaEntityFactory
    {

		public static tp Create<tp>() where tp:IBusinessEntity
		{

			return Activator.CreateInstance<tp>();
		}

    }
}

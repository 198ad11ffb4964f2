/*
 * Holds small catchment base types. The types are an assignable dataset that keeps a fixed
 * element, an abstract catchment model, a serializable catchment exception and an error checker.
 * The checker has no checks of its own and reports an empty result until a subclass overrides
 * Check and Items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Catchment
{
	#region FogAssignableDataset and childrens

	public abstract class FogAssignableDataset : IFogAssignableDataset
	{
		protected FogAssignableDataset(IFogElement element)
		{
			Element = element;
		}

		#region IFogAssignableDataset Members

		/// <summary>
		/// Set once by the constructor and never changed afterwards. IdField, by contrast, is left
		/// for subclasses to assign.
		/// </summary>
		public IFogElement Element { get; private set; }

		public IFogField IdField { get; protected set; }

		public IQueryFilter CreateQueryForAll()
		{
			IQueryFilter sourceAreasFilter = GdbUtils.CreateQueryFilter();
			return sourceAreasFilter;
		}

		public abstract IQueryFilter CreateAllValidQuery();

		#endregion
	}

	#endregion

	/// <summary>
	/// The protected serialization constructor lets the exception cross serialization boundaries
	/// together with its inner exception.
	/// </summary>
	[Serializable]
	public class FogCatchmentException : Exception
	{
		public FogCatchmentException()
		{ }

		public FogCatchmentException(string message, Exception innerException)
			: base(message, innerException)
		{ }

		public FogCatchmentException(string message)
			: base(message)
		{ }

		protected FogCatchmentException(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{ }
	}

	public abstract class FogCatchmentModel : IFogCatchmentModel
	{
		#region IFogCatchmentModel Members

		public abstract bool IsRunoffSource(IFogElement fogElement);

		public abstract bool IsCatchment(IFogElement fogElement);

		public abstract IFogAssignableDataset CreateRunoffSourceDataset(IFogElement siteElement);

		#endregion
	}

	public class FogCatchmentErrorChecker : IFogCatchmentErrorChecker
	{
		/// <summary>
		/// One shared zero-length array, returned by Items whenever a subclass does not override
		/// it.
		/// </summary>
		public static readonly IFogLayerValidationDefinition[] EmptyItemCollection = new IFogLayerValidationDefinition[0];

		public FogCatchmentErrorChecker(ICalveNia project)
		{
			Project = project;
			// Built once from the project's configuration at construction. Structure, by contrast,
			// is read from the project on each access.
			Context = new ApplicationContext(project.ConfigurationManager.Application);
		}

		private ICalveNia Project { get; set; }

		#region Implementation of IFogCatchmentErrorChecker

		/// <summary>
		/// Gets <see cref="IFogLayerValidationDefinition"/>'s that contains checking's results 
		/// </summary>
		public virtual IEnumerable<IFogLayerValidationDefinition> Items
		{
			get
			{
				return EmptyItemCollection;
			}
		}

		protected IFogStructure Structure
		{
			get
			{
				return Project.Structure;
			}
		}

		protected ApplicationContext Context
		{
			get; private set;
		}
		#endregion

		/// <summary>
		/// Checks every layer
		/// </summary>
		public virtual void Check() { }
	}
}

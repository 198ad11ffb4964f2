/*
 * Hands out ID naming strategies for a requesting element and creates the helper objects used for
 * ID checks: an isolated naming factory wrapping this instance, a local duplicates collector, a
 * single-ID uniqueness verifier and an in-memory unique ID collector. Both strategy creators first
 * require Structure to be set, then seed the new strategy with existing IDs through a virtual step
 * that a subclass can override.
 */
using FOG.Interfaces;
using FOG.Project.Validation.Layers;

namespace FOG.Project.Network.Construction.Naming
{
	public class FogNamingPolitics : IFogNamingPolitics, IFogNamingStrategyFactory
	{
		public FogNamingPolitics(IFogStructure structure)
		{
			Structure = structure;
		}

		/// <summary>
		/// Only checked for null here; a null structure makes both strategy creators throw
		/// InvalidOperationException.
		/// </summary>
		protected IFogStructure Structure { get; private set; }

		public IFogNamingStrategy CreateSequenceNamingStrategy(IFogElement element)
		{
			Validate();

			FogNamingStrategy result = new FogNamingStrategy { };

			InitializeNamingStrategyWithExistingIds(result, element);

			return result;
		}

		public IFogNamingStrategy CreateSingleItemNamingStrategy(IFogElement element)
		{
			Validate();

			FogSingleItemNamingStrategy result = new FogSingleItemNamingStrategy { };

			InitializeNamingStrategyWithExistingIds(result, element);

			return result;
		}

		/// <summary>
		/// Seeds the strategy from the requesting element alone, passed as a one-item array; an
		/// override can pass further elements whose IDs the strategy should also see.
		/// </summary>
		protected virtual void InitializeNamingStrategyWithExistingIds(FogNamingStrategy namingStrategy, IFogElement requestingElement)
		{
			namingStrategy.InitializeWithExistingIds(new IFogElement[] { requestingElement });
		}

		public virtual IFogNamingStrategyFactory CreateIsolatedNamingFactory()
		{
			return new FogIsolatedNamingFactory(this);
		}

		public virtual IFogLocalDuplicatesCollector CreateLocalDuplicatesCollector()
		{
			return new FogLocalDuplicatesCollector();
		}

		public virtual IFogSingleIdUniquenessVerifier CreateSingleIdUniquenessVerifier()
		{
			return new FogSingleIdUniquenessVerifier();
		}

		public virtual IFogUniqueIdCollector CreateUniqueIdCollector()
		{
			return new FogUniqueIdCollector();
		}
		
		private void Validate()
		{
			if (Structure == null)
			{
				throw new System.InvalidOperationException("Structure is not defined");
			}
		}
	}
}

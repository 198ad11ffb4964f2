/*
 * Runs a list of pre-import checks against the import parameters and merges their messages into
 * one result, stepping a progress bar once per check. Structure must be set first, or
 * ValidateImport throws InvalidOperationException. A null progress bar is replaced by a dummy one.
 * Subclasses add checks by overriding CreateValidators. The default check reports source datasets
 * with duplicated IDs and is skipped in DropAndCreate mode.
 */
using FOG.Common.ProgressBars;
using FOG.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FOG.Project.DataTransfer
{

	public class SmartImportPreValidator
	{
		public IFogStructure Structure { get; set; }
		public IFogDatabasePreImportValidationResult ValidateImport(ICalveNiaDataImportWorkspace source, ICalveNiaDataImportParameters parameters, IFogProgressBar progressBar)
		{
			ValidateParameters();
			if (progressBar == null)
			{
				progressBar = new DummyProgressBar();
			}
			IFogDatabasePreImportValidationResult result = new FogDatabasePreImportValidationResult();
			// The lazy sequence is materialized so its count can size the progress bar.
			IList<AtomarValidator> validators = CreateValidators().ToList();

			progressBar.Initialize(Common.Properties.Resources.IMPORT_CAPTION, validators.Count);
			foreach (AtomarValidator validator in validators)
			{
				progressBar.Step();
				result.Append(validator.Validate(parameters));
			}
			return result;
		}

		protected virtual IEnumerable<AtomarValidator> CreateValidators()
		{
			yield return new UniqueTargetIdsValidator
			{
				NamingPolitics = Structure.NamingPolitics
			};
		}

		private void ValidateParameters()
		{
			if (Structure == null)
			{
				throw new InvalidOperationException("Structure is null");
			}
		}

		protected abstract class AtomarValidator
		{
			public abstract IFogDatabasePreImportValidationResult Validate(ICalveNiaDataImportParameters parameters);
		}

		private class UniqueTargetIdsValidator : AtomarValidator
		{
			public IFogNamingPolitics NamingPolitics { get; set; }

			public override IFogDatabasePreImportValidationResult Validate(ICalveNiaDataImportParameters parameters)
			{
				if(parameters.TransferMode == ImportDataTransferMode.DropAndCreate)
				{
					return new FogDatabasePreImportValidationResult();
				}
				IFogLocalDuplicatesCollector localDuplicatesCollector = NamingPolitics.CreateLocalDuplicatesCollector();
				// Only associations whose element has an ID field are checked, keyed by database
				// name; two associations sharing a database name would make ToDictionary throw.
				var fogElements = parameters.Associations.Values
					.Where(i => !string.IsNullOrEmpty(i.FogElement.Fields.IDFieldName))
					.Select(i => i.FogElement)
					.ToDictionary(e => e.DBName);
				IFogModelDuplicatedIds duplications = localDuplicatesCollector.CollectDuplicates(fogElements.Values);
				var result = new FogDatabasePreImportValidationResult();
				if(duplications.IsAnyDuplication)
				{
					foreach (var item in duplications.SourceDatasetNames)
					{
						// Each reported source dataset name is looked up by database name so the
						// message can show the element's layer name.
						IFogElement element = fogElements[item];
						result.AddMessage(string.Format(Common.Properties.Resources.SOURCE_DATASET_CONTAINS_DUPLICATED_IDS_TEMPLATE, element.LayerName));
					}
				}
				return result;
			}
		}
	}
}

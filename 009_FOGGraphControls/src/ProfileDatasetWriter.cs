/*
 * Checks and writes back level edits made in a longitudinal profile. For each changed pipe and
 * changed manhole, the matching network object is fetched from the project's object group, and its
 * new levels are checked with ValidateValue. The results are shown through the project's
 * visualizer and also decide what is stored: a value with no result or a passing result is written
 * without further validation, while a failed one is not written and the profile object's level is
 * rolled back instead. Validation and saving each re-read the changed IDs, and they match results
 * to objects by a key built from group name, object ID and property name. Exceptions are wrapped
 * in ProfileDatasetConstructionException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FOG.Common;
using FOG.Common.Properties;
using FOG.GraphControls.Management;
using FOG.Interfaces;

namespace FOG.GraphControls
{
   public class ProfileDatasetWriter
   {
      /// <summary>
      /// The dataset is kept as given. Rollbacks during saving change the profile objects inside
      /// it.
      /// </summary>
      public ProfileDatasetWriter(ILongitudinalProfileDataset profileDataset)
      {
         ProfileDatasetObject = profileDataset;
      }

      /// <summary>
      /// Must be set before any validation or writing, since every one of those paths reads
      /// CurrentProject.Structure.
      /// </summary>
      public ICalveNia CurrentProject { get; set; }

      private ILongitudinalProfileDataset ProfileDatasetObject { get; set; }

      /// <summary>
      /// Only validates: pipe results come first, then manhole results, in the returned list.
      /// Nothing is visualized or stored.
      /// </summary>
      public IList<IFogValidationResult> ValidateProfileData()
      {
         List<IFogValidationResult> pipeValidations = ValidatePipes();
         List<IFogValidationResult> manholeValidations = ValidateManholes();

         pipeValidations.AddRange(manholeValidations);

         return pipeValidations;
      }

      public void WriteToDatabaseWithValidation()
      {
         try
         {
            // Validation runs again here rather than reusing the results of an earlier
            // ValidateProfileData call.
            List<IFogValidationResult> pipeValidations = ValidatePipes();
            List<IFogValidationResult> manholeValidations = ValidateManholes();

            //merge the results together and create the Validation View
            List<IFogValidationResult> validationResults = new List<IFogValidationResult>(
               pipeValidations.Count + manholeValidations.Count);

            validationResults.AddRange(pipeValidations);
            validationResults.AddRange(manholeValidations);

            // All results, including failed ones, are shown before any value is saved.
            CurrentProject.ConfigurationManager.Extension.Visualizer.VisualizeValidationResults(
               validationResults);

            // Each save step receives only its own results, so pipe keys and manhole keys are
            // never looked up in the other's table.
            SavePipes(pipeValidations);
            SaveManholes(manholeValidations);
         }
         catch (Exception ex)
         {
            // Exceptions already wrapped by the inner methods become the inner exception of this
            // one.
            throw new ProfileDatasetConstructionException(
               Resources.ERROR_PROFILE_CONVERTER_CONVERT_FROM_PROFILE,
               ex);
         }
      }

      private List<IFogValidationResult> ValidateManholes()
      {
         ILongitudinalProfileDataset profileDataset = ProfileDatasetObject;

         List<IFogValidationResult> manholeValidations =
            new List<IFogValidationResult>();

         try
         {
            IList<string> changedManholeIds = profileDataset.GetIdsForChangedManholes();

            // No changed manholes, or a missing manhole group, yields an empty list and no error.
            if (changedManholeIds != null && changedManholeIds.Count > 0)
            {
               IFogObjectGroup manholesGroup = CurrentProject.Structure.ObjectGroupFactory.GetGroup(StructureConstants.Manholes.ELEMENT_NAME);

               if (manholesGroup != null)
               {
                  // Preloading all changed IDs before the loop lets each GetObject below be served
                  // from the loaded set.
                  manholesGroup.PreloadObjects(changedManholeIds);

                  IFogNetwork structure = CurrentProject.Structure.Network;

                  foreach (string id in changedManholeIds)
                  {
                     // The cast requires the group's objects to implement IFOGAdvancedValidation;
                     // otherwise it throws, and the exception is wrapped below.
                     IFOGAdvancedValidation manholeObject = (IFOGAdvancedValidation)manholesGroup.GetObject(id);
                     // Only the first profile occurrence of the ID is used, even if the manhole
                     // appears more than once in the profile.
                     IManholeObject profileManhole = profileDataset.Manholes.FindFirstById(id);

                     // Both changed status values are passed as context to both level checks, so
                     // the rules can judge each level together with its status.
                     IFOGValuesDictionary currentValues =
                        new FOGValuesDictionary(
                           structure.ModelTopStatusFieldName, profileManhole.ChangedTopLevelStatus,
                           structure.ModelBottomStatusFieldName, profileManhole.ChangedBottomLevelStatus);

                     IFogValidationResult validationResult;

                     validationResult = manholeObject.ValidateValue(
                        structure.ModelTopLevelFieldName,
                        profileManhole.ChangedTopLevel,
                        currentValues);
                     // A null result means ValidateValue reported nothing for this value, and
                     // SaveManholes then treats the value as valid.
                     if (validationResult != null)
                     {
                        manholeValidations.Add(validationResult);
                     }                     

                     validationResult = manholeObject.ValidateValue(
                        structure.ModelBottomLevelFieldName,
                        profileManhole.ChangedBottomLevel,
                        currentValues);
                     if (validationResult != null)
                     {
                        manholeValidations.Add(validationResult);                           
                     }
                  }
               }
            }
         }
         catch (Exception ex)
         {
            throw new ProfileDatasetConstructionException(
               Resources.ERROR_PROFILE_CONVERTER_SAVE_MANHOLES,
               ex);
         }

         return manholeValidations;
      }

      private void SaveManholes(List<IFogValidationResult> manholeValidations)
      {
         ILongitudinalProfileDataset profileDataset = ProfileDatasetObject;

         try
         {
            IList<string> changedManholeIds = profileDataset.GetIdsForChangedManholes();

            // Changed IDs are read again from the dataset, so the loop covers the same manholes as
            // ValidateManholes only if the dataset did not change between the two calls.
            if (changedManholeIds == null || changedManholeIds.Count == 0)
            {
               return;
            }
            
            IFogObjectGroup manholesGroup = CurrentProject.Structure.ObjectGroupFactory.GetGroup(StructureConstants.Manholes.ELEMENT_NAME);

            if (manholesGroup != null)
            {
               manholesGroup.PreloadObjects(changedManholeIds);

               // Results are indexed by group, ID and property, which lets each level find its own
               // result in constant time.
               IDictionary<string, IFogValidationResult> hashtable = 
                  MakeDictionaryForValidationResults(manholeValidations);

               IFogNetwork structure = CurrentProject.Structure.Network;

               foreach (string id in changedManholeIds)
               {
                  IFogObject manholeObject = manholesGroup.GetObject(id);
                  IManholeObject profileManhole = profileDataset.Manholes.FindFirstById(id);
                  IFogValidationResult validationResult;

                  //Modelloberkante
                  validationResult = GetEntryFromValidationDictionary(
                     hashtable,
                     GetValidationKey(manholeObject, structure.ModelTopLevelFieldName));

                  // The level and its status are written together or not at all. On failure,
                  // RallbackTopLevel is called on the profile manhole instead of writing.
                  if (IsValidResult(validationResult))
                  {
                     manholeObject.SetValueNoValidation(
                        structure.ModelTopLevelFieldName,
                        profileManhole.ChangedTopLevel);

                     manholeObject.SetValueNoValidation(
                        structure.ModelTopStatusFieldName,
                        (short)profileManhole.ChangedTopLevelStatus);
                  }
                  else
                  {
                     profileManhole.RallbackTopLevel();
                  }

                  //Unterkante Modell
                  validationResult = GetEntryFromValidationDictionary(
                     hashtable,
                     GetValidationKey(manholeObject, structure.ModelBottomLevelFieldName));

                  // The bottom level follows the same rule as the top level and is decided
                  // independently of it.
                  if (IsValidResult(validationResult))
                  {
                     manholeObject.SetValueNoValidation(
                        structure.ModelBottomLevelFieldName,
                        profileManhole.ChangedBottomLevel);

                     manholeObject.SetValueNoValidation(
                        structure.ModelBottomStatusFieldName,
                        (short)profileManhole.ChangedBottomLevelStatus);
                  }
                  else
                  {
                     profileManhole.RallbackBottomLevel();
                  }

                  // The object is stored even when both levels were rolled back.
                  manholesGroup.StoreObject(manholeObject);
               }

               // Runs once, after all changed manholes are stored. The objects returned by
               // GetObject above are not used after this.
               manholesGroup.GroupFactory.DisposeAllFogObjects();
            }
         }
         catch (Exception ex)
         {
            throw new ProfileDatasetConstructionException(
               Resources.ERROR_PROFILE_CONVERTER_SAVE_MANHOLES,
               ex);
         }
      }

      /// <summary>
      /// Validates each changed pipe's two end levels in network direction and collects every
      /// non-null result.
      /// </summary>
      private List<IFogValidationResult> ValidatePipes()
      {
         ILongitudinalProfileDataset profileDataset = ProfileDatasetObject;

         List<IFogValidationResult> pipeValidations =
            new List<IFogValidationResult>();

         try
         {
            IList<string> changedPipeIDs = profileDataset.GetIdsForChangedPipes();

            if (changedPipeIDs != null && changedPipeIDs.Count > 0)
            {
               //validate all changed pipes (with the new coordinates)
               IFogObjectGroup pipesGroup = CurrentProject.Structure.ObjectGroupFactory.GetGroup(StructureConstants.Pipes.ELEMENT_NAME);

               if (pipesGroup != null)
               {
                  pipesGroup.PreloadObjects(changedPipeIDs);

                  foreach (string id in changedPipeIDs)
                  {
                     IFOGAdvancedValidation pipeObject = (IFOGAdvancedValidation)pipesGroup.GetObject(id);
                     IPipeObject profilePipe = profileDataset.Pipes.FindFirstById(id);

                     // Pipe statuses are passed under the network's from/to names, swapped back
                     // to network direction for a reversed pipe as SavePipes stores them.
                     IFOGValuesDictionary currentValues =
                        new FOGValuesDictionary(
                           StructureConstants.Pipes.FROM_STATUS, profilePipe.IsReverseOrientation ? profilePipe.ToLevelStatusChanged : profilePipe.FromLevelStatusChanged,
                           StructureConstants.Pipes.TO_STATUS, profilePipe.IsReverseOrientation ? profilePipe.FromLevelStatusChanged : profilePipe.ToLevelStatusChanged);

                     IFogValidationResult validationResult;
                     // For a reversed pipe, the profile ends are swapped: with FromLevelChanged
                     // 101.2 and ToLevelChanged 100.8, FROM_LEVEL is validated with 100.8 and
                     // TO_LEVEL with 101.2.
                     if (profilePipe.IsReverseOrientation == false)
                     {
                        validationResult = pipeObject.ValidateValue(
                           StructureConstants.Pipes.FROM_LEVEL,
                           profilePipe.FromLevelChanged,
                           currentValues);
                        if (validationResult != null)
                        {
                           pipeValidations.Add(validationResult);
                        }

                        validationResult = pipeObject.ValidateValue(
                           StructureConstants.Pipes.TO_LEVEL,
                           profilePipe.ToLevelChanged,
                           currentValues);
                        if (validationResult != null)
                        {
                           pipeValidations.Add(validationResult);
                        }
                     }
                     else
                     {
                        validationResult = pipeObject.ValidateValue(
                           StructureConstants.Pipes.FROM_LEVEL,
                           profilePipe.ToLevelChanged,
                           currentValues);
                        if (validationResult != null)
                        {
                           pipeValidations.Add(validationResult);
                        }

                        validationResult = pipeObject.ValidateValue(
                           StructureConstants.Pipes.TO_LEVEL,
                           profilePipe.FromLevelChanged,
                           currentValues);
                        if (validationResult != null)
                        {
                           pipeValidations.Add(validationResult);
                        }
                     }
                  }
               }
            }
         }
         catch (Exception ex)
         {
            throw new ProfileDatasetConstructionException(
               Resources.ERROR_CANT_PERFORM_ITERATION_ON_CHANGED_PIPES,
               ex, 
               true);
         }

         return pipeValidations;
      }

      private void SavePipes(List<IFogValidationResult> pipeValidations)
      {
         ILongitudinalProfileDataset profileDataset = ProfileDatasetObject;

         try
         {
            IList<string> changedPipeIDs = profileDataset.GetIdsForChangedPipes();
            
            // No changed pipes means nothing is written and no group is loaded.
            if (changedPipeIDs == null || changedPipeIDs.Count == 0)
            {
               return;
            }

            IFogObjectGroup pipesGroup = CurrentProject.Structure.ObjectGroupFactory.GetGroup(StructureConstants.Pipes.ELEMENT_NAME);

            if (pipesGroup != null)
            {
               pipesGroup.PreloadObjects(changedPipeIDs);

               IDictionary<string, IFogValidationResult> hashtable =
                  MakeDictionaryForValidationResults(pipeValidations);

               foreach (string id in changedPipeIDs)
               {
                  IFogObject pipeObject = pipesGroup.GetObject(id);
                  IPipeObject profilePipe = ProfileDatasetObject.Pipes.FindFirstById(id);

                  // This mapping of profile ends to network ends matches the one used in
                  // ValidatePipes, so the value written is the value that was validated.
                  double newFromLevel = profilePipe.IsReverseOrientation
                     ? profilePipe.ToLevelChanged
                     : profilePipe.FromLevelChanged;

                  double newToLevel = profilePipe.IsReverseOrientation
                     ? profilePipe.FromLevelChanged
                     : profilePipe.ToLevelChanged;

                  short newFromStatus = (short)(profilePipe.IsReverseOrientation
                     ? profilePipe.ToLevelStatusChanged
                     : profilePipe.FromLevelStatusChanged);

                  short newToStatus = (short)(profilePipe.IsReverseOrientation
                     ? profilePipe.FromLevelStatusChanged
                     : profilePipe.ToLevelStatusChanged);

                  IFogValidationResult validationResult;

                  //Entwaesserungsguete Oben
                  validationResult = GetEntryFromValidationDictionary(
                     hashtable,
                     GetValidationKey(pipeObject, StructureConstants.Pipes.FROM_LEVEL));

                  // FROM_LEVEL and FROM_STATUS are written as a pair only if this end's result is
                  // missing or passed.
                  if (IsValidResult(validationResult))
                  {
                     pipeObject.SetValueNoValidation(
                        StructureConstants.Pipes.FROM_LEVEL,
                        newFromLevel);

                     pipeObject.SetValueNoValidation(
                        StructureConstants.Pipes.FROM_STATUS,
                        newFromStatus);
                  }
                  else
                  {
                     // Only the rejected end is rolled back, at the profile end it was read from.
                     // The other end keeps its write if it passed.
                     if (profilePipe.IsReverseOrientation)
                        profilePipe.RallbackToLevel();
                     else
                        profilePipe.RallbackFromLevel();
                  }

                  //Entwaesserungsguete Unten
                  validationResult = GetEntryFromValidationDictionary(
                     hashtable,
                     GetValidationKey(pipeObject, StructureConstants.Pipes.TO_LEVEL));

                  if (IsValidResult(validationResult))
                  {
                     pipeObject.SetValueNoValidation(
                        StructureConstants.Pipes.TO_LEVEL,
                        newToLevel);

                     pipeObject.SetValueNoValidation(
                        StructureConstants.Pipes.TO_STATUS,
                        newToStatus);
                  }
                  else
                  {
                     // Mirrors the FROM side: the profile end that supplied TO_LEVEL is the one
                     // rolled back, which is the From end for a reversed pipe.
                     if (profilePipe.IsReverseOrientation)
                        profilePipe.RallbackFromLevel();
                     else
                        profilePipe.RallbackToLevel();
                  }

                  //inner diameter
                  pipeObject.SetValueNoValidation(
                     StructureConstants.Pipes.DIAMETER,
                     profilePipe.HeightChanged);

                  // The diameter written just above, from HeightChanged, does not depend on any
                  // validation result, so it is stored even when both levels were rolled back.
                  pipesGroup.StoreObject(pipeObject);
               }

               // Runs once, after every changed pipe has been stored.
               pipesGroup.GroupFactory.DisposeAllFogObjects();
            }
         }
         catch (Exception ex)
         {
            throw new ProfileDatasetConstructionException(
               Resources.ERROR_CANT_PERFORM_ITERATION_ON_CHANGED_PIPES,
               ex,
               true);
         }
      }

      /// <summary>
      /// With group "Pipes", ID "P7" and property "LEVEL", the key is "Pipes: P7LEVEL". The same
      /// format is built from result objects and from network objects, so the two can be matched.
      /// </summary>
      private static string GetValidationKey(IFogObject fogObject, string propertyName)
      {
         return fogObject.Group.GroupName + ": " + fogObject.ID + propertyName;
      }

      private static Dictionary<string, IFogValidationResult> MakeDictionaryForValidationResults(
         IEnumerable<IFogValidationResult> validationResults)
      {
         Dictionary<string, IFogValidationResult> hashtable = 
            new Dictionary<string,IFogValidationResult>();

         foreach (IFogValidationResult validationResult in validationResults)
         {
            string key = GetValidationKey(validationResult.FogObject, validationResult.PropertyName);

            // When several results share a key, only the first is kept, so it alone decides
            // whether that value is saved.
            if (hashtable.ContainsKey(key) == false)
            {
               hashtable.Add(key, validationResult);
            }
         }

         return hashtable;
      }

      private static bool IsValidResult(IFogValidationResult validationResult)
      {
         // A missing result counts as valid, so any value without a reported problem is written.
         return validationResult == null || validationResult.Validated;
      }

      private static IFogValidationResult GetEntryFromValidationDictionary(
         IDictionary<string, IFogValidationResult> hashtable,
         string key)
      {
         IFogValidationResult validationResult = null;

         // A null table or key gives null, which IsValidResult then treats as valid.
         if (hashtable != null && key != null)
         {
            hashtable.TryGetValue(key, out validationResult);
         }

         return validationResult;
      }
   }
}

/*
 * Keeps layer validation definitions in insertion order and exposes them, with their count,
 * through the read and edit interfaces.
 */
namespace FOG.Project.Network
{
   using System.Collections.Generic;
   using FOG.Interfaces;
   using FOG.Project.Validation;

   public class FogOldStyleValidations : IFogOldStyleValidations, IFogOldStyleValidationsEdit
   {
      /// <summary>
      /// Each Add appends; duplicates and nulls are not filtered.
      /// </summary>
      readonly List<IFogLayerValidationDefinition> m_errorCheckingItems = new List<IFogLayerValidationDefinition>();

      public IFogStructure Structure { get; set; }

      public void Add(IFogLayerValidationDefinition validationDefinition)
      {
         m_errorCheckingItems.Add(validationDefinition);
      }

      /// <summary>
      /// The definition must be a FogLayerValidationDefinition, or the cast throws before anything
      /// is added; it is flagged as not needing layer recreation and then stored.
      /// </summary>
      public void AddNotRecreatable(IFogLayerValidationDefinition validationDefinition)
      {
         ((FogLayerValidationDefinition)validationDefinition).IsLayerRequiringRecreate = false;
         m_errorCheckingItems.Add(validationDefinition);
      }

      public IEnumerable<IFogLayerValidationDefinition> Definitions
      {
         get
         {
            // Returns the live list, so callers see definitions added later.
            return m_errorCheckingItems;
         }
      }

      public int DefinitionsCount
      {
         get
         {
            return m_errorCheckingItems.Count;
         }
      }
   }
}

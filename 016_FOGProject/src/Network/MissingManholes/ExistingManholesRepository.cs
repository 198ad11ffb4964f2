namespace FOG.Project.Network.MissingManholes
{
   using System.Collections.Generic;
   using FOG.Common.Utilities;

   /// <summary>
   /// Repository for <see cref="LocalizedManhole"/>s. 
   /// </summary>
   /// <remarks>Implicitly responsible for <see cref="LocalizedManhole"/>s are <see cref="MissingManhole"/>s being 
   /// registered at the same location as an existing manhole.</remarks>
   class ExistingManholesRepository
   {
      private readonly Dictionary<string, LocalizedManhole> m_existingManholes;

      public ExistingManholesRepository()
      {
         m_existingManholes = new Dictionary<string, LocalizedManhole>();
         MissingManholesIndex = new SimpleSpatialIndex<MissingManhole>();
      }

      public double ManholeTolerance { get; set; }

      /// <summary>
      /// Adds a new <see cref="LocalizedManhole"/> to the repository
      /// </summary>
      public void Add(LocalizedManhole manhole)
      {
         // Dictionary.Add throws on a duplicate ID, so each existing manhole can be added only
         // once.
         m_existingManholes.Add(manhole.ID, manhole);
         // ManholeTolerance is read when the manhole is added, so set it before adding any
         // manholes.
         var missingManhole = new MissingManhole(manhole.ID, manhole.Location, ManholeTolerance);
         missingManhole.RegisterAsExisting(manhole.OID);
         MissingManholesIndex.AddGeometry(missingManhole);
      }

      /// <summary>
      /// Checks whether a <see cref="LocalizedManhole"/> with the specified ID is contained in the repository.
      /// </summary>
      /// <param name="id">The ID whose existence is checked</param>
      /// <returns>True if a <see cref="LocalizedManhole"/>with the specified id exists in the repository; otherwise false</returns>
      public bool ContainsId(string id)
      {
         return m_existingManholes.ContainsKey(id);
      }

      /// <summary>
      /// Gets the available <see cref="LocalizedManhole"/> IDs.
      /// </summary>
      public IEnumerable<string> ExistingManholeIds
      {
         get { return m_existingManholes.Keys; }
      }
      
      /// <summary>
      /// Tries to get the <see cref="LocalizedManhole"/> associated with the specified ID.
      /// </summary>
      /// <param name="id">The ID for which to retrieve the corresponding <see cref="LocalizedManhole"/>.</param>
      /// <param name="manhole">The <see cref="LocalizedManhole"/> corresponding to the specified ID, or null of not found.</param>
      /// <returns>True if a <see cref="LocalizedManhole"/> with the specified ID was found; otherwise false.</returns>
      public bool TryGetValue(string id, out LocalizedManhole manhole)
      {
         return m_existingManholes.TryGetValue(id, out manhole);
      }

      private SimpleSpatialIndex<MissingManhole> MissingManholesIndex { get; set; }

      /// <summary>
      /// Looks for an existing manhole in the close proximity to the specified manhole.
      /// </summary>
      public MissingManhole FindExistingManholeNearby(MissingManhole manhole)
      {
         foreach (var registeredManhole in MissingManholesIndex.GetPotentiallyIntersectingGeometries(manhole.Location))
            if (registeredManhole.Distance(manhole) < ManholeTolerance)
               return registeredManhole;

         return null;
      }

      /// <summary>
      /// Gets a collection of all existing manholes that are close to the specified manhole.
      /// </summary>
      /// <returns>Empty list if none are nearby.</returns>
      public IEnumerable<MissingManhole> FindAllExistingManholesNearby(MissingManhole manhole)
      {
         // The result is produced lazily, so the index is searched again each time the sequence is
         // enumerated.
         foreach (var registeredManhole in MissingManholesIndex.GetPotentiallyIntersectingGeometries(manhole.Location))
            if (registeredManhole.Distance(manhole) < ManholeTolerance)
               yield return registeredManhole;
      }
   }
}

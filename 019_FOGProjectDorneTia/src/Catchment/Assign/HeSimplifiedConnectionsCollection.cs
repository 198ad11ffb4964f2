namespace FOG.Project.DorneTia.Catchment.Assign {
    using System.Collections.Generic;

    using FOG.Interfaces;

    /// <summary>
    ///     Simplified collection of connection containers by its ids.
    /// </summary>
    public class HeSimplifiedConnectionsCollection : IHeSimplifiedConnectionsCollection {
        /// <summary>
        /// Ids are compared ordinally and are case sensitive, so the same inlet spelled in a
        /// different case is kept as a separate entry.
        /// </summary>
        private readonly Dictionary<string, IHeSimplifiedConnectionForAssignment> m_inletsById =
            new Dictionary<string, IHeSimplifiedConnectionForAssignment>();

        /// <summary>
        /// Adds a simplified connection container to the collection.
        /// </summary>
        /// <param name="inlet">The inlet.</param>
        public void Add(IHeSimplifiedConnectionForAssignment inlet) {
            // Adding a duplicate id throws, and a null id throws as well.
            this.m_inletsById.Add(inlet.Id, inlet);
        }

        /// <summary>
        /// Gets inlet container by its id, value can be null
        /// </summary>
        /// <param name="inletId">connection id</param>
        /// <returns>container by id, or null</returns>
        public IHeSimplifiedConnectionForAssignment GetConnectionPointById(string inletId) {
            // Null or empty ids return null instead of throwing, as do ids that are not present.
            if (string.IsNullOrEmpty(inletId)) {
                return null;
            }
            IHeSimplifiedConnectionForAssignment container;
            this.m_inletsById.TryGetValue(inletId, out container);
            return container;
        }
    }
}

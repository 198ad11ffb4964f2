using System;
using System.Collections.Generic;
using System.Linq;

using Evdania.Extran.Database;

namespace Evdania.Business.Framework
{
    /// <summary>
    /// Business interface
    /// </summary>
    public interface IBusinessEntity
    {
        /// <summary>
        /// Id of the business object
        /// </summary>
        Int32 Id
        {
            get;
            set;
        }

        /// <summary>
        /// the name of the object
        /// </summary>
        String Name
        {
            get;
            set;
        }

        #region Export

        /// <summary>
        ///  Exports the entity into the result data
        /// </summary>
        /// <param name="db">the database handle</param>
        /// <remarks>
        ///  this function gets the previous element exported (if this exists) from the result database and 
        ///  executes the appropriate actions (insert, update or delete)
        ///  if nothing changed, no action is done
        ///  if changes occured, these changes are exported to the result database
        /// </remarks>
        void ExportToResultDB(DirectDatabase db);

        /// <summary>
        /// Exports the entity to the model database
        /// </summary>
        /// <param name="db">The db.</param>
        void ExportToModelDB(DirectDatabase db);

        #endregion


        /// <summary>
        /// These mark the entity's state, which the exports use to choose the database action.
        /// </summary>
        void SetModified();
        void SetDeleted();
        void SetCreated();
        bool IsNew();

        void CheckReferences();

        void Delete();

        /// <summary>
        /// Returns the list of references entities
        /// </summary>
        List<BusinessEntity> ListRefs
        {
            get;
        }

        /// <summary>
        /// Returns/Sets the EvdaniaSystem
        /// </summary>
        EvdaniaSystem EvdaniaSystem
        {
            get;
            set;
        }
    }
}

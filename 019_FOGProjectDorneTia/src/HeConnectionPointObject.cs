using System;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// This class must be the parent class for any object of the groups that keep a FOG4GIS_EXTRAN Conections Points
    /// </summary>
    public abstract class HeConnectionPointObject : FogObject
    {
        protected HeConnectionPointObject(string parentGroup, IFeature feature, IFogObjectGroup objectGroup, ICalveNia project) : base(parentGroup, feature, objectGroup, project)
        {
        } //ctor

        protected HeConnectionPointObject(IFogObject parentObject, IFogObjectGroup objectGroup, ICalveNia project) : base(parentObject, objectGroup, project)
        {
        } //ctor

        /// <summary>
        /// Called after a store gives this object a new ID, so links that still hold the old ID can
        /// be moved to the new one.
        /// </summary>
        protected abstract void UpdateConnections(string oldId, string newId);

        protected override IFogObjectControl InstantiateControl()
        {
            return null;
        } 
        //InstantiateControl

        public override bool Store()
        {
            // The ID has to be captured before storing, because storing may replace it.
            string oldId = ID;

            try
            {
                if (base.Store())
                {
                    // Connections are remapped only for new objects whose ID actually changed.
                    if (Status == FogObjectStatus.New)
                    {
                        string newId = ID;
                        if (!String.Equals(oldId, newId))
                        {
                            UpdateConnections(oldId, newId);
                        }
                    }
                }
                else
                {
                    //Store failed
                    return false;
                }
            }
            catch(Exception)
            {
                return false;
            }
            // Reached only when storing and remapping both completed.
            return true;
        }
        //Store

        public override void StoreDependentExternalData(string callingGroup, string callingObjectId)
        {
            try
            {
                // Dependent stores can change the ID too; any exception is passed on to the caller.
                string oldId = ID;
                base.StoreDependentExternalData(callingGroup, callingObjectId);
                string newId = ID;
                if (!String.Equals(oldId, newId))
                {
                    UpdateConnections(oldId, newId);
                }
            }
            catch(Exception)
            {
                throw;
            }
        }
        //StoreDependentExternalData
    }

}

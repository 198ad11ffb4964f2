using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.ExportImport.Core;
using FOG.Project.Objects;
using FOG.Project.Objects.Row;

namespace FOG.Project.Catchment.Split
{
    /// <summary>
    /// Object to split catchemnts with specified geometry.
    /// </summary>
    public abstract class FogCatchmentSplitter
    {
        /// <summary>
        /// Parameter key names exposed to callers; they are not read in this class.
        /// </summary>
        public const string SHOW_DIALOG_PARAMETER_NAME = "ShowDialog";


        public const string CONNECTION_TABLE_PARAMETER_KEY = "ConnectionTableParameterKey";
        public const string PARENT_AREA_DESCRIPTION = "ParentAreaDescription";

        /// <summary>
        /// Construct settings about how to split catchments and 
        /// create new area connections
        /// </summary>
        protected abstract FogAreaSplitTaskConstructor CreateSplitTaskConstructor();

        /// <summary>
        /// Structure of data used as source for splitting settings, 
        /// used only for std JobRunner
        /// </summary>
        public IFogStructure Structure { get; set; }

        /// <summary>
        /// Inteface for creation of catchments
        /// </summary>
        public IFogCatchmentCreator CatchmentCreator { get; set; }

        protected IFogRunoffAreaDescriptionFactory AreaDescriptionFactory { get; set; }


        /// <summary>
        /// Splits catchments with specified geometry
        /// </summary>
        /// <param name="splittingGeometry"> Geometry to be used as splitting tool </param>
        /// <returns> Splitting context </returns>
        public virtual Dictionary<string, string[]> SplitCatchments(IPolycurve splittingGeometry)
        {
            Dictionary<string, string[]> result;
            try
            {
                AllCatchmentsSplitContexts totalSplitContext = CollectSplitTaskContext(splittingGeometry);
                DeleteSplittedCatchments(totalSplitContext);
                CreateSplitResultantCatchments(totalSplitContext);
                result = CollectCreatedIdsByClass(totalSplitContext);
            }
            catch (NotApplicableDataException)
            {
                // Rethrown unchanged so that, for example, an over-long generated id reaches the
                // caller with its own message.
                throw;
            }
            catch (Exception exception)
            {
                // We do not use ex.Filter here because FOG exceptions have too specific filter applied.
                throw new FogCatchmentException(FOG.Common.Properties.Resources.CANT_SPLIT_CATCHMENT, exception);
            }
            return result;
        }

        private void CreateSplitResultCatchment(
            SplitCatchmentContext splitContext, 
            IGeometry geometry,
            IFogAreaConstructionParameters parameters)
        {
            try
            {
                int catchmentOid = CatchmentCreator.CreateCatchment(geometry, parameters);
                splitContext.NewCatchmentOids.Add(catchmentOid);
            }
            catch (Exception exception)
            {
                // We do not use ex.Filter here because FOG exceptions have too specific filter applied.
                throw new FogCatchmentException(FOG.Common.Properties.Resources.CANT_CREATE_CATCHMENT, exception);
            }
        }

        /// <summary>
        /// Collect context for split task with multiple types of areas
        /// </summary>
        /// <returns> Collection of contexts for every affected area type </returns>
        protected AllCatchmentsSplitContexts CollectSplitTaskContext(IPolycurve splittingGeometry)
        {
            FogAreaSplitTaskConstructor splitTaskConstructor = CreateSplitTaskConstructor();
            return splitTaskConstructor.CollectSplitTaskContext(splittingGeometry);
        }


        /// <summary>
        /// Deletes affected catchments and connections
        /// </summary>
        protected void DeleteSplittedCatchments(
            AllCatchmentsSplitContexts totalSplitContext)
        {
            foreach (IFogRunoffSourceAreaType areaType in totalSplitContext.AreaTypesAffected)
            {
                SplitCatchmentContext splitCatchmentContext = totalSplitContext.GetContext(areaType);
                DeleteCatchments(splitCatchmentContext.CatchmentNamesToDelete);
            }
        }

        private void DeleteCatchments(IFOGGroupObjectNamesList names)
        {
            Structure.Catchment.DeleteCatchments(names);
        }

        /// <summary>
        /// Each affected element is refreshed after its new areas are written.
        /// </summary>
        private void CreateSplitResultantCatchments(AllCatchmentsSplitContexts totalSplitContext)
        {
            foreach (IFogRunoffSourceAreaType areaType in totalSplitContext.AreaTypesAffected)
            {
                SplitCatchmentContext splitCatchmentContext = totalSplitContext.GetContext(areaType);
                AddNewAreasToDataset(splitCatchmentContext);

                areaType.Element.Refresh();
            }
        }

        private void AddNewAreasToDataset(SplitCatchmentContext splitCatchmentContext)
        {
            IFogRunoffSourceAreaType areaType = splitCatchmentContext.AreaType;
            foreach (string splitAreaId in splitCatchmentContext.GetAllNewAreaIds())
            {
                SplitAreaDescription splitAreaDescription = splitCatchmentContext.TryGetNewArea(splitAreaId);
                if (splitAreaDescription == null)
                {
                    throw new Exception("Area does not exist even though it's id is among valid ones");
                }
                IGeometry splitArea = splitCatchmentContext.GetNewAreaGeometry(
                    splitAreaDescription.ID);

                IFogAreaConstructionParameters constructionParameters = 
                    splitCatchmentContext.TryGetConstructionParametersForNewArea(splitAreaId);

                // Pieces without parent construction parameters are skipped silently.
                if (constructionParameters != null)
                {
                    // Parameters are cloned because all pieces of one original share the same
                    // parameter object; changing it in place would affect its siblings.
                    constructionParameters = (IFogAreaConstructionParameters) constructionParameters.Clone();
                    if (constructionParameters.Connections != null)
                    {
                        constructionParameters.Connections = constructionParameters.Connections.ChangeAreaId(splitAreaId);
                    }

                    constructionParameters.ShowDialog = false;
                    // Connections are renamed to the new id and the parent row is linked, so the
                    // creator copies values from the original feature.
                    constructionParameters.ParentRow = splitAreaDescription.ParentArea.Row;
                    constructionParameters.CustomValues =
                        new FogPartialRowBuffer(new StringUniqueRowId { Id = splitAreaId });

                    // We have to fix value of ID field in split resultant catchments, since
                    // new connections are renamed but ID values are copied from a previous catching.
                    constructionParameters.CustomValues[areaType.Element.Fields.IDField.ESRIIndex] = splitAreaId;

                    CreateSplitResultCatchment(
                        splitCatchmentContext,
                        splitArea,
                        constructionParameters);
                }
            }
        }

        /// <summary>
        /// Groups new ids by element internal name. Area types sharing an element have their ids
        /// merged by a culture-sensitive, case-insensitive union.
        /// </summary>
        protected static Dictionary<string, string[]> CollectCreatedIdsByClass(AllCatchmentsSplitContexts totalSplitContext)
        {
            Dictionary<string, string[]> result = new Dictionary<string, string[]>();
            foreach (IFogRunoffSourceAreaType areaType in totalSplitContext.AreaTypesAffected)
            {
                IFogElement element = areaType.Element;
                SplitCatchmentContext splitContext = totalSplitContext.GetContext(areaType);
                string[] splittedIds = System.Linq.Enumerable.ToArray(splitContext.NewCatchmentIds);
                string[] existingIds;
                if (!result.TryGetValue(element.InternalName, out existingIds))
                {
                    result[element.InternalName] = splittedIds;
                }
                else if(existingIds != null)
                {
                    result[element.InternalName] = System.Linq.Enumerable.ToArray(
                        System.Linq.Enumerable.Union(splittedIds, existingIds, StringComparer.CurrentCultureIgnoreCase));
                }
                
            }
            return result;
        }
    }
}

/*
 * Supplies the folder of a model template geodatabase for a project type and spatial reference.
 * GetCreateModelTemplate uses the custom template path from configuration when one is configured;
 * otherwise MakeNewTemplate copies the WGS model template, plus the site template for industrial
 * projects, into new folders with the requested spatial reference. After copying, it reads the
 * custom path again and falls back to the WGS model folder if that path is missing or the site
 * template did not come out. ConfigurationManager must be set before any call.
 */
using System;
using System.IO;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Common.Properties;
using FOG.Interfaces;
using ESRI.ArcGIS.Geometry;

namespace FOG.Project.ProjectManagement
{
    internal class CalveNiaTemplateConstructor
    {
        public IFogConfigurationManager ConfigurationManager { get; set; }

        /// <summary>
        /// A configured custom path is returned without checking that it exists. Null comes back
        /// only when no path is configured and building a new template gives no folder or a missing
        /// one.
        /// </summary>
        public DirectoryInfo GetCreateModelTemplate(ICalveNiaNewTemplateName newTemplateName)
        {
            var customModelTemplateLocation = GetSourceModelTemplatePath(newTemplateName);
            
            if (customModelTemplateLocation == null)
            {
                customModelTemplateLocation = MakeNewTemplate(newTemplateName);
                
                if (customModelTemplateLocation == null || !customModelTemplateLocation.Exists)
                {
                    return null;
                }
            }
            return customModelTemplateLocation;
        }

        private DirectoryInfo MakeNewTemplate(ICalveNiaNewTemplateName newTemplateName)
        {
            // Only Industrial projects need a site template next to the model template.
            var containsSite = newTemplateName.ProjectType == ProjectTypes.Industrial;
			ProjectTypes ptype = newTemplateName.ProjectType;

            var spRef = newTemplateName.MainSpatialReference;
            // For Commercial projects in a projected system, tolerance and resolution are set on
            // the caller's own spatial reference object, not a copy, with resolution one tenth of
            // tolerance (0.001 and 0.0001).
            if (spRef is IProjectedCoordinateSystem && newTemplateName.ProjectType == ProjectTypes.Commercial)
            {
				// Bit of a hack but was getting hairline spaces between parcel edges and missing edges all together for given polygons
                ((ISpatialReferenceTolerance)spRef).XYTolerance = 0.001;
                ((ISpatialReferenceResolution)spRef).set_XYResolution(false, 0.0001);
            }

            var customWgsModelTemplateLocation = new DirectoryInfo(ConfigurationManager.GetTemplateWGSModelGDBPath(ptype));
            DirectoryInfo customWgsSiteTemplateLocation = null;
            if (containsSite)
            {
                customWgsSiteTemplateLocation = new DirectoryInfo(ConfigurationManager.GetTemplateWGSSiteGDBPath(ptype));
            }

            // Throws FogValidationException when the WGS model folder is missing, or when a site
            // template is needed and its folder is missing.
            if (!customWgsModelTemplateLocation.Exists || (containsSite && (customWgsSiteTemplateLocation == null || !customWgsSiteTemplateLocation.Exists)))
            {
                throw new FOG.Common.Controls.FogValidationException(Resources.CANT_FIND_TEMPLATES); 
            }

            var newModelTemplateLocation = GetNewModelTemplatePath(newTemplateName);
            if (!newModelTemplateLocation.Exists)
            {
                newModelTemplateLocation.Create();
            }
            
            // The copy source is the folder that contains the WGS model geodatabase, not the
            // geodatabase folder itself.
            var modelCopier = new FOGTemplateFileCopier(ConfigurationManager,
                customWgsModelTemplateLocation.Parent,
                newModelTemplateLocation,
                spRef,
                ConfigurationManager.GetDefaultSpatialReferenceCode(ptype),
				  newTemplateName.RecommendedSpatialIndexSize);

            int k = modelCopier.StartProcess(Resources.COPYING_TEMPLATE);

            // Any result other than -1 from the copier is treated as failure and throws, and the
            // target folder created above is left in place.
            if (k != -1)
            {
                throw new Exception("Could not create the directory " + newModelTemplateLocation + " correctly. The probable cause is that its parent directory is write protected. Please change the access rights for the directory and delete the falsely created directory manually after having gained the respective rights.");
            }

            var siteTemplateGeneratedCorrectly = true;
            if (containsSite)
            {
                var newSiteTemplateLocation = GetNewSiteTemplatePath(newTemplateName);
                if (!newSiteTemplateLocation.Exists)
                {
                    newSiteTemplateLocation.Create();
                    newSiteTemplateLocation.Refresh();
                }

				if (customWgsSiteTemplateLocation.Parent == null)
				{
					throw new Exception("Invalid site data templates location");
				}
                // The site copy starts two levels above the WGS site geodatabase folder.
                var siteCopier = new FOGTemplateFileCopier(ConfigurationManager,
					customWgsSiteTemplateLocation.Parent.Parent,
									newSiteTemplateLocation,
									spRef,
									ConfigurationManager.GetDefaultSpatialReferenceCode(ptype),
					newTemplateName.RecommendedSpatialIndexSize);

                // The copier's result is not checked. Success of the site copy is judged below by
                // whether the grandparent folder of the configured custom site path exists.
                siteCopier.StartProcess(Resources.COPYING_SITE_TEMPLATE);

				var customSiteTemplateLocation = GetSourceSiteTemplatePath(newTemplateName);
				if (customSiteTemplateLocation != null && customSiteTemplateLocation.Parent == null)
				{
					throw new Exception("Invalid site data templates location");
				}
				var newCustomSiteTemplateLocation = customSiteTemplateLocation == null ? null : customSiteTemplateLocation.Parent.Parent;
				if (newCustomSiteTemplateLocation == null || !newCustomSiteTemplateLocation.Exists)
                {
                    siteTemplateGeneratedCorrectly = false;
                }
            }

            // The custom model path is read again after copying. If it is missing, or the site
            // check failed, the WGS model folder is returned, so this method always returns a
            // non-null folder.
            var customTemplateLocation = GetSourceModelTemplatePath(newTemplateName);
            if (customTemplateLocation == null || !customTemplateLocation.Exists || !siteTemplateGeneratedCorrectly)
            {
                customTemplateLocation = customWgsModelTemplateLocation;
            }

            return customTemplateLocation;
        }

        /// <summary>
        /// This and the three helpers below return null when configuration gives a null or empty
        /// path, and otherwise a DirectoryInfo that may not exist.
        /// </summary>
        private DirectoryInfo GetSourceModelTemplatePath(ICalveNiaTemplateName templateName)
        {
            string path = ConfigurationManager.GetTemplateCustomModelGDBPath(templateName.ProjectType, templateName.MainSpatialReference);
            if (!string.IsNullOrEmpty(path))
            {
                return new DirectoryInfo(path);
            }
            return null;
        }

        private DirectoryInfo GetSourceSiteTemplatePath(ICalveNiaTemplateName templateName)
        {
            string path = ConfigurationManager.GetTemplateCustomSiteGDBPath(templateName.ProjectType, templateName.MainSpatialReference);
            if (!string.IsNullOrEmpty(path))
            {
                return new DirectoryInfo(path);
            }
            return null;
        }

        private DirectoryInfo GetNewModelTemplatePath(ICalveNiaTemplateName templateName)
        {
            string path = ConfigurationManager.GetNewModelTemplatePath(templateName.ProjectType, templateName.MainSpatialReference);
            if (!string.IsNullOrEmpty(path))
            {
                return new DirectoryInfo(path);
            }
            return null;
        }

        private DirectoryInfo GetNewSiteTemplatePath(ICalveNiaTemplateName templateName)
        {
            string path = ConfigurationManager.GetNewSiteTemplatePath(templateName.ProjectType, templateName.MainSpatialReference);
            if (!string.IsNullOrEmpty(path))
            {
                return new DirectoryInfo(path);
            }
            return null;
        }
    }
}

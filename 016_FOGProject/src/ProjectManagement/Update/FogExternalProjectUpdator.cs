using System;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.ProjectManagement.Update.Subtasks;
using ProjectTypes = FOG.Interfaces.ProjectTypes;

namespace FOG.Project.ProjectManagement.Update
{
    public abstract class FogExternalProjectUpdator : CalveNiaUpdator, IFogExternalProjectUpdator
    {
        /// <summary>
        /// Tabular coordinate system switching is turned off, on the assumption that templates
        /// built from external projects stand for legacy projects.
        /// </summary>
        protected FogExternalProjectUpdator()
        {
            //assume that source template created from external project is 
            //represents legacy project and doesn't need coordinate system switching
            m_changeTabularCoordinateSystemTask.IsIncluded = false;
        }

        public ProjectTypes ProjectType
        {
            get;
            protected set;
        }

        /// <summary>
        /// The factory gets TypeName and Caption, which subclasses must set beforehand. The extra
        /// initialization runs only if the result implements ICalveNiaTemplateDatasetInitialize.
        /// </summary>
        public void InitializeTemplateDatasetViaFactory(Func<string, string, ICalveNiaTemplateDataset> factoryMethod)
        {
            TemplateDataset = factoryMethod(TypeName, Caption);
            var init = TemplateDataset as ICalveNiaTemplateDatasetInitialize;
            if (init != null)
            {
                InitializeTemplateDataset(init);
            }
        }

        protected abstract void InitializeTemplateDataset(ICalveNiaTemplateDatasetInitialize templateDatasetInitialize);
    }
}

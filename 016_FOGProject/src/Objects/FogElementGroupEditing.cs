/*
 * Wraps one element for group editing. The constructor pairs the element with an empty content
 * store and a presentation initialized from that element. Load and Save each hand that same
 * content object to a newly built loader or saver. The loaded flags and the edited objects are
 * read straight from the content, so they reflect whatever the last Load call filled in.
 * EditedObjectFactory must be assigned before Load.
 */
using System;
using System.Collections.Generic;
using FOG.Interfaces;
using FOG.Project.Objects.GroupEditing;

namespace FOG.Project.Objects
{
    public sealed class FogElementGroupEditing : IFogElementGroupEditing
    {
        public FogElementGroupEditing(IFogElement element)
        {
            Content = new FogElementGroupEditingContent();
            Presentation = new FogElementGroupEditingPresentation();
            // The element must be non-null at this point, because its InternalName is read right
            // away.
            Name = element.InternalName;
            Element = element;
            Presentation.Initialize(element);
        }

        /// <summary>
        /// This can be set after construction. Load throws if it is still null, but Save never
        /// reads it.
        /// </summary>
        public IFogGroupEditedObjectFactory EditedObjectFactory { get; set; }
        public string Name { get; private set; }
        public IFogElement Element { get; private set; }
        public bool IsSelectionLoaded
        {
            get { return Content.IsSelectionLoaded; }
        }

        public bool IsAllDataLoaded
        {
            get { return Content.IsAllDataLoaded; }
        }

        public IFogElementGroupEditingPresentation Presentation { get; private set; }
        private FogElementGroupEditingContent Content { get; set; }

        public IEnumerable<IFogGroupEditedObject> Objects
        {
            get { return Content.Objects; }
        }

        public void Load(bool selection)
        {
            if (Element == null) throw new InvalidOperationException("Element is null");
            if (EditedObjectFactory == null) throw new InvalidOperationException("EditedObjectFactory is null");
            // A new loader is built on every call, so only Content keeps state from one Load to
            // the next.
            FogElementGroupEditingLoader loader = new FogElementGroupEditingLoader
            {
                Element = Element,
                EditedObjectFactory = EditedObjectFactory
            };
            loader.Load(selection, Content);
        }

        public void Save()
        {
            FogElementGroupEditingSaver saver = new FogElementGroupEditingSaver { Element = Element };
            // The saver gets only the element and the content, not the factory.
            saver.Save(Content);
        }
    }
}

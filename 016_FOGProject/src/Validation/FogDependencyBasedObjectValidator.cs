/*
 * Gathers the extra values a validator needs when one property of an object changes. Subclasses
 * name the other properties each property depends on. A plain name is read directly from the
 * object, while a dotted name is resolved by walking associated objects through
 * GetAssociatedValues and collecting every leaf value into one list. The result dictionary also
 * holds the new value under the changed property's name.
 */
namespace FOG.Project.Validation
{
    using System;
    using System.Collections.Generic;

    using FOG.Interfaces;
    using FOG.Common;

    public abstract class FogDependencyBasedObjectValidator : FogObjectValidator
    {
        /// <summary>
        /// Returns the names of the properties whose values matter when propertyName changes; null
        /// means there are none.
        /// </summary>
        protected abstract IList<string> GetDependencies(IFogObject fogObject, string propertyName);

        protected FogDependencyBasedObjectValidator(ICalveNia project)
            : base(project)
        {
        }

        #region Protected Methods

        protected IFOGValuesDictionary CollectAdditionalObjectsForValidation(IFogObject fogObject, string propertyName, object value)
        {
            return CollectAdditionalObjectsForValidation(fogObject, propertyName, value, null);
        }

        protected virtual IFOGValuesDictionary CollectAdditionalObjectsForValidation(IFogObject fogObject, string propertyName, object value,
                                                                                     IFOGValuesDictionary baseAdditionalValues)
        {
            // A supplied dictionary is filled in place and returned, so the caller's own instance
            // sees the additions.
            IFOGValuesDictionary resultCombination = baseAdditionalValues ?? new FOGValuesDictionary();
            // Set first so the new value wins: a dependency equal to propertyName, or any key
            // already present, is skipped below rather than re-read from the object.
            resultCombination[propertyName] = value;
            var dependencies = GetDependencies(fogObject, propertyName);
            if (dependencies != null)
            {
                foreach (var dependency in dependencies)
                {
                    if (!resultCombination.ContainsKey(dependency))
                    {
                        if (dependency.Contains("."))
                        {
                            var complexNameParts = dependency.Split(".".ToCharArray());
                            // For "A.B" this reads B from every object associated through A; the
                            // stored value is always a list, possibly empty.
                            System.Collections.Generic.List<object> associatedValues = GetAssociatedValues(fogObject, complexNameParts, 0);
                            resultCombination[dependency] = associatedValues;
                        }
                        else
                        {
                            resultCombination[dependency] = fogObject.GetValue(dependency);
                        }
                    }
                }
                return resultCombination;
            }
            else
            {
                return resultCombination;
            }
        }

        protected System.Collections.Generic.List<object> GetAssociatedValues(IFogObject fogObject, string[] complexNameParts, int indexToStart)
        {
            System.Collections.Generic.List<object> associatedValues = new System.Collections.Generic.List<object>();
            // Recursion ends at the last path part, which is read as a plain value. An empty part,
            // as in "A..B", or an index past the array end yields no values for that branch.
            if (complexNameParts.Length > indexToStart)
            {
                if (complexNameParts[indexToStart] != String.Empty)
                {
                    if (indexToStart == complexNameParts.Length - 1)
                    {
                        associatedValues.Add(fogObject.GetValue(complexNameParts[indexToStart]));
                    }
                    else
                    {
                        System.Collections.Generic.IList<IFogObject> associatedObjects = fogObject.GetAssociatedObjects(complexNameParts[indexToStart]);
                        foreach (IFogObject associatedObject in associatedObjects)
                        {
                            associatedValues.AddRange(GetAssociatedValues(associatedObject, complexNameParts, indexToStart + 1));
                        }
                    }
                }
            }
            
            return associatedValues;
        }

        #endregion
    }
}

using System.Collections.Generic;
using FOG.Interfaces;
using Fog.Application.Settings;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    /// <summary>
    /// Describes one labelling target: a named element, its caption and the generator that turns
    /// label expressions into code.
    /// </summary>
    public abstract class AreaLabelingTask : IFogClone
    {
        protected ILayerLabelingGenerator LabelingGenerator { get; set; }

        /// <summary>
        /// Implemented by subclasses to attach a generator to the given element's dataset.
        /// </summary>
        public abstract ILayerLabelingGenerator BindGeneratorToDataset(IFogElement targetElement);

        public AreaLabelingTask(string elementName, string caption)
        {
            ElementName = elementName;
            Caption = caption;
        }

        public string Caption { get; set; }

        public string ElementName { get; set; }

        public IList<ILabellingEntryGenerator> ImmutableGenerators { get; protected set; }

        public ILabelingFormatControl FormatControl { get; protected set; }

        /// <summary>
        /// Copies only Caption and ElementName. Subclasses that add state must override this and
        /// call this base method.
        /// </summary>
        public virtual void Assign(IFogClone originalObject)
        {
            AreaLabelingTask originalAreaTask = (AreaLabelingTask)originalObject;

            Caption = originalAreaTask.Caption;
            ElementName = originalAreaTask.ElementName;
        }

        public abstract IFogClone Clone();

        /// <summary>
        /// Füllt einen benutzerdefinierten Ausdruck mit Belegung, wenn er in der Beschriftung erstmalig verwendet wird.
        /// </summary>
        /// <param name="expression">Der zu belegende Ausdruck. Die Methode soll die Methodenparameter direkt ändern - eine Rückgabe des Ausdrucks findet nicht statt.</param>
        public abstract void FillDefaultLabelExpression(ILabelExpression expression);
    }
}

using System;

namespace Evdania.Business.Framework
{
    /// <summary>
    /// Objekte die validiert werden können müssen dieses Interface implementieren
    /// </summary>
    public interface IValidateObject
    {
        EvdaniaSystem EvdaniaSystem
        {
            get;
        }

        /// <summary>
        /// Entity auf die sich die Validierung bezieht
        /// </summary>
        BusinessEntity ValidationEntity
        {
            get;
        }

        /// <summary>
        /// Hat das Objekt Fehler
        /// </summary>
        bool HasErrors
        {
            get;
        }

        /// <summary>
        /// Objekt gelöscht
        /// </summary>
        /// <returns></returns>
        Boolean IsDeleted();

        /// <summary>
        /// Wert eines Property zurückliefern
        /// </summary>
        /// <returns></returns>
        Object GetPropertyValue(string property);
    }
}

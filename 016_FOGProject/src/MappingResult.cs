/*
 * Flags that report the outcome of a field mapping, using three distinct bits; every later member
 * reuses one of them.
 */
using System;

namespace FOG.Project {

    [Flags]
    public enum MappingResult {
        /// <summary>
        /// NoErrors is a bit of its own (0x0001) and not zero, so a value with no flags set is not
        /// equal to NoErrors.
        /// </summary>
        NoErrors                             = 0x0001,
        NotFullMapping                       = 0x0002,
        NotCompatibleCoordinateSystemExists  = 0x0004,
        // other spellings the callers use
        NotAllRequiredFieldsMapped           = NotFullMapping,
        SpatialReferencesInconsistency       = NotCompatibleCoordinateSystemExists,
        NotСompatibleShapeType               = NotCompatibleCoordinateSystemExists,
        IncompleteAssociationTable           = NotFullMapping,
    }

}

/*
 * Plain data holder pairing a feature id with the text of one assignment error.
 */
using FOG.Interfaces;

namespace FOG.Project.Catchment.Assignment.Manual
{
    public class AssignmentError : IAreaAssignmentError
    {
        public string FeatureId { get; set; }
        public string ErrorText { get; set; }        
    }
}

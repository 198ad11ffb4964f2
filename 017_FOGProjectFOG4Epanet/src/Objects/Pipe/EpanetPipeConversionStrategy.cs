/*
 * Converts a pipe, or a structure sitting on a pipe, to another linear type in two calls.
 * SavePreConversionState sets the owning pipe's TYPE to match the target group and stores the pipe
 * and the source. Convert then reads the pipe back, removes and re-stores the source when it is
 * not a pipe, and attaches a new dependent object of the target group to the pipe. SourceGroup is
 * set by the first call and read by the second, so SavePreConversionState must run before Convert.
 */
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet.Objects.Pipe
{
    public class EpanetPipeConversionStrategy
    {
        public IFogObject Source { get; set; }
        public string TargetGroupName { get; set; }

        private IFogObjectGroup SourceGroup { get; set; }

        public void SavePreConversionState()
        {
            SourceGroup = this.Source.Group;
            var pipeObject = GetPipeObject();

            // A TargetGroupName that matches none of the three groups leaves TYPE unchanged, but
            // the pipe is still stored.
            if (TargetGroupName == StructureConstants.Pipes.ELEMENT_NAME)
            {
                pipeObject.SetValue(StructureConstants.Pipes.TYPE, (short)EpanetPipeStructureType.Pipe);
            }
            else if (TargetGroupName == StructureConstants.Pumps.ELEMENT_NAME)
            {
                pipeObject.SetValue(StructureConstants.Pipes.TYPE, (short)EpanetPipeStructureType.Pump);
            }
            else if (TargetGroupName == EpanetStructureConstants.ControlValves.ELEMENT_NAME)
            {
                pipeObject.SetValue(StructureConstants.Pipes.TYPE, (short)EpanetPipeStructureType.ControlValve);
            }
            
            pipeObject.Group.StoreObject(pipeObject);
            
            // When the source is a structure rather than the pipe itself, it is also stored in its
            // own group.
            if (this.Source != pipeObject)
            {
                SourceGroup.StoreObject(this.Source);
            }
        }

        private IFogObject GetPipeObject()
        {
            if (SourceGroup.GroupName == StructureConstants.Pipes.ELEMENT_NAME)
            {
                return this.Source;
            }

            // For a structure, the owning pipe is its Parent.
            return this.Source.Parent;
        }

        private IFogObject GetReRequestedPipeObject()
        {
            var pipeObject = GetPipeObject();
            // Reads the pipe back from its group by OID, after SavePreConversionState has stored
            // it.
            return pipeObject.Group.GetObject(pipeObject.OID);
        }

        public IFogObject Convert()
        {
            if (SourceGroup.GroupName == StructureConstants.Pipes.ELEMENT_NAME)
            {
                return ConvertPipe();
            }

            return ConvertStructure();
        }

        private IFogObject ConvertStructure()
        {
            var pipeObject = GetReRequestedPipeObject();
            
            // The source is deleted from its group and then stored again, in that order, before
            // the target is handled.
            SourceGroup.DeleteObject(this.Source);
            SourceGroup.StoreObject(this.Source);

            // Converting a structure to Pipes returns the pipe itself; any other target gets a new
            // structure created on the pipe.
            if (TargetGroupName == StructureConstants.Pipes.ELEMENT_NAME)
            {
                return pipeObject;
            }

            return CreateNewStructureOnPipe(pipeObject);
        }

        private IFogObject ConvertPipe()
        {
            var pipeObject = GetReRequestedPipeObject();
            return CreateNewStructureOnPipe(pipeObject);
        }

        private IFogObject CreateNewStructureOnPipe(IFogObject pipeObject)
        {
            var group = SourceGroup.GroupFactory.GetGroup(TargetGroupName);
            return group.CreateNewDependentObject(pipeObject);
        }
    }
}

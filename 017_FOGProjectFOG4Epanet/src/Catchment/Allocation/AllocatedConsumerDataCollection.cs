namespace FOG.Project.FOG4Epanet.Catchment.Allocation
{
    /// <summary>
    /// The consumers of one allocation run, by consumer type and consumer id.
    /// </summary>
    internal sealed class AllocatedConsumerDataCollection : EpanetConsumerDataCollection<AllocatingConsumerData>
    {
        protected override string CreateKey(AllocatingConsumerData consumerData)
        {
            return CreateKey(consumerData.TypeID, consumerData.ConsumerID);
        }
    }
}

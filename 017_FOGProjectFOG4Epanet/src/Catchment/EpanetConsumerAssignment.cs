/*
 * A demand value carried for one consumer and type, plus a collection keyed on the type id and
 * consumer id. Equality and hashing use only ConsumerId and TypeId and ignore Demand, so two
 * values for the same consumer and type count as the same.
 */
namespace FOG.Project.FOG4Epanet.Catchment
{
  internal sealed class DemandValueToTransfer
  {
    public string ConsumerId { get; set; }
    public string TypeId { get; set; }
    public double? Demand { get; set; }

    public override bool Equals(object obj)
    {
      if (!(obj is DemandValueToTransfer))
      {
        return false;
      }

      DemandValueToTransfer other = (DemandValueToTransfer)obj;
      return ConsumerId == other.ConsumerId && TypeId == other.TypeId;
    }

    public override int GetHashCode()
    {
      int cidHash = ConsumerId != null ? ConsumerId.GetHashCode() : 0;
      int typeHash = TypeId != null ? TypeId.GetHashCode() : 0;
      // XOR makes swapped ids hash alike; for example, ("A","B") and ("B","A") collide but are not
      // Equal.
      return cidHash ^ typeHash;
    }
  }

  internal sealed class DemandValuesCollection : EpanetConsumerDataCollection<DemandValueToTransfer>
  {
    protected override string CreateKey(DemandValueToTransfer consumerData)
    {
      return CreateKey(consumerData.TypeId, consumerData.ConsumerId);
    }
  }
}

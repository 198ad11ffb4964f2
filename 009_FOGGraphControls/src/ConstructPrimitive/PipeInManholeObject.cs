namespace FOG.GraphControls.ConstructPrimitive
{
  #region Usings

  using FOG.Interfaces;

  #endregion

  internal class PipeInManholeObject : IPipeInManholeObject
  {
    #region Constructors and Destructors

    public PipeInManholeObject(string pipeId, IManholeObject parentManhole, double angle)
    {
      ParentManhole = parentManhole;
      PipeId = pipeId;
      PipeAngle = angle;
    }
    #endregion

    #region Public methods

    #region Operator Overloads
    /// <summary>
    /// Returns a value indicating whether this instance is equal to a specified object.
    /// </summary>
    /// <returns>
    /// true if obj is a <see cref="PipeInManholeObject"/> and its value is equal to the value of this instance; otherwise, false.
    /// </returns>
    /// <param name="obj">An object to compare with this instance. </param><filterpriority>2</filterpriority>
    public override bool Equals(object obj)
    {
      // Two instances are equal when both the pipe id and the exact angle match; the parent
      // manhole is not compared.
      if (!(obj is PipeInManholeObject))
      {
        return false;
      }
      var otherPipeInManhole = (PipeInManholeObject)obj;
      return PipeId == otherPipeInManhole.PipeId &&
             PipeAngle == otherPipeInManhole.PipeAngle;
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>
    /// A 32-bit signed integer that is the hash code for this instance.
    /// </returns>
    /// <filterpriority>2</filterpriority>
    public override int GetHashCode()
    {
      // Uses the same fields as Equals, so equal instances always hash alike. A null PipeId throws
      // here.
      return PipeId.GetHashCode() ^ PipeAngle.GetHashCode();
    }
    #endregion
    #endregion

    #region Public properties

    #region IPipeInManholeObject Members
    public IManholeObject ParentManhole { get; private set; }

    public string PipeId { get; private set; }

    public double PipeAngle { get; private set; }
    #endregion
    #endregion
  }
}

/*
 * Keeps the pipes attached to one manhole in insertion order, plus a register of their pipe ids
 * for ContainsPipeId lookups. Both Add overloads append to the list and record the id, and Clear
 * empties both, so list and register stay in step. A duplicate id adds a second list entry but
 * only one register key.
 */
namespace FOG.GraphControls.ConstructPrimitive
{
  #region Usings

  using System.Collections;
  using System.Collections.Generic;
  using FOG.Interfaces;

  #endregion

  internal class PipeInManholeArray : IPipeInManholeArray
  {
    #region Private variables

    private readonly List<IPipeInManholeObject> m_pipes = new List<IPipeInManholeObject>();

    /// <summary>
    /// Key and value are the same pipe id; lookups use only the key.
    /// </summary>
    private readonly Dictionary<string, string> m_pipeIdsRegister = new Dictionary<string, string>();
    #endregion

    #region Constructors and Destructors

    public PipeInManholeArray(IManholeObject parentManhole)
    {
      ParentManhole = parentManhole;
    }
    #endregion

    #region Public methods

    #region Public properties

    public IManholeObject ParentManhole { get; private set; }

    public int Count
    {
      get
      {
        return m_pipes.Count;
      }
    }

    public IPipeInManholeObject this[int index]
    {
      get
      {
        return m_pipes[index];
      }
    }
    #endregion

    #region IPipeInManholeArray Members

    public void Add(IPipeInManholeObject pipeInManhole)
    {
      m_pipes.Add(pipeInManhole);
      m_pipeIdsRegister[pipeInManhole.PipeId] = pipeInManhole.PipeId;
    }

    public void Add(string pipeId, double angle)
    {
      m_pipes.Add(new PipeInManholeObject(pipeId, ParentManhole, angle));
      m_pipeIdsRegister[pipeId] = pipeId;
    }

    /// <summary>
    /// Each pipe is rebuilt from its id and angle, so the new entries belong to this array's
    /// ParentManhole rather than the source's.
    /// </summary>
    public void CopyFrom(IPipeInManholeArray otherArray)
    {
      foreach (var otherPipe in otherArray)
      {
        Add(otherPipe.PipeId, otherPipe.PipeAngle);
      }
    }

    public void Clear()
    {
      m_pipes.Clear();
      m_pipeIdsRegister.Clear();
    }

    public bool ContainsPipeId(string pipeId)
    {
      return m_pipeIdsRegister.ContainsKey(pipeId);
    }
    #endregion
    #region IEnumerable<IPipeInManholeObject> Members
    public IEnumerator<IPipeInManholeObject> GetEnumerator()
    {
      return m_pipes.GetEnumerator();
    }
    #endregion

    #region IEnumerable Members

    IEnumerator IEnumerable.GetEnumerator()
    {
      return m_pipes.GetEnumerator();
    }
    #endregion
    #endregion
  }
}

/*
 * Serializable exception with only a parameterless constructor and no extra data.
 */
using System;

namespace FOG.GraphControls
{
  [Serializable]
  public class NoCurrentProfileException : Exception
  {
    public NoCurrentProfileException()
    {
    }
  }
}

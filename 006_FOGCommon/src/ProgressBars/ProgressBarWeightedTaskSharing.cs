/*
 * Divides a maximum into shares proportional to integer weights, computed once in the constructor;
 * GetNextShare hands them out in weight order and throws after the last.
 */
using System;
using System.Linq;

namespace FOG.Common.ProgressBars
{
  internal class ProgressBarWeightedTaskSharing : ProgressBarTaskSharing
  {
    private readonly double[] m_shares;
    private int m_shareIndex;

    public ProgressBarWeightedTaskSharing(double maximum, int[] weights)
    {
      var sumWeight = weights.Sum();
      if (sumWeight == 0) sumWeight = 1;
      // Weights {1,3} with maximum 100 give shares 25 and 75.
      var shares = ((System.Collections.IEnumerable)weights).Cast<int>().Select(weight => weight * maximum / sumWeight);
      m_shares = shares.ToArray();
      m_shareIndex = 0;
    }

    public override double GetNextShare()
    {
      if (m_shareIndex >= m_shares.Length)
        throw new InvalidOperationException("Requested amount of shares exceeded");
      return m_shares[m_shareIndex++];
    }
  }
}

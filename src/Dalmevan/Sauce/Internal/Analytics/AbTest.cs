/*
 * Serializable A/B test entry: a name and a 0–1 percent, default 0.05.
 */
using System;
using UnityEngine;

namespace Dalmevan.Sauce.Internal.Analytics
{
  [Serializable]
  public class AbTest
  {
    public string name;

    [Range(0, 1)]
    public float percent = 0.05f;
  }
}

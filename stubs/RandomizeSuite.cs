// Stand-in for the RandomizeSuite plug-in: a random pick from a list of strings (Unity's Random, so InitState
// makes it repeatable).
using System.Collections.Generic;

namespace RandomizeSuite
{
    public sealed class RandomizeStringList
    {
        public static readonly RandomizeStringList instance = new RandomizeStringList();

        public string GetRandomString(IList<string> list) => list[UnityEngine.Random.Range(0, list.Count)];
    }
}

/*
 * Holds one booster quest as the player sees it: an id, two title lines, an integer state and a
 * reward that pairs a count with an untyped item.
 */
using UnityEngine;

namespace TinyFarm.Booster
{
    public class BoosterClass
    {
        public int id { get; set; }
        public string titleFirst { get; set; }
        public string titleSecond { get; set; }
        public Reward reward { get; set; }
        public int state { get; set; }

        public class Reward
        {
            public int count { get; set; }
            public object item { get; set; }
        }
    }
}

/*
 * Serializable record of a task: a reward amount and the city to finish in.
 */
using System;

namespace Assets.Source.Missions
{
    [Serializable]
    public class Mission
    {
        public int reward;
        public City finishCity;
    }
}

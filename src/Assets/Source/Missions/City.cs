/*
 * Links one location to the transforms where the player and a bot spawn.
 */
using System;
using UnityEngine;

namespace Assets.Source.Missions
{
    [Serializable]
    public class City
    {
        public PlayerData.Location location;
        public Transform spawnPoint;
        public Transform spawnPointBot;
    }
}

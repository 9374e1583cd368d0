using System;
using UnityEngine;

namespace Assets.Source.Missions
{
    public class MissionManager : MonoBehaviour
    {
        public static MissionManager instance;

        public City[] cityPoints;
        public bool inMission;
        public float damageStep = 10f;

        void Awake()
        {
            instance = this;
            inMission = PlayerData.GameRegime == GameRegime.OnlyMissions;
        }

        /// <summary>
        /// Kilometres from the player to the finish city of the current mission.
        /// </summary>
        public float DistanceCounter()
        {
            PlayerData.Location location = PlayerData.instance.missions[PlayerData.instance.currentMission].finishCity.location;
            City city = Array.Find(cityPoints, c => c.location == location);
            return Vector3.Distance(GameManager.instance.playerTransform.position, city.spawnPoint.position) / 1000f;
        }

        /// <summary>
        /// Each hit of the cargo costs a step of durability; at 0 the car explodes.
        /// </summary>
        public void CargoDamage()
        {
            if (!inMission || PlayerData.Durability <= 0)
            {
                return;
            }
            PlayerData.Durability = Mathf.Max(0, PlayerData.Durability - damageStep);
            if (PlayerData.Durability <= 0)
            {
                GameManager.instance.StartCoroutine("ExplodeCar");
            }
        }
    }
}

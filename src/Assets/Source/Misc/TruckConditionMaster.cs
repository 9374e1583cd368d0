/*
 * Tracks the truck's fuel and health as floats, draws both into fill-image bars every frame, and
 * drains fuel over time. Other code reaches it through the static instance set in Awake. Refuel
 * and Repair hide their label and start coroutines that raise a value in steps. Crash subtracts
 * damage unless a one-second cooldown is still running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Source.Events;
using Assets.Source.Missions;
using Assets.Source.Routing;

namespace Assets.Source.Misc
{
    public class TruckConditionMaster : MonoBehaviour
    {
        public static TruckConditionMaster instance;

        public float fuelMax;
        public float fuelCurrent;
        public float healthMax;
        public float healthCurrent;
        public int refillPrice = 1500;
        public int repairPrice = 1000;

        public Image fuelBarImage;
        public Image healthBarImage;
        public GameObject refillLabel;
        public GameObject repairLabel;

        private float _crashTimeout;

        private void Awake()
        {
            instance = this;
        }

        void Start()
        {
            // Start overwrites any inspector values, so both bars begin full at 999 of 999.
            fuelMax = 999f;
            fuelCurrent = 999f;
            healthMax = 999f;
            healthCurrent = 999f;
        }

        void Update()
        {
            // fillAmount is a 0..1 ratio, so 499.5 of 999 health shows a half bar.
            healthBarImage.fillAmount = healthCurrent / healthMax;
            fuelBarImage.fillAmount = fuelCurrent / fuelMax;

            _crashTimeout -= Time.deltaTime;
            // Fuel drops one unit every 8 seconds, so a full 999 tank lasts about 7992 s.
            fuelCurrent -= Time.deltaTime / 8f;
        }

        public void SaveData()
        {
        }


        public void Refuel()
        {
            refillLabel.SetActive(false);
            StartCoroutine(RefuelCor());
        }

        /// <summary>
        /// Adds 5 every 0.2 s, or 25 units per second. The check runs before the wait, so the last
        /// step can leave fuel up to 5 above fuelMax.
        /// </summary>
        private IEnumerator RefuelCor()
        {
            while (fuelCurrent < fuelMax)
            {
                yield return new WaitForSeconds(0.2f);
                fuelCurrent += 5f;
            }
        }

        public void Repair()
        {
            // Returns early at full health, so the repair label stays visible; Refuel has no such
            // check.
            if (healthCurrent >= healthMax)
            {
                return;
            }
            repairLabel.SetActive(false);
            StartCoroutine(RepairCor());
        }

        private IEnumerator RepairCor()
        {
            while (healthCurrent < healthMax)
            {
                yield return new WaitForSeconds(0.2f);
                healthCurrent += 5f;
            }
        }

        public void Crash(float damage)
        {

            // Damage is ignored for 1 s after a crash, while _crashTimeout is still positive; Update
            // counts it down.
            if (_crashTimeout > 0f)
            {
                return;
            }

            if (MissionManager.instance.inMission)
            { 
            }

            healthCurrent -= damage;
            // Starts the one-second window that the check at the top of Crash reads.
            _crashTimeout = 1f;
        }

        /// <summary>
        /// Keeps the first registered instance and destroys the GameObject of any later one.
        /// </summary>
        public void singleton()
        {
            if (instance == null)
            {
                instance = this;
            }
            else
            {
                DestroyImmediate(this.gameObject);
            }
        }
    }
}

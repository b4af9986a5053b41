using System;
using System.Collections.Generic;
using UnityEngine;

namespace Crusher.Core
{
    /// <summary>
    /// The player's state: money, machines, ores and bonuses.
    /// </summary>
    public class Player : MonoBehaviour
    {
        public static Player Instance;

        public double Money;

        public Generator Generator = new Generator();
        public ProductionLine ProductionLine = new ProductionLine();
        public Wheel Wheel = new Wheel();

        public List<Ore> AllAvailableOres = new List<Ore>();
        public Ore LastUnlockedOre;
        public Ore CurrentOre;
        /// <summary>Crushed ore in thousandths of a ton.</summary>
        public long crushedAmount;

        public bool PressAvailable;
        public bool TurboActive;

        public int collectedEventWheels;
        public bool eventAccepted;

        /// <summary>
        /// Income multiplier from watched ads, 1 being none; it lasts while AdRemainingTime, in
        /// seconds, runs down.
        /// </summary>
        public int AdBonus = 1;
        public float AdRemainingTime;

        public InAppManager InAppManager;

        private void Awake()
        {
            Instance = this;
            InAppManager = new InAppManager();
        }

        void Update()
        {
            if (AdBonus > 1)
            {
                AdRemainingTime -= Time.deltaTime;

                if (AdRemainingTime <= 0)
                {
                    AdRemainingTime = 0;
                    AdBonus = 1;
                }
            }
        }

        /// <summary>
        /// Pays the cost and runs the upgrade when Money covers it; otherwise changes nothing.
        /// </summary>
        public bool BuyElement(double cost, Action upgrade)
        {
            if (Money < cost)
            {
                return false;
            }

            Money -= cost;
            upgrade();
            return true;
        }
    }
}

/*
 * Holds plain records for weapons and levels, with static arrays to keep them. The parameterless
 * constructors fill every numeric field with -1 and leave string fields as a single space. Each
 * ShowData writes every field to the log on one line.
 */
using UnityEngine;

public class EconomyHandler {

    /// <summary>
    /// Static and unassigned here, so one set of records is shared by every user of the class.
    /// </summary>
    public static Weapon[] weaponsArr;
    public static Level[] levelsArr;

    public class Weapon
    {
        public string id;
        public int damage;
        public int zoom;
        public int clipSize;
        public int price;

        public Weapon()
        {
            id = " ";
            // A chained assignment sets all four integers to -1.
            damage = zoom = clipSize = price = -1;
        }

        public Weapon(string id, int damage, int zoom, int clipSize, int price)
        {
            this.id = id;
            this.damage = damage;
            this.zoom = zoom;
            this.clipSize = clipSize;
            this.price = price;
        }

        public void ShowData()
        {
            Debug.Log("ID = " + id + ", Damage = " + damage + ", Zoom = " + zoom + ", ClipSize = " + clipSize + ", Price = " + price);
        }
    }

    public class Level
    {
        public int levelNo;
        public int time;
        public int levelStatus;
        /// <summary>
        /// Field initializers run before either constructor. The parameterless constructor keeps
        /// this single space, and the full constructor replaces it.
        /// </summary>
        public string levelObjective = " ";
        public int rewardInCash;
        public int rewardInXP;
        public string recomendedWeapon = " ";
        /// <summary>
        /// Stored next to recomendedWeapon. Nothing here ties the two together or checks the index
        /// against weaponsArr.
        /// </summary>
        public int recomendedWeaponIndex;

        public Level()
        {
            // levelObjective and recomendedWeapon are not assigned here and keep their initializer
            // value.
            levelNo = time = levelStatus = rewardInCash = rewardInXP = -1;
            recomendedWeaponIndex = -1;
        }


        public Level(int levelNo, int time, int levelStatus, string levelObjective, int rewardInCash, int rewardInXP, string recomendedWeapon, int recomendedWeaponIndex)
        {
            this.levelNo = levelNo;
            this.time = time;
            this.levelStatus = levelStatus;
            this.levelObjective = levelObjective;
            this.rewardInCash = rewardInCash;
            this.rewardInXP = rewardInXP;
            this.recomendedWeapon = recomendedWeapon;
            this.recomendedWeaponIndex = recomendedWeaponIndex;
        }

        public void ShowData()
        {
            Debug.Log("LevelNo = " + levelNo + ", Time = " + time + ", LevelStatus = " + levelStatus + ", LevelObjective = " + levelObjective + ", RewardInCash = " + rewardInCash + ", RewardInXP = " + rewardInXP + ", RecomendedWeapon = " + recomendedWeapon + ", RecomendedWeaponIndex = " + recomendedWeaponIndex);
        }
    }
}

/*
 * Models one basketball player: identity, rank and level, energy, power-up slots and five shooting
 * and movement stats. Base stats come from setDefaultStats, which overwrites all five from rank
 * and level. setMasteryStats then adds on top, so the two always run in that order. Clothing
 * bonuses are never stored; the getFullStats methods add them when read, by looking up the
 * avatar's equipped items. Levelling runs through LevelUp, which reports through its ref flag when
 * a rank change is due, and RankUp, which performs it and saves the player.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Player
{
    public AvatarEdit avatar;

    public enum playerMastery { TwoShot, ThreeShot, FreeThrow, Speed, Defense }

    public playerMastery mastery;

    public enum playerRank { Bronze, Silver, Gold, Legend }

    public playerRank rank;
    public string name;
    public string numero;
    public int level;
    public int experience;
    public int energy;
    public int maxEnergy;
    public long playerID;
    public bool isRightHanded;
    public int IAValue;

    public int bronzeStatsValue;
    public int silverStatsValue;
    public int goldStatsValue;
    public int masteryIncrement;

    /// <summary>
    /// Difference between the cumulative totals of two consecutive levels. For example, level 1
    /// needs 100 (total 100 at level 2 minus 0 at level 1), and level 2 needs 262 - 100 = 162.
    /// </summary>
    public static int GetXPRequiredToLevelUp(int currentLevel)
    {
        return GetTotalExperienceToLevel(currentLevel+1)- GetTotalExperienceToLevel(currentLevel);
    }
    /// <summary>
    /// Cumulative experience needed to reach a level. Level 1 is 0. Levels 2 to 10 follow
    /// 100·(level-1)^1.39, floored. Above 10, the level-10 total is added to 10·(level-8)^3.455,
    /// floored.
    /// </summary>
    private static int GetTotalExperienceToLevel(int level)
    {
        if (level == 1)
        {
            return 0;
        }
        float a, b;
        if (level >= 1 && level <= 10)
        {
            a = 100;
            b = 1.39f;
            return Mathf.FloorToInt(Mathf.Pow((level - 1), b) * a);
        }
        else
        {
            a = 10f;
            b = 3.455f;
            return GetTotalExperienceToLevel(10)+Mathf.FloorToInt(Mathf.Pow((level - 8), b) * a);
        }
    }

    /// <summary>
    /// Only replaces an id equal to 0, since the constructor already assigns one. Random.Range with
    /// ints excludes the upper bound, so the offset lies in [-1000000000, 999999999].
    /// </summary>
    public void assignNewId()
    {
        if (playerID == 0)
        {

            playerID = GameStates.toTime(DateTime.Now) + UnityEngine.Random.Range(-1000000000, 1000000000);
        }
    }

    /// <summary>
    /// Three slots filled by rank: slot 0 bronze, 1 silver, 2 gold, as the create and Upgrade
    /// methods assign them.
    /// </summary>
    public PowerUp[] activePowers;
    /// <summary>
    /// Five entries, with -1 marking an empty entry; reset here and in refillEnergy.
    /// </summary>
    public int[] associatedMatches;

    private int stat_free;
    private int stat_twoPoints;
    private int stat_threePoints;
    private int stat_speed;
    private int stat_defense;

    /// <summary>
    /// The five properties below are plain pass-throughs. The stat_ fields behind them are also
    /// written directly by setDefaultStats and setMasteryStats.
    /// </summary>
    public int stats_freeThrow
    {
        get { return stat_free; }
        set { stat_free = value; }
    }

    public int stats_twoPoints
    {
        get { return stat_twoPoints; }
        set { stat_twoPoints = value; }
    }

    public int stats_threePoints
    {
        get { return stat_threePoints; }
        set { stat_threePoints = value; }
    }

    public int stats_speed
    {
        get { return stat_speed; }
        set { stat_speed = value; }
    }

    public int stats_defense
    {
        get { return stat_defense; }
        set { stat_defense = value; }
    }

    /// <summary>
    /// Each full stat is the stored base plus the summed bonus from equipped items whose skill
    /// matches. For example, shoes with skill Speed and increment 5 raise only getFullStatsSpeed,
    /// by 5.
    /// </summary>
    public int getFullStatsFreeThrow()
    {
        return stats_freeThrow + getExtraStats(ItemClothing.Skill.Shoot1P);
    }

    public int getFullStatsTwoPoints()
    {
        return stats_twoPoints + getExtraStats(ItemClothing.Skill.Shoot2P);
    }

    public int getFullStatsThreePoints()
    {
        return stats_threePoints + getExtraStats(ItemClothing.Skill.Shoot3P);
    }

    public int getFullStatsSpeed()
    {
        return stats_speed + getExtraStats(ItemClothing.Skill.Speed);
    }

    public int getFullStatsDefense()
    {
        return stats_defense + getExtraStats(ItemClothing.Skill.Defense);
    }

    public void spendEnergy()
    {
        energy--;

        if (energy < 0) energy = 0;
    }

    public void refillEnergy()
    {
        associatedMatches = new int[] { -1, -1, -1, -1, -1 };
        energy = maxEnergy;
    }

    /// <summary>
    /// Sums the eight clothing slots. Each slot contributes either its item's skillIncrement or 0,
    /// so any item adds to at most one skill.
    /// </summary>
    public int getExtraStats(ItemClothing.Skill skill)
    {
        return getExtraStats(skill, ItemClothing.ItemType.Arms) +
               getExtraStats(skill, ItemClothing.ItemType.Bands) + 
               getExtraStats(skill, ItemClothing.ItemType.Eyes) + 
               getExtraStats(skill, ItemClothing.ItemType.Hair) +
               getExtraStats(skill, ItemClothing.ItemType.Mouth) +
               getExtraStats(skill, ItemClothing.ItemType.Shirt) + 
               getExtraStats(skill, ItemClothing.ItemType.Shoes) +
               getExtraStats(skill, ItemClothing.ItemType.Balls);
    }

    /// <summary>
    /// Requires avatar to be set; every case except default reads it, so a null avatar throws
    /// NullReferenceException.
    /// </summary>
    public int getExtraStats(ItemClothing.Skill skill, ItemClothing.ItemType type)
    {
        ItemClothing item = null;
        switch (type)
        {
            case ItemClothing.ItemType.Arms:
                // Only the arm slot treats -1 as empty before lookup. Other slots pass their id
                // straight to findById and rely on the null check below.
                if (avatar.armNumber == -1)
                    return 0;
                item = God.itemCollection.findById(avatar.armNumber);
                break;
            case ItemClothing.ItemType.Eyes:
                item = God.itemCollection.findById(avatar.eyes);
                break;
            case ItemClothing.ItemType.Hair:
                item = God.itemCollection.findById(avatar.hair);
                break;
            case ItemClothing.ItemType.Bands:
                item = God.itemCollection.findById(avatar.band);
                break;
            case ItemClothing.ItemType.Mouth:
                item = God.itemCollection.findById(avatar.mouth);
                break;
            case ItemClothing.ItemType.Shirt:
                item = God.itemCollection.findById(avatar.shirtNumber);
                break;
            case ItemClothing.ItemType.Shoes:
                item = God.itemCollection.findById(avatar.shoes);
                break;
            case ItemClothing.ItemType.Balls:
                item = God.itemCollection.findById(avatar.ball);
                break;
            default:
                return 0;
        }

        // A missing item or a non-matching skill both yield 0, so unknown ids never fail the sum.
        if (item == null) return 0;

        if (item.skill == skill) return item.skillIncrement;

        return 0;
    }

    /// <summary>
    /// Fills the caller's ref variables. Gender and hair index come straight from the avatar, and
    /// the two textures come from the shared avatar controller.
    /// </summary>
    public void GetModel(ref Texture2D skin, ref Texture2D samarreta, ref bool isMale, ref int hairCut)
    {
        isMale = avatar.isMale;
        hairCut = avatar.hair;

        skin = God.avatarController.loadSkin(avatar);
        samarreta = God.avatarController.loadShirt(avatar);
    }

    public void createTextures()
    {
        // Creates the shared controller on first use so applyEdit and save below have an instance.
        if (God.avatarController == null)
        {
            God.avatarController = new AvatarEditController();
        }

        // The player's own avatar is rendered and its images cached; its name, number and
        // clothing were copied from it.
        God.avatarController.applyEdit(avatar);
        // Runs after applyEdit so the edited state is what gets saved.
        God.avatarController.save();
    }

    public Dictionary<int, int> clothingPurchases;

    /// <summary>
    /// Defaults: 5 of 5 energy and three empty power slots. Rank base values are 30, 45 and 60, and
    /// the mastery bonus is 30. A fresh id is assigned here unconditionally.
    /// </summary>
    public Player()
    {
        clothingPurchases = new Dictionary<int, int>();
        activePowers = new PowerUp[3];
        energy = 5;
        maxEnergy = 5;
        bronzeStatsValue = 30;
        silverStatsValue = 45;
        goldStatsValue = 60;
        masteryIncrement = 30;
        isRightHanded = true;
        IAValue = 10;

        playerID = GameStates.toTime(DateTime.Now) + UnityEngine.Random.Range(-1000000000, 1000000000);

        associatedMatches = new int[] { -1, -1, -1, -1, -1 };
    }

    /// <summary>
    /// Overwrites all five stats with one rank value. Bronze always gets bronze. Silver gets silver
    /// only above level 10, otherwise bronze. Gold and Legend share the final branch: gold above
    /// 20, silver at 11–20, bronze at 10 or below. For example, Gold at level 21 sets every stat to
    /// 60.
    /// </summary>
    public void setDefaultStats()
    {
        if (rank == playerRank.Bronze)
        {
            stat_free = bronzeStatsValue;
            stat_twoPoints = bronzeStatsValue;
            stat_threePoints = bronzeStatsValue;
            stat_speed = bronzeStatsValue;
            stat_defense = bronzeStatsValue;
        }
        else if (rank == playerRank.Silver)
        {
            // A Silver player created at level 1 by createSilverPlayer stays on bronze values
            // until level 11.
            if (level > 10)
            {
                stat_free = silverStatsValue;
                stat_twoPoints = silverStatsValue;
                stat_threePoints = silverStatsValue;
                stat_speed = silverStatsValue;
                stat_defense = silverStatsValue;
            }
            else
            {
                stat_free = bronzeStatsValue;
                stat_twoPoints = bronzeStatsValue;
                stat_threePoints = bronzeStatsValue;
                stat_speed = bronzeStatsValue;
                stat_defense = bronzeStatsValue;
            }
        }
        else
        {
            if (level > 20)
            {
                stat_free = goldStatsValue;
                stat_twoPoints = goldStatsValue;
                stat_threePoints = goldStatsValue;
                stat_speed = goldStatsValue;
                stat_defense = goldStatsValue;
            }
            else if (level > 10)
            {
                stat_free = silverStatsValue;
                stat_twoPoints = silverStatsValue;
                stat_threePoints = silverStatsValue;
                stat_speed = silverStatsValue;
                stat_defense = silverStatsValue;
            }
            else
            {
                stat_free = bronzeStatsValue;
                stat_twoPoints = bronzeStatsValue;
                stat_threePoints = bronzeStatsValue;
                stat_speed = bronzeStatsValue;
                stat_defense = bronzeStatsValue;
            }
        }
    }

    /// <summary>
    /// Purely additive, so it must follow setDefaultStats; calling it twice without a reset stacks
    /// the bonus.
    /// </summary>
    public void setMasteryStats()
    {
        // LEGEND PLAYER
        if (rank == playerRank.Legend)
        {
            // +20 on all stats and +30 on special mastery
            stat_free += masteryIncrement - 10;
            // Legend example with defaults: level above 20 gives base 60, each stat becomes 80,
            // and the mastery stat 90.
            stat_twoPoints += masteryIncrement - 10;
            stat_threePoints += masteryIncrement - 10;
            stat_speed += masteryIncrement - 10;
            stat_defense += masteryIncrement - 10;

            switch (mastery)
            {
                case playerMastery.FreeThrow:
                    stat_free += 10;
                    break;
                case playerMastery.TwoShot:
                    stat_twoPoints += 10;
                    break;
                case playerMastery.ThreeShot:
                    stat_threePoints += 10;
                    break;
                case playerMastery.Speed:
                    stat_speed += 10;
                    break;
                case playerMastery.Defense:
                    stat_defense += 10;
                    break;

                // Unreachable for the five defined enum values; only covers an out-of-range cast.
                default:
                    // defualt to FreeThrow:
                    stat_free += 10;
                    break;
            }
        }
        // HUMAN PLAYER
        else
        {
            // Non-Legend ranks add the whole increment to one stat. For example, Bronze with
            // FreeThrow gets 60 free throw and 30 for the rest.
            switch (mastery)
            {
                case playerMastery.FreeThrow:
                    stat_free += masteryIncrement;
                    break;
                case playerMastery.TwoShot:
                    stat_twoPoints += masteryIncrement;
                    break;
                case playerMastery.ThreeShot:
                    stat_threePoints += masteryIncrement;
                    break;
                case playerMastery.Speed:
                    stat_speed += masteryIncrement;
                    break;
                case playerMastery.Defense:
                    stat_defense += masteryIncrement;
                    break;

                default:
                    stat_free += masteryIncrement;
                    break;
            }
        }
    }

    /// <summary>
    /// Reinitialises this instance rather than creating a new one, and returns it for chaining.
    /// Only the bronze power slot is filled.
    /// </summary>
    public Player createBronzePlayer()
    {
        this.avatar = new AvatarEdit();
        this.avatar.random();
        this.name = avatar.name;
        this.rank = playerRank.Bronze;
        this.experience = 0;
        this.energy = 5;
        this.maxEnergy = 5;
        this.level = 1;
        this.numero = avatar.number;

        this.activePowers = new PowerUp[3];
        this.activePowers[0] = PowerUpData.getRandomPower(PowerUp.powerRank.Bronze, null);

        // Also computes the stats, so rank and level must already be set above.
        giveMeRandomMastery();

        clothingPurchases = new Dictionary<int, int>();
        // Dictionary.Add throws ArgumentException on a duplicate key, so the eight slot ids must
        // be distinct. An empty arm slot still adds key -1.
        clothingPurchases.Add(avatar.armNumber, 1);
        clothingPurchases.Add(avatar.band, 1);
        clothingPurchases.Add(avatar.hair, 1);
        clothingPurchases.Add(avatar.eyes, 1);
        clothingPurchases.Add(avatar.mouth, 1);
        clothingPurchases.Add(avatar.shirtNumber, 1);
        clothingPurchases.Add(avatar.shoes, 1);
        clothingPurchases.Add(avatar.ball, 1);

        return this;
    }

    /// <summary>
    /// Same as createBronzePlayer but fills two power slots. Each later pick receives the already
    /// filled array. At level 1 the stats are still bronze values.
    /// </summary>
    public Player createSilverPlayer()
    {
        this.avatar = new AvatarEdit();
        this.avatar.random();
        this.name = avatar.name;
        this.rank = playerRank.Silver;
        this.experience = 0;
        this.energy = 5;
        this.maxEnergy = 5;
        this.level = 1;
        this.numero = avatar.number;

        this.activePowers = new PowerUp[3];
        this.activePowers[0] = PowerUpData.getRandomPower(PowerUp.powerRank.Bronze, null);
        this.activePowers[1] = PowerUpData.getRandomPower(PowerUp.powerRank.Silver, this.activePowers);

        giveMeRandomMastery();

        clothingPurchases = new Dictionary<int, int>();
        clothingPurchases.Add(avatar.armNumber, 1);
        clothingPurchases.Add(avatar.band, 1);
        clothingPurchases.Add(avatar.hair, 1);
        clothingPurchases.Add(avatar.eyes, 1);
        clothingPurchases.Add(avatar.mouth, 1);
        clothingPurchases.Add(avatar.shirtNumber, 1);
        clothingPurchases.Add(avatar.shoes, 1);
        clothingPurchases.Add(avatar.ball, 1);

        return this;
    }

    /// <summary>
    /// Fills all three power slots. Stats are still bronze values at level 1 under setDefaultStats.
    /// </summary>
    public Player createGoldPlayer()
    {
        this.avatar = new AvatarEdit();
        this.avatar.random();
        this.name = avatar.name;
        this.rank = playerRank.Gold;
        this.experience = 0;
        this.energy = 5;
        this.maxEnergy = 5;
        this.level = 1;
        this.numero = avatar.number;

        this.activePowers = new PowerUp[3];
        this.activePowers[0] = PowerUpData.getRandomPower(PowerUp.powerRank.Bronze, null);
        this.activePowers[1] = PowerUpData.getRandomPower(PowerUp.powerRank.Silver, this.activePowers);
        this.activePowers[2] = PowerUpData.getRandomPower(PowerUp.powerRank.Gold, this.activePowers);

        giveMeRandomMastery();

        clothingPurchases = new Dictionary<int, int>();
        clothingPurchases.Add(avatar.armNumber, 1);
        clothingPurchases.Add(avatar.band, 1);
        clothingPurchases.Add(avatar.hair, 1);
        clothingPurchases.Add(avatar.eyes, 1);
        clothingPurchases.Add(avatar.mouth, 1);
        clothingPurchases.Add(avatar.shirtNumber, 1);
        clothingPurchases.Add(avatar.shoes, 1);
        clothingPurchases.Add(avatar.ball, 1);

        return this;
    }

    /// <summary>
    /// Returns a text key per mastery; an out-of-range value gives an empty string.
    /// </summary>
    public string masteryToText()
    {
        switch (mastery)
        {
            case playerMastery.FreeThrow:
                return "mastery_in_free";
            case playerMastery.TwoShot:
                return "mastery_in_2";
            case playerMastery.ThreeShot:
                return "mastery_in_3";
            case playerMastery.Speed:
                return "mastery_speed";
            case playerMastery.Defense:
                return "mastery_defense";
            default:
                return "";
        }
    }

    public void giveMeRandomMastery()
    {
        // Integer Range(0, 5) yields 0–4, so the default case is unreachable. Note that the
        // number-to-mastery mapping does not follow the enum's declaration order.
        int num = UnityEngine.Random.Range(0, 5);

        switch (num)
        {
            case 0:
                mastery = playerMastery.FreeThrow;
                break;
            case 1:
                mastery = playerMastery.TwoShot;
                break;
            case 2:
                mastery = playerMastery.ThreeShot;
                break;
            case 3:
                mastery = playerMastery.Speed;
                break;
            case 4:
                mastery = playerMastery.Defense;
                break;
            default:
                mastery = playerMastery.FreeThrow;
                break;
        }

        // Mastery has to be chosen first because setMasteryStats reads it.
        setDefaultStats();
        setMasteryStats();
    }

    /// <summary>
    /// Moves to level 11 so setDefaultStats selects silver values. Requires activePowers to have at
    /// least two slots; the constructor provides three.
    /// </summary>
    public void UpgradeToSilver()
    {
        this.rank = playerRank.Silver;
        this.experience = 0;
        this.energy = 5;
        this.maxEnergy = 5;
        this.level = 11;
        this.activePowers[1] = PowerUpData.getRandomPower(PowerUp.powerRank.Silver, this.activePowers);

        setDefaultStats();
        setMasteryStats();

        UIGenericPopup.playAudio("medalla_bronze");
    }

    /// <summary>
    /// Moves to level 21 so setDefaultStats selects gold values, and fills the third power slot.
    /// </summary>
    public void UpgradeToGold()
    {
        this.rank = playerRank.Gold;
        this.experience = 0;
        this.energy = 5;
        this.maxEnergy = 5;
        this.level = 21;
        this.activePowers[2] = PowerUpData.getRandomPower(PowerUp.powerRank.Gold, this.activePowers);

        setDefaultStats();
        setMasteryStats();

        UIGenericPopup.playAudio("medalla_bronze");
    }

    /// <summary>
    /// Experience is reset to 0, not reduced by the amount spent. shouldRankup is set true only
    /// when none of the level-up branches applies.
    /// </summary>
    public void LevelUp(ref bool shouldRankup)
    {
        if (rank == Player.playerRank.Legend)
        {
            level++;
            this.experience = 0;
            shouldRankup = false;

            God.gameStates.savePlayer(this);
            UIGenericPopup.playAudio("canvi de nivell");
            //stats goes here
            setDefaultStats();
            setMasteryStats();
        }
        // Gold lvl 21 - legend
        else if (rank == Player.playerRank.Gold)
        {
            level++;
            this.experience = 0;
            shouldRankup = false;

            God.gameStates.savePlayer(this);
            UIGenericPopup.playAudio("canvi de nivell");
            //stats goes here
            setDefaultStats();
            setMasteryStats();
        }
        // Silver lvl 11 - 19
        else if (rank == Player.playerRank.Silver && level < 20)
        {
            level++;
            this.experience = 0;
            shouldRankup = false;

            God.gameStates.savePlayer(this);
            UIGenericPopup.playAudio("canvi de nivell");
            //stats goes here

            setDefaultStats();
            setMasteryStats();
        }
        // Bronze lvl 1 - 9
        else if (level >= 1 && level <= 9)
        {
            level++;
            this.experience = 0;
            shouldRankup = false;

            UIGenericPopup.playAudio("canvi de nivell");
            God.gameStates.savePlayer(this);
            //stats goes here
            setDefaultStats();
            setMasteryStats();
        }
        // Silver lvl 11 - 19
        else if (level >= 11 && level <= 19)
        {
            level++;
            this.experience = 0;
            shouldRankup = false;

            UIGenericPopup.playAudio("canvi de nivell");
            God.gameStates.savePlayer(this);
            //stats goes here
            setDefaultStats();
            setMasteryStats();
        }
        // Gold lvl 21 - ...
        else if (level >= 21)
        {
            level++;
            this.experience = 0;
            shouldRankup = false;

            UIGenericPopup.playAudio("canvi de nivell");
            God.gameStates.savePlayer(this);

            //stats goes here
            setDefaultStats();
            setMasteryStats();
        }
        // rankup cases
        else
        {
            shouldRankup = true;
        }
    }


    /// <summary>
    /// Performs the rank change signalled by LevelUp. A level other than 10 or 20 leaves rank
    /// unchanged but still saves and checks achievements.
    /// </summary>
    public void RankUp()
    {
        if (level == 10)
        {
            UpgradeToSilver();
        }
        else if (level == 20)
        {
            UpgradeToGold();
        }

        God.gameStates.savePlayer(this);

        if (God.IsCharged(false)) God.logros.CompletarLogro(Logros.Charged);
        if (God.IsCharged(true)) God.logros.CompletarLogro(Logros.SuperCharged);
    }
}

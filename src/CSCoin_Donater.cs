/*
 * Scores whatever enters the coin table's collection trigger and drops new coins, gifts and
 * rewards onto the table. Each object is credited on the GUI manager and then destroyed. Once a
 * second, a timer started in Start rolls for a special coin: it turns the most recent table coin
 * into one, or drops one at a random spot. GConstants counters track how many special coins and
 * gifts are on the table. Plain coins fill a saved prize-drop meter that drops a gift at 100 and
 * may later drop an event award, while a collection streak drives popups, sounds and mojo coins.
 */
using UnityEngine;
using System.Collections;


public class CSCoin_Donater : MonoBehaviour
{
    /// <summary>
    /// Raised at the end of OnTriggerEnter for rainbow, bucks and diamond coins and for table
    /// prizes. It passes CheckType.UpgradesAndQuests for bucks coins and prizes, and
    /// CheckType.Quests for the others.
    /// </summary>
    public static event ItemAwarded OnItemAwarded;

    /// <summary>
    /// -1 marks the value as not yet read from PlayerPrefs, so the getter loads it on first use.
    /// </summary>
    private float prizeDropProgress_ = -1f;
    public float PrizeDropPregress
    {
        get
        {
            if (prizeDropProgress_ == -1)
            {
                // A player with no saved value starts at 20 of the 100 needed for a gift.
                prizeDropProgress_ = PlayerPrefs.GetFloat(PContants.KEY_PRIZE_DROP_PROGRESS, 20);
            }

            return prizeDropProgress_;
        }

        set
        {
            // Every assignment is also written to PlayerPrefs, so progress survives restarts.
            prizeDropProgress_ = value;
            PlayerPrefs.SetFloat(PContants.KEY_PRIZE_DROP_PROGRESS, prizeDropProgress_);
        }
    }


    /// <summary>
    /// Called with 1 for each plain coin collected. Reaching 100 drops and counts a gift, resets
    /// the meter and earns one event-award chance. That chance is spent once the meter is back at
    /// 60 or more while the event manager allows awards.
    /// </summary>
    public void UpdatePrizeDropProgress(float amount)
    {
        int prizeRegenLevel = CSUpgradesManager.Instance.GetUpgradeLevel(UpgradeType.GiftRegen);
        // Level 1 gives a factor of 1 and level 3 gives 1 + 2 * 0.5 = 2, so each coin then adds 2
        // progress.
        float boostRegen = 1 + (prizeRegenLevel - 1) * 0.5f;
        PrizeDropPregress += boostRegen * amount;

        if (PrizeDropPregress >= 100)
        {
            DropGift();
            GConstants.UpdateGiftsCount(UpdationType.Addition, 1);

            PrizeDropPregress = 0;

            // The meter is reset to 0 before this point, so the event check below cannot pass in
            // the same call as a gift drop; it waits until progress climbs back to 60.
            dropEventChance++;
        }

        if (CSEventManager.Instance.IsEventAwardValid() &&
            dropEventChance >= 1 &&
            PrizeDropPregress >= 60)
        {
            DropEventAward();

            // The counter drops to 0 even if several gifts dropped meanwhile, so at most one event
            // award follows.
            dropEventChance = 0;
        }
    }

    /// <summary>
    /// Drops an event reward above the table with the prize effect parented to it, so the effect
    /// moves with the reward. It then tells the GUI manager one more item is out.
    /// </summary>
    public void DropEventAward()
    {
        Vector3 dropPos = new Vector3(Random.Range(-2.78f, 5.27f), 17f, Random.Range(-2f, 10f));

        GameObject newGiftToDrop = Instantiate(CSSpecialCoinsProbManager.Instance.GetEventReward(), dropPos, Get180Rotation());

        GameObject effect = Instantiate(prizes_effect, dropPos, Quaternion.identity);
        effect.transform.parent = newGiftToDrop.transform;

        sound_manager.PlaySoundEffect((int)SoundEffects.sfx_prize_bounce1);

        GUI_Manager_ref.AddCristmasItems(1);
    }

    // References to other scripts for certain resources
    public GameObject bigGoldCoin;
    public GameObject GoldCoin;

    public GameObject prizes_effect;
    public GameObject[] specialCoinEffects;
    public GameObject ringMagicEffects;

    public GameObject model;
    public Animation animation_of_walls;

    public CSGUIManager GUI_Manager_ref;
    public CSGameManager game_Manager_ref;
    public CSHudUI hudManagerRef;

    public CSSoundManager sound_manager;
    /// <summary>
    /// Current collection streak. It is reset to 0 at the next trigger once it exceeds 5, and three
    /// seconds after each plain coin through ResetCoinCollidedCount.
    /// </summary>
    public int count_coin_collided;

    // Extra variables required for dropping coins 
    // in the direction of the destroyed wall
    #region Public_Variables
    private GameObject GoldCoin_Main;
    /// <summary>
    /// Copy of the streak, set by ShowCoinCollectionPopup. It adds a bonus to the special-coin roll
    /// and is cleared two seconds after the latest popup.
    /// </summary>
    private int numberOfCoinsDropped;
    private Vector3 specialCoinPosition;
    #endregion

    #region Prize Layers Numbers Enums
    /// <summary>
    /// Prize objects sit on layers 8 through 17, and subtracting this start index gives the
    /// PrizeType value, so layer 11 maps to PrizeType 3.
    /// </summary>
    private const int LAYER_PRIZES_START_INDEX = 8;
    private const int LAYER_PRIZE_PYRAMID = 8;
    private const int LAYER_PRIZE_PRINCESCAP = 9;
    private const int LAYER_PRIZE_HEART = 10;
    private const int LAYER_PRIZE_RING = 11;
    private const int LAYER_PRIZE_SWORD = 12;
    private const int LAYER_PRIZE_HELMET = 13;
    private const int LAYER_PRIZE_CHALICE = 14;
    private const int LAYER_PRIZE_REGALCHAIR = 15;
    private const int LAYER_PRIZE_BAGOFGOLD = 16;
    private const int LAYER_PRIZE_DRAGON = 17;
    #endregion

    private int totalSpecialCoins = 0;

    /// <summary>
    /// Event-award chances earned by gift drops since the last event award.
    /// </summary>
    int dropEventChance;

    void Start()
    {
        // The first roll comes after half a second, then one every second. The method is looked up
        // by this string, so it must keep its name.
        InvokeRepeating("InstantiateSpecialCoinFunctionality", 0.5f, 1.0f);
    }


    /* Every second a check decides whether a special coin is to be dropped.
     * If the random value falls within the computed probability, a random
     * special coin either replaces a coin on the table or is dropped
     * at a random position.
     * */

    #region THE_SECRET_SPECIAL_COIN_DROPPING
    // Will be called every second
    private int emptyTries = 0;
    /// <summary>
    /// Rolls a percentage against a chance built from the magic-egg upgrade, game level, free table
    /// room, streak and failed rolls (emptyTries). A hit prefers turning an existing coin into a
    /// special coin and drops a new one only when no coin is found.
    /// </summary>
    void InstantiateSpecialCoinFunctionality()
    {
        int magicEggLevel = CSUpgradesManager.Instance.GetUpgradeLevel(UpgradeType.SpecialChip);
        int maxSpecialCoinsAllowed = 2;
        int GameLevel = CSGUIManager.GameLevel;

        // Levels up to 12 allow 2 special coins on the table, levels 13 to 60 allow 3, and levels
        // above 60 allow 4.
        if (GameLevel > 12 && GameLevel <= 60)
            maxSpecialCoinsAllowed = 3;
        else if (GameLevel > 60)
            maxSpecialCoinsAllowed = 4;

        if (GConstants.SpecialCoinsOnTable < maxSpecialCoinsAllowed)
        {
            float RandomVariable = Random.Range(0.0f, 100.0f);
            float specialCoinProb = 1.5f;

            specialCoinProb += magicEggLevel * 0.5f;
            // Each game level adds 0.2 points, capped at 15 from level 75 upward.
            float gameLevelProb = 0.2f * CSGUIManager.GameLevel;

            if (gameLevelProb > 15.0f)
            {
                gameLevelProb = 15.0f;
            }

            specialCoinProb += gameLevelProb;

            int placeForCoins = maxSpecialCoinsAllowed - GConstants.SpecialCoinsOnTable;
            // Each free slot adds 0.2. For example, level 20, magic egg level 2, one of three
            // slots used, a streak of 3 and 10 empty tries give 1.5 + 1.0 + 4.0 + 0.4 + 0.3 + 0.01
            // = 7.21, so RandomVariable must land at or below 7.21 out of 100.
            specialCoinProb += (float)placeForCoins * 2 * 0.1f;

            // The streak bonus counts at most 5 coins, so it is worth at most 0.5.
            int maxCoinCollected = (numberOfCoinsDropped < 5) ? numberOfCoinsDropped : 5;
            specialCoinProb += (float)maxCoinCollected * 0.1f;

            // Each failed roll adds only 0.001, and emptyTries returns to 0 when a non-XP special
            // coin appears.
            specialCoinProb += emptyTries * 0.001f;

            if (RandomVariable <= specialCoinProb)
            {
                // The game manager's most recent coin is preferred, with any object tagged as a
                // coin as the fallback.
                GoldCoin_Main = game_Manager_ref.GetRecentCoin();

                if (!GoldCoin_Main)
                {
                    GoldCoin_Main = GameObject.FindGameObjectWithTag(ObjTags.Coin.ToString());
                }

                if (GoldCoin_Main)
                {
                    MutateCoinIntoSpecialCoin();
                }
                else
                {
                    DropSpecialCoin();
                }
            }
            else
            {
                emptyTries++;
            }
        }
    }

    /// <summary>
    /// Random drop spot at height 14 above the table, used for special coins, gifts and dev gifts.
    /// </summary>
    private Vector3 GetRandomPrizePos()
    {
        return new Vector3(Random.Range(-3.78f, 6.27f), 14.0f, Random.Range(-3.00f, 23.0f));
    }

    /// <summary>
    /// Replaces the chosen coin in place with a random special coin. The effect index also offsets
    /// the sound, so entry i of specialCoinEffects pairs with the sound i places after
    /// sfx_wall_break_special_drop1.
    /// </summary>
    void MutateCoinIntoSpecialCoin()
    {
        specialCoinPosition = GoldCoin_Main.transform.position;
        Destroy(GoldCoin_Main);
        GameObject specialCoin = Instantiate(CSSpecialCoinsProbManager.Instance.GetRandomSpCoinPrefab(), specialCoinPosition, Get180Rotation());
        int randomSpecialEffectCoin = Random.Range(0, specialCoinEffects.Length);
        sound_manager.PlaySoundEffect((int)SoundEffects.sfx_wall_break_special_drop1 + randomSpecialEffectCoin);

        GameObject effectObj = Instantiate(specialCoinEffects[randomSpecialEffectCoin], specialCoinPosition, Quaternion.identity);
        effectObj.transform.parent = specialCoin.transform;

        // Special coins whose name contains "xp" are not counted on the table and do not reset
        // emptyTries, so they never fill one of the allowed slots.
        bool isXpSpCoin = specialCoin.name.ToLower().Contains("xp");
        if (!isXpSpCoin)
        {
            emptyTries = 0;
            GConstants.UpdateSpecialCoinsCount(UpdationType.Addition, 1);
        }
    }

    void DropSpecialCoin()
    {
        Vector3 dropPos = GetRandomPrizePos();
        GameObject specialCoin = Instantiate(CSSpecialCoinsProbManager.Instance.GetRandomSpCoinPrefab(), dropPos, Get180Rotation());
        // Uses the sound just before sfx_money1table_big_coin in SoundEffects.
        sound_manager.PlaySoundEffect((int)SoundEffects.sfx_money1table_big_coin - 1);
        bool isXpSpCoin = specialCoin.name.ToLower().Contains("xp");
        if (!isXpSpCoin)
        {
            emptyTries = 0;
            GConstants.UpdateSpecialCoinsCount(UpdationType.Addition, 1);
        }
    }

    /// <summary>
    /// Drops a mojo coin from height 20 at z 26 with a random x. It is called by the streak popup
    /// and by the coin shower.
    /// </summary>
    void DropMojoCoin()
    {
        Debug.LogWarning("Mojo coin dropped");
        
        Vector3 dropPos = new Vector3(UnityEngine.Random.Range(-14f, 14f), 20f, 26f);
        GameObject specialCoin = Instantiate(CSSpecialCoinsProbManager.Instance.GetMojoCoin(), dropPos, Get180Rotation());
        sound_manager.PlaySoundEffect((int)SoundEffects.sfx_money1table_big_coin - 1);
    }

    /// <summary>
    /// Drops one favoured prize with its effect. The gift is counted by UpdatePrizeDropProgress,
    /// not here.
    /// </summary>
    public void DropGift()
    {
        Vector3 dropPos = GetRandomPrizePos();
        GameObject newGiftToDrop = Instantiate(CSPrizesPool.Instance.GetFavouredPrize(), dropPos, Get180Rotation());

        GameObject effect = Instantiate(prizes_effect, dropPos, Quaternion.identity);
        effect.transform.parent = newGiftToDrop.transform;

        sound_manager.PlaySoundEffect((int)SoundEffects.sfx_prize_bounce1);
    }

    #endregion

    #region InstantiateCoinBasedOnTags

    /// <summary>
    /// Colours are tested in the order red, green, yellow, blue, so a name containing two colours
    /// takes the first. A name with none logs an error and counts as red.
    /// </summary>
    private PrizeColorType GetPrizeColorType(string objName)
    {
        // Gets the color tupe of the prize based on naming convention
        if (objName.Contains("red"))
            return PrizeColorType.Red;
        else if (objName.Contains("green"))
            return PrizeColorType.Green;
        else if (objName.Contains("yellow"))
            return PrizeColorType.Yellow;
        else if (objName.Contains("blue"))
            return PrizeColorType.Blue;
        else
        {
            Debug.LogError("Invalid color type: " + objName);
            return PrizeColorType.Red;
        }
    }

    /// <summary>
    /// Shared rotation for every coin, gift and reward this class spawns.
    /// </summary>
    public static Quaternion Get180Rotation()
    {
        Quaternion rotReturn = Quaternion.identity;
        rotReturn.y = 180;
        return rotReturn;
    }

    public static bool IsWallsPlaying = false;

    /// <summary>
    /// Scores a table prize by its layer and colour, then grants one coin and one level-up point
    /// and lowers the gift count. The caller has already checked that the layer is in 8 to 17.
    /// </summary>
    private void CollectPrize(Collider collInfo)
    {
        // Get the color type based on object's name
        // object's name is the name of the prize like "prize_hp_red", "prize_hp_green" etc
        PrizeColorType currentPrizeColorType = GetPrizeColorType(collInfo.gameObject.name.ToLower());

        // Get the prize type based on the collided deal's layer (Prize Deal layers start at 8)
        PrizeType currentPrizeType = (PrizeType)(collInfo.gameObject.layer - LAYER_PRIZES_START_INDEX);

        int prizeAmount = 1;

        // Updates prizes score based on prize type, amount collected and their colotype
        CSPrizesManager.Instance.UpdatePrizesScore(currentPrizeType, currentPrizeColorType, UpdationType.Addition, prizeAmount);

        // The colour value doubles as the prize popup index.
        DoPrizeCollectionEffects((int)currentPrizeColorType);

        GUI_Manager_ref.CoinsAvailable += 1;
        GUI_Manager_ref.LevelUpCurProgress += 1;
        GConstants.UpdateGiftsCount(UpdationType.Subtraction, 1);
    }


    /* Due to invoking of prize dealer, the wait is required
     * without the wait, sound_manager reference doesn't resolve
     * and it reports to console saying tye object is destroyed
     * */
    private IEnumerator AwardMagicRingAward(PrizeColorType colorType_)
    {
        // The fixed point the cave coin drops at is x 0, height 12, z 19.5, above the table.
        yield return new WaitForSeconds(3.0f);
        CSSoundManager.Instance.PlaySoundEffect((int)SoundEffects.sfx_cave_star_gift4);

        Vector3 specialCoinPos = new Vector3(0, 12, 19.5f);
        Instantiate(CSSpecialCoinsProbManager.Instance.GetCaveCoin(colorType_), specialCoinPos, Get180Rotation());
    }

    /// <summary>
    /// Popup, sound and particles are skipped while GameIsInitializing is set; the scoring done by
    /// the callers still happens.
    /// </summary>
    private void DoPrizeCollectionEffects(int colorIndex)
    {
        if (!GUI_Manager_ref.GameIsInitializing)
        {
            CSCollectionPopUps.Instance.ShowPrizePopUp(colorIndex);

            sound_manager.PlaySoundEffect((int)SoundEffects.sfx_prize_bounce1);
            hudManagerRef.ShowMenuParticles();
        }
    }

    /// <summary>
    /// Dispatches on the entering object's tag, where each branch credits coins and level-up
    /// progress and shows its popup or sound. Afterwards the object is destroyed, the special-coin
    /// count drops for special coins, and OnItemAwarded fires where shouldAward was set.
    /// IgnoreCollider and FortWalls objects return early and are kept.
    /// </summary>
    void OnTriggerEnter(Collider collInfo)
    {
        // Each hit adds 0.5 to 0.8 while the value is at or below 220, so it tops out at most at
        // 220.8.
        if (GUI_Manager_ref.ShakePower <= 220.0f)
            GUI_Manager_ref.ShakePower += Random.Range(0.5f, 0.8f);

        // Resetting here, before the increments below, caps a streak at 6, the value that can
        // trigger a mojo coin.
        if (count_coin_collided > 5)
            count_coin_collided = 0;

        bool shouldAward = false;
        var checkType = CheckType.Quests;

        bool isSpecialCoin = false;

        if (collInfo.gameObject.tag == ObjTags.Coin.ToString())
        {
            GUI_Manager_ref.CoinsAvailable += 1;
            GUI_Manager_ref.LevelUpCurProgress += 1;
            count_coin_collided += 1;

            ShowCoinCollectionPopup(count_coin_collided);

            Destroy(collInfo.gameObject);

            // Only plain coins feed the prize-drop meter and start the three-second streak reset.
            UpdatePrizeDropProgress(1);

            StartCoroutine("ResetCoinCollidedCount");
        }

        // Checks if the gold coin has collided with any table coin so that if its 
        // one of those, it gets added more of 8 coins instead of 1
        else if (collInfo.gameObject.tag == ObjTags.BigGoldCoin.ToString())
        {
            // A big gold coin is worth 8 plain coins in both totals.
            GUI_Manager_ref.CoinsAvailable += 8;
            GUI_Manager_ref.LevelUpCurProgress += 8;
            count_coin_collided += 1;

            ShowCoinCollectionPopup(count_coin_collided);
            Destroy(collInfo.gameObject);
        }
        //BonusCoin
        else if (collInfo.gameObject.tag == ObjTags.BonusCoin.ToString())
        {
            CSCollectionPopUps.Instance.ShowSpecialPopUp(ObjTags.BonusCoin);
            int bonusCoinLevel = CSUpgradesManager.Instance.GetUpgradeLevel(UpgradeType.BonusCoin);
            // Worth two coins per bonus-coin upgrade level, so level 3 gives 6.
            GUI_Manager_ref.CoinsAvailable += bonusCoinLevel * 2;// Regular Coins Equivalent;
            GUI_Manager_ref.LevelUpCurProgress += bonusCoinLevel * 2;// Regular Coins Equivalent;
            count_coin_collided += 1;

            sound_manager.PlaySoundEffect((int)SoundEffects.sfx_prize_bounce1);
            Destroy(collInfo.gameObject);

            isSpecialCoin = true;
        }
        else if (collInfo.gameObject.tag == ObjTags.BonusXP15.ToString())
        {
            GUI_Manager_ref.CoinsAvailable += 1;
            count_coin_collided += 1;
            CSCollectionPopUps.Instance.ShowSpecialPopUp(ObjTags.BonusXP15);

            int xpLevel = CSUpgradesManager.Instance.GetUpgradeLevel(UpgradeType.XPCoin);
            // Adds 5 plus 5 per XP upgrade level to the level-up progress, so level 2 gives 15.
            // The coin is not marked special, in line with XP coins not being counted as special
            // when they drop.
            GUI_Manager_ref.LevelUpCurProgress += (5 + (xpLevel * 5));// add 5 coins in addition to regular 1 coin

            sound_manager.PlaySoundEffect((int)SoundEffects.sfx_spcoin_anim2);
            Destroy(collInfo.gameObject);
        }
        else if (collInfo.gameObject.tag == ObjTags.CoinGift.ToString())
        {
            CSCollectionPopUps.Instance.ShowSpecialPopUp(ObjTags.CoinGift);
            int giftCoinLevel = CSUpgradesManager.Instance.GetUpgradeLevel(UpgradeType.GiftCoin);

            GUI_Manager_ref.CoinsAvailable += 1;// Regular Coins Equivalent
            GUI_Manager_ref.LevelUpCurProgress += 1;

            // Levels 1 to 5 drop 1 gift, 1 gift plus a special coin, 2 gifts, 2 gifts plus a
            // special coin, and 3 gifts. Any other level drops nothing extra.
            switch (giftCoinLevel)
            {
                case 1:
                    {
                        InstantiateGiftCoinGift();
                        break;
                    }
                case 2:
                    {
                        InstantiateGiftCoinGift();
                        InstantiateGiftCoinSpecialCoin();
                        break;
                    }
                case 3:
                    {
                        InstantiateGiftCoinGift();
                        InstantiateGiftCoinGift();
                        break;
                    }
                case 4:
                    {
                        InstantiateGiftCoinGift();
                        InstantiateGiftCoinGift();
                        InstantiateGiftCoinSpecialCoin();
                        break;
                    }
                case 5:
                    {
                        InstantiateGiftCoinGift();
                        InstantiateGiftCoinGift();
                        InstantiateGiftCoinGift();
                        break;
                    }
            }

            sound_manager.PlaySoundEffect((int)SoundEffects.sfx_prize_bounce1);
            
            isSpecialCoin = true;
        }
        else if (collInfo.gameObject.tag == ObjTags.CoinShower.ToString())
        {
            CSCollectionPopUps.Instance.ShowSpecialPopUp(ObjTags.CoinShower);
            GUI_Manager_ref.CoinsAvailable += 1;
            GUI_Manager_ref.LevelUpCurProgress += 1;
            count_coin_collided += 1;

            // The effecy of this special coin
            // will be similar to CoinMultipliers
            int coinShowerLevel = CSUpgradesManager.Instance.GetUpgradeLevel(UpgradeType.ShowerCoin);
            // Level 2 gives 4 + 2 * 2 = 8 coins rained from height 20. Each plays one of sound
            // indices 0 to 3, since integer Random.Range excludes its maximum.
            int coinShowers = 4 + (coinShowerLevel * 2);

            for (int j = 0; j < coinShowers; j++)
            {
                Instantiate(GoldCoin, new Vector3(Random.Range(11.57829f, -11.17152f), 20, Random.Range(28.38765f, 14.11805f)), Quaternion.identity);
                sound_manager.PlaySoundEffect(Random.Range(0, 4));
            }

            // Levels below 4 add one mojo coin, and higher levels add two.
            if (coinShowerLevel < 4)
                DropMojoCoin();
            else
            {
                DropMojoCoin();
                DropMojoCoin();
            }

            isSpecialCoin = true;

        }
        else if (collInfo.gameObject.tag == ObjTags.GiantCoin.ToString())
        {
            CSCollectionPopUps.Instance.ShowSpecialPopUp(ObjTags.GiantCoin);

            GUI_Manager_ref.CoinsAvailable += 1;
            GUI_Manager_ref.LevelUpCurProgress += 1;
            count_coin_collided += 1;

            // The big coins arrive over the next seconds through AwardBigCoins, not in this call.
            StartCoroutine("AwardBigCoins");

            isSpecialCoin = true;
        }
        else if (collInfo.gameObject.tag == ObjTags.RainbowCoin.ToString())
        {
            CSCollectionPopUps.Instance.ShowSpecialPopUp(ObjTags.RainbowCoin);
            GUI_Manager_ref.CoinsAvailable += 1;
            GUI_Manager_ref.LevelUpCurProgress += 1;
            count_coin_collided += 1;

            GUI_Manager_ref.RainbowCoinsAvailable += 1;
            hudManagerRef.UpdateHudRainbowCoins(GUI_Manager_ref.RainbowCoinsAvailable, true);

            sound_manager.PlaySoundEffect((int)SoundEffects.sfx_rainbow);
            isSpecialCoin = true;
            shouldAward = true;
        }
        else if (collInfo.gameObject.tag == ObjTags.BucksCoin.ToString())
        {
            int bucksLevel = CSUpgradesManager.Instance.GetUpgradeLevel(UpgradeType.BucksCoin);
            CSCollectionPopUps.Instance.ShowSpecialPopUp(ObjTags.BucksCoin);
            GUI_Manager_ref.CoinsAvailable += 1;
            GUI_Manager_ref.LevelUpCurProgress += 1;
            count_coin_collided += 1;

            GUI_Manager_ref.BucksAvailable += bucksLevel;
            sound_manager.PlaySoundEffect((int)SoundEffects.sfx_spcoin_stars);

            isSpecialCoin = true;
            // Bucks coins and table prizes are the only awards that also request an upgrades
            // check.
            checkType = CheckType.UpgradesAndQuests;
            shouldAward = true;
        }
        else if (collInfo.gameObject.tag == ObjTags.DiamondCoin.ToString())
        {
            CSCollectionPopUps.Instance.ShowSpecialPopUp(ObjTags.DiamondCoin);
            GUI_Manager_ref.CoinsAvailable += 1;
            GUI_Manager_ref.LevelUpCurProgress += 1;
            count_coin_collided += 1;

            int diamondLevel = CSUpgradesManager.Instance.GetUpgradeLevel(UpgradeType.DiamondCoin);
            GUI_Manager_ref.DiamondsAvailable += diamondLevel;

            sound_manager.PlaySoundEffect((int)SoundEffects.sfx_diamond);

            isSpecialCoin = true;
            shouldAward = true;
        }
        else if (collInfo.gameObject.tag == ObjTags.SantaGift.ToString())
        {
            // Only hands off to ChristmasItemCollected, then reaches the shared destroy below;
            // coin totals, the special-coin count and awards are untouched.
            ChristmasItemCollected();
        }


        else
        {
            if (collInfo.gameObject.tag == ObjTags.IgnoreCollider.ToString())
                return;
            else if (collInfo.gameObject.tag == ObjTags.TableGift.ToString())
            {
                // Only layers 8 to 17 map to a PrizeType. Anything else is logged and still
                // destroyed below.
                if (collInfo.gameObject.layer >= LAYER_PRIZES_START_INDEX && collInfo.gameObject.layer <= LAYER_PRIZE_DRAGON)
                {
                    CollectPrize(collInfo);
                    checkType = CheckType.UpgradesAndQuests;
                    shouldAward = true;
                }
                else
                {
                    Debug.LogError("Invalid tag type: " + collInfo.gameObject.tag + ", Name: " + collInfo.gameObject.name);
                }
            }
            else
            {
                if (collInfo.gameObject.tag == "FortWalls")
                    return;

                Debug.LogError("Invalid tag type: " + collInfo.gameObject.tag + ", Name: " + collInfo.gameObject.name);
            }
        }

        // Runs for every branch that did not return, including unknown tags, so everything
        // reaching the collector is removed.
        Destroy(collInfo.gameObject);

        if (isSpecialCoin)
        {
            GConstants.UpdateSpecialCoinsCount(UpdationType.Subtraction, 1);
        }
        if (shouldAward)
        {
            OnItemAwarded(checkType);
        }
    }

    /// <summary>
    /// Shows the santa banner under the HUD's parent at local height 58 and turns off table
    /// tapping. It then takes one item off the GUI manager's count, the opposite of
    /// AddCristmasItems in DropEventAward.
    /// </summary>
    void ChristmasItemCollected()
    {
        GameObject christmasItemCollectedBanner = Instantiate(santaUIPrefab);
        christmasItemCollectedBanner.transform.parent = this.hudManagerRef.gameObject.transform.parent;
        christmasItemCollectedBanner.transform.localScale = new Vector3(1, 1, 1);
        christmasItemCollectedBanner.transform.localPosition = new Vector3(0, 58, 0);
        game_Manager_ref.tableTapEnabled = false;
        sound_manager.PlaySoundEffect((int)SoundEffects.sfx_live_santa);

        GUI_Manager_ref.RemoveCristmasItems(1);
    }

    public GameObject santaUIPrefab;
    /// <summary>
    /// Like DropGift, but it counts the gift itself, because gift-coin drops do not pass through
    /// UpdatePrizeDropProgress.
    /// </summary>
    void InstantiateGiftCoinGift()
    {
        Vector3 dropPos = GetRandomPrizePos();
        GameObject newGiftToDrop = Instantiate(CSPrizesPool.Instance.GetFavouredPrize(), dropPos, Get180Rotation());

        GameObject effect = Instantiate(prizes_effect, dropPos, Quaternion.identity);
        effect.transform.parent = newGiftToDrop.transform;

        GConstants.UpdateGiftsCount(UpdationType.Addition, 1);
    }

    /// <summary>
    /// Applies the same XP rule as the other special-coin drops, but leaves emptyTries unchanged.
    /// </summary>
    void InstantiateGiftCoinSpecialCoin()
    {
        Vector3 dropPos = GetRandomPrizePos();
        GameObject specialCoin = Instantiate(CSSpecialCoinsProbManager.Instance.GetRandomSpCoinPrefab(), dropPos, Get180Rotation());

        bool isXpSpCoin = specialCoin.name.ToLower().Contains("xp");
        if (!isXpSpCoin)
            GConstants.UpdateSpecialCoinsCount(UpdationType.Addition, 1);
    }

    #endregion

    #region HandleCoinVisuals
    /// <summary>
    /// Picks popup and sound from the streak. Counts 1 to 3 use popup index count - 1 and sound
    /// index count + 3, and counts of 4 or more use MultiCoin with sfx_multi_coin7.
    /// </summary>
    private void ShowCoinCollectionPopup(int count_coin)
    {
        if (GUI_Manager_ref.GameIsInitializing)
        {
            return;
        }

        numberOfCoinsDropped = count_coin;
        CoinPopUp coinCounter = CoinPopUp.SingleCoin;
        int soundType = (int)SoundEffects.sfx_multi_coin1;

        if (count_coin >= 4)
        {
            coinCounter = CoinPopUp.MultiCoin;
            soundType = (int)SoundEffects.sfx_multi_coin7;
        }

        else
        {
            soundType = count_coin + 3;
            coinCounter = (CoinPopUp)(count_coin - 1);
        }

        // A streak of 6 drops a mojo coin; clearToGo then blocks further ones for six seconds,
        // until WaitMojoDuration sets it back.
        if (clearToGo && count_coin >= 6)
        {
            clearToGo = false;
            DropMojoCoin();
            Invoke("WaitMojoDuration", 6f);
        }

        // Cancelling first keeps a single pending reset, so the count clears two seconds after the
        // latest popup.
        CancelInvoke("ResetCoinCollectedCount");
        Invoke("ResetCoinCollectedCount", 2.0f);

        CSCollectionPopUps.Instance.ShowCoinPopUp(coinCounter);
        sound_manager.PlaySoundEffect(soundType);
    }

    private void WaitMojoDuration()
    {
        clearToGo = true;
    }

    private bool clearToGo = true;

    IEnumerator ResetCoinCollidedCount()
    {
        yield return new WaitForSeconds(3.0f);
        count_coin_collided = 0;
    }

    void ResetCoinCollectedCount()
    {
        numberOfCoinsDropped = 0;
    }

    /// <summary>
    /// Starts one big coin per giant-coin upgrade level, 1.6 seconds apart, so level 0 drops none.
    /// </summary>
    private IEnumerator AwardBigCoins()
    {
        int giantLevel = CSUpgradesManager.Instance.GetUpgradeLevel(UpgradeType.GiantCoin);

        for (int i = 0; i < giantLevel; i++)
        {
            StartCoroutine("InstantiateSingleBigCoin");
            yield return new WaitForSeconds(1.6f);
        }
    }

    /// <summary>
    /// Plays the sound, waits 1.8 s and spawns the big coin tilted -75 degrees. Vertical gravity is
    /// then -500 for 0.2 s so the coin slams down, and -90 afterwards. The impact shakes the model,
    /// vibrates, and gives every coin tagged "Coin" that has a Rigidbody a new velocity, with x
    /// from -5 to 4.
    /// </summary>
    private IEnumerator InstantiateSingleBigCoin()
    {
        sound_manager.PlaySoundEffect((int)SoundEffects.sfx_money1table_big_coin);
        yield return new WaitForSeconds(1.8f);
        Instantiate(bigGoldCoin, new Vector3(UnityEngine.Random.Range(-9f, 10.368f), 36f, UnityEngine.Random.Range(5f, 10.05223f)), Quaternion.Euler(-75, 0, 0));
        Vector3 curGrav = Physics.gravity;
        curGrav.y = -500f;
        Physics.gravity = curGrav;
        yield return new WaitForSeconds(0.2f);
        curGrav.y = -90f;
        Physics.gravity = curGrav;

        Hashtable shakeArgs = new Hashtable();

        shakeArgs.Add("z", 1f);
        shakeArgs.Add("x", 0.8f);
        shakeArgs.Add("time", 1f);
        iTween.ShakePosition(model, shakeArgs);
        CSVibrationManager.Vibrate();

        GameObject[] coins = GameObject.FindGameObjectsWithTag("Coin"); for (int i = 0; i < coins.Length; i++)
        {
            GameObject coin = coins[i];
            if (coin && coin.GetComponent<Rigidbody>())
            {
                coin.GetComponent<Rigidbody>().velocity = new Vector3((float)UnityEngine.Random.Range(-5, 5), 0, (float)UnityEngine.Random.Range(-5, -8));
            }
        }
    }


    #endregion

    #region PlayWallsAnimation 
    /// <summary>
    /// Sets IsWallsPlaying, lets the GUI manager consume karma to decide whether the strong version
    /// plays, and plays the chosen clip.
    /// </summary>
    public void PlayWallsAnim()
    {
        IsWallsPlaying = true;

        bool powerFull = GUI_Manager_ref.GetPowerTypeAndConsumeKarma();
        string wallAnim = GetWallAnim(powerFull);
        animation_of_walls.Play(wallAnim);
    }

    /// <summary>
    /// An unlocked CastleAbbott quest switches to the Mega clips, and powerFull picks Large over
    /// Small.
    /// </summary>
    private string GetWallAnim(bool powerFull)
    {
        string animToPlay = string.Empty;
        bool isQuestUnlized = CSQuestsManager.Instance.IsQuestUnlocked(QuestType.CastleAbbott);

        if (isQuestUnlized)
        {
            if (powerFull)
                animToPlay = "WallsAnimationMegaLarge";
            else
                animToPlay = "WallsAnimationMegaSmall";
        }
        else
        {
            if (powerFull)
                animToPlay = "WallsAnimationLarge";
            else
                animToPlay = "WallsAnimationSmall";
        }

        return animToPlay;
    }
    #endregion

    #region Dev
    /// <summary>
    /// Drops a prize of the named type and colour. Unlike DropGift, it adds no effect and does not
    /// count the gift.
    /// </summary>
    public void SpawnDevGift(string prz, string clr)
    {
        Vector3 dropPos = GetRandomPrizePos();
        GameObject newGiftToDrop = Instantiate(CSPrizesPool.Instance.GetPrizeGameObject(prz, clr), dropPos, Get180Rotation());

        sound_manager.PlaySoundEffect((int)SoundEffects.sfx_prize_bounce1);

    }
    #endregion
}

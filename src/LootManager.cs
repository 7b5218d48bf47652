/*
 * Decides whether the current enemy drops gold, adds that gold to storage, and plays a coin burst
 * from a pool of coin objects. getLoot rolls the chance, setCoinsToDrop picks and saves the
 * amount, and dropCoin throws up to five pooled coins from initPos. The first coin's jump
 * completion calls endLoot, which fades the whole pool after a delay and then deactivates it so
 * getCoin can hand the coins out again.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class LootManager : MonoBehaviour {

    public static LootManager Ins;
    public GameObject coin;
    public SpriteRenderer coinSprt;
    public Transform initPos;

    /// <summary>
    /// Cached in Awake from the coin field; setCoinsToDrop moves only this object, not the pooled
    /// coins.
    /// </summary>
    private Transform mCoinTrans;
    public int levelGold;
    public bool isIncrementingGold;
    /// <summary>
    /// The two markers bound the random landing x; the landing height comes from the left marker.
    /// </summary>
    public Transform dropJumpPosLeft;
    public Transform dropJumpPosRight;

    [Header("Coins Pool")]
    public List<GameObject> coinList;

    void Awake () {
        Ins = this;

        mCoinTrans = coin.transform;
    }


    public void setCoinsToDrop()
    {
        int goldSpawned;

        // The division is on ints before rounding, so for maxGold 7 the minimum is 3, and
        // Random.Range(3, 8) yields 3 to 7 because the int overload excludes its upper bound.
        int minGold = (int) Mathf.Round(LevelManager.Ins.currentEnemy.maxGold / 2);
        int maxGold = LevelManager.Ins.currentEnemy.maxGold;
        goldSpawned = UnityEngine.Random.Range(minGold, maxGold+1);

        if (goldSpawned <= 0)
        {
            return;
        }
        SoundFX.Ins.Play(SoundFX.Ins.goldCoin);

        // Doubling comes after the zero check and before saving, so a roll of 4 stores 8.
        if (IAP_M.Ins.haveDoubleCoins() || IAP_M.Ins.haveDoubleCoinsAndNoAds())
        {
            Debug.Log("Double Coin detected, Normal Gold: " + goldSpawned);
            goldSpawned *= 2;
            Debug.Log("Gold after multiplication: " + goldSpawned);
        }

        DataManager.Ins.saveGold(goldSpawned);
        // Counts drop events, one per call, whatever the amount.
        levelGold++;

        mCoinTrans.position = initPos.position;

        // Caps the visual burst: 8 gold shows 5 coins, 3 gold shows 3.
        int maxCoinsToShow = 5;
        int coinsToShow = goldSpawned;
        if(coinsToShow > maxCoinsToShow)
        {
            coinsToShow = maxCoinsToShow;
        }

        for (int i = 0; i < coinsToShow; i++)
        {
            dropCoin(i);
        }
    }

    public void dropCoin(int _index)
    {
        GameObject coin = getCoin();

        if (coin == null)
            return;

        coin.transform.position = initPos.position;

        float jumpPower = Random.Range(0.6f, 1f);
        Vector3 initPosition = dropJumpPosLeft.position;
        initPosition.x = Random.Range(dropJumpPosLeft.position.x, dropJumpPosRight.position.x);
        coin.SetActive(true);
        // Restores full alpha at once, since the last fadeCoin left the pooled coins transparent.
        coin.GetComponent<SpriteRenderer>().DOFade(1, 0);
        // Only the first coin ends the loot; all jumps last 0.5s, so they land together.
        if (_index == 0)
        {
            coin.transform.DOJump(initPosition, jumpPower, 1, 0.5f)
                .SetEase(Ease.Linear)
                .OnComplete(endLoot);
        }
        else
        {
            coin.transform.DOJump(initPosition, jumpPower, 1, 0.5f)
                .SetEase(Ease.Linear);
        }
    }

    public void endLoot()
    {
        Invoke("fadeCoin", 0.3f);
    }

    public void fadeCoin()
    {
        // Fades every pooled coin, used or not; only the last entry's fade triggers deactivation
        // of the whole pool.
        for (int i = 0; i < coinList.Count; i++)
        {
            if(i == coinList.Count - 1)
            {
                coinList[i].GetComponent<SpriteRenderer>().DOFade(0, 0.5f).OnComplete(desactivateCoin);
            }
            else
            {
                coinList[i].GetComponent<SpriteRenderer>().DOFade(0, 0.5f);
            }
        }
    }

    public void desactivateCoin()
    {
        for(int i = 0; i < coinList.Count; i++)
        {
            coinList[i].SetActive(false);
        }
    }

    public void getLoot()
    {
        // Example: with a drop rate of 30 and a bonus of 10, rolls 1 to 40 drop gold, a 40%
        // chance.
        int randomRate = Random.Range(1, 101);
        int bonusRate = 0;

        bonusRate += UpgradesMngr.Ins.getCoinsPasiveValue();

        if (LevelManager.Ins.CurrentHero.mStaffMngr.haveStaff(Game.STAFF_LUCK_VAL))
        {
            bonusRate += GeneralData.STAFF_LUCK_MODIFIER;
        }

        if (randomRate <= GeneralData.COIN_DROP_RATE + bonusRate)
        {
            setCoinsToDrop();
        }
    }

    public GameObject getCoin()
    {
        GameObject coin = null;

        // Keeps the last inactive coin found and returns null when every coin is active. dropCoin
        // activates each coin before the next call, so consecutive calls get different coins.
        for (int i = 0; i < coinList.Count; i++)
        {
            if (!coinList[i].activeInHierarchy)
            {
                coin = coinList[i];
            }
        }
        return coin;
    }
}

using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

/// <summary>
/// Definition of one lunar upgrade track. Level data arrives as comma-separated strings and is
/// parsed into lists by CacheValues, which must run before any getter that reads levels or
/// maxLevel.
/// </summary>
[System.Serializable]
public class DefLunarUpgrade : DefBase
{
    [System.NonSerialized]
    private List<double> mRewardValues;

    [System.NonSerialized]
    private List<int> mMoonstoneCosts;

    [System.NonSerialized]
    private int mMaxLevel;

    public DefLunarUpgrade() : base() { }

    public int defId
    {
        get; private set;
    }

    public int playerStatTypeDefId
    {
        get; private set;
    }

    /// <summary>
    /// 	The rewards are specified by the lunarUpgradeRewardValues JSON array.
    /// </summary>
    public string rewardValues
    {
        get; private set;
    }

    /// <summary>
    ///     The moonstone costs are specified by the lunarUpgradeMoonstoneCosts JSON array.
    /// </summary>
    public string moonstoneCosts
    {
        get; private set;
    }

    public bool showIncreaseAsPercent
    {
        get; private set;
    }

    public override void CacheValues()
    {
        CacheRewardValues();
        CacheMoonstoneCosts();

        // A count mismatch is only logged. maxLevel follows the cost count, so the reward lookups
        // can run past the end of mRewardValues if it is shorter.
        if(mRewardValues.Count != mMoonstoneCosts.Count)
        {
            Debug.LogErrorFormat("DefLunarUpgrade for upgrade {0} has {1} reward values/levels and {2} moonstone costs -> the values must match!",
                defId, mRewardValues.Count, mMoonstoneCosts.Count);
        }

        mMaxLevel = mMoonstoneCosts.Count;
    }

    private void CacheRewardValues()
    {
        mRewardValues = new List<double>();

        // To see explanation, view CacheItemSetData
        string regexValues = Regex.Replace(rewardValues, @"[^\d\$,\$.]", " ");
        string[] valueList = regexValues.Split(',');

        double parsedValue = 0;
        for (int i = 0; i < valueList.Length; i++)
        {
            string currentValue = valueList[i];

            // Exception in the JSON for making very high numbers
            if (double.Parse(currentValue, CultureInfo.InvariantCulture) > float.MaxValue)
            {
                parsedValue = double.Parse(currentValue, CultureInfo.InvariantCulture);
            }
            // Check if entry is a float or an int
            else if (currentValue.Contains("."))
            {
                // Values with a dot go through float, so they carry only float precision once
                // stored as double.
                parsedValue = float.Parse(currentValue, CultureInfo.InvariantCulture);
            }
            // Doubles can also be saved as floats sadly
            else if (double.Parse(currentValue, CultureInfo.InvariantCulture) > int.MaxValue)
            {
                parsedValue = double.Parse(currentValue, CultureInfo.InvariantCulture);
            }
            else
            {
                parsedValue = int.Parse(currentValue);
            }
            mRewardValues.Add(parsedValue);
        }
    }

    /// <summary>
    /// 	This one is always an int, so it is easier
    /// </summary>
    private void CacheMoonstoneCosts()
    {
        mMoonstoneCosts = new List<int>();

        // To see explanation, view CacheItemSetData
        string regexValues = Regex.Replace(moonstoneCosts, @"[^\d\$,\$.]", " ");
        string[] valueList = regexValues.Split(',');

        foreach (string val in valueList)
        {
            int parsedVal;
            // A failed parse is logged and still adds 0, so the level count stays equal to the
            // number of entries.
            if (!int.TryParse(val, out parsedVal))
            {
                Debug.LogErrorFormat("DefLunarUpgrade.CacheMoonstoneCosts for def ID {0} has an invalid value (couldn't parse to int) of: {1}", defId, val);
            }
            mMoonstoneCosts.Add(parsedVal);
        }
    }

    /// <summary>
    /// Upgrades each are their own level. (see MoonstoneShopUi::Populate
    ///     for an example)
    /// </summary>
    public double GetRewardValue(int level)
    {
        // For example, if I have 20 maxLevels, valid indexers are [0, 19]
        if (level < 0 || level >= maxLevel)
        {
            Debug.LogErrorFormat("DefLunarUpgrade.GetRewardValue for level {0} but the maxLevel is {1}, valid values are [{2}, {1}]",
                level, maxLevel - 1, 0);
        }
        return mRewardValues[level];
    }

    public double GetTotalRewardValueAtLevel(int level)
    {
        double totalValue = 0;

        // Sums levels 0 to level-1, so level 0 gives 0 and rewards {5, 10, 15} at level 2 give 15.
        // A level above the list count throws.
        for (int i = 0; i < level; i++)
        {
            totalValue += mRewardValues[i];
        }

        return totalValue;
    }

    public int GetMoonstoneCost(int level)
    {
        // For example, if I have 20 maxLevels, valid indexers are [0, 19]
        if (level < 0 || level >= maxLevel)
        {
            Debug.LogErrorFormat("DefLunarUpgrade.GetMoonstoneCost for level {0} but the maxLevel is {1}, valid values are [{2}, {1}]",
                level, maxLevel - 1, 0);
        }
        return mMoonstoneCosts[level];
    }

    public int maxLevel
    {
        get { return mMaxLevel; }
    }

    public string description
    {
        get
        {
            return GetDescription(lunarUpgradeData.level);
        }
    }

    public string descriptionForPurchase
    {
        get
        {
            // Shows the value of one bought level, i.e. the first reward entry.
            return GetDescription(1);
        }
    }

    // To view the reward value for a single level, see GetDescriptionForSingleLevelDebug
    public string GetDescription(int level)
    {
        // Shows the cumulative reward up to the given level, formatted with at most two decimals,
        // e.g. 12.5.
        return L.Get("PlayerStatDesc_{0}", playerStatTypeDefId).Replace("[value]", GetTotalRewardValueAtLevel(level).ToString("0.##"));
    }

    public string GetDescriptionForSingleLevelDebug(int level)
    {
        return L.Get("PlayerStatDesc_{0}", playerStatTypeDefId).Replace("[value]", GetRewardValue(level).ToString("0.##"));
    }

    public string name
    {
        get
        {
            return L.Get("LunarUpgradeName_{0}", defId.ToString("0"));
        }
    }

    public string iconName
    {
        get
        {
            // The icon is keyed by stat type, not by defId, so upgrades sharing a stat share an
            // icon.
            return string.Format("lunar_upgrade_icon_{0}", playerStatTypeDefId.ToString("00"));
        }
    }

    public DataLunarUpgrade lunarUpgradeData
    {
        get { return Singleton<PlayerDataManager>.Instance.GetLunarUpgradeData(defId); }
    }
}

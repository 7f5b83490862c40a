/*
 * Holds an upgrade's per-level reward values and marsbar costs, which arrive as comma-separated
 * array strings. CacheValues parses these into lists, and every level lookup, maxLevel and each
 * description reads those lists, so CacheValues must run first. The cost count sets maxLevel.
 * Rewards are summed up to the player's owned level, read through PlayerDataManager, to fill the
 * "[value]" slot of the stat text.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

[System.Serializable]
public class DefMartianUpgrade : DefBase
{
    [System.NonSerialized]
    private List<double> mRewardValues;

    [System.NonSerialized]
    private List<int> mMarsbarCosts;

    [System.NonSerialized]
    private int mMaxLevel;

    public DefMartianUpgrade() : base() { }

    public int defId
    {
        get; private set;
    }

    public int playerStatTypeDefId
    {
        get; private set;
    }

    /// <summary>
    /// 	The rewards are specified by the MartianUpgradeRewardValues JSON array.
    /// </summary>
    public string rewardValues
    {
        get; private set;
    }

    /// <summary>
    ///     The marsbar costs are specified by the MartianUpgradeMarsbarCosts JSON array.
    /// </summary>
    public string marsbarCosts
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
        CacheMarsbarCosts();

        // A mismatch is only logged. maxLevel still follows the costs, so a level below maxLevel
        // can still run past the reward list.
        if(mRewardValues.Count != mMarsbarCosts.Count)
        {
            Debug.LogErrorFormat("DefMartianUpgrade for upgrade {0} has {1} reward values/levels and {2} marsbar costs -> the values must match!",
                defId, mRewardValues.Count, mMarsbarCosts.Count);
        }

        mMaxLevel = mMarsbarCosts.Count;
    }

    private void CacheRewardValues()
    {
        mRewardValues = new List<double>();

        // To see explanation, view CacheItemSetData
        string regexValues = Regex.Replace(rewardValues, @"[^\d\$,\$.]", " ");
        // The regex turns every character except digits, '$', ',' and '.' into a space, so "[1,
        // 2.5]" splits into " 1" and " 2.5 ". The parsers accept those spaces, but a blank entry,
        // as from an empty string, makes double.Parse throw.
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
                // Dotted values pass through float, so "0.1" is stored as about 0.10000000149 once
                // widened.
                parsedValue = float.Parse(currentValue, CultureInfo.InvariantCulture); 
            }
            // Doubles can also be saved as floats sadly
            else if (double.Parse(currentValue, CultureInfo.InvariantCulture) > int.MaxValue)
            {
                // Whole numbers above int.MaxValue, such as 3000000000, skip int.Parse, which
                // would overflow.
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
    private void CacheMarsbarCosts()
    {
        mMarsbarCosts = new List<int>();

        // To see explanation, view CacheItemSetData
        string regexValues = Regex.Replace(marsbarCosts, @"[^\d\$,\$.]", " ");
        string[] valueList = regexValues.Split(',');

        foreach (string val in valueList)
        {
            int parsedVal;
            // On a failed parse, such as "2.5" or a number beyond int range, parsedVal is 0. It is
            // logged and still added, so the level count is unchanged.
            if(!int.TryParse(val, out parsedVal))
            {
                Debug.LogErrorFormat("DefMartianUpgrade.CacheMarsbarCosts for def ID {0} has an invalid value (couldn't parse to int) of: {1}", defId, val);
            }
            mMarsbarCosts.Add(parsedVal);
        }
    }

    public double GetRewardValue(int level)
    {
        // For example, if I have 20 maxLevels, valid indexers are [0, 19]
        if(level < 0 || level >= maxLevel)
        {
            Debug.LogErrorFormat("DefMartianUpgrade.GetRewardValue for level {0} but the maxLevel is {1}, valid values are [{2}, {1}]",
                level, maxLevel - 1, 0);
        }
        // The log does not stop the lookup, so an out-of-range level still throws from the list
        // indexer.
        return mRewardValues[level];
    }

    public double GetTotalRewardValueAtLevel(int level)
    {
        double totalValue = 0;

        // Sums entries 0 to level - 1 with no range check, so with rewards [5, 10, 15], level 2
        // gives 15 and level 0 gives 0.
        for(int i = 0; i < level; i++)
        {
            totalValue += mRewardValues[i];
        }

        return totalValue;
    }

    public int GetMarsbarCost(int level)
    {
        // For example, if I have 20 maxLevels, valid indexers are [0, 19]
        if (level < 0 || level >= maxLevel)
        {
            Debug.LogErrorFormat("DefMartianUpgrade.GetMarsbarCost for level {0} but the maxLevel is {1}, valid values are [{2}, {1}]",
                level, maxLevel - 1, 0);
        }
        return mMarsbarCosts[level];
    }

    public int maxLevel
    {
        get { return mMaxLevel; }
    }

    public string description
    {
        get
        {
            return GetDescription(martianUpgradeData.level);
        }
    }

    public string descriptionForPurchase
    {
        get
        {
            // A count of 1 sums only the first entry, which is 5 in the example above.
            return GetDescription(1);
        }
    }

    // To view the reward value for a single level, see GetDescriptionForSingleLevelDebug
    public string GetDescription(int level)
    {
        return L.Get("PlayerStatDesc_{0}", playerStatTypeDefId).Replace("[value]", GetTotalRewardValueAtLevel(level).ToString("0.##"));
    }
      
    public string GetDescriptionForSingleLevelDebug(int level)
    {
        // Here level is a zero-based index, so level 1 shows the second entry (10), unlike
        // GetDescription(1).
        return L.Get("PlayerStatDesc_{0}", playerStatTypeDefId).Replace("[value]", GetRewardValue(level).ToString("0.##"));
    }

    public string name
    {
        get
        {
            return L.Get("MartianUpgradeName_{0}", defId.ToString("0"));
        }
    }

    public string iconName
    {
        get
        {
            // The icon is keyed by stat type, not defId: stat 7 gives "martian_upgrade_icon_07".
            return string.Format("martian_upgrade_icon_{0}", playerStatTypeDefId.ToString("00"));
        }
    }

    public DataMartianUpgrade martianUpgradeData
    {
        get { return Singleton<PlayerDataManager>.Instance.GetMartianUpgradeData(defId); }
    }
}

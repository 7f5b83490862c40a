/*
 * Paces moonstone drops from dirt layers against a target per time period, using timer and count
 * data that PlayerDataManager shares. Start reads whether the active planet drops moonstones and
 * refreshes the timer; Update then ticks it down and resets the data when it expires. Each drop
 * check turns elapsed time into an allowance and rolls a chance that rises the further drops lag
 * behind it.
 */
using UnityEngine;

public class MoonstoneDropManager : MonoBehaviour
{
    private const double MIN_MOONSTONE_CHANCE = 0.02;                 // 50x more unlikely
    private const double MAX_MOONSTONE_CHANCE = 0.3333333333333333;   // 3x more likely
    // - - - - DATA
    private DataMoonstoneDrop mMoonstoneDropData;
    /// <summary>
    /// Stays false until Start runs, so any check made before then returns false.
    /// </summary>
    private bool mAllowMoonstones = false;
    
    // - - - - COMPONENTS/OBJECTS
    private PlayerDataManager mPlayerDataManager;
                
    // - - - - LOGIC
    void Start ()
    {
        LocateObjects();
        
        // Relies on LocateObjects having just filled mPlayerDataManager.
        mAllowMoonstones = mPlayerDataManager.activePlanetDef.dropsMoonstones;
        mMoonstoneDropData.UpdateTimeRemaining();
    }
    
    void LocateObjects ()
    {
        mPlayerDataManager = Singleton<PlayerDataManager>.Instance;	
                
        mMoonstoneDropData = Singleton<PlayerDataManager>.Instance.GetMoonstoneDropData();
    }
    
    void Update()
    {
         if (!mAllowMoonstones)
            return;
        
        mMoonstoneDropData.timeRemainingS -= Time.deltaTime;
        
        if (mMoonstoneDropData.timeRemainingS <= 0)
        {
            mMoonstoneDropData.ResetMoonstonesDropData();
        }
    }
    
    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            // Refreshes the timer only on resume, not on pause.
            mMoonstoneDropData.UpdateTimeRemaining();
        }
    }
    
    // - - - - ABILITIES
    public bool allowMoonstones
    {
        get { return mAllowMoonstones; }
    }
    
    public bool dirtShouldDropMoonstone
    {
        get
        {
            if (!allowMoonstones)
                return false;
            
            bool shouldDropMoonstone = ShouldDirtDropMoonstone(false);
            
            // Each read of this property rolls again and counts a success, so repeated reads for
            // one layer can yield several drops.
            if (shouldDropMoonstone)
                mMoonstoneDropData.numDirtLayersDroppedMoonstones++;
            
            return shouldDropMoonstone;
        }
    }
    
    public bool ShouldDirtDropMoonstone(bool verboseLogging)
    {
        const float kMINUTE_S = 60f;
        const float kCOOLDOWN_DURATION_S = DataMoonstoneDrop.TOTAL_TIME_PERIOD_SECONDS;
        // Elapsed seconds in the period plus a 45 second head start.
        float quaterTimeElapsedS = (kCOOLDOWN_DURATION_S - mMoonstoneDropData.timeRemainingS) + kMINUTE_S*0.75f;
        float numLayersAllowedSoFar = (quaterTimeElapsedS/kCOOLDOWN_DURATION_S) * DataMoonstoneDrop.TARGET_MOONSTONE_DROPS_PER_TIME_PERIOD;
        
        double dirtMoonstoneChance = 0d;
        
        double minMoonstoneChance = MIN_MOONSTONE_CHANCE;
        double maxMoonstoneChance = MAX_MOONSTONE_CHANCE;
        
        // A count above the allowance drops to the minimum chance at once.
        if (mMoonstoneDropData.numDirtLayersDroppedMoonstones > numLayersAllowedSoFar)
        {
            dirtMoonstoneChance = minMoonstoneChance;
        }
        else
        {
            float layersLeftUntilGuarantee = numLayersAllowedSoFar - mMoonstoneDropData.numDirtLayersDroppedMoonstones;
            // Example: allowance 2.5 with 1 moonstone dropped and a target of 3 gives t = 1.5 / 3
            // = 0.5; a negative t is clamped to 0 and anything above 1 to 1.
            double timeLerpT = layersLeftUntilGuarantee/DataMoonstoneDrop.TARGET_MOONSTONE_DROPS_PER_TIME_PERIOD;
            
            if (timeLerpT < 0)
                timeLerpT = 0;
            else if (timeLerpT > 1d)
                timeLerpT = 1d;
            
            // Helpers.Lerp takes the minimum and maximum chances with t, so the roll chance grows
            // as drops fall behind the allowance.
            dirtMoonstoneChance = Helpers.Lerp(minMoonstoneChance, maxMoonstoneChance, timeLerpT);
        }
        
        return Helpers.ChanceRoll(dirtMoonstoneChance);
    }
}

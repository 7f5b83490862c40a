/*
 * Decides whether a dug dirt layer yields a marsbar by pacing drops against a target count per
 * time period, kept in drop data shared through PlayerDataManager. Update counts the period's time
 * down, and each check compares drops so far with how many the elapsed time has earned: ahead
 * rolls at the floor chance, behind rolls higher.
 */
using UnityEngine;

public class MarsbarDropManager : MonoBehaviour
{
    private const double MIN_MARSBAR_CHANCE = 0.02;                 // 50x more unlikely
    private const double MAX_MARSBAR_CHANCE = 0.3333333333333333;   // 3x more likely
    // - - - - DATA
    private DataMarsbarDrop mMarsbarDropData;
    private bool mAllowMarsbars;
    
    // - - - - COMPONENTS/OBJECTS
    private PlayerDataManager mPlayerDataManager;
                
    // - - - - LOGIC
    void Start ()
    {
        // Must run first, since the next two lines read the manager and drop data it fetches.
        LocateObjects();
        
        mAllowMarsbars = mPlayerDataManager.activePlanetDef.dropsMarsbars;
        mMarsbarDropData.UpdateTimeRemaining();
    }
    
    void LocateObjects ()
    {
        mPlayerDataManager = Singleton<PlayerDataManager>.Instance;	
                
        mMarsbarDropData = Singleton<PlayerDataManager>.Instance.GetMarsbarDropData();
    }
    
    void Update()
    {
         if (!mAllowMarsbars)
            return;
        
        mMarsbarDropData.timeRemainingS -= Time.deltaTime;
        
        // The countdown runs only while drops are allowed, and once it reaches zero or below the
        // drop data is reset.
        if (mMarsbarDropData.timeRemainingS <= 0)
        {
            mMarsbarDropData.ResetDropData();
        }
    }
    
    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            mMarsbarDropData.UpdateTimeRemaining();
        }
    }
    
    // - - - - ABILITIES
    public bool allowMarsbars
    {
        get { return mAllowMarsbars; }
    }
    
    public bool dirtShouldDropMarsbar
    {
        get
        {
            if (!allowMarsbars)
                return false;
            
            // Reading this getter has a side effect: each read makes a fresh roll and, on success,
            // raises the period's drop count, so read it once per layer.
            bool shouldDropMarsbar = ShouldDirtDropMarsbar(false);
            
            if (shouldDropMarsbar)
                mMarsbarDropData.numDirtLayersDroppedMarsbars++;
            
            return shouldDropMarsbar;
        }
    }
    
    public bool ShouldDirtDropMarsbar(bool verboseLogging)
    {
        const float kMINUTE_S = 60f;
        const float kCOOLDOWN_DURATION_S = DataMarsbarDrop.TOTAL_TIME_PERIOD_SECONDS;
        // Adds 45 seconds to elapsed time, so even at the very start of a period the allowance is
        // above zero.
        float quaterTimeElapsedS = (kCOOLDOWN_DURATION_S - mMarsbarDropData.timeRemainingS) + kMINUTE_S*0.75f;
        float numLayersAllowedSoFar = (quaterTimeElapsedS/kCOOLDOWN_DURATION_S) * DataMarsbarDrop.TARGET_DROPS_PER_TIME_PERIOD;
        
        double dirtMarsbarChance = 0d;
        
        double minMarsbarChance = MIN_MARSBAR_CHANCE;
        double maxMarsbarChance = MAX_MARSBAR_CHANCE;
        
        // Being strictly ahead uses the floor chance; an equal count falls to the else branch with
        // a t of zero.
        if (mMarsbarDropData.numDirtLayersDroppedMarsbars > numLayersAllowedSoFar)
        {
            dirtMarsbarChance = minMarsbarChance;
        }
        else
        {
            float layersLeftUntilGuarantee = numLayersAllowedSoFar - mMarsbarDropData.numDirtLayersDroppedMarsbars;
            // For example, with a target of 4, an allowance of 3 and 1 drop so far, t is (3 - 1) /
            // 4 = 0.5; trailing by the whole target or more clamps t to 1.
            double timeLerpT = layersLeftUntilGuarantee/DataMarsbarDrop.TARGET_DROPS_PER_TIME_PERIOD;
            
            if (timeLerpT < 0)
                timeLerpT = 0;
            else if (timeLerpT > 1d)
                timeLerpT = 1d;
            
            dirtMarsbarChance = Helpers.Lerp(minMarsbarChance, maxMarsbarChance, timeLerpT);
        }
        
        return Helpers.ChanceRoll(dirtMarsbarChance);
    }
}

/*
 * Holds one shared set of debug actions and one adjustable value. Parameterless methods refresh
 * remote settings, open an offerwall, sign in or out of PlayFab, save or load cloud data, and
 * apply fixed game-speed presets. The GameSpeed property reads and writes Unity's time scale
 * directly. Each member carries System.ComponentModel's Category and the nested attributes here,
 * which give it a group, an order within that group and a label. Property changes are announced
 * through PropertyChanged only when OnPropertyChanged is called.
 */
using System;
using System.ComponentModel;

public delegate void SROptionsPropertyChanged(SROptions sender, string propertyName);

public class SROptions
{

    /// <summary>
    /// The static initializer creates this instance eagerly, so Current returns the same object for
    /// the whole run; the constructor is still public, so other instances can be made.
    /// </summary>
    private static readonly SROptions _current = new SROptions();
    public static SROptions Current
    {
        get
        {
            return _current;
        }
    }

    /// <summary>
    /// Min and Max hold the bounds for a numeric property; the attribute only stores them and
    /// enforces nothing itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class NumberRangeAttribute : Attribute
    {
        public readonly double Min;
        public readonly double Max;

        public NumberRangeAttribute(double min, double max)
        {
            this.Min = min;
            this.Max = max;
        }
    }
    /// <summary>
    /// Holds a step size for a numeric property, stored as given with no check for zero or negative
    /// values.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class IncrementAttribute : Attribute
    {
        public readonly double Increment;

        public IncrementAttribute(double increment)
        {
            this.Increment = increment;
        }
    }

    /// <summary>
    /// Orders members within a category; members in different categories share priority 0, so the
    /// number only means something inside one Category.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method, AllowMultiple = false)]
    public sealed class SortAttribute : Attribute
    {
        public readonly int SortPriority;

        public SortAttribute(int priority)
        {
            this.SortPriority = priority;
        }
    }

    /// <summary>
    /// Inside SROptions this nested type takes precedence over
    /// System.ComponentModel.DisplayNameAttribute, which the using directive brings in, so the
    /// [DisplayName] tags here resolve to it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method, AllowMultiple = false)]
    public sealed class DisplayNameAttribute : Attribute
    {
        public readonly string Name;

        public DisplayNameAttribute(string name)
        {
            this.Name = name;
        }
    }

    [Category("RemoteSettings")]
    [Sort(0)]
    [DisplayName("ForceRemoteSettingsUpdate")]
    public void ForceRemoteSettingsUpdate()
    {
        UnityEngine.RemoteSettings.ForceUpdate();
    }

    [Category("AdGemTest")]
    [Sort(0)]
    [DisplayName("Show AdGem Offerwall")]
    public void ShowAdGemOfferwall()
    {
        // The callback ignores whether the offerwall was actually shown.
        AdGemOfferwallManager.Instance.ShowOfferwall((bool shown) => { });
    }

    [Category("PlayFab")]
    [Sort(0)]
    [DisplayName("PlayFab Sign In")]
    public void PlayFabSignIn()
    {
        PlayFabManager.Instance.LoginAndSyncWithPlayFab();
    }

    [Category("PlayFab")]
    [Sort(1)]
    [DisplayName("PlayFab Sign Out")]
    public void PlayFabSignOut()
    {
        PlayFabManager.Instance.LogOut();
    }

    // Manual cloud functions

    [Category("PlayFab")]
    [Sort(2)]
    [DisplayName("Upload to cloud (automatic)")]
    public void WriteDataToCloudSaveAutomatic()
    {
        // The same call backs both upload entries: true for the automatic one, false for the
        // manual one.
        PlayFabManager.Instance.SaveToCloud(true);
    }

    [Category("PlayFab")]
    [Sort(3)]
    [DisplayName("Upload to cloud (manual)")]
    public void WriteDataToCloudSaveManual()
    {
        PlayFabManager.Instance.SaveToCloud(false);
    }

    [Category("PlayFab")]
    [Sort(4)]
    [DisplayName("Download from cloud")]
    public void LoadDataFromCloudSave()
    {
        PlayFabManager.Instance.LoadFromCloud();
    }

    [Category("PlayFab")]
    [Sort(5)]
    [DisplayName("Read info from cloud")]
    public void ReadInfoFromCloudSave()
    {
        PlayFabManager.Instance.LoadFromCloudInfoOnly();
    }

    // Game speed
    [Category("Game Speed")]
    [Sort(0)]
    [DisplayName("0.01x")]
    public void GameSpeed1()
    {
        // timeScale multiplies Unity's scaled time; for example, 0.01 makes one real second
        // advance game time by 0.01 seconds.
        UnityEngine.Time.timeScale = 0.01f;
    }

    [Category("Game Speed")]
    [Sort(1)]
    [DisplayName("0.05x")]
    public void GameSpeed2()
    {
        UnityEngine.Time.timeScale = 0.05f;
    }

    [Category("Game Speed")]
    [Sort(2)]
    [DisplayName("0.10x")]
    public void GameSpeed3()
    {
        UnityEngine.Time.timeScale = 0.1f;
    }

    [Category("Game Speed")]
    [Sort(3)]
    [DisplayName("0.25x")]
    public void GameSpeed4()
    {
        UnityEngine.Time.timeScale = 0.25f;
    }

    [Category("Game Speed")]
    [Sort(4)]
    [DisplayName("0.5x")]
    public void GameSpeed5()
    {
        UnityEngine.Time.timeScale = 0.5f;
    }

    [Category("Game Speed")]
    [Sort(5)]
    [DisplayName("1x")]
    public void GameSpeed6()
    {
        UnityEngine.Time.timeScale = 1f;
    }

    [Category("Game Speed")]
    [Sort(6)]
    [DisplayName("5x")]
    public void GameSpeed7()
    {
        UnityEngine.Time.timeScale = 5f;
    }

    [Category("Game Speed")]
    [Sort(7)]
    [DisplayName("10x")]
    public void GameSpeed8()
    {
        UnityEngine.Time.timeScale = 10f;
    }

    [Category("Game Speed")]
    [Sort(8)]
    [DisplayName("25x")]
    public void GameSpeed9()
    {
        UnityEngine.Time.timeScale = 25f;
    }

    [Category("Game Speed")]
    [Sort(9)]
    [DisplayName("50x")]
    public void GameSpeed10()
    {
        UnityEngine.Time.timeScale = 50f;
    }

    /// <summary>
    /// The range 0 to 50 covers every preset from 0.01x to 50x; the setter writes the value
    /// straight through with no clamping of its own.
    /// </summary>
    [Category("Game Speed")]
    [Sort(10)]
    [NumberRangeAttribute(0f, 50f)]
    public float GameSpeed
    {
        // Because this reads timeScale directly, the property also reflects changes made by the
        // preset methods.
        get { return UnityEngine.Time.timeScale; }
        set { UnityEngine.Time.timeScale = value; }
    }

    // IAP

    [Category("IAP")]
    [Sort(0)]
    [DisplayName("IAP Surfacing Test")]
    public void IapSurfacingTest()
    {
        var def = Helpers.GetRandomCashStoreItemDefForPackNotOwned();
    }


    /// <summary>
    /// Subscribers receive this instance and whatever name was passed to OnPropertyChanged.
    /// </summary>
    public event SROptionsPropertyChanged PropertyChanged;

    public void OnPropertyChanged(string propertyName)
    {
        // The event field is null when there are no subscribers, so this check avoids a
        // NullReferenceException.
        if (PropertyChanged != null)
        {
            PropertyChanged(this, propertyName);
        }
    }
}

/// <summary>
/// Saved account-wide data: the save file version, the language and the purchased packs.
/// </summary>
[System.Serializable]
public class DataAccount
{
	public int saveFileVersion;
	public int currentLanguage;

	public bool starterPackPurchased;
	public bool noAdsPackPurchased;
	public bool rubyPackPurchased;
	public bool lunarPackPurchased;
	public bool turboTapperPackPurchased;
	public bool prospectorPackPurchased;
	public bool jurassicPackPurchased;
	public bool packBundlePurchased;
	public bool powerUpBundlePurchased;
	// Set by GameSaveUpdates.UpdateTo5 for players who owned the turbo tapper pack before version 5
	public bool turboTapperGrandfathered;
}

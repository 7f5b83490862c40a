/*
 * A list row for buying a hero skin with diamonds. Initialize stores the skin definition and its
 * data, fills the labels, and sets the purchase button's disabled state from the player's current
 * diamonds. A click opens a yes/no currency dialog. Confirming unlocks and equips the skin and its
 * paired pickaxe data, applies the stat bonus, spends the diamonds and raises the static purchase
 * event. Initialize must run before any click or refresh, since every other method reads the
 * stored definition and data.
 */
using UnityEngine;

public class BuyHeroSkinListItem : BaseListItem
{
	public delegate void HeroSkinPurchased(DefHeroSkin heroSkinDef);

	public tk2dSlicedSprite bgSprite;

	public tk2dSprite iconSprite;

	public GameObject claimCheckmark;

	public tk2dUIItem purchaseButtonUiItem;

	public TMPro.TextMeshPro costLabel;

	public UpDownDisabledButton purchaseUpDownDisabledButton;

	public TMPro.TextMeshPro nameLabel;

	public TMPro.TextMeshPro descriptionLabel;

	public TMPro.TextMeshPro rarityLabel;

	private DefHeroSkin mHeroSkinDef;

	private DataHeroSkin mHeroSkinData;

	/// <summary>
	/// Static, so subscribers hear purchases from every row of this type; it is raised last, after
	/// the diamonds are spent.
	/// </summary>
	public static event HeroSkinPurchased OnHeroSkinPurchased;

	private void OnEnable()
	{
		purchaseButtonUiItem.OnClick += HandlePurchaseButtonClicked;
	}

	private void OnDisable()
	{
		purchaseButtonUiItem.OnClick -= HandlePurchaseButtonClicked;
	}

	public void Initialize(DefHeroSkin heroSkinDef)
	{
		mHeroSkinDef = heroSkinDef;
		mHeroSkinData = heroSkinDef.heroSkinData;
		iconSprite.SetSprite(heroSkinDef.buySkinIconName);
		nameLabel.text = mHeroSkinDef.name;
		claimCheckmark.SetActive(mHeroSkinData.unlocked);
		rarityLabel.text = heroSkinDef.rarityString;
		RefreshUi();
		// Gives the button its first disabled state; the method is public so it can be run again
		// with a new total.
		DiamondsModified(Singleton<PlayerDataManager>.Instance.curDiamonds);
	}

	private void HandlePurchaseButtonClicked()
	{
		// The "No" callback is an empty delegate, so declining changes no state here; only the
		// "Yes" callback acts.
		DialogDataYesNoCurrency dialogData = new DialogDataYesNoCurrency(ItemDropType.DIAMOND, mHeroSkinDef.diamondCost, L.Get("DiamondHeroSkinConfirmation"), delegate
		{
		}, HeroSkinYesClickedCB, L.Get("ButtonNo"), L.Get("ButtonYes"), UiTransitionType.Grow);
		Singleton<ModalDialogManager>.Instance.ShowDialog<DialogYesNoCurrency>("Confirming hero skin purchase", dialogData, isBlocking: true, 0.7f);
	}

	private void HeroSkinYesClickedCB()
	{
		// The skin and the pickaxe data it returns are both unlocked and both equipped, and all of
		// this happens before the diamond cost is spent.
		mHeroSkinData.unlocked = true;
		mHeroSkinDef.GetHeroPickaxeData().unlocked = true;
		mHeroSkinData.Equip();
		mHeroSkinDef.GetHeroPickaxeData().Equip();
		mHeroSkinData.ApplyStatBonusEffect();
		if (Constants.LOG_ANALYTICS)
		{
			Singleton<AnalyticsManager>.Instance.LogHeroSkinPurchaseComplete(mHeroSkinDef);
		}
		claimCheckmark.SetActive(value: true);
		RefreshUi();
		Singleton<PlayerDataManager>.Instance.SpendDiamonds(mHeroSkinDef.diamondCost);
		if (BuyHeroSkinListItem.OnHeroSkinPurchased != null)
		{
			BuyHeroSkinListItem.OnHeroSkinPurchased(mHeroSkinDef);
		}
	}

	public void DiamondsModified(int totalDiamonds)
	{
		// An owned skin always disables the button whatever the balance. Otherwise, with a cost of
		// 300, a total of 299 disables the button and 300 enables it.
		if (mHeroSkinData.unlocked)
		{
			purchaseUpDownDisabledButton.disabled = true;
		}
		else if (!mHeroSkinData.unlocked)
		{
			purchaseUpDownDisabledButton.disabled = totalDiamonds < mHeroSkinDef.diamondCost;
		}
	}

	public override float GetWidth()
	{
		// The sliced sprite's dimensions are multiplied by the local scale, so a scaled row
		// reports the size it is drawn at.
		return bgSprite.dimensions.x * base.transform.localScale.x;
	}

	public override float GetHeight()
	{
		return bgSprite.dimensions.y * base.transform.localScale.y;
	}

	public override void RefreshUi()
	{
		descriptionLabel.text = mHeroSkinDef.description;
		// An owned skin has its purchase button hidden and its cost shown as "0".
		if (mHeroSkinData.unlocked)
		{
			purchaseButtonUiItem.gameObject.SetActive(value: false);
			costLabel.text = "0";
		}
		else
		{
			costLabel.text = mHeroSkinDef.diamondCost.ToString();
		}
	}
}

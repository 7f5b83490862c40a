using UnityEngine;

/// <summary>
/// Row for one unlocked artifact; its effect is applied once, when it was just bought.
/// </summary>
public class ArtifactListItem : BaseListItem
{
	public tk2dSlicedSprite bgSprite;
	public tk2dSprite iconSprite;
	public TMPro.TextMeshPro nameLabel;
	public TMPro.TextMeshPro descriptionLabel;

	private DefArtifact mArtifactDef;

	public void Initialize(DefArtifact artifactDef)
	{
		mArtifactDef = artifactDef;
		iconSprite.SetSprite(artifactDef.iconName);
		nameLabel.text = artifactDef.name;
		descriptionLabel.text = artifactDef.description;
		RefreshUi();
	}

	/// <summary>
	/// Applies this artifact's stat when the artifact just bought is this one. Artifacts owned
	/// earlier are applied by the player at start.
	/// </summary>
	public void ApplyArtifactEffectIfJustUnlocked(DefArtifact unlockedArtifactDef)
	{
		if (unlockedArtifactDef.defId != mArtifactDef.defId)
			return;

		Singleton<ClickGame>.Instance.player.ModifyStat(mArtifactDef.playerStatTypeDefId, mArtifactDef.amount);
	}

	/// <summary>
	/// Artifacts have no levels, so there is nothing to afford here.
	/// </summary>
	public void FossilsModified(double totalFossils)
	{
	}

	public override float GetHeight()
	{
		return bgSprite.dimensions.y * transform.localScale.y;
	}

	public override void RefreshUi()
	{
	}
}

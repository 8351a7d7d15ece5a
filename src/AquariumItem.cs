/*
 * Aquarium decorations and fish tied to a StoreItem. Each one is visible only if its item's name
 * is in the saved bought list. Buy marks it as bought, saves, and plays sounds, coin and diamond
 * effects and a sprite fade-in.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;

public class AquariumItem : MonoBehaviour
{
	public StoreItem StoreItem;

	internal void ShowIfBought()
	{
		base.gameObject.SetActive(Main.main.Player.SaveData.BoughtAquariumItems.Contains(this.StoreItem.name));
	}

	private void OnEnable()
	{
		if (base.GetComponent<Animator>())
		{
			// Starts the animation at a random point so that identical items do not move in step.
			GameUtils.SetTimeForCurrentClip(base.GetComponent<Animator>(), UnityEngine.Random.value, 0);
		}
	}

	public void Buy()
	{
		MasterAudio.PlaySound("sfx_splash");
		MasterAudio.PlaySound("sfx_buy");
		// Coin and diamond effects start 0.5 seconds after the sounds, flying from the item's
		// position.
		DOVirtual.DelayedCall(0.5f, delegate
		{
			CoinUse.SpawnAquarium(this.StoreItem.Price, base.transform.position);
			if (this.StoreItem.DiamondBonus > 0)
			{
				DiamondBonus.SpawnAquarium(base.transform.position, AquariumUI.instance.DiamondBar.transform.position, this.StoreItem.DiamondBonus);
			}
		});
		base.gameObject.SetActive(true);
		// The asset name is the purchase key that ShowIfBought checks.
		Main.main.Player.SaveData.BoughtAquariumItems.Add(this.StoreItem.name);
		Main.main.Save();
		foreach (SpriteRenderer spriteRenderer in base.GetComponentsInChildren<SpriteRenderer>())
		{
			spriteRenderer.color = new Color(1f, 1f, 1f, 0f);
			spriteRenderer.DOFade(1f, 2f);
		}
		base.GetComponentInChildren<ParticleSystem>().Play();
		// Asks Main to block UI with a tick count of 3 while the effect plays.
		Main.main.SetBlockedUITickCount(3f);
	}
}

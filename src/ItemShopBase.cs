/*
 * Base for a shop button that shows one product's image, price, amount, bonus and name. Subclasses
 * set priceString and bonusString, then call Initialize, which builds the label texts from them.
 * BuyButton is left to each subclass to route the purchase to its own manager.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class ItemShopBase : MonoBehaviour {
	protected string nameString = string.Empty;
	protected string priceString = "￥";
	protected int priceNum;
	protected string bonusString = "個\nお得!";
	protected int getNum;
	protected int bonusNum;

	[SerializeField]
	protected Image image;
	[SerializeField]
	protected Text priceNumText;
	[SerializeField]
	protected Text getNumText;
	[SerializeField]
	protected Text bonusNumText;
	[SerializeField]
	protected Text nameText;
	[SerializeField]
	protected GameObject marker;
	[SerializeField]
	protected GameObject particle;
	[SerializeField]
	protected ParticleController particleController;

	public virtual void Initialize(int index, Sprite sprite, int priceNum, int getNum, int bonusNum, string nameString) {
		image.sprite = sprite;
		this.priceNum = priceNum;
		this.getNum = getNum;
		this.bonusNum = bonusNum;
		this.nameString = nameString;
		priceNumText.text = priceString + this.priceNum.ToString();
		getNumText.text = "×" + this.getNum.ToString() + string.Empty;
		bonusNumText.text = string.Empty + this.bonusNum.ToString() + bonusString;
		// The bonus panel, the bonus text's parent, is hidden when the product has no bonus.
		if (bonusNum == 0) {
			bonusNumText.transform.parent.gameObject.SetActive(false);
		}
		else {
			bonusNumText.transform.parent.gameObject.SetActive(true);
		}
		nameText.text = nameString;
		if(particle != null) {
			// Products from index 3 upward get the particle effect, and it is registered with the
			// controller only when it is active.
			particle.gameObject.SetActive(index >= 3);
			if(particle.gameObject.activeSelf && particleController != null) {
				particleController.AddParticle(particle);
			}
		}
	}

	public void MarkerSet(bool active) {
		marker.gameObject.SetActive(active);
	}

	public abstract void BuyButton();
}

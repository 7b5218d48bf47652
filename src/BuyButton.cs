/*
 * Singleton wrapper around one CustomButton. Each setter swaps the button's normal and pressed
 * sprites as a pair for the locked, equip or unequip state. The other two methods pass
 * interactability and image refreshes straight through to the button.
 */
using UnityEngine.UI;
using UnityEngine;

public class BuyButton : MonoBehaviour {

	public static BuyButton Ins;

	[Header("Images")]
	public Image buttonImg;

	[Header("Lock")]
	public Sprite lockImg;
	public Sprite lockPressedImg;

	[Header("Equip")]
	public Sprite equipImg;
	public Sprite equipPressedImg;

	[Header("Unequip")]
	public Sprite unequipImg;
	public Sprite unequipPressedImg;

	public CustomButton buyBttn;

	private void Awake()
	{
		Ins = this;
	}

	public void setToEquip ()
	{
		buyBttn.changeIcon (equipImg, equipPressedImg);
	}

	public void setToUnequip ()
	{
		buyBttn.changeIcon (unequipImg, unequipPressedImg);
	}

	public void setLocked ()
	{
		buyBttn.changeIcon (lockImg, lockPressedImg);
	}

	public void setInteractable(bool _interactable)
	{
		buyBttn.setInteractable (_interactable);
	}

	public void updateImages()
	{
		buyBttn.updateImages();
	}
}

/*
 * Connects the paint UI to a TexturePainter. Start turns painting off. The buy callback turns it
 * on and hides paintBlocker. Each picker (decal, colour or part) turns painting off while open,
 * and its choice callback turns it back on. OnEnable rebuilds a collection of the vehicle's
 * PaintableSprite children, so the decal item menu can also list paintable parts.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehiclePaintMenu : MonoBehaviour {
  public int paintPrice = 5000;

  public TexturePainter texturePainter;

  public BuyMenu buyMenu;
  public ItemSelectionMenu decalSelectionMenu;
  public ColorSelectionMenu colorSelectionMenu;

  public Image decalButtonImage, colorButtonImage;

  public Sprite startSprite;

  public BuyableObjectsCollection decals;

  public RectTransform paintBlocker;

  int selectedItem;

  int selectedPaintablePart;
  BuyableObjectsCollection paintableSprites;

  void Start () {
    decalButtonImage.sprite = startSprite;

    texturePainter.SetDecal(startSprite.texture);

    colorButtonImage.color = texturePainter.color;

    texturePainter.paintEnabled = false;
  }

  void OnEnable() {
    PaintableSprite[] spriteParts = VehicleSelection.instance.GetComponentsInChildren<PaintableSprite>();

    // The collection is created once, but its entries are rebuilt on every enable so they match
    // the current vehicle.
    if (paintableSprites == null) {
      paintableSprites = new BuyableObjectsCollection();
    }

    paintableSprites.prefabs = new BuyableObjectsCollection.Prefab[spriteParts.Length];

    for (int i = 0; i < spriteParts.Length; i++) {
      // Each part is wrapped with its tag and current sprite so the item menu can display it.
      paintableSprites.prefabs[i] = new BuyableObjectsCollection.Prefab(
        spriteParts[i].tag, spriteParts[i], spriteParts[i].spriteRenderer.sprite, 0, true);
    }

    if (spriteParts.Length > 0) {
      // With no paintable parts, the painter keeps whatever part it had before.
      texturePainter.SetPaintableSprite(spriteParts[0]);
    }

    selectedPaintablePart = 0;
  }

  public void ReleasePaint() {
    buyMenu.EnableMenu(GameManager.Language.GetString("paint_vehicle"), GameManager.Language.GetString("paint_vehicle_description"),
      paintPrice, GameManager.Icons.GetIcon("money"), BuyMenuClosed);
  }

  void BuyMenuClosed (bool result) {
    // A declined purchase leaves the blocker and the painting state as they were.
    if(result) {
      paintBlocker.gameObject.SetActive(false);
      texturePainter.paintEnabled = true;
    }
  }

  public void SetConstant (bool value) {
    texturePainter.constant = value;
  }

  public void SetIntensity (float value) {
    texturePainter.intensity = value;
  }

  //Decal settings
  public void ChangeDecal () {
    decalSelectionMenu.EnableMenu(selectedItem, decals, OnItemSelected, ItemSelectionMenu.SelectionType.Selection);

    texturePainter.paintEnabled = false;
  }

  void OnItemSelected (int item) {
    // The chosen sprite's texture becomes the decal, and the button shows the same sprite.
    texturePainter.SetDecal(decals.prefabs[item].image.texture);

    selectedItem = item;

    decalButtonImage.sprite = decals.prefabs[item].image;

    texturePainter.paintEnabled = true;
  }

  //Paints settings
  public void ChangeColor () {
    colorSelectionMenu.EnableMenu(texturePainter.color, OnColorSelected);

    texturePainter.paintEnabled = false;
  }

  void OnColorSelected (Color newColor) {
    texturePainter.color = newColor;

    colorButtonImage.color = texturePainter.color;

    texturePainter.paintEnabled = true;
  }

  public void ChangePaintablePart() {
    // Reuses the decal menu with the part collection; the returned index points into
    // paintableSprites.
    decalSelectionMenu.EnableMenu(selectedPaintablePart, paintableSprites, OnPaintablePartSelected, ItemSelectionMenu.SelectionType.Selection);

    texturePainter.paintEnabled = false;
  }

  void OnPaintablePartSelected (int item) {
    selectedPaintablePart = item;
    // Entries built in OnEnable always hold a PaintableSprite, so the cast yields the part.
    texturePainter.SetPaintableSprite(paintableSprites.prefabs[item].prefab as PaintableSprite);

    texturePainter.paintEnabled = true;
  }

  //Undo and redo settings
  public void Undo () {
    // Undo and Redo go straight to the painter's own history.
    texturePainter.Undo();
  }

  public void Redo () {
    texturePainter.Redo();
  }
}

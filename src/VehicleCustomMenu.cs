/*
 * Menu for swapping vehicle parts. GetButtons gathers each CustomizablePrefab from the selected
 * vehicle's ICustomizablePrefabs components, keyed by tag, and returns the tags. Clicking a tag
 * opens the selection panel, where Next and Previous preview options on the vehicle. Select keeps
 * a released preview, and Buy sends a locked one to the buy menu. Switching part or disabling the
 * menu puts back the kept option.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class VehicleCustomMenu : GenericMenuBase {
  [System.Serializable]
  public class SelectionMenu {
    public GameObject root;

    public Text name;

    public GameObject selectButton;

    public GameObject lockedRoot;
  }

  public BuyMenu buyMenu;
  public SelectionMenu selectionMenu;

  public ColourSchemeManager uiTheme;

  Dictionary<string, CustomizablePrefab> prefabs;
  CustomizablePrefab currentCustomizablePrefab;

  Sprite currentIcon;
  string currentNameTag;

  /// <summary>
  /// currentPrefab is the kept option and currentPreviewPrefab the one on show; 0 means none and n
  /// stands for prefabs.prefabs[n - 1].
  /// </summary>
  int currentPreviewPrefab, currentPrefab;

  /// <summary>
  /// Whether the previewed option can be selected without buying; set by UpdateMenu and read by
  /// BuyNewPart.
  /// </summary>
  bool itemReleased;

  void OnDisable() {
    // Reverting on disable keeps an unselected preview from staying on the vehicle.
    if(currentCustomizablePrefab != null) {
      currentCustomizablePrefab.SetPrefab(currentPrefab);
      currentPreviewPrefab = currentPrefab;
      UpdateMenu();
    }
  }

  protected override string[] GetButtons() {
    prefabs = new Dictionary<string, CustomizablePrefab>();

    ICustomizablePrefabs [] custom = VehicleSelection.instance.GetComponents<ICustomizablePrefabs>();

    foreach (ICustomizablePrefabs c in custom) {
      CustomizablePrefab[] parts = c.GetParts();

      foreach (CustomizablePrefab p in parts) {
        // Dictionary.Add throws if two parts share a tag.
        prefabs.Add(p.tag, p);
      }
    }

    List<string> tags = new List<string>();

    foreach(KeyValuePair<string, CustomizablePrefab> o in prefabs) {
      tags.Add(o.Key);
    }

    return tags.ToArray();
  }

  protected override void AfterInstanceButtons() {
    if(uiTheme != null) {
      uiTheme.UpdateColors();
    }
  }

  protected override void OnButtonClick(string tag) {
    if(selectionMenu.root.activeSelf == false) {
      selectionMenu.root.SetActive(true);
    }

    if (currentCustomizablePrefab != null) {
      // Restores the previous part's kept option, dropping its preview.
      currentCustomizablePrefab.SetPrefab(currentPrefab);
    }

    currentIcon = GameManager.Icons.GetIcon(tag);
    currentNameTag = tag;
    currentCustomizablePrefab = prefabs[tag];

    // Both indices start from the part's current option.
    currentPreviewPrefab = currentPrefab = currentCustomizablePrefab.currentPrefab;

    ChangeMenu();
  }

  void UpdateMenu() {
    // Index 0 has no entry and counts as released, so the empty option is always selectable.
    BuyableObjectsCollection.Prefab preview = currentPreviewPrefab == 0 ? 
      null : currentCustomizablePrefab.prefabs.prefabs[currentPreviewPrefab - 1];

    //See if the item is released
    if (preview == null || preview.released) {
      //Change between select and select buttons
      if(currentPrefab == currentPreviewPrefab) {
        // The select button is hidden when the preview is already the kept option.
        selectionMenu.selectButton.SetActive(false);
      } else {
        selectionMenu.selectButton.SetActive(true);
      }

      itemReleased = true;
    } else {
      itemReleased = false;

      selectionMenu.selectButton.SetActive(false);
    }

    // The lock panel shows only for unreleased previews.
    selectionMenu.lockedRoot.SetActive(!itemReleased);
  }

  void ChangeMenu() {
    selectionMenu.name.text = GameManager.Language.GetString(currentNameTag);

    UpdateMenu();
  }

  public void Next () {
      

    currentPreviewPrefab++;
    // Wraps to 0 after PrefabsCount() - 1; with a count of 4 the sequence is 0, 1, 2, 3, 0.
    if (currentPreviewPrefab >= currentCustomizablePrefab.PrefabsCount()) {
      currentPreviewPrefab = 0;
    }


    // The preview is applied to the vehicle at once, while currentPrefab stays unchanged until
    // Select or a purchase.
    currentCustomizablePrefab.SetPrefab(currentPreviewPrefab);

    UpdateMenu();
  }

  public void Previous() {
      

    currentPreviewPrefab--;
    if (currentPreviewPrefab < 0) {
      // Stepping back from 0 wraps to the last index.
      currentPreviewPrefab = currentCustomizablePrefab.PrefabsCount() - 1;
    }
   
    currentCustomizablePrefab.SetPrefab(currentPreviewPrefab);

    UpdateMenu();
  }

  public void Buy() {
    // Both panels are hidden while the buy menu is open, and BuyNewPart brings them back.
    selectionMenu.root.SetActive(false);
    selectionMenu.lockedRoot.SetActive(false);

    // The price comes from prefabs[preview - 1], and the description string uses the tag plus
    // "_commentary".
    buyMenu.EnableMenu(GameManager.Language.GetString(currentNameTag), GameManager.Language.GetString(currentNameTag + "_commentary"),
        currentCustomizablePrefab.prefabs.prefabs[currentPreviewPrefab - 1].price, currentIcon, BuyNewPart);
  }

  void BuyNewPart(bool result) {
    selectionMenu.root.SetActive(true);

    // The lock panel returns in the state it had before Buy.
    selectionMenu.lockedRoot.SetActive(!itemReleased);

    if(result) {
      currentPrefab = currentPreviewPrefab;
      currentCustomizablePrefab.SetPrefab(currentPrefab);

      // Marking the entry released makes UpdateMenu treat it as selectable and hide the lock.
      currentCustomizablePrefab.prefabs.prefabs[currentPrefab - 1].released = true;

      UpdateMenu();
    }
  }

  public void Select() {
    // Only the menu's kept index changes here; the vehicle already shows this option from the
    // preview.
    currentPrefab = currentPreviewPrefab;
    UpdateMenu();
  }
}

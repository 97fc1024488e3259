/*
 * Upgrade menu for the selected vehicle's performance settings. GetButtons fetches the settings
 * dictionary from VehicleBehavior and returns its keys. AfterInstanceButtons finds each button's
 * level bars and sizes them at 10 units per level. The level moves freely up to levelRealeased;
 * each step beyond that, up to limitLevel, is bought through the buy menu and raises both counts.
 * Each change calls UpdatePerformanceSettings and redraws.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class VehiclePerformanceMenu : GenericMenuBase {
  [System.Serializable]
  public class SettingMenu {
    public RectTransform root;

    public Text name;

    public Image icon;

    public Button leftButton, rightButton;

    public Image rightButtonImage;

    public Text level;
  }

  public BuyMenu buyMenu;
  public SettingMenu settingMenu;

  public ColourSchemeManager uiTheme;

  VehicleBehavior vehicleSettings;

  VehicleBehavior.PerformanceSetting currentSetting;

  Sprite currentIcon;
  string currentNameTag;

  Sprite rightArrowicon;
  Sprite moneyIcon;

  Dictionary<string, VehicleBehavior.PerformanceSetting> settings;

  /// <summary>
  /// Main bars of the buttons, cleared in GetButtons until AfterInstanceButtons rebuilds them.
  /// </summary>
  RectTransform [] levelBars;

  void Start () {
    rightArrowicon = GameManager.Icons.GetIcon("right_arrow");
    moneyIcon = GameManager.Icons.GetIcon("money");
  }

  protected override string[] GetButtons() {
    levelBars = null;

    vehicleSettings = VehicleSelection.instance.GetComponent<VehicleBehavior>();

    settings = vehicleSettings.GetPerformanceSettings();

    List<string> tags = new List<string>();

    foreach (KeyValuePair<string, VehicleBehavior.PerformanceSetting> o in settings) {
      tags.Add(o.Key);
    }

    return tags.ToArray();
  }

  protected override void OnButtonClick(string tag) {
    if(settingMenu.root.gameObject.activeSelf == false) {
      settingMenu.root.gameObject.SetActive(true);
    }

    currentIcon = GameManager.Icons.GetIcon(tag);
    currentNameTag = tag;
    currentSetting = settings[tag];

    ChangeMenu();
  }

  protected override void AfterInstanceButtons() {
    RectTransform [] backgrounds = new RectTransform[buttonsInstanced.Length];

    levelBars = new RectTransform[buttonsInstanced.Length];

    // Bars are later matched to settings by enumeration position, so button i must belong to the
    // i-th setting.
    for(int i = 0; i < buttonsInstanced.Length; i ++) {
      levelBars[i] = buttonsInstanced[i].Find("Level Bar/Main").GetComponent<RectTransform>();
      backgrounds[i] = buttonsInstanced[i].Find("Level Bar/Background").GetComponent<RectTransform>();
    }

    UpdateButtonsLevelBar();

    if(uiTheme != null) {
      uiTheme.UpdateColors();
    }

    int l = 0;
    float width;

    foreach (KeyValuePair<string, VehicleBehavior.PerformanceSetting>o in settings) {
      // The background shows the limit; limitLevel 5 gives width 50 with x at 25.
      width = o.Value.limitLevel * 10;

      backgrounds[l].sizeDelta = new Vector2(width, backgrounds[l].sizeDelta.y);
      backgrounds[l].anchoredPosition3D = new Vector3(width / 2, 0);

      l++;
    }
  }

  void UpdateButtonsLevelBar() {
    int l = 0;
    float width;

    foreach (KeyValuePair<string, VehicleBehavior.PerformanceSetting> o in settings) {
      // The main bar shows the current level; level 3 gives width 30 with x at 15, over the
      // background.
      width = o.Value.currentLevel * 10;

      levelBars[l].sizeDelta = new Vector2(width, levelBars[l].sizeDelta.y);
      levelBars[l].anchoredPosition3D = new Vector3(width / 2, 0);

      l++;
    }
  }

  void UpdateMenu() {
    //Left Button
    if (currentSetting.currentLevel <= 0) {
      // The left button is disabled at level 0.
      settingMenu.leftButton.interactable = false;
    } else {
      settingMenu.leftButton.interactable = true;
    }

    //Right Button
    if (currentSetting.currentLevel >= currentSetting.limitLevel) {
      // At the limit, the right button is disabled and shows the plain arrow.
      settingMenu.rightButton.interactable = false;
      settingMenu.rightButtonImage.sprite = rightArrowicon;
    } else if(currentSetting.currentLevel >= currentSetting.levelRealeased) {
      // The next level is not yet released, so the money icon marks the right button as a
      // purchase.
      settingMenu.rightButton.interactable = true;
      settingMenu.rightButtonImage.sprite = moneyIcon;
    } else {
      settingMenu.rightButton.interactable = true;
      settingMenu.rightButtonImage.sprite = rightArrowicon;
    }

    // Produces text such as "<level string>: 2/5".
    settingMenu.level.text = string.Format("{0}: {1}/{2}", GameManager.Language.GetString("level"), 
      currentSetting.currentLevel.ToString(), currentSetting.limitLevel.ToString());

    UpdateButtonsLevelBar();
  }

  void BuyNewLevel (bool result) {
    // Reopens the panel that RightButtonClicked hid, whether or not the purchase went through.
    settingMenu.root.gameObject.SetActive(true);

    if (result) {
      // A purchase releases the next level and moves to it in one step.
      currentSetting.levelRealeased++;
      currentSetting.currentLevel++;

      vehicleSettings.UpdatePerformanceSettings();

      UpdateMenu();
    }
  }

  void ChangeMenu() {
    settingMenu.icon.sprite = currentIcon;
    settingMenu.name.text = GameManager.Language.GetString(currentNameTag);

    UpdateMenu();
  }

  public void LeftButtonClicked () {
    // Same limit as the disabled left button, also kept for direct calls.
    if (currentSetting.currentLevel <= 0)
      return;

    currentSetting.currentLevel--;
    vehicleSettings.UpdatePerformanceSettings();

    UpdateMenu();
  }

  public void RightButtonClicked() {
    if (currentSetting.currentLevel >= currentSetting.limitLevel)
      return;

    if (currentSetting.currentLevel >= currentSetting.levelRealeased) {
      settingMenu.root.gameObject.SetActive(false);

      // Price is startPrice times the next level; a startPrice of 1000 at level 2 costs 3000.
      buyMenu.EnableMenu(GameManager.Language.GetString(currentNameTag), GameManager.Language.GetString(currentNameTag + "_commentary"),
        currentSetting.startPrice * (currentSetting.currentLevel + 1), currentIcon, BuyNewLevel);
    } else {
      // Already-released levels are re-entered at no cost.
      currentSetting.currentLevel++;
      vehicleSettings.UpdatePerformanceSettings();

      UpdateMenu();
    }
  }
}

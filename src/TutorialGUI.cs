/*
 * Runs a tutorial overlay one part at a time. For each part it darkens the screen around the
 * part's target with four rectangles plus a sliced border, shows a localized message, and waits
 * for a click on the target or, for screen-tap parts, a tap anywhere. Start builds the rectangles
 * and hooks the first part. Each advance destroys the old EventTrigger, adds one to the next
 * target and redraws through UpdateGUI. After the last part, Close writes a PlayerPrefs key named
 * by uniqueID so the tutorial is skipped on later runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TutorialGUI : MonoBehaviour {
  [System.Serializable]
  public class Part {
    public string messageTextTag;
    public Vector2 messageTextPosition;

    public enum TapTypes {
      TargetTap,
      ScreenTap
    }
    public TapTypes tapType;
    public RectTransform target;

    /// <summary>
    /// Set by SetEventTrigger and kept so that MoveNext can destroy it when leaving this part.
    /// </summary>
    internal EventTrigger eventTrigger;
  }

  public Color backgroundColor;

  public RectTransform bakcgroundsParent;

  public Text text;

  public Text tapToContinueText;

  public Sprite bordesSprite;

  public RectTransform screenTouchEvent;

  public Part[] parts;

  private int currentPart;

  /// <summary>
  /// PlayerPrefs key that marks the tutorial as done; tutorials with the same ID share that flag.
  /// </summary>
  public string uniqueID = "Null";

  void Start() {
    // A tutorial whose dismissal Close recorded under uniqueID does not show again.
    enabled = !PlayerPrefs.HasKey(uniqueID);
    if (!enabled) {
      gameObject.SetActive(false);
      return;
    }

    // Left, right, upper and lower strips around the target; the fifth rectangle becomes the
    // border.
    bl = InstanceBackground();
    br = InstanceBackground();
    bu = InstanceBackground();
    bd = InstanceBackground();
    border = InstanceBackground();

    // Sliced so the border sprite's edges keep their size when sizeDelta changes each part.
    centerImage = border.GetComponent<Image>();
    centerImage.sprite = bordesSprite;
    centerImage.type = Image.Type.Sliced;

    SetEventTrigger();

    UpdateGUI();
  }

  /// <summary>
  /// Start only checks that the key exists, so the stored 0 has no meaning of its own.
  /// </summary>
  public void Close() {
    PlayerPrefs.SetInt(uniqueID, 0);
    gameObject.SetActive(false);
  }

  /// <summary>
  /// Only advances on screen-tap parts; target-tap parts advance through the target's EventTrigger.
  /// </summary>
  public void ScreenTouch() {
    if(parts[currentPart].tapType == Part.TapTypes.ScreenTap) {
      MoveNext();
    }
  }

  private RectTransform bl;
  private RectTransform br;
  private RectTransform bu;
  private RectTransform bd;

  private RectTransform border;

  private Image centerImage;

  private bool enabled = true;

  /// <summary>
  /// Each call makes one new child of bakcgroundsParent filled with backgroundColor, with its scale
  /// reset to one after parenting; Start calls it five times.
  /// </summary>
  private RectTransform InstanceBackground() {
    GameObject obj = new GameObject("Tutorial Background");

    RectTransform t = obj.AddComponent<RectTransform>();

    t.SetParent(bakcgroundsParent);

    t.localScale = Vector3.one;

    Image i = obj.AddComponent<Image>();
    i.color = backgroundColor;

    return t;
  }

  private void UpdateGUI() {
    RectTransform target = parts[currentPart].target;

    Debug.Log(target.sizeDelta);

    // The root's scale converts between world positions and canvas units; the strips are sized in
    // canvas units and positioned in world units.
    Vector2 scale = transform.root.localScale;

    // For example, a world position (400, 300) with root scale 0.5 becomes (800, 600) in canvas
    // units.
    Vector2 targetPosition = target.position;
    targetPosition.x /= scale.x;
    targetPosition.y /= scale.y;

    float offset = 5f;
    float textOffset = 10f;

    // Target bounds padded by 5 units; a target at x 800 that is 100 wide gives minX 745 and maxX
    // 855.
    float minX = targetPosition.x - target.sizeDelta.x / 2 - offset;
    float maxX = targetPosition.x + target.sizeDelta.x / 2 + offset;
    float minY = targetPosition.y - target.sizeDelta.y / 2 - offset;
    float maxY = targetPosition.y + target.sizeDelta.y / 2 + offset;

    float screenWidth = Screen.width / scale.x;
    float screenHeight = Screen.height / scale.y;

    //Border position settings
    border.sizeDelta = new Vector2(target.sizeDelta.x + offset * 2, target.sizeDelta.y + offset * 2);

    // The border is centred on the target and is 5 units wider on each side, framing exactly the
    // gap the four strips leave.
    border.position = target.position;

    //Backgrounds position settings
    bl.sizeDelta = new Vector2(minX + textOffset, screenHeight + (textOffset * 2));

    // The left strip runs from textOffset beyond the left screen edge to minX, and reaches
    // textOffset past the top and bottom. With minX 745 it is 755 wide and centred at 367.5.
    bl.position = new Vector2((bl.sizeDelta.x / 2 - textOffset) * scale.x,
      screenHeight / 2 * scale.y);

    br.sizeDelta = new Vector2(screenWidth - maxX + textOffset, screenHeight + (textOffset * 2));

    // The right strip runs from maxX to textOffset past the right screen edge.
    br.position = new Vector2((screenWidth - br.sizeDelta.x / 2 + textOffset) * scale.x,
      screenHeight / 2 * scale.y);

    bu.sizeDelta = new Vector2(target.sizeDelta.x + offset * 2, screenHeight - maxY + textOffset );

    // The upper strip is as wide as the padded target, centred on it, and runs from maxY to
    // textOffset above the screen.
    bu.position = new Vector2(targetPosition.x * scale.x,
      (screenHeight - bu.sizeDelta.y / 2 + textOffset) * scale.y);

    bd.sizeDelta = new Vector2(target.sizeDelta.x + offset * 2, minY + textOffset);

    // The lower strip runs from textOffset below the screen up to minY.
    bd.position = new Vector2(targetPosition.x * scale.x,
      (bd.sizeDelta.y / 2 - textOffset) * scale.y);

    //Setting texts and position
    text.text = GameManager.Language.GetString(parts[currentPart].messageTextTag);
    // The message is placed at the part's own position; its text comes from Language by tag.
    text.rectTransform.anchoredPosition3D = parts[currentPart].messageTextPosition;

    //Object settings
    if (parts[currentPart].tapType == Part.TapTypes.ScreenTap) {
      // Screen-tap parts make the border take raycasts and show the full-screen touch area and the
      // tap-to-continue hint; target-tap parts hide both.
      centerImage.raycastTarget = true;
      tapToContinueText.gameObject.SetActive(true);
      screenTouchEvent.gameObject.SetActive(true);
    } else {
      centerImage.raycastTarget = false;
      tapToContinueText.gameObject.SetActive(false);
      screenTouchEvent.gameObject.SetActive(false);
    }
  }

  /// <summary>
  /// Matches the EventTrigger callback signature; the event data is ignored.
  /// </summary>
  private void MoveNext(PointerEventData eventData) {
    MoveNext();
  }

  //Move to next part
  private void MoveNext() {
    // Removing the current trigger first stops a later click on the old target from advancing
    // again.
    Destroy(parts[currentPart].eventTrigger);

    currentPart++;

    //If this is the last part, close the GUI
    if (currentPart >= parts.Length ) {
      // Past the last part, Close records completion and hides the object, so no new trigger is
      // added.
      Close();
      return;
    }

    SetEventTrigger();

    UpdateGUI();
  }

  private void SetEventTrigger() {
    // Added for every part whatever its tapType, so a click on the target always advances.
    parts[currentPart].eventTrigger = parts[currentPart].target.gameObject.AddComponent<EventTrigger>();

    EventTrigger.Entry pointerClick = new EventTrigger.Entry();
    pointerClick.eventID = EventTriggerType.PointerClick;
    pointerClick.callback.AddListener((data) => { MoveNext((PointerEventData)data); });

    parts[currentPart].eventTrigger.triggers.Add(pointerClick);
  }
}

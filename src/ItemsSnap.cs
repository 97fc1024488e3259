/*
 * Snaps a horizontal ScrollRect to whole items and scales each item by how close it is to the
 * center. Each frame, Update turns the content's x offset into a fractional item index and rounds
 * it to selectedItem. It blends the two nearest items between backItemsScale and 1. When the
 * content is not being dragged and moves slowly enough, it lerps the content toward the selected
 * slot. SelectItem jumps straight to a slot using the same position formula.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(ScrollRect))]
public class ItemsSnap : MonoBehaviour, IBeginDragHandler, IEndDragHandler {
	[System.NonSerialized]
	public int selectedItem;
	[System.NonSerialized]
	public RectTransform[] items;

	[Range(0.1f, 1)]
	public float backItemsScale = .8f;
	public float snapLerp = 20;
	public float minScrollVelocityToSnap = 40;

	/// <summary>
	/// Set by the drag handlers; while true, Update keeps scaling items but does not snap.
	/// </summary>
	bool dragging;

	ScrollRect scrollRect;
	HorizontalLayoutGroup layout;

	void Awake() {
		scrollRect = GetComponent<ScrollRect>();
		layout = scrollRect.content.GetComponent<HorizontalLayoutGroup>();

		UpdateItems();
	}

	void Update() {
		if (items == null || items.Length == 0)
			return;

		if (items.Length > 1) {
			// Content offset that corresponds to item 0; each later item sits one equal step
			// lower.
			float normalizedXPos = scrollRect.content.sizeDelta.x / 2 - scrollRect.viewport.sizeDelta.x / 2;
			float contentPos = (scrollRect.content.localPosition.x - normalizedXPos);

			// Divides the distance moved by one step (full travel / (count-1)). With offset 420
			// and 4 items a step is 840/3 = 280, so a position of 280 gives 140/280 = 0.5.
			contentPos = Mathf.Abs(contentPos)/(normalizedXPos*2/(items.Length-1));

			selectedItem = Mathf.RoundToInt(contentPos);

			int oldPosition = Mathf.FloorToInt(contentPos);
			int nextPosition = Mathf.CeilToInt(contentPos);
			float delta = contentPos - oldPosition;
			float backItemDelta = 1 - backItemsScale;

			for (int i = 0; i < items.Length; i++) {
				if (i == oldPosition) {
					// At delta 0.5 with backItemsScale 0.8, both neighbours get 0.9; at delta 0
					// the lower item reaches full scale 1.
					items[i].localScale = Vector3.one * (backItemsScale + backItemDelta * (1 - delta));
				}else if (i == nextPosition) {
					items[i].localScale = Vector3.one * (backItemsScale + backItemDelta * delta);
				}
				else {
					items[i].localScale = Vector3.one * backItemsScale;
				}
			}

			if (!dragging) {
				if (Mathf.Abs(scrollRect.velocity.x) <= minScrollVelocityToSnap) {
					// Recovers one item width as content width minus all gaps, divided by the
					// count, matching SelectItem.
					float width = (scrollRect.content.sizeDelta.x - ((items.Length - 1) * layout.spacing)) / items.Length;
					contentPos = normalizedXPos - (selectedItem * (width + layout.spacing));
					// Moves a fraction snapLerp*deltaTime of the remaining distance each frame,
					// e.g. 20 * 0.016 ≈ 0.32.
					scrollRect.content.localPosition = Vector3.Lerp(scrollRect.content.localPosition, new Vector3(contentPos, scrollRect.content.localPosition.y), snapLerp * Time.deltaTime);
				}
			}
		}
	}

	public void SelectItem(int item) {
		if (items.Length == 0)
			return;

		// Update recomputes selectedItem from the content position on the next frame.
		selectedItem = item;
		float normalizedXPos = scrollRect.content.sizeDelta.x / 2 - scrollRect.viewport.sizeDelta.x / 2;
		float width = (scrollRect.content.sizeDelta.x - ((items.Length - 1) * layout.spacing)) / items.Length;
		scrollRect.content.localPosition = new Vector3(normalizedXPos - (selectedItem * (width + layout.spacing)), scrollRect.content.localPosition.y);
	}

	public void OnBeginDrag(PointerEventData eventData) {
		dragging = true;
	}

	public void OnEndDrag(PointerEventData eventData) {
		dragging = false;
	}

	public void UpdateItems() {
		items = new RectTransform[scrollRect.content.childCount];
		for (uint i = 0; i < items.Length; i++)
			items[i] = scrollRect.content.GetChild((int)i).GetComponent<RectTransform>();
	}
}

/*
 * Displays the player's money and animates it toward the value held by GameManager.Money. Each
 * frame it detects a changed total, plays a coin sound and optionally pops the text scale. It
 * counts the shown number toward the total, and it flashes the icon after MoneySignal is called
 * through the singleton instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyGUI : ComponentSingleton<MoneyGUI> {
	public Text moneyText;
	public Image moneyImage;
	public bool showEffectWhenAdding;

	private Color signalColor;
	/// <summary>
	/// Starts at 10 so the icon does not flash before MoneySignal sets it to 0; a flash lasts 2
	/// seconds.
	/// </summary>
	private float signalTime = 10;
	private int currentMoney;
	private int targetMoney;
	private float currentScale;

	void Start() {
		targetMoney = GameManager.Money.money;
		currentMoney = GameManager.Money.money;
	}

	void Update() {
		if (signalTime < 2) {
			// The color swings between white and signalColor every 0.2 seconds.
			moneyImage.color = Color.Lerp(Color.white, signalColor, Mathf.PingPong(signalTime, 0.2f) / 0.2f);
			signalTime += Time.deltaTime;
		}
		else {
			moneyImage.color = Color.white;
		}

		if(targetMoney != GameManager.Money.money) {
			targetMoney = GameManager.Money.money;
			currentScale = 1.2f;
			GameSoundsManager.instance.PlaySound("coins_collect");
		}

		if(showEffectWhenAdding && currentScale > 1) {
			currentScale -= Time.deltaTime;
			if(currentScale < 1)
				currentScale = 1;

			moneyText.rectTransform.localScale = Vector3.one * currentScale;
		}

		if(currentMoney != targetMoney) {
			// t = deltaTime / (gap/100000). A gap of 1000 at 60 fps gives t ≈ 1.67, which Lerp
			// clamps to a jump, while a gap of 100000 gives t ≈ 0.017 and takes many frames.
			currentMoney = (int)Mathf.Lerp(currentMoney, GameManager.Money.money, Time.deltaTime / (Mathf.Abs(currentMoney - GameManager.Money.money) / 100000.0f));
		}

		moneyText.text = currentMoney.ToString("###,###,##0");
	}

	void _MoneySignal(Color color) {
		signalColor = color;
		signalTime = 0;
	}

	static public void MoneySignal(Color color) {
		instance._MoneySignal(color);
	}
}

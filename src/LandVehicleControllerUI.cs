/*
 * Runs the in-game HUD for a land vehicle and enforces its run rules. Update redraws the gasoline,
 * nitro, ammunition and time bars, and drains the shared time value, killing the vehicle when it
 * runs out. It spends or refills ammunition while fire is held, tracks the farthest distance, and
 * saves the per-scene best distance in PlayerPrefs. It also ends the game after the vehicle stays
 * too slow. The button methods forward input to the vehicle, and OnDestroy pays money for beating
 * the stored record.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LandVehicleControllerUI : MonoBehaviour {
	[System.Serializable]
	public class UiBar {
		public RectTransform root;
		public RectTransform bar;
		public RectTransform background;
		/// <summary>
		/// Pixels left empty at each end of the bar inside its background.
		/// </summary>
		public float barSpace = 1;
	}

	[HideInInspector]
	public LandVehicleBehavior vehicle;

	public Text distanceText;

	public UiBar gasolineBar;
	public UiBar nitroBar;
	public UiBar ammunitionBar;
	public UiBar timeBar;

	public RectTransform nitroButton;
	public RectTransform fireButton;

	public RectTransform rpmPointer;
	public Vector2 rpmPointerLimits;

	public RectTransform SpeedPointer;
	public Vector2 speedPointerLimits;

	public RectTransform engineBrokenMessage;
	public RectTransform tooLateMessage;
	public RectTransform tooSlowMessage;
	public Graphic[] tooSlowMessageGraphics;
	public UiBar tooSlowTimeBar;

	public float SpeedometerMaxSpeed = 270;
	public float maxTime = 60;
	public float ammunitionDecreaseSpeed = .2f;
	public float ammunitionIncreaseSpeed = .1f;
	public float weaponBlockTime = 3;
	public float vehicleMinSpeed = 5;
	public float minTimeSlow = 3;
	public float maxTimeSlow = 10;

	private WeaponBehavior[] weapons;
	private float currentAmmunition = 1;
	private bool shot;
	private float vehicleStartPos;
	private float currentDistance;
	private float previousBestDistance;
	private float bestDistance;
	private string bestDistancePrefsName;
	private float currentSlowTime;
	private float weaponBlockEndTime;

	/// <summary>
	/// Static, so every instance shares it; only Start and ResetTime refill it to 1, which is a
	/// full bar.
	/// </summary>
	private static float currentTime;

	public static void ResetTime() {
		currentTime = 1;
	}

	void Start() {
		currentTime = 1;
		if (!vehicle.haveNitro) {
			nitroButton.gameObject.SetActive(false);
			nitroBar.root.gameObject.SetActive(false);
		}

		weapons = vehicle.GetComponentsInChildren<WeaponBehavior>();

		if (weapons.Length == 0)
			fireButton.gameObject.SetActive(false);

		vehicleStartPos = vehicle.transform.position.x;

		bestDistancePrefsName = SceneManager.GetActiveScene().name + "_best_distance";
		bestDistance = PlayerPrefs.GetFloat(bestDistancePrefsName);
		previousBestDistance = bestDistance;

		GameValues.objectsBroken = 0;
		GameValues.recordBonus = 0;
	}

	void Update() {
		AjustBar(gasolineBar, vehicle.currentGasoline);
		AjustBar(nitroBar, vehicle.currentNitro);
		AjustBar(ammunitionBar, currentAmmunition);
		AjustBar(timeBar, currentTime);

		// Drains 1/maxTime per second, so with maxTime 60 a full bar lasts 60 seconds.
		currentTime -= Time.deltaTime/maxTime;
		if (!vehicle.isDead) {
			if (currentTime <= 0) {
				vehicle.KillVehicle();
				engineBrokenMessage.gameObject.SetActive(false);
				tooLateMessage.gameObject.SetActive(true);
				tooSlowMessage.gameObject.SetActive(false);
			}
		}

		// After ammunition hits 0, it neither drains, refills nor fires for weaponBlockTime
		// seconds.
		if (Time.time > weaponBlockEndTime) {
			if (shot)
				currentAmmunition -= Time.deltaTime * ammunitionDecreaseSpeed;
			else
				currentAmmunition += Time.deltaTime * ammunitionIncreaseSpeed;

			currentAmmunition = Mathf.Clamp01(currentAmmunition);

			// The exact comparison works because Clamp01 returns exactly 0 for anything below it.
			if(currentAmmunition == 0)
				weaponBlockEndTime = Time.time + weaponBlockTime;

			if (shot) {
				foreach (WeaponBehavior w in weapons) {
					w.Shot();
				}
			}
		}

		var vehicleXPos = (vehicle.transform.position.x - vehicleStartPos);
		// currentDistance only grows, so driving backwards never lowers it.
		if(vehicleXPos > currentDistance) currentDistance = vehicleXPos;
		if (currentDistance > bestDistance) {
			bestDistance = currentDistance;
			PlayerPrefs.SetFloat(bestDistancePrefsName, bestDistance);
		}

		//text formatted: "your distance / best: best distance"
		distanceText.text = string.Format("{0}m / {1}: {2}m", currentDistance.ToString("###,##0"), GameManager.Language.GetString("best"), bestDistance.ToString("###,##0"));

		// Full damage shows only the engine message and returns early, skipping the slow timer and
		// the blinking.
		if(vehicle.currentDamages == 1) {
			engineBrokenMessage.gameObject.SetActive(true);
			tooLateMessage.gameObject.SetActive(false);
			tooSlowMessage.gameObject.SetActive(false);

			return;
		}else if(Mathf.Abs(vehicle.speed) < vehicleMinSpeed) {
			currentSlowTime += Time.deltaTime;
		}else {
			currentSlowTime = 0;
		}

		// With min 3 and max 10, the message appears after 3 seconds of slow driving. Its bar
		// shrinks from 1 to 0 over the next 7 seconds (0.5 at 6.5 s), and at 10 seconds GameOver
		// is enabled.
		if(currentSlowTime >= maxTimeSlow) {
			GameOver.instance.Enable();
			return;
		}else if(currentSlowTime > minTimeSlow) {
			tooSlowMessage.gameObject.SetActive(true);
			AjustBar(tooSlowTimeBar, 1 - ((currentSlowTime - minTimeSlow) / (maxTimeSlow - minTimeSlow)));
		}else {
			tooSlowMessage.gameObject.SetActive(false);
		}

		// Alpha ping-pongs between 0 and 0.5, so the graphics are fully transparent while the slow
		// timer is 0.
		MakeGraphicsBlink(tooSlowMessageGraphics, currentSlowTime, .5f);
	}

	void OnApplicationPause() {
		OnDestroy();
	}

	/// <summary>
	/// Pays 10 per meter beyond the record loaded in Start. GameValues.recordBonus keeps what was
	/// already paid, so a pause followed by destroy only adds the difference: 12.5 m over pays 125,
	/// and a later 15 m pays 25 more.
	/// </summary>
	void OnDestroy() {
		if(bestDistance > previousBestDistance) {
			int recordBonus = (int)((bestDistance - previousBestDistance) * 10);
			GameManager.Money.AddMoney(recordBonus - GameValues.recordBonus);
			GameValues.recordBonus = recordBonus;
		}
	}

	void MakeGraphicsBlink(Graphic[] graphics, float time, float timeLength) {
		float pingPong = Mathf.PingPong(time, timeLength);

		foreach (Graphic g in graphics) {
			Color c = g.color;
			c.a = pingPong;
			g.color = c;
		}
	}

	/// <summary>
	/// Width is the inner width times value, and x is half the background width times value; a 200
	/// background at 0.5 gives x = 50.
	/// </summary>
	void AjustBar(UiBar bar, float value) {
		Vector2 sizeTemp = bar.bar.sizeDelta;
		sizeTemp.x = (bar.background.sizeDelta.x - bar.barSpace * 2) * value;
		bar.bar.sizeDelta = sizeTemp;

		Vector3 posTemp = bar.bar.anchoredPosition3D;
		posTemp.x = bar.background.sizeDelta.x / 2 * value;
		bar.bar.anchoredPosition3D = posTemp;
	}

	public void AcceleratorDown() {
		vehicle.AcceleratorDown();
	}

	public void AcceleratorUp() {
		vehicle.AcceleratorUp();
	}

	public void BrakeDown() {
		vehicle.BrakeDown();
	}

	public void BrakeUp() {
		vehicle.BrakeUp();
	}

	public void NitroButtonDown() {
		vehicle.NitroButtonDown();
	}

	public void NitroButtonUp() {
		vehicle.NitroButtonUp();
	}

	/// <summary>
	/// Only sets a flag; Update does the shooting and ammunition accounting.
	/// </summary>
	public void FireButtonDown() {
		shot = true;
	}

	public void FireButtonUp() {
		shot = false;
	}
}

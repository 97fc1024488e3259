/*
 * Runs the end-of-game screen. Enable pauses time, hides the controls, centres the camera and
 * silences the vehicle's audio, then starts a coroutine. After the frame renders, the coroutine
 * captures a square screenshot centred on the vehicle, fills in the totals and plays a white
 * flash. ShareScreenshot needs that capture to exist, and Continue restores time and goes back to
 * vehicle selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameOver : ComponentSingleton<GameOver>
{
	public RectTransform controlMenu;
	public RectTransform gameOverMenu;
	public RawImage screenShotImage;
	public Image cameraShotEffectImage;
	public Text objectsBrokenText;
	public Text recordBonusText;
	public Text totalMoneyText;
	/// <summary>
	/// Money at scene start; it is recorded here but not read in the code shown.
	/// </summary>
	private int startMoney;
	public float effectLenght = 0.3f;
	private Texture2D screenshot;

	private void Start()
	{
		startMoney = GameManager.Money.money;
	}

	public void Continue()
	{
		Time.timeScale = 1;
		SceneLoader.LoadScene("vehicle_selection");
	}

	public void Enable()
	{
		// Scaled time stops here. The coroutines below still run because they wait on frames, and
		// the flash times itself with realtimeSinceStartup.
		Time.timeScale = 0;
		controlMenu.gameObject.SetActive(false);
		ComponentSingleton<CameraVehicleFocus>.instance.CenterVehicle();
		AudioSource[] sources = VehicleSelection.instance.GetComponentsInChildren<AudioSource>();
		foreach (AudioSource s in sources)
		{
			s.Stop();
		}
		// Started by its string name, so renaming the method would silently stop the capture.
		StartCoroutine("TakeScreeShot");
	}

	private IEnumerator TakeScreeShot()
	{
		// ReadPixels has to run after rendering is done, or it reads an unfinished frame buffer.
		yield return new WaitForEndOfFrame();
		Vector3 vehicleScreenPos = Camera.main.WorldToScreenPoint(VehicleSelection.instance.transform.position);
		float Xsize = Mathf.Min(vehicleScreenPos.x, Screen.width - vehicleScreenPos.x);
		float Ysize = Mathf.Min(vehicleScreenPos.y, Screen.height - vehicleScreenPos.y);
		// Largest square centred on the vehicle that fits on screen, less 4 px. Example: vehicle
		// at (300,200) on an 800x600 screen gives Xsize 300, Ysize 200 and size 396.
		int size = (int)(Mathf.Min(Xsize, Ysize) * 2) - 4;
		screenshot = new Texture2D(size, size, TextureFormat.RGB24, false);
		screenshot.ReadPixels(new Rect(vehicleScreenPos.x - size / 2, vehicleScreenPos.y - size / 2, size, size), 0, 0);
		screenshot.Apply();
		screenShotImage.texture = screenshot;

		gameOverMenu.gameObject.SetActive(true);
		objectsBrokenText.text = GameValues.objectsBroken.ToString("###,###,##0");
		recordBonusText.text = GameValues.recordBonus.ToString("###,###,##0");
		// The total shown is the sum of the two values above.
		totalMoneyText.text = (GameValues.objectsBroken + GameValues.recordBonus).ToString("###,###,##0");
		StartCoroutine("CameraFlashEffect");
	}

	private IEnumerator ValueTextsDelayEffect()
	{
		
		yield return null;
	}

	private IEnumerator CameraFlashEffect()
	{
		cameraShotEffectImage.gameObject.SetActive(true);
		float effectStartTime = Time.realtimeSinceStartup;
		float alpha = 1;
		while (alpha > 0)
		{
			// With effectLenght 0.3, alpha is 0.5 after 0.15 s and reaches 0 at 0.3 s, which ends
			// the loop.
			alpha = 1 - (Time.realtimeSinceStartup - effectStartTime) / effectLenght;
			alpha = Mathf.Clamp01(alpha);
			cameraShotEffectImage.color = new Color(1, 1, 1, alpha);

			yield return null;
		}
		cameraShotEffectImage.gameObject.SetActive(false);
	}

	/// <summary>
	/// Writes the last capture to a PNG, overwriting the previous file. Outside the editor it then
	/// opens an Android chooser to send it as image/png via ACTION_SEND.
	/// </summary>
	public void ShareScreenshot()
	{
		byte[] screenshotPNG = screenshot.EncodeToPNG();
		string screenshotPath = System.IO.Path.Combine(Application.persistentDataPath, "Psycho Driver Racing Screenshot.png");
		System.IO.File.WriteAllBytes(screenshotPath, screenshotPNG);

		if (!Application.isEditor)
		{
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + screenshotPath);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);

			intentObject.Call<AndroidJavaObject>("setType", "image/png");

			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

			AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share via");
			currentActivity.Call("startActivity", jChooser);
		}
	}
}

/*
 * While enabled is set, fades the graphic back and forth between signalColor and white. Each fade
 * lasts exchangeTime, and the next one starts when it ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageColorSignal : MonoBehaviour 
{
	public Graphic image;
	public Color signalColor = Color.gray;

	public float exchangeTime;
	public bool enabled;

	private float lastUpdateTime;
	private bool colorTime = true;

	void Update()
	{
		if(enabled && Time.time >= lastUpdateTime + exchangeTime)
		{
			image.CrossFadeColor(colorTime ? signalColor : Color.white, exchangeTime, true, true);
			colorTime = !colorTime;
			lastUpdateTime = Time.time;
		}
	}

}

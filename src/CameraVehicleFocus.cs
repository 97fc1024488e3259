/*
 * Keeps an orthographic camera framed on the vehicle held by VehicleSelection.instance, zooming
 * out and shifting the view as the vehicle speeds up. UpdateBounds measures the vehicle's sprites
 * and stores the centre of that box relative to the vehicle. FixedUpdate and CenterVehicle then
 * move the box along with the vehicle, unless updateBounds requests a fresh measurement every
 * step. FixedUpdate eases size and position toward their targets, while CenterVehicle sets them at
 * once.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraVehicleFocus : ComponentSingleton<CameraVehicleFocus> 
{
	public float lerp = 2;
	public float vehicleMaxSpeed = 50;
	public Vector2 vehicleCenter = Vector2.one / 2;
	public float centerModifyOnMoviment = 0.5f;

	[Range(0.1f, 1)]
	public float vehicleScale1 = 0.5f;

	[Range(0.1f, 1)]
	public float vehicleScale2 = 0.3f;

	public bool lerpX = true;
	public bool lerpY = true;

	public bool updateBounds = false;
	private Bounds vehicleBounds;
	private Vector3 relativeCenter;

	private Camera camera;
	private Rigidbody2D rigidBody;

	void Start()
	{
		this.camera = GetComponent<Camera>();
		UpdateBounds();
	}

	void FixedUpdate()
	{
		if(VehicleSelection.instance == null)
		{
			return;
		}

		if(updateBounds || rigidBody == null)
		{
			UpdateBounds();
		}
		else
		{
			vehicleBounds.center = VehicleSelection.instance.transform.position + relativeCenter;
		}

		float ratio = (float)Screen.width / (float)Screen.height;

		// Speed as a fraction of vehicleMaxSpeed, clamped to 0..1, so 25 with the default 50 gives
		// 0.5.
		float speedFactor = Mathf.Clamp01(rigidBody.velocity.magnitude / vehicleMaxSpeed);

		// The target size makes the vehicle's width fill a fraction of the screen width, going
		// from vehicleScale1 at rest to vehicleScale2 at full speed. For example, width 4, ratio
		// 16/9 and speed factor 0 give 4 / 2 / 0.5 / 1.78 ≈ 2.25. A larger lerp makes the easing
		// slower.
		camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, vehicleBounds.size.x / 2 * (1 / Mathf.Lerp(vehicleScale1, vehicleScale2, speedFactor)) / ratio,
			Time.deltaTime / lerp);

		Vector3 centeredVehiclePoint = vehicleCenter;
		// The offset leans along the velocity by up to centerModifyOnMoviment at full speed, then
		// the next two lines scale it into world units using the camera's half-height, and
		// half-width for x.
		centeredVehiclePoint += (Vector3)(rigidBody.velocity.normalized * centerModifyOnMoviment * speedFactor);
		centeredVehiclePoint.x *= camera.orthographicSize * ratio;
		centeredVehiclePoint.y *= camera.orthographicSize;
		
		// A z of -10 keeps the camera in front of the 2D scene.
		Vector3 nextCameraPosition = new Vector3(vehicleBounds.center.x, vehicleBounds.center.y, -10) + centeredVehiclePoint;

		if(lerpX)
		{
			nextCameraPosition.x = Mathf.Lerp(transform.position.x, nextCameraPosition.x,
			                                  Time.deltaTime / lerp);
		}

		if(lerpY)
		{
			nextCameraPosition.y = Mathf.Lerp(transform.position.y, nextCameraPosition.y,
			                                  Time.deltaTime / lerp);
		}


		transform.position = nextCameraPosition;
	}

	public void UpdateBounds()
	{
		if(VehicleSelection.instance == null)
		{
			return;
		}

		if(rigidBody == null)
		{
			rigidBody = VehicleSelection.instance.GetComponent<Rigidbody2D>();
		}


		SpriteRenderer[] sprites = VehicleSelection.instance.GetComponentsInChildren<SpriteRenderer>();
		// The first sprite seeds the box so Encapsulate grows from real bounds rather than from
		// the origin; this needs at least one SpriteRenderer under the vehicle.
		vehicleBounds = sprites[0].bounds;

		foreach(SpriteRenderer sprite in sprites)
		{
			vehicleBounds.Encapsulate(sprite.bounds);
		}

		relativeCenter = vehicleBounds.center - VehicleSelection.instance.transform.position;
	}

	public void CenterVehicle()
	{
		if(updateBounds || rigidBody == null)
		{
			UpdateBounds();
		}
		else
		{
			vehicleBounds.center = VehicleSelection.instance.transform.position + relativeCenter;
		}

		float ratio = (float)Screen.width / (float)Screen.height;

		// This uses the same framing as FixedUpdate at zero speed, applied without easing or the
		// vehicleCenter offset.
		camera.orthographicSize = vehicleBounds.size.x / 2 * (1 / vehicleScale1) / ratio;

		Vector3 nextCameraPosition = new Vector3(vehicleBounds.center.x, vehicleBounds.center.y, -10);


		transform.position = nextCameraPosition;
	}
}

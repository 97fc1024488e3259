/*
 * Simulates a wheeled vehicle. Input methods set the accelerating, braking and nitro flags, and
 * Update turns them into wheel motor or brake torque, body torque, engine rpm and pitch, and
 * gasoline and nitro use. Damage, gasoline and nitro are each kept in 0..1. Damage lowers every
 * torque through vehicleQuality, and these levels together decide when the vehicle dies and game
 * over is scheduled. Upgrade levels come from PerformanceSettings through SettingValue, and
 * UpdatePerformanceSettings resizes and retunes the wheels from the anchor heights recorded in
 * Awake. In the garage scene Update does nothing and the engine sound is stopped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LandVehicleBehavior : VehicleBehavior
{
    public float engineSoundMaxPitch = 2f;

    public AudioClip engineAudioClip;

    protected AudioSource engineSound;

    public PerformanceSettings performanceSettings;

    public float controlTorque = 1000;
    public float motorTorque = 2000;
    public float brakeTorque = 3000;
    public int minRpm = 700;
    public int maxRpm = 5000;
    public float diferencial = 3.5f;
    public float accelerationLerp = 2f;

    public float gasolineWasteTime = 60f;
    public float resistence = 500f;

    [Range(.1f, 1f)]
    public float minVehicleQuality = .8f;

    [SerializeField]
    private bool useNitro = false;
    public float nitroTorque = 3000f;
    public float nitroWasteTime = 30f;

    protected WheelsBehavior wheels;
    private float m_motorRpm;
    protected float m_currentDamages;
    protected float m_currentGasoline = 1f;
    protected float m_currentNitro;
    protected float m_motorSpeed;
    protected bool m_accelerating;
    protected bool m_breaking;
    protected bool m_usingNitro;

    protected Rigidbody2D m_rigidbody;

    public Vector2 centerOfMass;

    private float acceleration;

    private float[] startWheelsHeight;

    protected bool inTheGarage;

    public bool haveNitro {
        // Nitro counts as available only when the vehicle allows it and the nitro upgrade level is
        // above zero.
        get { return useNitro && performanceSettings.nitro.currentLevel > 0; }
    }
    public float speed {
        // The velocity is rotated into the vehicle's local frame, so x is speed along the
        // vehicle's forward axis and is negative when it rolls backward. The factor 3.6 turns
        // metres per second into km/h.
        get { return (Quaternion.Inverse(transform.rotation) * rigidbody.velocity).x * 3.6f; }
    }
    public float motorRpm {
        get { return m_motorRpm; }
    }
    public float currentDamages {
        get { return m_currentDamages; }
    }
    public float currentGasoline {
        get { return m_currentGasoline; }
    }
    public float currentNitro {
        get { return m_currentNitro; }
    }
    public float motorSpeed {
        get { return m_motorSpeed; }
    }
    public bool accelerating {
        get { return m_accelerating; }
    }
    public bool breaking {
        get { return m_breaking; }
    }
    public bool usingNitro {
        get { return m_usingNitro; }
    }
    public Rigidbody2D rigidbody {
        get { return m_rigidbody; }
    }
    public bool isDead {
        get;
        private set;
    }

    private void Awake()
    {
        wheels = GetComponent<WheelsBehavior>();
        m_rigidbody = GetComponent<Rigidbody2D>();
        m_rigidbody.centerOfMass = centerOfMass;

        // Each wheel joint's original anchor height is recorded once here, so
        // UpdatePerformanceSettings always lowers a wheel from that height and repeated upgrades
        // do not stack.
        startWheelsHeight = new float[wheels.wheels.Length];

        for(int i = 0; i < startWheelsHeight.Length; i++) {
            startWheelsHeight[i] = wheels.wheels[i].wheelJoint.anchor.y;
        }

        // The engine sound lives on its own child object placed at the vehicle, so it moves with
        // the vehicle.
        GameObject soundObject = new GameObject("Engine Sound");
        engineSound = soundObject.AddComponent<AudioSource>();
        engineSound.loop = true;
        engineSound.clip = engineAudioClip;
        engineSound.Play();
        soundObject.transform.position = transform.position;
        soundObject.transform.SetParent(transform);
    }

    protected virtual void Start()
    {
        inTheGarage = SceneManager.GetActiveScene().name == "vehicle_garage";
        // Desativa as partes do carro que são de movimento
        if(inTheGarage) {
            BrakeDown();
            engineSound.Stop();
        }
    }

    protected virtual void Update()
    {
        // Esse if separa toda a lógica (incluindo os controles do carro) da cena da garagem
        if(inTheGarage) {
            return;
        }

        if(isDead) {
            // While dead, motorSpeed decays toward 0 and the pitch below follows it before the
            // early return, so the engine sound winds down.
            m_motorSpeed = Mathf.Lerp(m_motorSpeed, 0f, Time.deltaTime * 4f);
        }

        engineSound.pitch = m_motorSpeed * engineSoundMaxPitch;

        // Once dead, the rest of Update is skipped, so refilling gasoline or nitro afterward does
        // not clear isDead.
        if(isDead)
            return;

        // Because && binds tighter than ||, this reads as (no usable nitro and no gasoline) or
        // full damage. An empty tank with 0.4 nitro and haveNitro true keeps the vehicle alive.
        if((haveNitro == false || m_currentNitro == 0f) && m_currentGasoline == 0f || m_currentDamages == 1f) {
            // Caso ele já esteja morto, ignora o resto
            if(isDead)
                return;

            // Caso ele tenha morrido agora, invoke a tela de game over para aparecer depois de 5 segundos
            isDead = true;
            // The game over screen appears 5 seconds after death.
            Invoke("EnableGameOver", 5f);
        }
        else if(isDead) {
            // Caso ele tenha não esteja morto, mas o estado dele seja morto, mude o estado
            isDead = false;
            CancelInvoke("EnableGameOver");
        }

        // Desativa o nitro caso não tenha nitro
        if(m_currentNitro == 0f)
            m_usingNitro = false;

        // Desativa a aceleração e freio caso não tenha gasolina
        if(m_currentGasoline == 0f) {
            // With an empty tank only nitro can still drive the vehicle, because the accelerator
            // and brake flags are cleared.
            m_accelerating = false;
            m_breaking = false;
        }

        // Aqui é a parte física da aceleração e freio, contenho as funcionalidades diferences para ter mais flexibilidade
        if(m_accelerating || m_breaking || m_usingNitro) {
            // Aqui define a quantidade de aceleração, com efeito de lerp
            acceleration = Mathf.Lerp(acceleration, 1f, Time.deltaTime / accelerationLerp);
        }
        else {
            // Aqui define a quantidade de aceleração sendo 0, com efeito de lerp
            acceleration = Mathf.Lerp(acceleration, 0f, Time.deltaTime / accelerationLerp);
        }

        float motorMultiplier = SettingValue(performanceSettings.motor);
        // Damage 0 gives full quality 1 and full damage gives minVehicleQuality. For example,
        // damage 0.5 with 0.8 gives 0.9.
        float vehicleQuality = Mathf.Lerp(1f, minVehicleQuality, m_currentDamages);

        // Aqui ele faz a parte de se mover para frente, parar ou se mover para trás
        if(m_accelerating || m_breaking || m_usingNitro) {
            // Caso use o nitro, terá uma velocidade extra
            int mult = m_accelerating || m_usingNitro ? 1 : -1;
            float s = speed;

            // Caso a direção da velocidade seja diferente da direção do carro e a velocidade não seja pequena, irá frear
            if(mult != Mathf.Sign(s) && Mathf.Abs(s) > 10f) {
                wheels.ApplyBrakeTorque(brakeTorque * SettingValue(performanceSettings.breaks) * vehicleQuality);
            }
            else {
                // Caso não, irá acelerar
                float torque = motorTorque * motorMultiplier * vehicleQuality;

                if(m_usingNitro) {
                    torque += nitroTorque * SettingValue(performanceSettings.nitro) * vehicleQuality;
                }

                // Forward drive uses a negative motor speed. maxMotorTorque grows with
                // acceleration, so torque ramps in as the eased acceleration rises.
                wheels.ApplyMotorTorque(new JointMotor2D() {
                    motorSpeed = -torque * mult,
                    maxMotorTorque = torque * acceleration
                });
            }

            // This extra impulse rotates the body in the drive direction and is scaled by the same
            // acceleration and quality.
            m_rigidbody.AddTorque(controlTorque * mult * acceleration * vehicleQuality * Time.deltaTime, ForceMode2D.Impulse);
        }
        else {
            // A default motor has zero speed and zero torque, so the wheels coast.
            wheels.ApplyMotorTorque(new JointMotor2D());
        }

        // Engine rpm eases toward the absolute wheel rpm times the differential, scaled by
        // acceleration.
        m_motorRpm = Mathf.Lerp(m_motorRpm, Mathf.Abs(wheels.GetWheelsRpm()) * diferencial * acceleration, Time.deltaTime * 5);
        // At idle the value is 700 / 5000 = 0.14, which gives a pitch of 0.28 with the default max
        // pitch of 2.
        m_motorSpeed = (minRpm + m_motorRpm) / maxRpm;

        // Gasoline drains every frame while the vehicle is alive, whether or not the throttle is
        // held, so a full tank lasts gasolineWasteTime seconds.
        m_currentGasoline -= Time.deltaTime / gasolineWasteTime;
        m_currentGasoline = Mathf.Clamp01(m_currentGasoline);

        if(m_usingNitro) {
            // Nitro drains only while in use, so a full bottle lasts nitroWasteTime seconds of
            // continuous use.
            m_currentNitro -= Time.deltaTime / nitroWasteTime;
            m_currentNitro = Mathf.Clamp01(m_currentNitro);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        float magnitude = collision.relativeVelocity.magnitude;
        // The hit sound plays for any collision with a relative speed of at least 10. Damage is
        // added only for colliders on layer 11.
        if(magnitude >= 10f) {
            ComponentSingleton<GameSoundsManager>.instance.PlaySound("vehicle_hit");
        }

        if(collision.collider.gameObject.layer == 11) {
            // Damage is the impact speed divided by resistence. For example, 25 / 500 adds 0.05.
            m_currentDamages += magnitude / resistence;
            m_currentDamages = Mathf.Clamp01(m_currentDamages);
        }
    }

    public void AddDamage(float damage)
    {
        // Uses the same scaling and clamp as collision damage, so damage 500 with the default
        // resistence sets damage to full.
        m_currentDamages += damage / resistence;
        m_currentDamages = Mathf.Clamp01(m_currentDamages);
    }

    /// <summary>
    /// Mata o veículo
    /// </summary>
    public void KillVehicle()
    {
        isDead = true;
        Invoke("EnableGameOver", 5f);
    }

    /// <summary>
    /// Ativa a tela de game over
    /// </summary>
    private void EnableGameOver()
    {
        ComponentSingleton<GameOver>.instance.Enable();
    }

    public void FillGasoline()
    {
        m_currentGasoline = 1f;
    }

    public void FillNitro()
    {
        m_currentNitro = 1f;
    }

    public override Dictionary<string, VehicleBehavior.PerformanceSetting> GetPerformanceSettings()
    {
        Dictionary<string, VehicleBehavior.PerformanceSetting> settings = new Dictionary<string, VehicleBehavior.PerformanceSetting>();

        // Nitro is listed only when the vehicle allows it. Each other setting is listed only when
        // its use flag is set.
        if(useNitro && performanceSettings.nitro.use)
            settings.Add("nitro", performanceSettings.nitro);

        if(performanceSettings.motor.use)
            settings.Add("motor", performanceSettings.motor);

        if(performanceSettings.breaks.use)
            settings.Add("breaks", performanceSettings.breaks);

        if(performanceSettings.suspensions.use)
            settings.Add("suspensions", performanceSettings.suspensions);

        if(performanceSettings.tires.use)
            settings.Add("tires", performanceSettings.tires);

        if(performanceSettings.wheels.use)
            settings.Add("wheels", performanceSettings.wheels);

        return settings;
    }

    public override void UpdatePerformanceSettings()
    {
        int i = 0;
        foreach(WheelsBehavior.Wheel wheel in wheels.wheels) {
            // The wheels level divided by 5 maps level 5 to 1. Level 2 gives 0.4, so the wheel
            // scale is 1.4 and the anchor drops 0.16 below its recorded height.
            float value = performanceSettings.wheels.currentLevel / 5f;

            float wheelSize = Mathf.Lerp(1f, 2f, value);
            wheel.collider.transform.localScale = new Vector3(wheelSize, wheelSize, 1f);

            wheel.wheelJoint.anchor = new Vector2(wheel.wheelJoint.anchor.x, Mathf.Lerp(startWheelsHeight[i], startWheelsHeight[i] - 0.4f, value));

            // JointSuspension2D is a struct, so it is copied, changed and then assigned back to
            // the joint.
            JointSuspension2D suspension = wheel.wheelJoint.suspension;
            suspension.frequency = 8f * SettingValue(performanceSettings.suspensions);
            wheel.wheelJoint.suspension = suspension;

            wheel.SetFriction(SettingValue(performanceSettings.tires));

            i++;
        }
    }

    public virtual void AcceleratorDown()
    {
        // The accelerator is ignored with an empty tank. Update also clears the flag if the tank
        // empties while it is held.
        if(m_currentGasoline == 0)
            return;

        m_accelerating = true;
    }

    public virtual void AcceleratorUp()
    {
        m_accelerating = false;
    }

    public virtual void BrakeDown()
    {
        m_breaking = true;
    }

    public virtual void BrakeUp()
    {
        m_breaking = false;
    }

    public virtual void NitroButtonDown()
    {
        // Nitro cannot start when empty. Update also clears the flag once nitro reaches 0.
        if(m_currentNitro == 0)
            return;

        m_usingNitro = true;
    }

    public virtual void NitroButtonUp()
    {
        m_usingNitro = false;
    }

    [System.Serializable]
    public class PerformanceSettings
    {
        public VehicleBehavior.PerformanceSetting nitro;
        public VehicleBehavior.PerformanceSetting motor;
        public VehicleBehavior.PerformanceSetting breaks;
        public VehicleBehavior.PerformanceSetting suspensions;
        public VehicleBehavior.PerformanceSetting tires;
        public VehicleBehavior.PerformanceSetting wheels;
    }
}

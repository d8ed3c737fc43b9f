/*
 * Drives a car from keyboard input every frame: the two first wheel colliders steer, a gear index
 * is chosen from speed while throttle is held, engine RPM comes from the average wheel RPM through
 * the gear and final drive ratios, and torque looked up on a curve is split evenly over the
 * wheels. Start creates and starts an FMOD engine sound event. Readouts go to labels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class VehicleTest : MonoBehaviour
{

    /// <summary>
    /// Its local position becomes the rigidbody's center of mass in Awake, so it must be assigned
    /// before the object wakes.
    /// </summary>
    public Transform com;
    public UILabel wheelTorqueLabel;
    public UILabel motorTorqueLabel;
    public UILabel speedLabel;
    public UILabel gearLabel;
    public UILabel torqueLabel;
    public UILabel ratioLabel;

    private float maxSteerAngle = 45;
    private Rigidbody rigid;
    public string engineSoundPath;

    public float soundVal;

    /// <summary>
    /// Velocity in m/s times 3.6, so 25 m/s reads as 90 km/h.
    /// </summary>
    public float currentSpeedKMH
    {
        get
        {
            return rigid.velocity.magnitude * 3.6f; // anlık hız * saat => km/h
        }
    }

    /// <summary>
    /// Velocity is turned into local space; only backward motion faster than 0.1 m/s counts, so
    /// small jitter near standstill is ignored.
    /// </summary>
    public bool isReversing
    {
        get
        {
            return transform.InverseTransformDirection(rigid.velocity).z < -0.1f;
        }
    }
    [Space(30)]
    public float finalDriveRatio = 3.5f;
    public float topSpeed = 130;
    public float minRPM = 1000;

    public float wheelRPM;
    public float torque;
    public float motorRPM;
    public float totalMotorTorque;
    /// <summary>
    /// Update reads indexes 0 to 3 directly, so at least four are needed; 0 and 1 steer, and every
    /// entry gets drive torque.
    /// </summary>
    public WheelCollider[] wheels;

    public AnimationCurve soundCurve;
    [Space(20)]
    public AnimationCurve torqueCurve;
    [Space(30)]
    public AnimationCurve gearRatios;


    public int gearIndex;


    void Awake()
    {
        rigid = GetComponent<Rigidbody>();
        rigid.centerOfMass = com.localPosition;
    }

    public float speed;

    private void Start()
    {
        engineSound = FMODUnity.RuntimeManager.CreateInstance(engineSoundPath);
        // A missing parameter is only logged; the field keeps its default value.
        if (engineSound.getParameter("RPM", out motor) != FMOD.RESULT.OK)
        {
            Debug.Log("MOTOR SESİNDE RPM PARAMETRESİ BULUNAMADI");
        }

        if (engineSound.getParameter("TireRolling", out tireRolling) != FMOD.RESULT.OK)
        {
            Debug.Log("MOTOR SESİNDE TireRolling PARAMETRESİ BULUNAMADI");
        }

        engineSound.setProperty(FMOD.Studio.EVENT_PROPERTY.PITCH, 10f);
        engineSound.setProperty(FMOD.Studio.EVENT_PROPERTY.VOLUME, 80f);

        StartFMOD();
    }

    private float steer;
    private float accel;
    private float footbrake;
    private int handbrake;

    bool ok = false;
    public float time;

    private FMOD.Studio.EventInstance engineSound;

    private FMOD.Studio.ParameterInstance motor;
    private FMOD.Studio.ParameterInstance tireRolling;
    private int prevGear = 0;
    private float gearChangeTime = 0;
    private float steerAngle;


    void Update()
    {
        steer = Input.GetAxis("Horizontal");
        accel = Input.GetAxis("Vertical");

        steer = Mathf.Clamp(steer, -1, 1);
        // Negative vertical input becomes footbrake in [-1, 0], and accel is clamped to [0, 1], so
        // pulling back gives no throttle.
        footbrake = accel < 0 ? accel : 0;
        footbrake = Mathf.Clamp(footbrake, -1, 0);
        accel = Mathf.Clamp(accel, 0, 1);
        handbrake = Input.GetKey(KeyCode.Space) ? 1 : 0;


        steerAngle = steer * maxSteerAngle;

        if (isReversing)
        {
            steerAngle = steer * maxSteerAngle;
        }

        wheels[0].steerAngle = steerAngle;
        wheels[1].steerAngle = steerAngle;

        time += Time.deltaTime;

        // Gear depends only on speed while throttle is held, e.g. 90 km/h gives 3; releasing sets
        // 0. speed is refreshed only here, so labels keep the last value while coasting.
        if (accel > 0)
        {
            speed = currentSpeedKMH;
            if (speed > 140)
            {
                gearIndex = 5;
            }
            else if (speed > 120)
            {
                gearIndex = 4;
            }
            else if (speed > 60)
            {
                gearIndex = 3;
            }
            else if (speed > 30)
            {
                gearIndex = 2;
            }
            else
            {
                gearIndex = 1;
            }
        }
        else
        {
            gearIndex = 0;
        }

        // Logs the elapsed time once, the first time speed reaches 100 km/h.
        if (!ok)
        {
            if (speed >= 100)
            {
                Debug.Log(time + " speed: " + speed);
                ok = true;
            }
        }

        wheelRPM = (wheels[0].rpm + wheels[1].rpm + wheels[2].rpm + wheels[3].rpm) / 4;
        float gearRatio = gearRatios.Evaluate(gearIndex);

        // Example: average wheel rpm 400, final drive 3.5, gear ratio 2 gives 1000 + 400 × 0.5 ×
        // 3.5 × 2 = 2400, then clamped to [minRPM, 12000].
        motorRPM = minRPM + (wheelRPM * 0.5f * finalDriveRatio * gearRatio);
        motorRPM = Mathf.Clamp(motorRPM, minRPM, 12000);

        torque = torqueCurve.Evaluate(motorRPM);

        // Scaling by accel makes zero throttle give zero drive torque.
        totalMotorTorque = torque * gearRatios.Evaluate(gearIndex) * finalDriveRatio * accel;

        for (int i = 0; i < wheels.Length; i++)
        {
            // Always divides by 4, whatever the length of wheels.
            wheels[i].motorTorque = totalMotorTorque / 4f;
        }

        wheelTorqueLabel.text = "WHEEL RPM:     " + (Mathf.Round(wheelRPM));
        motorTorqueLabel.text = "MOTOR RPM:   " + (Mathf.Round(motorRPM));
        speedLabel.text = "SPEED:    " + speed;
        gearLabel.text = "GEAR INDEX:       " + gearIndex;
        torqueLabel.text = "Motor tork    " + Mathf.Round(torque);
        ratioLabel.text = "GEAR RATIO     " + gearRatio;
    }

    public void StartFMOD()
    {
        try
        {
            engineSound.start();
        }
        catch
        {
            Debug.LogError("olmadı yarr");
        }
    }

    /// <summary>
    /// Moves soundVal from startVal to endVal over 0.3 seconds; the percentage reduces to elapsed /
    /// 0.3, and Mathf.Lerp clamps it, so an overshooting last frame still lands on endVal.
    /// </summary>
    IEnumerator ChangeGear(float startVal, float endVal)
    {
        float m_ActualLerpTime = 0;
        float m_TimeForLerpInSeconds = 0.3f;
        while (m_ActualLerpTime < m_TimeForLerpInSeconds)
        {
            m_ActualLerpTime += Time.deltaTime;
            float lerpPercentage = m_ActualLerpTime * 100 / m_TimeForLerpInSeconds / 100;

            float val = Mathf.Lerp(startVal, endVal, lerpPercentage);

            soundVal = val;
            yield return null;
        }
    }
    [System.Serializable]
    public class GearValue
    {
        public float start;
        public float end;
    }
    public GearValue[] soundLimits = new GearValue[5];

}

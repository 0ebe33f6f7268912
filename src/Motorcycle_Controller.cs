using UnityEngine;

/// <summary>
/// The rider's bike. There is no physics engine under it, so it moves itself along the track (+x) by
/// the scaled frame time: a pause stops it.
/// </summary>
public class Motorcycle_Controller : MonoBehaviour {

    public static Motorcycle_Controller Instance;

    public float MaxSpeed = 10f;
    public float Acceleration = 5f;
    public float BrakeDeceleration = 10f;
    public float TorqSpeed = 45f;
    public float CrashAngle = 80f;
    public float OllieSpeed = 5f;
    public float Gravity = 9.8f;

    bool isAccelerate, isBrake, isTorqLeft, isTorqRight, isOllie, isCrashed;
    float speed, lean, verticalSpeed, groundY;

    public void Accelerate(bool isOn)
    {
        isAccelerate = isOn;
    }

    public void Brake(bool isOn)
    {
        isBrake = isOn;
    }

    public void TorqLeft(bool isOn)
    {
        isTorqLeft = isOn;
    }

    public void TorqRight(bool isOn)
    {
        isTorqRight = isOn;
    }

    public void Ollie(bool isOn)
    {
        isOllie = isOn;
    }

    void Awake()
    {
        Instance = this;
        groundY = transform.position.y;
    }

    void Update()
    {
        if (isCrashed) return;
        float dt = Time.deltaTime;
        if (isBrake)
        {
            speed = Mathf.Max(0f, speed - BrakeDeceleration * dt);
        }
        else if (isAccelerate)
        {
            speed = Mathf.Min(MaxSpeed, speed + Acceleration * dt);
        }
        // Torque left leans the bike back, torque right leans it forward.
        if (isTorqLeft) lean += TorqSpeed * dt;
        if (isTorqRight) lean -= TorqSpeed * dt;

        Vector3 pos = transform.position;
        if (isOllie && pos.y <= groundY)
        {
            verticalSpeed = OllieSpeed;
        }
        verticalSpeed -= Gravity * dt;
        pos.y += verticalSpeed * dt;
        if (pos.y <= groundY)
        {
            pos.y = groundY;
            verticalSpeed = 0f;
        }
        pos.x += speed * dt;
        transform.position = pos;
        transform.eulerAngles = new Vector3(0f, 90f, lean);

        if (Mathf.Abs(lean) > CrashAngle)
        {
            isCrashed = true;
            speed = 0f;
            Debug.Log("Motorcycle_Controller: crashed at lean " + lean);
            if (LevelCtrl.Instance)
            {
                LevelCtrl.Instance.LevelFail();
            }
        }
    }
}

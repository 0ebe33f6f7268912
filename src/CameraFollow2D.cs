/*
 * Smoothly follows a target transform in the x and y axes while keeping the camera's starting
 * depth, and aims the camera at the target every frame. Awake records the start position and seeds
 * the smoothing state from it. Start keeps the first instance alive across scene loads and
 * destroys any later copy. LevelCtrl sets target whenever it spawns a player, and LateUpdate then
 * eases the camera toward it.
 */
using UnityEngine;

public class CameraFollow2D: MonoBehaviour {

    public Transform target;

    Transform cam;

    public static CameraFollow2D Instance;
    /// <summary>
    /// Captured in Awake; its z is reused every frame so the camera's depth never changes while
    /// following.
    /// </summary>
    public static Vector3 startPos;

    /// <summary>
    /// Static smoothing state: targ* holds the point being chased and follow* holds the eased
    /// position written to the camera.
    /// </summary>
    static float targX, targY, targZ, followX, followY, followZ;

    void Awake()
    {
        startPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);

        targX = startPos.x;
        targY = startPos.y;
        targZ = startPos.z;

        // Starting follow* equal to targ* keeps the first LateUpdate from jumping, since the first
        // step eases from the camera's own position.
        followX = targX;
        followY = targY;
        followZ = targZ;

      
    }

    private static bool created = false;
    // Use this for initialization
    void Start() {

        // created is static, so only the first camera to reach Start survives; copies brought in
        // by later scene loads destroy themselves.
        if (!created)
        {
            created = true;
            DontDestroyOnLoad(gameObject);

            Instance = this;

            // cam is only assigned on the surviving instance, which is the only one with a
            // LateUpdate that can reach its position update.
            cam = transform;
        }
        else
        {
            Destroy(gameObject);
        }
        
    }

    // Update is called once per frame
    void LateUpdate() {

        if (target != null)
        {

            // Frame-rate scaled easing factor; at 60 fps it is about 0.043, so each frame closes
            // roughly 4.3% of the remaining gap to the target.
            float lerp = Time.deltaTime * 2.6f;

            targX = target.position.x;
            // Aim one unit above the target's pivot.
            targY = target.position.y + 1f;
            targZ = target.position.z;



            followX += (targX - followX) * lerp;
            followY += (targY - followY) * lerp;
            followZ += (targZ - followZ) * lerp;

            // Uses startPos.z instead of followZ, so only x and y are smoothed.
            cam.position = new Vector3(followX, followY, startPos.z);
            cam.transform.LookAt(target);
        }



    }



    public static void setCamPos()
    {
        
    }


}

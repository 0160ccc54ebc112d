/*
 * Drives a follow camera from mouse input: Update reads the mouse axes into fields, and LateUpdate
 * then turns the camera and places it. Pitch is clamped around the horizon, and yaw is added
 * freely. The camera stays at the target's position plus the offset captured in Start. That offset
 * never rotates, so the camera turns in place rather than orbiting the target.
 */
using UnityEngine;
using ControlFreak2;

public class FreeLookCameraMouse : MonoBehaviour
{
    [SerializeField] private GameObject target; //プレイヤ-
    [SerializeField] private float viewAngle = 75f;   //視野角 
    [SerializeField]private float rotationSpeed = 1.5f; //視点回転の速度
    public float sensitivity = 1.1f;    //視点操作の感度
    [SerializeField] private bool visibleCursor = true; //カーソル表示フラグ
    [SerializeField] private bool lockCursor; //カーソルロックフラグ

    private float inputHorizontal;    //視点横操作入力値
    private float inputVertical;  //視点縦操作入力値
    private Vector3 distance;

    private void Awake()
    {
        CFCursor.visible = visibleCursor;
        if (lockCursor)
        {
            CFCursor.lockState = CursorLockMode.Locked;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // The offset is taken once, so the camera's starting placement in the scene sets the
        // follow distance for good.
        distance = transform.position - target.transform.position;  //プレイヤーとカメラの距離
    }

    // Update is called once per frame
    void Update()
    {
        //視点操作の入力値の取得
        inputHorizontal = CF2Input.GetAxisRaw("Mouse X") * sensitivity;
        // Raw axes are per-frame mouse deltas, so they are read every frame and used in
        // LateUpdate.
        inputVertical = CF2Input.GetAxisRaw("Mouse Y") * sensitivity;
    }

    //カメラの角度が変わるおそれがあるところはLateUpdate()内で行ったほうがよい
    private void LateUpdate()
    {
        // Local pitch is stored as 0 to 360, so looking up wraps to values near 360. With
        // viewAngle 75, pitch may lie in 0 to 75 or 285 to 360.
        float yMin = viewAngle;
        float yMax = 360.0f - viewAngle;

        //X軸
        Vector3 angle = transform.localEulerAngles;
        angle.x += inputVertical * rotationSpeed * Time.deltaTime;

        //X軸の角度制限
        if (angle.x > yMin && angle.x < 180.0f)
        {
            // Example with viewAngle 75: a pitch of 80 becomes 75, and a pitch of 270 becomes 285.
            angle.x = yMin;
        }
        if (angle.x < yMax && angle.x > 180.0f)
        {
            angle.x = yMax;
        }
        transform.localEulerAngles = angle;

        //X軸の角度制限を超えたら上方向のブレ防止
        if (angle.x >= viewAngle)
        {
            angle.x = 0f;
            angle.y = 0f;
            angle.z = 0f;
        }

        //Y軸
        Vector3 eAngle = transform.eulerAngles;
        // Yaw has no limit, and it is read back after the pitch is written so both changes are
        // kept.
        eAngle.y += inputHorizontal * rotationSpeed * Time.deltaTime;
        transform.eulerAngles = eAngle;

        //カメラの移動による移動
        transform.position = target.transform.position + distance;
    }
}

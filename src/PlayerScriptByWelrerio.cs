/*
 * Moves the player each frame on the horizontal plane from the camera's facing and the Vertical
 * and Horizontal axes. It turns the player to face the movement and plays the walk or sprint clip,
 * with sprint while LeftShift is held. With no input, or with ICanMove false, it stays in place
 * and plays the idle clip.
 */
using UnityEngine;
using ControlFreak2;

public class PlayerScriptByWelrerio : MonoBehaviour
{
    public string IdleAnim = "f02_idleLively_00";
    public string WalkAnim = "f02_walkLively_00";
    public string SprintAnim = "f02_newSprint_00";
    public bool ICanMove = true;
    [SerializeField]private float walkSpeed = 2f; //歩くスピード
    [SerializeField]private float sprintSpeed = 4.5f; //走るスピード

    private Animation anim;

    void Start()
    {
        anim = GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update()
    {
        //方向キーの入力値とカメラの向きから、移動方向を決定
        Vector3 cameraForward = Vector3.Scale(Camera.main.transform.forward, new Vector3(1, 0, 1)).normalized;
        // Only the forward vector is flattened. With the camera unturned, Horizontal 1 gives (1,
        // 0, 0).
        Vector3 moveForward = cameraForward * CF2Input.GetAxisRaw("Vertical") + Camera.main.transform.right * CF2Input.GetAxisRaw("Horizontal");

        if (ICanMove && moveForward != Vector3.zero)
        {
            bool sprint = CF2Input.GetKey(KeyCode.LeftShift);
            // Normalizing keeps diagonal input at the same speed: 1 s at walkSpeed 2 moves exactly
            // 2 units.
            transform.position += moveForward.normalized * (sprint ? sprintSpeed : walkSpeed) * Time.deltaTime;
            transform.rotation = Quaternion.LookRotation(moveForward);
            anim.Play(sprint ? SprintAnim : WalkAnim);
        }
        else
        {
            // Idle is also forced while ICanMove is false, even with input held.
            anim.Play(IdleAnim);
        }
    }
}

/*
 * Moves a Rigidbody character relative to the main camera's facing and drives its Animator. Update
 * reads the axes and the run key into fields, and FixedUpdate turns them into a velocity and a
 * facing. Walking or running sets both the speed used for movement and the animator's run flag.
 */
using UnityEngine;
using ControlFreak2;

public class RigidController : MonoBehaviour
{
    [SerializeField]private float walkSpeed = 2f; //歩くスピード
    [SerializeField]private float runSpeed = 4.5f; //走るスピード
    [SerializeField]private float rotationSpeed = 10f; //回転スピード

    private float inputHorizontal;    //水平方向入力値
    private float inputVertical;  //垂直方向入力値
    private Rigidbody rb; //リジッドボディ
    private bool runFlag = false; //走るフラグ
    private float speed; //横方向のスピード
    private Animator animator;  //アニメーター

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        //回転不可にする
        rb.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ; 

        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        //方向キーの入力値とカメラの向きから、移動方向を決定
        inputHorizontal = CF2Input.GetAxisRaw("Horizontal");  //水平方向
        inputVertical = CF2Input.GetAxisRaw("Vertical");   //垂直方向
        //走る処理
        if (CF2Input.GetKey(KeyCode.LeftShift))
        {
            speed = runSpeed;
            runFlag = true;
        }
        else
        {
            speed = walkSpeed;
            runFlag = false;
        }
        //動いているのか止まっているのか
        if (CF2Input.GetButton("Horizontal") || CF2Input.GetButton("Vertical"))
        {
            // The moving flag follows the Horizontal and Vertical buttons, not the analog values.
            animator.SetFloat("Speed", 1f); 
        }
        else
        {
            animator.SetFloat("Speed", 0f); 
        }
        //走る用のアニメーションを呼び出す
        animator.SetBool("runFlag", runFlag);
        
    }

    void FixedUpdate()
    {
        //カメラの方向から、X-Z平面の単位ベクトルを取得
        Vector3 cameraForward = Vector3.Scale(Camera.main.transform.forward, new Vector3(1, 0, 1)).normalized;
        //方向キーの入力値とカメラの向きから、移動方向を決定
        Vector3 moveForward = cameraForward * inputVertical + Camera.main.transform.right * inputHorizontal;

        //Playerの移動
        rb.velocity = moveForward.normalized * speed + new Vector3(0, rb.velocity.y, 0);

        //移動方向地に向けて回転
        if (moveForward != Vector3.zero)
        {
            //transfromを使う場合は回転・座標変更不可を解除
            Quaternion quaternion = Quaternion.LookRotation(moveForward);
            // Inside FixedUpdate, deltaTime is the fixed step. With rotationSpeed 10 and a 0.02
            // step, each physics tick covers 20% of the remaining turn.
            transform.rotation = Quaternion.Slerp(transform.rotation, quaternion, rotationSpeed * Time.deltaTime);
        }
    }
}

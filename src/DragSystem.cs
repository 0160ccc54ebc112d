/*
 * Lets the player drag an NPC. While a Player-tagged collider is inside the trigger, R starts
 * dragging. While dragging, each frame switches the controller to drag animations, shows only the
 * Drop button, and snaps NpcHandObject to PlayerHand. It also makes NpcHand kinematic, parents it
 * to the hand and puts player and NPC on layer 11. Q ends the drag and restores the paranoid
 * animations, the buttons, the physics and the NPC's layer.
 */
using UnityEngine;
using ControlFreak2;

public class DragSystem : MonoBehaviour
{
    /// <summary>
    /// Set and cleared only for colliders tagged Player; R is ignored while this is false.
    /// </summary>
    public bool intrigger;
    [Header ("DraggingSystem")]
    public Transform PlayerHand;
    public Rigidbody NpcHand;
    public GameObject NpcHandObject;
    public bool Dragging;
    public GameObject PlayerObject;
    public GameObject Kill;
    public GameObject Run;
    public GameObject Drag;
    public GameObject Drop;
    public GameObject Npc;
    public PlayerScriptByWelrerio PlayerController;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            intrigger = true;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            intrigger = false;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (intrigger && CF2Input.GetKeyDown(KeyCode.R)) 
            {
                Dragging = true;
            }
        // The whole drag setup is applied again every frame while Dragging is true, not just once.
        if (Dragging)
            {
            {
                PlayerController.IdleAnim = "f02_dragIdle_00";
                Kill.SetActive(false);
                Run.SetActive(false);
                Drag.SetActive(false);
                Drop.SetActive(true);
                PlayerController.WalkAnim = "f02_dragWalk_00";
                NpcHandObject.transform.position = PlayerHand.position;
                NpcHand.isKinematic = true;
                NpcHandObject.transform.parent = PlayerHand.transform;
                PlayerObject.layer = 11;
                Npc.layer = 11;
                // Q is read only inside the dragging block. After it clears the flag, PlayerObject
                // stays on layer 11, since only Npc is set back to 7.
                if (CF2Input.GetKeyDown(KeyCode.Q))
                    {
                        Dragging = false;
                        Kill.SetActive(true);
                        Drag.SetActive(true);
                        Run.SetActive(true);
                        Drop.SetActive(false);
                        PlayerController.IdleAnim = "f02_paranoidIdle_00";
                        PlayerController.WalkAnim = "f02_paranoidWalk_00";
                        NpcHand.isKinematic = false;
                        NpcHandObject.transform.parent = null;
                        Npc.layer = 7;
                    }
            }
            }
    }
            
}

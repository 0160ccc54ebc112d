using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveHome : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void h0me ()
    {
        SceneManager.LoadScene("Home");
    }
}

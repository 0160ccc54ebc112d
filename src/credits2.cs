using UnityEngine;

public class credits2 : MonoBehaviour
{
    public GameObject Credits;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void walk ()
    {
        Credits.SetActive(false);
    }
}

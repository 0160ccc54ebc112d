using UnityEngine;

public class phone : MonoBehaviour
{
    public GameObject phone1;
    public GameObject nophone;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Phone ()
    {
        phone1.SetActive(true);
        nophone.SetActive(false);
    }
}

using UnityEngine;

public class postT : MonoBehaviour
{
    public GameObject Bloom;
    public GameObject NoBloom;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void post ()
    {
        Bloom.SetActive(true);
        NoBloom.SetActive(false);
    }
}

using UnityEngine;
using UnityEngine.UI;

public class FirstBuyDiamond : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Close()
    {
        Destroy(gameObject);
    }
}

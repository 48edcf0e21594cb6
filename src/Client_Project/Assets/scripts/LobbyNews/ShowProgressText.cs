/*
 * Shows a 0 to 1 value as a truncated percentage, so 0.456 displays "45".
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowProgressText : MonoBehaviour
{
    void Start()
    {

    }

    public void SetProgressText(float value)
    {
        GetComponent<Text>().text = ((int)(value * 100)).ToString();
    }
}

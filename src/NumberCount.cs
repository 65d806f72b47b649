using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Shows required_sheep from the Win_Condition on Win_Con.
/// </summary>
public class NumberCount : MonoBehaviour
{
    public GameObject Win_Con;
    public Text textbox;

    void Start()
    {
        // Replaces any Text set in the inspector with this object's Text.
        textbox = GetComponent<Text>();
    } 

    void Update()
    {
        Win_Condition script = Win_Con.GetComponent<Win_Condition>();
        textbox.text = string.Format("{0}", script.required_sheep);
    }
}

using UnityEngine;

/// <summary>
/// Has no behaviour; attaching it to an object changes nothing.
/// </summary>
public class FruitSlots : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

using UnityEngine;

/// <summary>
/// Holds no logic; only its presence on an object has any effect.
/// </summary>
public class ItemCasino : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

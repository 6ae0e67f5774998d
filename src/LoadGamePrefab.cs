/*
 * Spawns a new copy of LoadPrefab every time this object is enabled.
 */
using UnityEngine;

public class LoadGamePrefab : MonoBehaviour
{
    public GameObject LoadPrefab;
    void OnEnable()
    {
        Instantiate(LoadPrefab);
    }
}

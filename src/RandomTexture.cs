/*
 * Picks Material1 or Material2 for the enemy skin on each enable; the integer Random.Range(0, 2)
 * returns 0 or 1, so each comes up about half the time.
 */
using UnityEngine;

public class RandomTexture : MonoBehaviour
{

    public SkinnedMeshRenderer EnemySkin;
    public Material Material1;
    public Material Material2;
    // Use this for initialization
    void OnEnable()
    {
        if (Random.Range(0, 2) < 1)
        {
            EnemySkin.material = Material1;
        }
        else EnemySkin.material = Material2;
    }
}

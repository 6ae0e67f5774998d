/*
 * When PlayerPrefs holds a key named NameGun, renames the object to "1", hides the lock, enables
 * the grid and swaps in the unlock sound; without that key nothing changes.
 */
using UnityEngine;

public class SetLockEquip : MonoBehaviour
{
    public GameObject Lock;
    public string NameGun;
    public UIGrid GirdGun;
    public AudioClip AudioUnLock;
    void OnEnable()
    {
        if (PlayerPrefs.HasKey(NameGun))
        {
            gameObject.name = "1";
            Lock.SetActive(false);
            GirdGun.enabled = true;
            gameObject.GetComponent<UIPlaySound>().audioClip = AudioUnLock;
        }
        
    } 
}

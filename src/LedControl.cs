/*
 * Animates a ring of LED sprites by switching each between a lit and an unlit sprite name, as a
 * chase or as an all-blink. The two coroutines share CheckLED, so starting one ends the other's
 * loop, and callers must run them with StartCoroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class LedControl : MonoBehaviour
{
    public UISprite[] LedList;
    public bool CheckLED;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Each step lights LED i and darkens the one three places back, wrapping around: with 8 LEDs,
    /// i = 0 darkens index 5 and i = 4 darkens index 1. Needs at least three LEDs.
    /// </summary>
    public IEnumerator TurnOn()
    {
        CheckLED = true;
        // CheckLED is only tested between full sweeps, so clearing it lets the current sweep
        // finish first.
        while (CheckLED)
        {
            for (int i = 0; i < LedList.Length; i++)
            {
                if (i > 2)
                {
                    LedList[i].spriteName = "shop_0001_Layer-42";
                    LedList[i - 3].spriteName = "shop_0000_Layer-43";
                }
                else
                {
                    LedList[i].spriteName = "shop_0001_Layer-42";
                    LedList[LedList.Length + i - 3].spriteName = "shop_0000_Layer-43";
                }
                yield return new WaitForSeconds(0.03f);
            }
        }
    }

    public IEnumerator TurnOnAll()
    {
        CheckLED = false;
        // Blinks every LED at 0.2-second intervals until CheckLED becomes true, which TurnOn does;
        // TurnOff leaves the flag false, so it does not end this loop.
        while (!CheckLED)
        {
            for (int i = 0; i < LedList.Length; i++)
            {
                LedList[i].spriteName = "shop_0001_Layer-42";
            }
            yield return new WaitForSeconds(0.2f);
            for (int i = 0; i < LedList.Length; i++)
            {
                LedList[i].spriteName = "shop_0000_Layer-43";
            }
            yield return new WaitForSeconds(0.2f);
        }
    }
    public void TurnOff()
    {
        CheckLED = false; // để nó dừng lại coroutine tĩến hành hiệy ứng led
        for (int a = 0; a < LedList.Length; a++)
        {
            LedList[a].spriteName = "shop_0000_Layer-43";
        }
    }

}

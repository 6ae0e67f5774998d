/*
 * Flashes a loading sprite, colorL for 0.1 seconds and then white for 0.5, in an endless loop that
 * each cycle restarts by starting a new coroutine; the object survives scene loads.
 */
using UnityEngine;
using System.Collections;

public class LoadingTween : MonoBehaviour
{
    public UISprite spriteLoad;
    public Color colorL;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void OnEnable()
    {
        StartCoroutine(TweenColor1());
    }

    IEnumerator TweenColor1()
    {
        spriteLoad.color = colorL;
        yield return new WaitForSeconds(0.1f);
        spriteLoad.color = Color.white;
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(TweenColor1());
    }



}

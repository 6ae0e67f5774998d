// Stand-in for the NGUI interface kit (not NGUI's code): widgets that hold their values, tweens that
// really play on unscaled frame time, a reel made of a scroll view and its centerer, and the slider.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100, height = 100;
    public float alpha { get => color.a; set => color = color with { a = value }; }
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
}

public class UIGrid : MonoBehaviour { }

public class UIPlaySound : MonoBehaviour
{
    public AudioClip audioClip;
}

public class UIPlayAnimation : MonoBehaviour { }

public static class NGUITools
{
    /// <summary>There is no audio device: nothing is played.</summary>
    public static void PlaySound(AudioClip clip) { }
}

/// <summary>Moves a value from its start to its end over duration after delay, then disables itself.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1, delay;
    /// <summary>Called when a play reaches its end; the scene hooks what the inspector would.</summary>
    public Action onFinished;
    float factor, startTime;
    int direction = 1;
    bool playStarted;

    public void PlayForward() => Play(1);
    public void PlayReverse() => Play(-1);
    void Play(int playDirection)
    {
        direction = playDirection;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        playStarted = false;
        factor = direction < 0 ? 1 : 0;
        Sample(factor);
    }

    void OnDisable() => playStarted = false;

    void Update()
    {
        if (!playStarted) { playStarted = true; startTime = Time.unscaledTime + delay; }
        if (Time.unscaledTime < startTime) return;
        factor += (duration > 0 ? Time.unscaledDeltaTime / duration : 1) * direction;
        if (factor > 0 && factor < 1) { Sample(factor); return; }
        factor = direction > 0 ? 1 : 0;
        Sample(factor);
        enabled = false;
        onFinished?.Invoke();
    }

    protected static float Lerp(float from, float to, float t) => t >= 1 ? to : t <= 0 ? from : from + (to - from) * t;
    protected abstract void Sample(float t);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float t) => transform.localPosition = Vector3.Lerp(from, to, t);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float t) => transform.localScale = Vector3.Lerp(from, to, t);
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;
    protected override void Sample(float t) => GetComponent<UIWidget>().color = Color.Lerp(from, to, t);
}

public class TweenAlpha : UITweener
{
    public float from = 1, to = 1;
    protected override void Sample(float t) => GetComponent<UIWidget>().alpha = Lerp(from, to, t);
}

/// <summary>A view that is pressed and dragged; on release its UICenterOnChild springs it to rest.</summary>
public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();
    public OnDragNotification onStoppedMoving;
    Vector3 startPosition;

    void Awake() => startPosition = transform.localPosition;

    public void Press(bool pressed)
    {
        if (!pressed) GetComponent<UICenterOnChild>()?.Recenter();
    }
    public void Drag_New(float delta) => transform.localPosition += new Vector3(0, delta, 0);
    public void ResetPosition() => transform.localPosition = startPosition;
}

/// <summary>Springs its object so that the child at ItemKey sits at the centre.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public int ItemKey;
    public float springStrength = 8;
    public GameObject centeredObject;
    bool springing;

    public void Recenter() => springing = true;

    void Update()
    {
        if (!springing) return;
        if (ItemKey < 0 || ItemKey >= transform.childCount) { springing = false; return; }
        Transform child = transform.GetChild(ItemKey);
        Vector3 target = new Vector3(-child.localPosition.x, -child.localPosition.y, transform.localPosition.z);
        transform.localPosition = Vector3.Lerp(transform.localPosition, target, 1 - (float)Math.Exp(-springStrength * Time.unscaledDeltaTime));
        if (Vector3.Distance(transform.localPosition, target) > 0.1f) return;
        transform.localPosition = target;
        springing = false;
        centeredObject = child.gameObject;
        GetComponent<UIScrollView>()?.onStoppedMoving?.Invoke();
    }
}

public class UIProgressBar : MonoBehaviour
{
    public delegate void OnDragFinished();
    /// <summary>Called by the host when the player lets go of the bar.</summary>
    public OnDragFinished onDragFinished;
    /// <summary>Called when the value changes; the scene hooks what the inspector would.</summary>
    public Action onChange;
    float current = 1;

    public float value
    {
        get => current;
        set
        {
            float next = Mathf.Clamp01(value);
            if (next == current) return;
            current = next;
            onChange?.Invoke();
        }
    }
}

public class UISlider : UIProgressBar { }

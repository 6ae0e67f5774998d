/*
 * Plays an intro sound, then loads the scene at build index 1 once the logo has settled, showing
 * the load progress on a slider.
 */
using UnityEngine;

public class LoadingGame : MonoBehaviour
{
    public float TimeLoadNextScene;
    private float TimeCount;
    public Transform Logo;
    public TweenAlpha TweenSwitch;
    public AudioClip TV;
    public AudioClip LogoSound;
    public UISprite HeroSquad;
    AsyncOperation async;
    public GameObject Effect;
    public UISlider ProgressBar;

    void Awake()
    {
        NGUITools.PlaySound(TV);
    }

    void Update()
    {
        // Lifting alpha off exactly 0 means the logo sound plays once, unless the alpha returns to
        // 0.
        if (HeroSquad.alpha == 0)
        {
            HeroSquad.alpha = 0.01f;
            NGUITools.PlaySound(LogoSound);
        }
      
        // Time only counts while the logo's x scale is exactly 1.
        if (Logo.localScale.x == 1)
        {
            TimeCount += Time.deltaTime;
            if (TimeCount > TimeLoadNextScene && async == null)
            {
                // async stays non-null from here on, so the load starts only once, and later
                // frames copy its progress into the slider.
                async = Application.LoadLevelAsync(1);
                async.allowSceneActivation = true;
                ProgressBar.gameObject.SetActive(true);
            }
            else if(async != null)
            {
                if (!async.isDone)
                {
                    ProgressBar.value = async.progress;
                }
                else
                 {
                    async.allowSceneActivation = false;     
                }            
            }
        }

    }
}

/*
 * Holds the shared app state: the current level, the profile, banner use and the computed view
 * areas.
 */
using UnityEngine;

/// <summary>
/// Lazily created singleton. The first access loads the profile, applies its volumes, keeps the
/// screen awake and fits the view to the screen.
/// </summary>
public class MApplication {
    static MApplication _instance;

    private MApplication() {
        profile = new BaseProfile();
        MSound.volume = profile.soundVolume;
        MMusic.volume = profile.musicVolume;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        resize();

    }

    public static MApplication instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MApplication();
            }
            return _instance;
        }
    }

    public int currentLevel;

    public BaseProfile profile;

    public Rect viewArea;
    public Rect worldViewArea;
    public float appWidth;
    public float appHeight;

    /// <summary>
    /// Field initializers run before the constructor body, so hasBanner is already set when the
    /// constructor calls resize().
    /// </summary>
    public bool hasBanner = GetBannerFromFile();
    private static bool GetBannerFromFile()
    {
        try
        {
            TextAsset t = Resources.Load("banner") as TextAsset;
            // A missing file or text that is not a boolean lands in the catch, which logs the
            // problem and returns false.
            return bool.Parse(t.text);
        }
        catch
        {
            Debug.LogError("Banner file not found");
            return false;
        }
    }

    public bool useStars;

    public float scaleFactor = 1;

    public bool pause;

    public void resize()
    {
        if (hasBanner) MBanner.resize();
        // The view area is in screen pixels and leaves a strip of the banner's height at the
        // bottom of the screen.
        viewArea.Set(0, hasBanner ? MBanner.height : 0, Screen.width, Screen.height - (hasBanner ? MBanner.height : 0));
        if (Screen.width > Screen.height)
        {
            appWidth = 1280;
            appHeight = 720;
        }
        else
        {
            appWidth = 720;
            appHeight = 1280;
        }
        // For example, a 1920 by 1080 screen with no banner gives max(1.5, 1.5) = 1.5.
        scaleFactor = Mathf.Max(viewArea.width / appWidth, viewArea.height / appHeight);
        Camera.main.orthographicSize = 3.6f;
        Camera.main.transform.position = new Vector3(0, 0, -10f);
        // The pixel corners are converted to world units; with orthographic size 3.6, a view with
        // no banner is 7.2 units tall.
        Vector3 min = Camera.main.ScreenToWorldPoint(new Vector3(viewArea.x, viewArea.y, 0));
        Vector3 max = Camera.main.ScreenToWorldPoint(new Vector3(viewArea.xMax, viewArea.yMax, 0));
        worldViewArea.Set(min.x, min.y, max.x - min.x, max.y - min.y);

    }

}

// Stand-in for NGUI, the game's UI kit: widgets keep their state (label text, sprite name, atlas, fill,
// colour), tweens reach their end over their duration, grids lay out their children, toggles hold
// their value, and a click reaches OnClick, which UIButtonMessage forwards to its target's method.
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
    public string text = "";
    public Color gradientTop = Color.white, gradientBottom = Color.white;
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName = "";
    public float fillAmount = 1f;
}

public class UIAtlas : MonoBehaviour { }

public static class UICamera
{
    // The camera and the screen point of the current touch, as the host hands a touch in.
    public static Camera currentCamera;
    public static Vector2 lastTouchPosition;
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public Arrangement arrangement;
    public float cellWidth = 200f, cellHeight = 200f;
    public int maxPerLine;
    public bool repositionNow;

    // Lays the active children out in cells, line by line.
    public void Reposition()
    {
        repositionNow = false;
        int i = 0;
        foreach (Transform t in transform.Cast<Transform>().Where(t => t.gameObject.activeSelf))
        {
            int line = maxPerLine > 0 ? i / maxPerLine : 0, at = maxPerLine > 0 ? i % maxPerLine : i;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * at, -cellHeight * line, t.localPosition.z)
                : new Vector3(cellWidth * line, -cellHeight * at, t.localPosition.z);
            i++;
        }
    }
    void Start() { Reposition(); }
    void Update() { if (repositionNow) Reposition(); }
}

public class UIToggle : MonoBehaviour
{
    public int group;
    public bool startsActive;
    [SerializeField] bool isOn;
    bool applied;

    public bool value
    {
        get { return applied ? isOn : startsActive; }
        set { Set(value); }
    }
    // Turning one on turns the others of its group off.
    public void Set(bool state)
    {
        applied = true;
        isOn = state;
        if (state && group != 0)
            foreach (UIToggle other in FindObjectsOfType<UIToggle>())
                if (other != this && other.group == group) { other.applied = true; other.isOn = false; }
    }
    void OnClick() { if (!(value && group != 0)) value = !value; }
}

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (!enabled || string.IsNullOrEmpty(functionName)) return;
        (target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

// A tween runs while enabled, on real time (a paused game's UI still moves), from its start to its end.
public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public Style style;
    public float duration = 1f;
    [SerializeField] float factor;
    float direction = 1f;

    public void Play() { Play(true); }
    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }
    public void Play(bool forward)
    {
        direction = forward ? 1f : -1f;
        enabled = true;
    }
    public void ResetToBeginning()
    {
        factor = direction < 0 ? 1f : 0f;
        OnUpdate(factor);
    }
    protected abstract void OnUpdate(float f);

    void Update()
    {
        factor += (duration > 0 ? direction / duration : 1000f * direction) * Time.unscaledDeltaTime;
        bool done = false;
        if (style == Style.Loop) { if (factor > 1f) factor -= 1f; if (factor < 0f) factor += 1f; }
        else if (style == Style.PingPong)
        {
            if (factor > 1f) { factor = 2f - factor; direction = -direction; }
            if (factor < 0f) { factor = -factor; direction = -direction; }
        }
        else if (factor >= 1f || factor <= 0f) { factor = Mathf.Clamp01(factor); done = true; }
        OnUpdate(factor);
        if (done) enabled = false;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    protected override void OnUpdate(float f)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.alpha = Mathf.Lerp(from, to, f);
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;
    protected override void OnUpdate(float f)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.color = Color.Lerp(from, to, f);
    }
}

// Stand-in for NGUI, the game's UI kit: widgets keep their state (label text, sprite name, atlas, fill,
// colour), tweens reach their end over their duration, grids lay out their children, toggles hold
// their value, and a click reaches OnClick, which UIButtonMessage forwards to its target's method.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public virtual float alpha { get; set; }
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int depth, width = 100, height = 100;
    public override float alpha { get { return color.a; } set { color.a = value; } }
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public string text = "";
    public int fontSize = 20;
    public Color gradientTop = Color.white, gradientBottom = Color.white;
}

public class UISprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
    public UIAtlas atlas;
    public string spriteName = "";
    public float fillAmount = 1f;
    public Type type;
}

public class UITexture : UIWidget { public Texture mainTexture; }

public class UIAtlas : MonoBehaviour { }

public class UIPanel : UIRect
{
    [SerializeField] float panelAlpha = 1f;
    public int depth;
    public override float alpha { get { return panelAlpha; } set { panelAlpha = value; } }
}

public class UIRoot : MonoBehaviour { }

public class UICamera : MonoBehaviour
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
    public bool sorted, hideInactive = true, repositionNow;

    public void Reposition()
    {
        repositionNow = false;
        IEnumerable<Transform> items = transform.Cast<Transform>().Where(t => !hideInactive || t.gameObject.activeSelf);
        if (sorted) items = items.OrderBy(t => t.name, System.StringComparer.Ordinal);
        int i = 0;
        foreach (Transform t in items)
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
    public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }
    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;
    public bool includeChildren;

    void OnClick() { if (enabled && trigger == Trigger.OnClick) Send(); }
    void OnPress(bool pressed) { if (enabled && (pressed ? trigger == Trigger.OnPress : trigger == Trigger.OnRelease)) Send(); }

    void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        GameObject to = target != null ? target : gameObject;
        if (includeChildren) to.BroadcastMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        else to.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public Style style;
    public float duration = 1f, delay;
    public bool ignoreTimeScale = true;
    public GameObject eventReceiver;
    public string callWhenFinished;
    [SerializeField] float factor;
    float direction = 1f, started = -1f;

    public float tweenFactor { get { return factor; } set { factor = Mathf.Clamp01(value); Sample(factor); } }
    public float amountPerDelta { get { return duration > 0 ? direction / duration : 1000f * direction; } }

    public void Play() { Play(true); }
    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }
    public void Play(bool forward)
    {
        direction = forward ? 1f : -1f;
        enabled = true;
        started = -1f;
    }
    public void ResetToBeginning()
    {
        factor = direction < 0 ? 1f : 0f;
        Sample(factor);
    }
    public void Sample(float f) { OnUpdate(f); }
    protected abstract void OnUpdate(float f);

    void Update()
    {
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (started < 0) started = 0;
        started += dt;
        if (started < delay) return;
        factor += amountPerDelta * dt;
        bool done = false;
        if (style == Style.Loop) { if (factor > 1f) factor -= 1f; if (factor < 0f) factor += 1f; }
        else if (style == Style.PingPong)
        {
            if (factor > 1f) { factor = 2f - factor; direction = -direction; }
            if (factor < 0f) { factor = -factor; direction = -direction; }
        }
        else if (factor >= 1f || factor <= 0f) { factor = Mathf.Clamp01(factor); done = true; }
        Sample(factor);
        if (!done) return;
        enabled = false;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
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
        UIRect rect = GetComponent<UIRect>();
        if (rect != null) rect.alpha = Mathf.Lerp(from, to, f);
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

// The console host: plays Unity's part for the scripts on the stand-ins in stubs/. It builds the
// scenes and placeholder assets (Scenes.cs), runs the frame loop at 50 frames a second, and turns
// the commands typed on standard input into input, contacts and a text view of the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Host
{
    static Host sCurrent;
    GameObject mPressed;
    public bool HasQuit { get; private set; }

    static Host()
    {
        Application.quitting += () => { Console.WriteLine("quit"); sCurrent.HasQuit = true; };
    }

    public Host()
    {
        sCurrent = this;
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene("Launch");
    }

    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Host host = new Host();
        string line;
        while (!host.HasQuit && (line = Console.ReadLine()) != null) host.Do(line);
    }

    // Runs one command line; a mistake prints an error line and the host goes on.
    public void Do(string line)
    {
        List<string> a = Split(line);
        if (a.Count == 0) return;
        try { Run(a); }
        catch (Exception e) { Console.WriteLine("error: " + e.Message); }
    }

    void Run(List<string> a)
    {
        switch (a[0])
        {
            case "wait":
                for (int i = (int)Math.Round(Number(a[1]) * 50); i > 0 && !HasQuit; i--) Engine.Frame();
                break;
            case "click":
                GameObject target = Resolve(a[1]);
                PointerEventData e = Pointer(target, 0);
                Deliver<IPointerDownHandler>(target, h => h.OnPointerDown(e));
                Deliver<IPointerUpHandler>(target, h => h.OnPointerUp(e));
                Deliver<IPointerClickHandler>(target, h => h.OnPointerClick(e));
                Engine.Frame();
                break;
            case "press":
                mPressed = a.Count > 1 ? Resolve(a[1]) : null;
                Input.SetMouse(true);
                EventSystem.current.mPointerOver = mPressed != null;
                if (mPressed != null) Deliver<IPointerDownHandler>(mPressed, h => h.OnPointerDown(Pointer(mPressed, 0)));
                break;
            case "release":
                Input.SetMouse(false);
                if (mPressed != null) Deliver<IPointerUpHandler>(mPressed, h => h.OnPointerUp(Pointer(mPressed, 0)));
                mPressed = null;
                EventSystem.current.mPointerOver = false;
                break;
            case "move":
                Input.sMouseX = Number(a[1]);
                break;
            case "drag":
                GameObject from = Resolve(a[1]);
                PointerEventData d = Pointer(from, 0);
                Deliver<IBeginDragHandler>(from, h => h.OnBeginDrag(d));
                d = Pointer(from, Number(a[2]));
                Deliver<IDragHandler>(from, h => h.OnDrag(d));
                Deliver<IEndDragHandler>(from, h => h.OnEndDrag(d));
                Engine.Frame();
                break;
            case "touch":
                Input.sTouches.Add(new Touch { deltaPosition = new Vector2(Number(a[1]), 0) });
                Engine.Frame();
                break;
            case "platform":
                Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), a[1]);
                break;
            case "key":
                Input.sKeys.Add((KeyCode)Enum.Parse(typeof(KeyCode), a[1]));
                Engine.Frame();
                break;
            case "trigger":
            case "collide":
                GameObject first = Resolve(a[1]), second = Resolve(a[2]);
                Collider c1 = Collider(first), c2 = Collider(second);
                bool trigger = a[0] == "trigger";
                first.SendMessage(trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)c2 : new Collision(c2));
                second.SendMessage(trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)c1 : new Collision(c1));
                break;
            case "show":
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "time={0:F2} timeScale={1}", Time.time, Time.timeScale));
                foreach (GameObject top in a.Count > 1 ? new List<GameObject> { Resolve(a[1]) } : Engine.sRoots.ToList())
                    Show(top, 0);
                break;
            case "prefs":
                foreach (var pref in PlayerPrefs.sValues.OrderBy(p => p.Key, StringComparer.Ordinal))
                    Console.WriteLine(pref.Key + "=" + pref.Value);
                break;
            case "scene":
                Engine.LoadScene(a[1]);
                break;
            case "quit":
                HasQuit = true;
                break;
            default:
                throw new Exception("unknown command " + a[0]);
        }
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static Collider Collider(GameObject go)
    {
        Collider c = go.GetComponent<Collider>();
        if (c == null) throw new Exception(go.name + " has no collider");
        return c;
    }

    static PointerEventData Pointer(GameObject over, float dx)
    {
        return new PointerEventData(EventSystem.current) { position = new Vector2(400 + dx, 300), pointerEnter = over };
    }

    // As Unity's event system: the nearest object from go upwards with a handler gets it, on each
    // of its handlers.
    static void Deliver<T>(GameObject go, Action<T> call)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T[] handlers = t.gameObject.GetComponents<T>();
            if (handlers.Length == 0) continue;
            foreach (T h in handlers)
            {
                try { call(h); }
                catch (Exception e) { Engine.Report(e); }
            }
            return;
        }
    }

    // Names from a scene root joined by '/', or one name found among active objects; NAME[N] is
    // the N-th active one of that name.
    public static GameObject Resolve(string path)
    {
        GameObject go = null;
        foreach (string part in path.Split('/'))
        {
            string name = part;
            int n = 0, open = part.IndexOf('[');
            if (open > 0 && part.EndsWith("]"))
            {
                name = part.Substring(0, open);
                n = int.Parse(part.Substring(open + 1, part.Length - open - 2));
            }
            IEnumerable<GameObject> pool = go == null ? Engine.sRoots : go.transform.mChildren.Select(t => t.gameObject);
            List<GameObject> found = pool.Where(g => g.activeInHierarchy && g.name == name).ToList();
            if (go == null && found.Count == 0)
                found = Engine.sRoots.SelectMany(Engine.Walk).Where(g => g.activeInHierarchy && g.name == name).ToList();
            if (n >= found.Count) throw new Exception("no object " + path);
            go = found[n];
        }
        return go;
    }

    static void Show(GameObject go, int depth)
    {
        if (!go.activeInHierarchy) return;
        Transform t = go.transform;
        StringBuilder s = new StringBuilder(new string(' ', depth * 2) + go.name + " pos=" + t.localPosition);
        if (t.localEulerAngles != Vector3.zero) s.Append(" rot=" + t.localEulerAngles);
        if (t.localScale != Vector3.one) s.Append(" scale=" + t.localScale);
        Text text = go.GetComponent<Text>();
        if (text != null) s.Append(" text=\"" + text.text + "\"");
        Image image = go.GetComponent<Image>();
        if (image != null && image.sprite != null) s.Append(" sprite=" + image.sprite.name);
        if (image != null && image.color.a < 1) s.Append(string.Format(CultureInfo.InvariantCulture, " alpha={0:F2}", image.color.a));
        MeshRenderer renderer = go.GetComponent<MeshRenderer>();
        if (renderer != null && renderer.sharedMaterial != null)
        {
            Color c = renderer.sharedMaterial.color;
            s.Append(" color=" + new Vector3(c.r, c.g, c.b));
        }
        Animator animator = go.GetComponent<Animator>();
        if (animator != null && animator.mParams.Count > 0)
            s.Append(" anim=" + string.Join(",", animator.mParams.Select(p => p.Key + ":" + Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
        SpringJoint spring = go.GetComponent<SpringJoint>();
        if (spring != null) s.Append(string.Format(CultureInfo.InvariantCulture, " spring={0:F2}", spring.spring));
        AudioSource audio = go.GetComponent<AudioSource>();
        if (audio != null && audio.isPlaying) s.Append(" playing");
        Console.WriteLine(s);
        foreach (Transform child in t.mChildren) Show(child.gameObject, depth + 1);
    }

    // Splits a line at spaces; double quotes keep an argument's spaces.
    static List<string> Split(string line)
    {
        List<string> args = new List<string>();
        StringBuilder cur = null;
        bool quoted = false;
        foreach (char ch in line.Trim())
        {
            if (ch == '"') { quoted = !quoted; cur = cur ?? new StringBuilder(); }
            else if (ch == ' ' && !quoted) { if (cur != null) args.Add(cur.ToString()); cur = null; }
            else (cur = cur ?? new StringBuilder()).Append(ch);
        }
        if (cur != null) args.Add(cur.ToString());
        return args;
    }
}

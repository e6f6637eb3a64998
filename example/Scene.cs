/*
 * Builds the game's scene in code and drives it from text. Main builds it from the command-line
 * arguments, runs one frame so the scripts start, prints a status, then passes each trimmed input
 * line to Handle. Handle turns a line into one of four things: a tap, a run of frames, a collision
 * or trigger message, or a message to the ad manager. Frame advances the engine and queues every
 * column that has moved, so a later pass reaches the oldest one first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays Unity's part: builds the scene that the scripts look for in code, then runs frames and
/// delivers taps, collisions, triggers and button clicks, one host event a line of standard input.
/// </summary>
public class Scene
{
    /// <summary>
    /// Handle uses this to turn the seconds of a wait into a count of frames.
    /// </summary>
    public const float FrameTime = 1f / 60f;

    public GameControl gameControl;
    public SoundManager sound;
    public Bird bird;
    public ColumnPool pool;
    public AdsInappManager ads;
    readonly Queue<GameObject> placed = new Queue<GameObject>();           //Columns placed, not passed yet.
    /// <summary>
    /// Holds each object's position as of the last frame, so Frame can tell a column that was just
    /// moved from one it sees for the first time.
    /// </summary>
    readonly Dictionary<GameObject, Vector3> seen = new Dictionary<GameObject, Vector3>();

    static void Main(string[] args)
    {
        Scene scene = Build(args);
        // This first frame runs the scripts' start-up before the first status is printed and
        // before any input is read.
        scene.Frame();
        Console.WriteLine(scene.Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            scene.Handle(line.Trim());
        }
    }

    /// <summary>
    /// Starts from an empty scene, builds it and applies the arguments before any frame runs:
    /// NAME=VALUE sets that public field of AdsInappManager, a network's name switches its fill on.
    /// </summary>
    public static Scene Build(params string[] args)
    {
        Engine.Reset();
        Scene scene = new Scene();
        GameObject panel = new GameObject("GameOverPanel");
        // The panel starts hidden, and GameControl receives it; the tests expect it to be active
        // only after a fatal hit.
        panel.SetActive(false);
        scene.gameControl = new GameObject("GameControl").AddComponent<GameControl>();
        scene.gameControl.gameoverpanel = panel;
        GameObject sound = new GameObject("SoundManager");
        // The AudioSource goes on first because SoundManager fetches it with GetComponent every
        // time it plays.
        sound.AddComponent<AudioSource>();
        scene.sound = sound.AddComponent<SoundManager>();
        // At 22050 samples and 44100 Hz on one channel, each clip is half a second long.
        scene.sound.hitClip = AudioClip.Create("hit", 22050, 1, 44100, false);
        scene.sound.pointClip = AudioClip.Create("point", 22050, 1, 44100, false);
        GameObject bird = new GameObject("Bird");
        bird.AddComponent<Rigidbody2D>();
        bird.AddComponent<Animator>();
        bird.AddComponent<BoxCollider2D>();
        // Pass later hands this bird's BoxCollider2D, found as its Collider2D, to the columns.
        scene.bird = bird.AddComponent<Bird>();
        scene.bird.upForce = 200f;
        scene.bird.hitprefabs = Engine.Prefab("HitEffect");
        scene.pool = new GameObject("ColumnPool").AddComponent<ColumnPool>();
        scene.pool.columnPrefab = new[] { Column("Columns"), Column("ColumnsHigh") };
        scene.ads = new GameObject("AdsInappManager").AddComponent<AdsInappManager>();
        foreach (string arg in args)
        {
            scene.Apply(arg);
        }
        return scene;
    }

    static GameObject Column(string name)
    {
        GameObject column = Engine.Prefab(name);
        // Pass checks this trigger collider before it sends OnTriggerEnter2D to the column.
        column.AddComponent<BoxCollider2D>().isTrigger = true;
        column.AddComponent<Column>();
        return column;
    }

    void Apply(string arg)
    {
        // Because equals must be above zero, the name can't be empty, so an argument with no '=',
        // or one that starts with '=', goes to the network switch. GetField without flags finds
        // only public fields, so an unknown name also ends up there and is reported.
        int equals = arg.IndexOf('=');
        FieldInfo field = equals > 0 ? typeof(AdsInappManager).GetField(arg.Substring(0, equals)) : null;
        if (field != null)
        {
            // The value is converted to the field's type with the invariant culture, so
            // "flurryID=key" stores a string and "QuaviZa=true" stores a bool. Text that does not
            // convert makes Convert.ChangeType throw.
            field.SetValue(ads, Convert.ChangeType(arg.Substring(equals + 1), field.FieldType, CultureInfo.InvariantCulture));
            return;
        }
        switch (arg)
        {
            case "unityads": UnityEngine.Advertisements.Advertisement.fill = true; break;
            case "chartboost": ChartboostSDK.Chartboost.fill = true; break;
            case "leadbolt": AppTrackerUnitySDK.AppTrackerAndroid.fill = true; break;
            case "admob": GoogleMobileAds.Api.AdRequest.fill = true; break;
            case "adcolony": AdColony.Ads.fill = true; break;
            default: Console.WriteLine("unknown argument, skipped: " + arg); break;
        }
    }

    /// <summary>One frame; columns that the pool has just moved join the ones to pass.</summary>
    public void Frame()
    {
        Engine.Frame(FrameTime);
        foreach (GameObject column in Engine.Objects)
        {
            Vector3 position = column.transform.position;
            Vector3 last;
            // A column is queued only when it was seen on an earlier frame at a different
            // position. On the first frame it exists, its position is only recorded.
            if (column.GetComponent<Column>() != null && seen.TryGetValue(column, out last) && !last.Equals(position))
            {
                placed.Enqueue(column);
                Console.WriteLine("Column placed: " + column.name + " at " + position);
            }
            seen[column] = position;
        }
    }

    /// <summary>One host event, then a status line.</summary>
    public void Handle(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds = 0f;
        switch (words.Length == 0 ? "" : words[0])
        {
            case "tap":
                Engine.Tap();
                Frame();
                break;
            // The frame count is the seconds divided by FrameTime, rounded: 0.5 s gives 30 frames
            // and 0.2 s gives 12. A missing or unparsable number fails the guard and lands in the
            // default case.
            case "wait" when words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds):
                for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
                {
                    Frame();
                }
                break;
            case "pass":
                Pass();
                break;
            case "hit" when words.Length > 1:
                // The second word becomes the obstacle's tag. One frame runs between enter and
                // exit, so the bird's scripts see a collision that lasts one frame.
                GameObject other = new GameObject("Obstacle") { tag = words[1] };
                bird.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(other));
                Frame();
                bird.gameObject.SendMessage("OnCollisionExit2D", new Collision2D(other));
                UnityEngine.Object.Destroy(other);
                break;
            case "click" when words.Length > 1:
                // The second word names a method on the ad manager's object, and an optional third
                // word is its one string argument, as in "click logEvent level_end".
                ads.gameObject.SendMessage(words[1], words.Length > 2 ? words[2] : null);
                break;
            default:
                Console.WriteLine("skipped, not a host event: '" + line + "'");
                // This returns before the status line, so a rejected line prints only the skip
                // message.
                return;
        }
        Console.WriteLine(Status());
    }

    // The bird enters the trigger of the oldest placed column it has not passed, unless that trigger is off.
    void Pass()
    {
        if (placed.Count == 0)
        {
            Console.WriteLine("pass: no placed column to pass");
            return;
        }
        // The column leaves the queue even when its trigger is off, so each placement can be
        // passed at most once.
        GameObject column = placed.Dequeue();
        if (column.GetComponent<BoxCollider2D>().enabled)
        {
            column.SendMessage("OnTriggerEnter2D", bird.GetComponent<Collider2D>());
        }
        else
        {
            Console.WriteLine("pass: that column's trigger is off");
        }
    }

    public string Status()
    {
        // The invariant culture keeps the decimal point fixed whatever the locale, so the status
        // can be matched as text.
        return string.Format(CultureInfo.InvariantCulture, "time {0:F2} score {1} gameOver {2} isDead {3} velocity {4} timeScale {5}",
            Time.time, gameControl.score, gameControl.gameOver, bird.isDead, bird.GetComponent<Rigidbody2D>().velocity, Time.timeScale);
    }
}

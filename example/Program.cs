/*
 * Turns text commands into engine frames and events, and prints the visible state after each one.
 * Start registers the three scenes and Build as the scene builder, then loads the intro. Every
 * later LoadScene, whether from a command or a game script, calls Build again. Build creates
 * objects inactive, wires their fields, records the full set in built, and only then activates the
 * ones meant to be visible, so each script's Awake sees its references already set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part of the engine: builds the scenes that Unity would load, runs the frame loop and passes on
/// what the player's hands and the physics engine would do, one command a line from standard input.
/// </summary>
public static class Program
{
    /// <summary>
    /// Objects present right after the last Build. Show prints positions only for objects missing
    /// from this set, which are those spawned later, plus the player and the camera.
    /// </summary>
    static HashSet<GameObject> built;

    public static void Main()
    {
        // Invariant culture makes float.TryParse accept '.' and makes the f2 formats print '.',
        // whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start();
        Console.WriteLine(Show());
        // Reads until the end of input; an unrecognised line is echoed back after "cannot read: "
        // instead of a state line.
        for (string line; (line = Console.ReadLine()) != null;)
            Console.WriteLine(Do(line) ? Show() : "cannot read: " + line);
    }
    public static void Start()
    {
        Engine.scenes = new[] { "intro", "menu", "level1" };
        Engine.build = Build;
        SceneManager.LoadScene("intro");
    }
    public static bool Do(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float x, y;
        if (w.Length == 2 && w[0] == "wait" && float.TryParse(w[1], out x))
        {
            // Advances in fixed 0.02 s frames: "wait 2.1" gives Math.Round(105) = 105 frames, and
            // a wait below half a frame runs none.
            for (int i = (int)Math.Round(x / 0.02f); i > 0; i--) Engine.Step(0.02f);
        }
        else if (w.Length == 2 && w[0] == "call")
        {
            // A snapshot, because a handler may create or destroy objects while the loop runs;
            // inactive objects are skipped inside SendMessage.
            foreach (var g in Engine.objects.ToArray()) g.SendMessage(w[1]);
        }
        else if (w.Length > 2 && w[0] == "touch")
        {
            // Every word after the first name forms the second name, so a tag with a space such as
            // "duoc nhay" can be the second side; the first side cannot contain a space.
            Engine.Contact(Find(w[1]), Find(string.Join(" ", w.Skip(2))));
        }
        else if (w.Length == 4 && w[0] == "put" && float.TryParse(w[2], out x) && float.TryParse(w[3], out y))
        {
            // Only x and y are set; z goes back to 0.
            Find(w[1]).transform.position = new Vector3(x, y, 0);
        }
        else return false;
        // Removes the placeholders that Find made for this command, so each one lives only for
        // that command and never shows up in Show.
        foreach (var g in Engine.objects.Where(g => g.name == "bare").ToArray()) UnityEngine.Object.Destroy(g);
        return true;
    }
    /// <summary>
    /// The first active object named or tagged so; where there is none, a bare trigger with that tag.
    /// </summary>
    static GameObject Find(string name)
    {
        // Inactive templates never match, so a name like "qua" finds a spawned copy and not the
        // template kept for Instantiate.
        var found = Engine.objects.FirstOrDefault(g => g.activeSelf && (g.name == name || g.tag == name));
        if (found != null) return found;
        // The placeholder is active and carries the requested name as its tag. For example, "touch
        // player mung" gives the player a contact from an object tagged "mung". Because it is a
        // trigger, Contact sends OnTriggerEnter2D to both sides.
        var bare = New("bare", name, true);
        bare.AddComponent<Collider2D>().isTrigger = true;
        return bare;
    }
    static string Show()
    {
        // The line holds the scene name and the scaled game time, then one entry per active object
        // in creation order, each ending in ';'.
        var line = $"{SceneManager.GetActiveScene().name} {Time.time:f2}s:";
        foreach (var g in Engine.objects.Where(g => g.activeSelf))
        {
            line += " " + g.name;
            if (!built.Contains(g) || g.name == "player" || g.name == "camera")
                line += $"({g.transform.position.x:f2},{g.transform.position.y:f2})";
            if (g.GetComponent<Text>() is Text text) line += $"=\"{text.text}\"";
            if (g.GetComponent<Animator>()?.trigger is string trigger) line += " anim " + trigger;
            if (g.GetComponent<AudioSource>()?.played is AudioClip clip) line += " sound " + clip.name;
            // Shows the last force passed to AddForce, not a velocity.
            if (g.GetComponent<Rigidbody2D>() is Rigidbody2D body) line += $" {body.bodyType} force {body.force.y}";
            line += ";";
        }
        return line;
    }

    /// <summary>
    /// A new GameObject starts active, so it is switched off here before any component is added.
    /// Components added while it is inactive get Awake only at a later SetActive(true).
    /// </summary>
    static GameObject New(string name, string tag = "Untagged", bool active = false, float x = 0, float y = 0)
    {
        var g = new GameObject(name) { tag = tag };
        g.SetActive(active);
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }
    static AudioClip Clip(string name) => new AudioClip { name = name };
    /// <summary>
    /// Writes a non-public instance field by reflection. The field must be declared on the script's
    /// own type, because GetField does not return private fields of base classes.
    /// </summary>
    static void Serialized(object script, string field, object value)
    {
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }
    /// <summary>
    /// An inactive cake template tagged "duoc nhay" with a solid collider; copies made by
    /// Instantiate keep banhclip because public fields are copied.
    /// </summary>
    static GameObject Cake()
    {
        var cake = New("banh", "duoc nhay");
        cake.AddComponent<AudioSource>();
        cake.AddComponent<Collider2D>();
        cake.AddComponent<banh>().banhclip = Clip("banhclip");
        return cake;
    }

    static void Build(string scene)
    {
        // The objects to activate at the end; every other object stays as an inactive template or
        // as a target that a script enables.
        var shown = new List<GameObject>();
        if (scene == "intro")
        {
            New("intro").AddComponent<intro>();
            // The intro object is the only one built, so the whole list gets activated.
            shown.AddRange(Engine.objects);
        }
        if (scene == "menu")
        {
            var best = New("bestcs");
            best.AddComponent<Text>();
            best.AddComponent<bestscore>();
            var menu = New("control");
            menu.AddComponent<control>().bestcs = best;
            var drop = New("banhtangtoc", "Untagged", false, 0, 6);
            drop.AddComponent<banhtangtoc>().banhtt = new[] { Cake() };
            shown.AddRange(new[] { menu, drop });
        }
        if (scene == "level1")
        {
            var cake = Cake();
            var fruit = New("qua", "qua");
            fruit.AddComponent<Animator>();
            fruit.AddComponent<AudioSource>();
            fruit.AddComponent<Collider2D>().isTrigger = true;
            var q = fruit.AddComponent<qua>();
            q.speed = 2;
            q.die = Clip("die");
            // The fruit and the three item templates, in this order, become chuongvat's spawn
            // list.
            var items = new List<GameObject> { fruit };
            foreach (var tag in new[] { "baove", "tangtov", "tienscore" })
            {
                var item = New(tag, tag);
                item.AddComponent<Collider2D>().isTrigger = true;
                item.AddComponent<vatpham>().speed = 2;
                items.Add(item);
            }
            var baseCake = New("debanh", "duoc nhay");
            baseCake.AddComponent<Rigidbody2D>();
            baseCake.AddComponent<Collider2D>();
            baseCake.AddComponent<debanh>();

            var over = New("over");
            var coin = New("tienscore");
            coin.AddComponent<AudioSource>();
            coin.AddComponent<tiengameoject>().tien = Clip("tien");
            var shield = New("baove");
            shield.AddComponent<Collider2D>().isTrigger = true;
            shield.AddComponent<baove>();
            var player = New("player", "player");
            player.AddComponent<Rigidbody2D>();
            player.AddComponent<Animator>();
            player.AddComponent<AudioSource>();
            player.AddComponent<Collider2D>();
            var p = player.AddComponent<player>();
            p.score1 = 1;
            p.over = over;
            p.tienscore = coin;
            p.baove = shield;
            // Gives every public AudioClip field of player a clip named after the field, so Show
            // and the tests can tell from the clip name which sound played.
            foreach (var f in typeof(player).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
                f.SetValue(p, Clip(f.Name));

            var score = New("SCORE");
            score.AddComponent<Text>();
            score.AddComponent<SCORE>();
            var best = New("bestscore");
            best.AddComponent<Text>();
            best.AddComponent<bestscore>();
            // The camera starts one unit above the player's origin, and Camera1 follows
            // player.transform with smoothing 2.
            var camera = New("camera", "MainCamera", false, 0, 1);
            var follow = camera.AddComponent<Camera1>();
            follow.nhanvat = player.transform;
            follow.smotthing = 2;
            var menu = New("control");
            menu.AddComponent<control>().pause = New("pause");

            var cakes = New("copyban", "Untagged", false, 0, -0.5f);
            Serialized(cakes.AddComponent<copyban>(), "_banh", new[] { cake });
            var obstacles = New("chuongvat", "Untagged", false, -4, 1);
            Serialized(obstacles.AddComponent<chuongvat>(), "_banh", items.ToArray());
            var music = New("nhacstart");
            music.AddComponent<AudioSource>();
            var ready = New("READY").AddComponent<READY>();
            ready.start1 = cakes;
            ready.start2 = obstacles;
            ready.nhacstart = music;
            var start = New("InstanStart", "Untagged", false, 0, -1);
            start.AddComponent<InstanStart>().copy = baseCake;
            var zone = New("desmung");
            zone.AddComponent<Collider2D>().isTrigger = true;
            zone.AddComponent<desmung>();
            shown.AddRange(new[] { player, score, best, camera, menu, ready.gameObject, start, zone });
        }
        // Captured before activation, so anything a script creates in Awake or later counts as
        // spawned in Show.
        built = new HashSet<GameObject>(Engine.objects);
        // Activating last means every Awake in this scene runs only after all cross references are
        // set.
        shown.ForEach(g => g.SetActive(true));
    }
}

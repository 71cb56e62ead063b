/*
 * Drives the game through Program.Do as a console user would, then checks the engine's static
 * state: active objects, texts, triggers, played clips, forces, scores and saved prefs. The
 * constructor deletes the prefs file, resets the time scale and reloads the intro, but Time.time
 * keeps counting across tests. Level() walks from the intro through the menu into level1, and most
 * tests start there.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the jobs run one after another, each from a fresh start.
public class JobTests
{
    /// <summary>
    /// Time.timeScale is static, so it is reset here in case a test paused the game. Deleting the
    /// file means no stored best score carries over.
    /// </summary>
    public JobTests()
    {
        File.Delete("PlayerPrefs.txt");
        Time.timeScale = 1;
        Program.Start();
    }

    static void Do(params string[] lines)
    {
        foreach (var line in lines) Assert.True(Program.Do(line), line);
    }
    /// <summary>
    /// 2.1 s lets the intro switch to the menu, which has not happened by 1.9 s (see Intro). _level
    /// then loads level1, and 0.1 s more lets every Start run.
    /// </summary>
    static void Level() => Do("wait 2.1", "call _level", "wait 0.1");
    /// <summary>
    /// Only active objects count, so an inactive template with the same name reads as absent.
    /// </summary>
    static GameObject Shown(string name) => Engine.objects.FirstOrDefault(g => g.activeSelf && g.name == name);
    static string Scene() => SceneManager.GetActiveScene().name;
    static AudioSource Sound(string name) => Shown(name).GetComponent<AudioSource>();
    /// <summary>
    /// Spawned fruit and items are the active objects carrying qua or vatpham; the inactive
    /// templates in chuongvat's list are left out.
    /// </summary>
    static GameObject[] Spawned() =>
        Engine.objects.Where(g => g.activeSelf && (g.GetComponent<qua>() != null || g.GetComponent<vatpham>() != null)).ToArray();

    [Fact]
    public void Intro()
    {
        Do("wait 1.9");
        Assert.Equal("intro", Scene());
        Do("wait 0.2");
        // Build index 1 is "menu", by the order set in Program.Start.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void Menu()
    {
        PlayerPrefs.SetFloat("h", 42);
        Do("wait 2.1", "call _bestscore", "wait 1");
        Assert.Equal("42", Shown("bestcs").GetComponent<Text>().text);
        Assert.Contains(Engine.objects, g => g.activeSelf && g.GetComponent<banh>() != null);
        Do("call _nobestscore");
        Assert.Null(Shown("bestcs"));
        Do("call _level");
        Assert.Equal("level1", Scene());
    }

    [Fact]
    public void Ready()
    {
        Level();
        Do("wait 1.7");
        Assert.NotNull(Shown("READY"));
        Assert.Null(Shown("copyban"));
        Do("wait 0.2");
        Assert.Null(Shown("READY"));
        Assert.All(new[] { "copyban", "chuongvat", "nhacstart" }, name => Assert.NotNull(Shown(name)));
    }

    [Fact]
    public void CakeTower()
    {
        Level();
        Do("wait 3.4");
        var first = Shown("banh");
        Assert.InRange(System.Math.Abs(first.transform.position.x), 2.7f, 3f);
        // The spawn side follows the static banh.move: a value of 0 puts the cake at negative x.
        Assert.Equal(banh.move == 0, first.transform.position.x < 0);
        Do("touch banh player", "wait 1.5");
        Assert.InRange(System.Math.Abs(first.transform.position.x), 2.7f, 3f);
        Assert.Equal("banhclip", first.GetComponent<AudioSource>().played.name);
        var second = Engine.objects.Last(g => g.name == "banh");
        // The new cake is stacked 0.35 above the touched one, compared to three decimals.
        Assert.Equal(first.transform.position.y + 0.35f, second.transform.position.y, 3);
        Do("wait 1.6");
        Assert.InRange(second.transform.position.x, -0.1f, 0.1f);
        Assert.Equal(0, second.GetComponent<banh>().speed);
        Do("wait 27.1");
        // This == uses the engine's overload, which treats a destroyed object as null; Assert.Null
        // would see the live reference and fail.
        Assert.True(first == null);
    }

    [Fact]
    public void BaseCake()
    {
        Level();
        var body = Shown("debanh").GetComponent<Rigidbody2D>();
        Do("wait 1.8");
        Assert.Equal(RigidbodyType2D.Dynamic, body.bodyType);
        Do("wait 0.2");
        Assert.Equal(RigidbodyType2D.Static, body.bodyType);
    }

    [Fact]
    public void Jump()
    {
        Level();
        var body = Shown("player").GetComponent<Rigidbody2D>();
        Do("call _Jump");
        Assert.Equal(0, body.force.y);
        // Do joins the spaced tag back together. Touching an object tagged so allows one jump, and
        // a later call without a new touch adds no force.
        Do("touch player duoc nhay", "call _Jump");
        Assert.Equal(750, body.force.y);
        Assert.Equal("Jump", Shown("player").GetComponent<Animator>().trigger);
        Assert.Equal("hijump", Sound("player").played.name);
        body.force = new Vector3();
        Do("call _Jump");
        Assert.Equal(0, body.force.y);
    }

    [Fact]
    public void Score()
    {
        PlayerPrefs.SetFloat("h", 3);
        Level();
        // Each "mung" touch adds one point. The saved best of 3 stays until the score passes it at
        // 4.
        Do("touch player mung", "touch player mung", "wait 0.1");
        Assert.Equal("2", Shown("SCORE").GetComponent<Text>().text);
        Assert.Equal(3, PlayerPrefs.GetFloat("h"));
        Do("touch player mung", "touch player mung", "wait 0.1");
        Assert.Equal(4, PlayerPrefs.GetFloat("h"));
        Assert.Equal("4", Shown("bestscore").GetComponent<Text>().text);
    }

    [Fact]
    public void Obstacles()
    {
        Level();
        Do("wait 9.2");
        Assert.Empty(Spawned());
        Do("wait 0.2");
        var item = Assert.Single(Spawned());
        Assert.Equal(2.75f, Shown("chuongvat").transform.position.y);
        Do("wait 1");
        Assert.True(item.transform.position.x > -3);
        Do("wait 4");
        Assert.True(item == null);
    }

    [Fact]
    public void Shield()
    {
        Level();
        var template = Engine.objects.First(g => g.name == "qua" && !g.activeSelf);
        // Instantiate gives an active copy of the inactive template, so Find can reach it by name.
        var fruit = Object.Instantiate(template, new Vector3(), Quaternion.identity);
        Do("touch player baove", "wait 0.1");
        // With baoveok set, the next fruit contact is absorbed: the fruit plays "die", the shield
        // hides and no game over appears.
        Assert.True(player.instance.baoveok);
        Do("touch qua player");
        Assert.Equal("die", fruit.GetComponent<Animator>().trigger);
        Assert.Null(Shown("baove"));
        Assert.Null(Shown("over"));
        Do("call _die");
        Assert.True(fruit == null);

        fruit = Object.Instantiate(template, new Vector3(), Quaternion.identity);
        Do("wait 0.1", "touch qua player");
        // Without the shield, the same contact ends the game and the fruit's trigger stays unset.
        Assert.Null(fruit.GetComponent<Animator>().trigger);
        Assert.NotNull(Shown("over"));

        Do("touch player baove", "touch baove die");
        Assert.Null(Shown("baove"));
    }

    [Fact]
    public void Boost()
    {
        Level();
        var body = Shown("player").GetComponent<Rigidbody2D>();
        Do("touch player tangtov", "wait 9.9", "touch player duoc nhay", "call _Jump");
        // Within about 10 s of the tangtov pickup, a jump pushes 870 instead of 750; 0.2 s later
        // it is back to 750.
        Assert.Equal(870, body.force.y);
        Do("wait 0.2", "touch player duoc nhay", "call _Jump");
        Assert.Equal(750, body.force.y);
    }

    [Fact]
    public void Coin()
    {
        Level();
        Do("touch player tienscore", "wait 0.1", "call _tiensuond", "call _addpoint");
        Assert.Equal("tien", Sound("tienscore").played.name);
        Assert.Equal(20, SCORE.score);
        Do("call _fasleOb");
        Assert.Null(Shown("tienscore"));
    }

    [Fact]
    public void Death()
    {
        Level();
        Do("touch player die");
        Assert.NotNull(Shown("over"));
        Assert.Equal("die", Sound("player").played.name);
        // After dying, the player stays visible for between 1.1 and 1.3 s before it is hidden.
        Do("wait 1.1");
        Assert.NotNull(Shown("player"));
        Do("wait 0.2");
        Assert.Null(Shown("player"));
    }

    [Fact]
    public void Camera()
    {
        Level();
        var camera = Shown("camera").transform;
        Do("put player 0 3", "wait 0.1");
        Assert.InRange(camera.position.y, 1.1f, 2);
        Do("wait 5");
        // The player moved from y 0 to 3 and the camera starts 1 above it, so it settles at 4;
        // after 0.1 s it has moved only part of the way.
        Assert.Equal(4, camera.position.y, 2);
    }

    [Fact]
    public void Pause()
    {
        Level();
        Do("wait 3.4", "call _pause");
        var cake = Shown("banh");
        var x = cake.transform.position.x;
        Do("wait 3");
        Assert.NotNull(Shown("pause"));
        // While paused, the cake does not move and no second cake spawns for 3 s.
        Assert.Equal(x, cake.transform.position.x);
        Assert.Single(Engine.objects, g => g.activeSelf && g.name == "banh");
        Do("call _nopause", "wait 1.6");
        Assert.Null(Shown("pause"));
        Assert.NotEqual(x, cake.transform.position.x);
        Assert.Equal(2, Engine.objects.Count(g => g.activeSelf && g.name == "banh"));
    }

    [Fact]
    public void ReplayAndMenu()
    {
        Level();
        var old = player.instance;
        // Score 1, then death. After 1.3 s, _choilai reloads level1, which resets SCORE.score and
        // replaces the player, and the static instance now points at the new player.
        Do("touch player mung", "touch player die", "wait 1.3", "call _choilai", "wait 0.1");
        Assert.Equal("level1", Scene());
        Assert.Equal(0, SCORE.score);
        Assert.True(old == null);
        Assert.Same(Shown("player"), player.instance.gameObject);
        Do("wait 3.5");
        Assert.NotNull(Shown("banh"));
        Do("call _menu");
        Assert.Equal("menu", Scene());
    }
}

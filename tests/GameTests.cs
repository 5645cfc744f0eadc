using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts share statics: each test starts from an empty scene and sets them; xunit runs them one by one.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new GameTests for every test, so this constructor runs before each one and
    /// clears the scene and the shared statics. Scroll and backward start at 10, which the speed,
    /// rival and item tests count from.
    /// </summary>
    public GameTests()
    {
        Engine.objects.Clear();
        TiltMove.score = 0;
        TiltMove.scroll = TiltMove.backward = 10;
        TiltMove.alive = true;
        Input.acceleration = new Vector3(0, 0, 0);
    }

    static void Steps(int n)
    {
        for (int i = 0; i < n; i++) Engine.Step();
    }

    /// <summary>
    /// Keeps scene order and matches an object if its tag is any of the given ones.
    /// </summary>
    static GameObject[] Tagged(params string[] tags) => Engine.objects.Where(o => tags.Contains(o.tag)).ToArray();

    static GameObject Car() => Engine.Add("Player", 0, -5, new Rigidbody2D(), new SpriteRenderer(), new Collider2D(), new TiltMove(),
        new generateWheelMarks { prefab = new GameObject("Mark", 0, 0) });

    static GameObject Item(string tag, float y, bool fragile) =>
        Engine.Add(tag, 0, y, new Rigidbody2D(), new Collider2D(), new goDownAndTerminate { isFragile = fragile });

    static GameObject Rival(float y) => Engine.Add("Opponent", 0, y, new Rigidbody2D(), new SpriteRenderer(), new Collider2D(), new Opponent());

    [Fact]
    public void TiltSteersAndLeansTheCar()
    {
        var car = Car();
        Input.acceleration = new Vector3(0.1f, 0, 0);
        Steps(2);
        // A tilt of 0.1 held for two steps moves the car 0.04 to the right and leans it -0.025.
        Assert.Equal(0.04f, car.transform.position.x, 4);
        Assert.Equal(-0.025f, car.transform.rotation.z, 4);
    }

    [Fact]
    public void ScoreCountsStepsOnTheLabel()
    {
        Car();
        var label = Engine.Add("Untagged", 0, 0, new Text(), new ShowScore()).GetComponent<Text>();
        Steps(5);
        Assert.Equal("5", label.text);
    }

    [Fact]
    public void SpeedRisesEveryThousandSteps()
    {
        Car();
        // After 999 steps the speed is still 10. The thousandth step raises scroll and backward
        // together to 11.
        Steps(999);
        Assert.Equal(10, TiltMove.scroll);
        Steps(1);
        Assert.Equal((11, 11), (TiltMove.scroll, TiltMove.backward));
    }

    [Fact]
    public void RivalCrashEndsTheRun()
    {
        var car = Car();
        // A rival at -4.5 touches the car at -5 on the first step. This ends the run, removes the
        // car's SpriteRenderer and removes the rival.
        Rival(-4.5f);
        Steps(1);
        Assert.False(TiltMove.alive);
        Assert.Null(car.GetComponent<SpriteRenderer>());
        Assert.Empty(Tagged("Opponent"));
        Rival(-4.5f);
        Steps(5);
        // After the crash the score stays at 1 and only the first wheel mark exists. A new rival
        // that touches the dead car is not removed.
        Assert.Equal(1, TiltMove.score);
        Assert.Single(Tagged("Mark"));
        Assert.Single(Tagged("Opponent"));
    }

    [Fact]
    public void RivalsAreVividMeetItemsAndEachOtherAndLeaveBelowTheScreen()
    {
        var rival = Rival(0);
        Rival(-16.5f);
        Steps(1);
        var c = rival.GetComponent<SpriteRenderer>().color;
        var rgb = new[] { c.r, c.g, c.b };
        Assert.Equal(0f, rgb.Min());
        Assert.InRange(rgb.Max(), 0.5f, 1f);
        Assert.Equal(new[] { rival }, Tagged("Opponent"));
        float speed = rival.GetComponent<Rigidbody2D>().velocity.y;
        // The bounds are written relative to the starting scroll of 10, so a rival's speed lies
        // between -6 and -1.
        Assert.InRange(speed, 4 - 10, 9 - 10);
        Engine.Add("Obstacle", 0, rival.transform.position.y, new Collider2D());
        Steps(2);
        Engine.Add("Booster", 0, rival.transform.position.y, new Collider2D());
        Steps(2);
        // Meeting an obstacle and then a booster leaves the rival exactly 1 faster than its
        // starting speed. The rival at -16.5 was already gone after the first step.
        Assert.Equal(speed + 1, rival.GetComponent<Rigidbody2D>().velocity.y);
        // A second rival half a unit above touches the first, and both are removed.
        Rival(rival.transform.position.y + 0.5f);
        Steps(1);
        Assert.Empty(Tagged("Opponent"));
    }

    [Fact]
    public void RoadTilesScrollAndRecycle()
    {
        TiltMove.scroll = 20;
        var tile = Engine.Add("Road", 0, 0, new Rigidbody2D(), new autoScrollRepeat());
        var last = Engine.Add("Road", 0, -7.9f, new Rigidbody2D(), new autoScrollRepeat());
        Steps(2);
        // At scroll 20 a tile falls 0.2 per step, so two steps bring it to -0.4. The tile at -7.9
        // passes -8 and is placed at exactly 16.
        Assert.Equal(-0.4f, tile.transform.position.y, 4);
        Assert.Equal(16f, last.transform.position.y);
    }

    [Fact]
    public void WheelMarksFollowTheLiveCar()
    {
        Car().transform.position = new Vector3(2, -5, 0);
        Steps(3);
        // One mark is dropped per step at the car's x, so three steps give three marks at x 2.
        Assert.Equal(new[] { 2f, 2f, 2f }, Tagged("Mark").Select(m => m.transform.position.x));
    }

    [Fact]
    public void ItemsScrollLeaveAndBreakWhenFragileAndChangeSpeedOncePerContact()
    {
        Car();
        // The obstacle at the car's y breaks on contact, and the lower booster leaves below the
        // screen. The obstacle at 10 breaks against the rival.
        Item("Obstacle", -5, true);
        var booster = Item("Booster", -4.5f, false);
        Item("Booster", -11.9f, false);
        Item("Obstacle", 10, true);
        Rival(10);
        Steps(2);
        Assert.Equal(new[] { booster }, Tagged("Booster", "Obstacle"));
        // The booster that survives ended at speed 9, so over two steps it falls 0.02 × 9 = 0.18.
        // The speed changes only once, even though the car touches the items for two steps.
        Assert.Equal(-4.5f - 0.02f * 9, booster.transform.position.y, 4);
        Assert.Equal((9, 9), (TiltMove.scroll, TiltMove.backward));
    }

    [Fact]
    public void SpawnerDropsEitherPrefabInFourLanes()
    {
        Engine.Add("Untagged", 0, 0, new spawn { prefab1 = new GameObject("A", 0, 0), prefab2 = new GameObject("B", 0, 0), cooldown = 2 });
        Steps(400);
        var dropped = Tagged("A", "B");
        // A cooldown of 2 gives 400 / 2 = 200 drops. Each drop is at y 16 in one of four lanes,
        // and each of the two prefabs is chosen at least once.
        Assert.Equal(200, dropped.Length);
        Assert.Equal(new[] { -4.5f, -1.5f, 1.5f, 4.5f }.Select(x => new Vector3(x, 16, 0)),
            dropped.Select(o => o.transform.position).Distinct().OrderBy(p => p.x));
        Assert.Equal(new[] { "A", "B" }, dropped.Select(o => o.tag).Distinct().OrderBy(t => t));
    }
}

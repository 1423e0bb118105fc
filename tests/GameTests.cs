/*
 * Drives whole scenes through the example's Program. Each test builds the scene, adds pieces, runs
 * the first frame with Begin and then simulated drags, and asserts on transforms, sprite colours,
 * stored prefs and the lines printed to the redirected console. xUnit makes a new instance for
 * each test, so the constructor clears the static scene and the prefs file before every test.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that no two tests share the engine's static state at once. Scenes are built as
// the example builds them.
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // The scene list is static, so without Unload the objects of the previous test would still
        // be found by name and tag.
        EngineHost.Unload();
        File.Delete("PlayerPrefs.txt");
        Application.platform = RuntimePlatform.LinuxPlayer;
        System.Console.SetOut(output);
        Program.Build();
    }

    // what was printed since the last call
    string[] Printed()
    {
        string[] lines = output.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
        output.GetStringBuilder().Clear();
        return lines;
    }

    static int HighlightAlpha(string piece) =>
        GameObject.Find(piece).transform.Find("Tile_1").Find("HighlightSprite").GetComponent<tk2dSprite>().color.a;

    [Fact]
    public void CameraRigSetsUpTheMainCamera()
    {
        Program.Begin();
        Camera cam = Camera.main;
        Assert.Equal(10, cam.transform.position.y, 3);
        Assert.Equal(90, cam.transform.rotation.eulerAngles.x, 3);
        Assert.Contains(cam.backgroundColor.g, new byte[] { 255, 232, 241, 214 });
        Assert.Equal(1.5f, cam.GetComponent<tk2dCamera>().ZoomFactor);
        Assert.Equal(1.5f, cam.GetComponent<EffectsMan>().zoomFactor);
        Assert.Null(GameObject.Find("CameraRig"));

        EngineHost.Unload();
        Program.Build();
        Application.platform = RuntimePlatform.Android;
        GameObject rig = GameObject.Find("CameraRig");
        rig.GetComponent<RemoveOnAwake>().Rotate = true;
        Program.Begin();
        Assert.Equal(2f, Camera.main.GetComponent<EffectsMan>().zoomFactor);
        Assert.False(rig.GetComponent<Camera>().enabled);
        Assert.Same(rig, GameObject.Find("CameraRig"));
    }

    [Fact]
    public void DraggedPieceSnapsWithItsSoundsAndFreesTheUi()
    {
        Transform piece = Program.Piece("A", 0, 0, 0, "N").transform;
        Program.Begin();
        // Ten steps of 10 degrees, then a second of frames; 100 degrees snaps to the nearest
        // quarter turn, 90.
        Program.Drag("A", 100);
        Assert.Equal(90, piece.localEulerAngles.y, 3);
        Assert.Equal(0, piece.position.y, 3);
        Assert.Equal(new[] { "sound grab", "sound RotClick", "sound RotClick", "sound RotClick", "sound leverback", "sound click" },
            Printed().Where(l => l.StartsWith("sound")));

        Program.Drag("A", 90);
        Assert.Equal(180, piece.localEulerAngles.y, 3);
    }

    [Theory]
    [InlineData(44, 0)]
    [InlineData(46, 90)]
    [InlineData(224, 180)]
    [InlineData(316, 360)]
    public void SnapsToTheNearestQuarterTurn(float degrees, float snapped)
    {
        Transform piece = Program.Piece("A", 0, 0, 0, "").transform;
        Program.Begin();
        Program.Drag("A", degrees);
        // Adding 1 before the modulo and taking it off after puts a reading just under 360 near 0:
        // 359.999 gives 360.999 % 360 - 1 = -0.001.
        Assert.Equal(snapped % 360, (piece.localEulerAngles.y + 1) % 360 - 1, 3); // 360 and 0 alike
    }

    [Fact]
    public void OpenEndSpoilsEveryJoinedTileUntilClosed()
    {
        Program.Piece("A", 0, 0, 0, "E");
        Program.Piece("B", 1, 0, 0, "EW");
        Program.Piece("C", 2, 0, 0, "N");
        Program.Piece("D", 5, 0, 0, "");
        Program.Begin();
        // B's east connector at (1.5, 0, 0) and C's north one at (2, 0, 0.5) meet nothing, so A,
        // joined to B, is spoiled too; D has no connectors.
        Assert.Contains("Connected 1 of 4", Printed());
        Assert.Equal(0, HighlightAlpha("A"));
        Assert.Equal(105, HighlightAlpha("D"));

        // A quarter turn the other way moves C's connector to (1.5, 0, 0), onto B's, which closes
        // every end.
        Program.Drag("C", -90);
        Assert.Equal("Solved", Printed().Last());
        Assert.Equal(105, HighlightAlpha("A"));
    }

    [Fact]
    public void PressWhileAPieceSnapsIsIgnored()
    {
        Program.Piece("A", 0, 0, 0, "");
        Transform b = Program.Piece("B", 1, 0, 0, "").transform;
        Program.Begin();
        // Only 0.05 s of frames run after release, so A is still snapping when B is pressed, and
        // B's press is dropped.
        Program.Drag("A", 60, 0.05f);
        Program.Drag("B", 90);
        Assert.Equal(0, b.localEulerAngles.y, 3);
        Assert.Single(Printed(), "sound grab");
    }

    [Fact]
    public void SoundButtonMutesAndIsRemembered()
    {
        Program.Piece("A", 0, 0, 0, "");
        Program.Begin();
        tk2dSprite sprite = GameObject.Find("Sound").GetComponent<tk2dSprite>();
        Assert.Equal(255, sprite.color.a);
        // A drag of 0 degrees is a press and release in place, which turns the sound off here.
        Program.Drag("Sound", 0);
        Program.Drag("A", 90);
        Assert.DoesNotContain(Printed(), l => l.StartsWith("sound"));
        Assert.Equal(0, PlayerPrefs.GetInt("s"));
        Assert.Equal(90, sprite.color.a);

        sprite.GetComponent<soundSwitch>().TurnOn(false);
        Program.Drag("Sound", 0);
        Assert.Equal(0, PlayerPrefs.GetInt("s"));

        // A rebuilt scene reads the stored 0, so sound starts muted until the button is pressed
        // again.
        EngineHost.Unload();
        Program.Build();
        Program.Piece("A", 0, 0, 0, "");
        Program.Begin();
        Program.Drag("A", 90);
        Assert.DoesNotContain(Printed(), l => l.StartsWith("sound"));
        Program.Drag("Sound", 0);
        Program.Drag("A", 90);
        Assert.Contains("sound grab", Printed());
    }

    [Fact]
    public void DialTurnsWithTheDrag()
    {
        Program.Begin();
        Program.Drag("Dial", 45);
        // A clockwise turn of 45 degrees reads back as 360 - 45 = 315 about z.
        Assert.Equal(315, GameObject.Find("Dial").transform.localEulerAngles.z, 2);
    }

    [Fact]
    public void ShadowRisesAndComesBackWhenSentGo()
    {
        Transform shadow = new GameObject("Shadow").AddComponent<ShadowMover>().transform;
        shadow.gameObject.SendMessage("Go");
        // Each frame passes a 10 s deltaTime to every Update, the stub's tween runner included.
        EngineHost.Frame(10);
        Assert.Equal(16, shadow.position.y, 3);
        EngineHost.Frame(10);
        Assert.Equal(32, shadow.position.y, 3);
        EngineHost.Frame(20);
        Assert.Equal(0, shadow.position.y, 3);
    }
}

// The start: plays the engine's part. Builds the scene that a Unity scene would hold, then turns
// the lines on standard input into pieces, mouse presses and frames, printing what the scene shows.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    const float FrameTime = 1 / 60f;

    public static void Main()
    {
        Build();
        bool begun = false;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            if (w[0] == "piece")
            {
                Piece(w[1], Number(w[2]), Number(w[3]), Number(w[4]), w.Length > 5 ? w[5] : "");
                continue;
            }
            if (!begun) Begin();
            begun = true;
            Drag(w[1], w[0] == "drag" ? Number(w[2]) : 0);
            Transform t = GameObject.Find(w[1]).transform;
            Console.WriteLine(w[1] + " at " + t.position + " turned " + t.localEulerAngles);
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    // the objects that every scene holds
    public static void Build()
    {
        GameObject rig = new GameObject("CameraRig");
        rig.AddComponent<Camera>();
        rig.AddComponent<tk2dCamera>().ZoomFactor = 2;
        rig.AddComponent<RemoveOnAwake>();
        rig.transform.position = new Vector3(0, 10, 0);
        rig.transform.rotation = Quaternion.Euler(90, 0, 0);

        GameObject cam = new GameObject("Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.AddComponent<tk2dCamera>();
        cam.AddComponent<EffectsMan>();

        GameObject gm = new GameObject("GameManager");
        gm.AddComponent<SolutionManager>();
        GameObject sound = new GameObject("Sound");
        sound.AddComponent<tk2dSprite>();
        gm.AddComponent<GameManager>().soundButton = sound.AddComponent<soundSwitch>();

        new GameObject("Dial").AddComponent<rotto>();
    }

    // a piece with one tile, and a connector half a unit out on each side named in sides (of NESW)
    public static GameObject Piece(string name, float x, float z, float angle, string sides)
    {
        GameObject piece = new GameObject(name);
        GameObject tile = Child(piece, "Tile_1");
        tile.tag = "ConnectorsManager";
        tile.AddComponent<MeshRenderer>();
        tile.AddComponent<ConnectorsManager>();
        tile.AddComponent<TileLook>();
        Child(tile, "HighlightSprite").AddComponent<tk2dSprite>();
        foreach (char side in sides)
            Child(tile, "Connector").transform.position = Quaternion.AngleAxis(90 * "NESW".IndexOf(side), Vector3.up) * new Vector3(0, 0, 0.5f);
        piece.AddComponent<SurfaceRotate>();
        piece.transform.position = new Vector3(x, 0, z);
        piece.transform.rotation = Quaternion.AngleAxis(angle, Vector3.up);
        return piece;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    // the first frame, then the camera set-up it gave
    public static void Begin()
    {
        EngineHost.Frame(FrameTime);
        Camera cam = Camera.main;
        Color32 c = cam.backgroundColor;
        Console.WriteLine("camera at " + cam.transform.position + " turned " + cam.transform.rotation.eulerAngles +
            $", background {c.r} {c.g} {c.b}, zoom " + cam.GetComponent<EffectsMan>().zoomFactor.ToString(CultureInfo.InvariantCulture));
    }

    // presses on the object, turns the mouse clockwise round its screen point, a step a frame and
    // for five frames at least as a hand would, lets go and runs on
    public static void Drag(string name, float degrees, float secondsAfter = 1)
    {
        GameObject go = GameObject.Find(name);
        Vector3 centre = Camera.main.WorldToScreenPoint(go.transform.position);
        Input.mousePosition = centre + new Vector3(100, 0, 0);
        Input.buttonsHeld[0] = true;
        go.SendMessage("OnMouseDown");
        int steps = Math.Max(5, (int)Math.Abs(degrees) / 10);
        for (int i = 1; i <= steps; i++)
        {
            double a = -degrees * i / steps * Mathf.Deg2Rad;
            Input.mousePosition = centre + new Vector3(100 * (float)Math.Cos(a), 100 * (float)Math.Sin(a), 0);
            go.SendMessage("OnMouseDrag");
            EngineHost.Frame(FrameTime);
        }
        Input.buttonsHeld[0] = false;
        for (float t = 0; t < secondsAfter; t += FrameTime) EngineHost.Frame(FrameTime);
    }
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is global state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Does Unity's part for a test: a fresh machine state, the scene that the test builds, the pointer.
public abstract class HostTest
{
    protected readonly StringWriter log = new StringWriter();
    protected int loads;

    protected HostTest()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(1);
        Screen.width = 1080;
        Screen.height = 1920;
        Application.platform = RuntimePlatform.LinuxPlayer;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Input.leftButton = false;
    }

    // Loads the scene as Unity would, and runs its first frame.
    protected void Load(string scene, Action build)
    {
        SceneManager.Register(scene, () => { loads++; build(); });
        SceneManager.LoadScene(scene);
        Engine.Run(1);
    }

    // A camera at the origin and the GameManager with its debug log on.
    protected static GameManager Basics()
    {
        Make("Main Camera", typeof(Camera)).transform.position = new Vector3(0, 0, -10);
        GameManager manager = Add<GameManager>();
        manager.b_Debug = true;
        return manager;
    }

    protected static GameObject Make(string name, params Type[] parts) => new GameObject(name, parts);

    protected static GameObject Make(GameObject parent, string name, params Type[] parts)
    {
        var gameObject = new GameObject(name, parts);
        gameObject.transform.SetParent(parent.transform);
        return gameObject;
    }

    protected static T Add<T>(params Type[] parts) where T : Component => Make(typeof(T).Name, parts).AddComponent<T>();

    protected static void Frames(int count) => Engine.Run(count);

    protected static void Seconds(float seconds) => Engine.Run((int)Math.Round(seconds * 60));

    // The pointer over a world point, for the camera at the origin on a 1080x1920 screen.
    protected static void Pointer(float x, float y) => Input.mousePosition = new Vector3((x / 2.8125f + 1) * 540, (y / 5 + 1) * 960, 0);

    protected static void Press(float x, float y)
    {
        Pointer(x, y);
        Input.leftButton = true;
        Frames(1);
    }

    protected static void Release()
    {
        Input.leftButton = false;
        Frames(1);
    }

    protected static long Coins() => DecryptionScript.DecryptionToLong(PlayerPrefs.GetString("TOTALCOINS"));

    protected static GameObject[] Clones() => SceneManager.GetActiveScene().GetRootGameObjects().Where(o => o.name.EndsWith("(Clone)")).ToArray();
}

// The start: does the engine's part for the game. BuildScene makes the scene the editor would hold,
// with every script's fields set; Main runs it and reads the player's moves, a line each:
//   Type.Method [n]  tap (press, release) the button wired to that method of the n-th showing script
//   key Escape       the back key, for one frame
//   wait S           S seconds of game time, in frames of FrameTime
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Game
{
    public const float FrameTime = 0.02f;

    // Buttons that are objects of their own under the window whose method they call: hidden, they get no tap.
    static readonly Dictionary<string, GameObject> ButtonObjects = new Dictionary<string, GameObject>();

    static GameObject Make(string name, GameObject parent)
    {
        var go = new GameObject(name);
        go.transform.parent = parent ? parent.transform : null;
        return go;
    }

    static T Window<T>(string name, GameObject root) where T : MonoBehaviour, new()
    {
        return Make(name, root).AddComponent<T>();
    }

    public static void BuildScene()
    {
        Engine.NewScene(() =>
        {
            var managers = new GameObject("Managers");
            managers.AddComponent<DataSave>();
            var sound = managers.AddComponent<SoundCtrl>();
            sound.MenuMusic = Make("MenuMusic", managers).AddComponent<AudioSource>();
            sound.GameMusic = Make("GameMusic", managers).AddComponent<AudioSource>();
            sound.ClickSound = Make("ClickSound", managers).AddComponent<AudioSource>();
            managers.AddComponent<MoreGames>().UrlToMoreGames = "https://games.example/more";
            managers.AddComponent<PreCloseScreenListener>().urlToThisGame = "https://store.example/trials-bike";
            managers.AddComponent<AdMob_Manager>();
            managers.AddComponent<IAS_Manager>();
            managers.AddComponent<GoogleAnalytics>();

            // Prefabs lie under an inactive object, so only their copies run.
            var prefabs = Make("Prefabs", null);
            prefabs.SetActive(false);
            var player = Make("Player", prefabs);
            player.tag = "Player";
            player.AddComponent<Collider>();
            player.AddComponent<Motorcycle_Controller>();
            var finishZone = Make("FinishZone", prefabs);
            var trigger = finishZone.AddComponent<Collider>();
            trigger.isTrigger = true;
            trigger.size = new Vector3(2f, 4f, 4f);
            finishZone.AddComponent<FinishLineListener>();

            var levels = new GameObject("Levels");
            var levelCtrl = levels.AddComponent<LevelCtrl>();
            levelCtrl.PlayerPrefab = player;
            levelCtrl.FinishZonePrefab = finishZone;
            levelCtrl.LevelsList = new List<OneLevel>();
            for (int i = 0; i < 3; i++)
            {
                var start = Make("Start" + (i + 1), levels).transform;
                var finish = Make("Finish" + (i + 1), levels).transform;
                start.position = new Vector3(100f * i, 0f, 0f);
                finish.position = new Vector3(100f * i + 20f + 10f * i, 0f, 0f);
                levelCtrl.LevelsList.Add(new OneLevel { StartPlayerPoint = start, FinishPlayerPoint = finish });
            }

            var camera = new GameObject("Main Camera");
            camera.transform.position = new Vector3(0f, 3f, -10f);
            camera.AddComponent<Camera>();
            camera.AddComponent<CameraFollow2D>();
            var ramp = new Texture { name = "Ramp (blank placeholder)" };
            var grayscale = camera.AddComponent<GrayscaleEffect>();
            grayscale.shader = Shader.Find("Hidden/Grayscale Effect");
            grayscale.textureRamp = ramp;
            var colorCorrection = camera.AddComponent<ColorCorrectionEffect>();
            colorCorrection.shader = Shader.Find("Hidden/Color Correction Effect");
            colorCorrection.textureRamp = ramp;
            camera.AddComponent<EdgeDetectEffect>().shader = Shader.Find("Hidden/Edge Detect Effect");

            var uiRoot = new GameObject("UI Root");
            var root = uiRoot.AddComponent<UIRootCtrl>();
            root.MainMenuWnd = Window<WndMainMenu>("MainMenu", uiRoot).gameObject;
            root.LevelSelectWnd = Window<LevelSelectWnd>("LevelSelect", uiRoot).gameObject;
            var builder = root.LevelSelectWnd.AddComponent<LevelListBuilder>();
            builder.uiGrid = Make("Grid", root.LevelSelectWnd).AddComponent<UIGrid>();
            builder.OneItem = Make("Item", builder.uiGrid.gameObject);
            var item = builder.OneItem.AddComponent<GridItemSetuper>();
            item.BlockedSprite = Make("Locked", builder.OneItem);
            item.UnBlockedSprite = Make("Unlocked", builder.OneItem);
            item.LevelNumLabel = Make("Number", builder.OneItem).AddComponent<UILabel>();
            item.ButtonToLoadLevel = builder.OneItem.AddComponent<UIButton>();
            builder.OneItem.AddComponent<LevelListLevelClick>().ItemRoot = item;
            Make("WaitScreen", root.LevelSelectWnd).AddComponent<WaitScreeenOnDisable>();
            root.GamePlayWnd = Window<WndGameplay>("GamePlay", uiRoot).gameObject;
            levelCtrl.CurrentLevelTextGUI = Make("LevelNumber", root.GamePlayWnd).AddComponent<UILabel>();
            levelCtrl.ResetLevelButton = Make("ResetButton", root.GamePlayWnd);
            ButtonObjects["WndGameplay.ResetPressed"] = levelCtrl.ResetLevelButton;
            root.LevelFailWnd = Window<WndLevelFail>("LevelFail", uiRoot).gameObject;
            root.LevelWinWnd = Window<WndLevelWin>("LevelWin", uiRoot).gameObject;
            root.GameWinWnd = Window<WndLevelWin>("GameWin", uiRoot).gameObject;
            root.PauseWnd = Window<WndPause>("Pause", uiRoot).gameObject;
            root.PreCloseWnd = Window<WndPreClose>("PreClose", uiRoot).gameObject;
        });
    }

    /// <summary>Plays one typed move and lets the frame in which it happens run.</summary>
    public static void Play(string move)
    {
        string[] words = move.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        if (words[0] == "wait")
        {
            int frames = (int)Math.Round(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) / FrameTime);
            for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Frame(FrameTime);
            return;
        }
        if (words[0] == "key")
        {
            Engine.PressKey(Enum.Parse<KeyCode>(words[1]));
        }
        else
        {
            Tap(words[0], words.Length > 1 ? int.Parse(words[1]) : 1);
        }
        Engine.Frame(FrameTime);
    }

    static void Tap(string target, int n)
    {
        string[] parts = target.Split('.');
        Type type = parts.Length == 2 ? typeof(LevelCtrl).Assembly.GetType(parts[0]) : null;
        System.Reflection.MethodInfo method = type?.GetMethod(parts[1], Type.EmptyTypes);
        if (method == null)
        {
            Console.WriteLine("No button is wired to " + target);
            return;
        }
        List<MonoBehaviour> showing = Engine.Showing(type);
        if (n < 1 || n > showing.Count)
        {
            Console.WriteLine("No showing " + parts[0] + " number " + n + ": the tap reaches nothing");
            return;
        }
        UIButton button = showing[n - 1].GetComponent<UIButton>();
        if (button && !button.enabled)
        {
            Console.WriteLine("The button is disabled: the tap does nothing");
            return;
        }
        if (ButtonObjects.TryGetValue(target, out GameObject own) && !own.activeInHierarchy)
        {
            Console.WriteLine("The button is hidden: the tap reaches nothing");
            return;
        }
        method.Invoke(showing[n - 1], null);
    }

    /// <summary>The objects that show under the UI root, each label with its text.</summary>
    public static string Showing()
    {
        var names = new List<string>();
        if (UIRootCtrl.Instance) AddShowing(UIRootCtrl.Instance.transform, names);
        string bike = Motorcycle_Controller.Instance && Motorcycle_Controller.Instance.gameObject.activeInHierarchy
            ? " | bike at " + Motorcycle_Controller.Instance.transform.position + " angles " + Motorcycle_Controller.Instance.transform.eulerAngles
              + ", camera angles " + CameraFollow2D.Instance.transform.eulerAngles : "";
        return "showing: " + string.Join(" ", names) + bike;
    }

    static void AddShowing(Transform parent, List<string> names)
    {
        foreach (Transform child in parent)
        {
            if (!child.gameObject.activeSelf) continue;
            UILabel label = child.GetComponent<UILabel>();
            UIButton button = child.GetComponent<UIButton>();
            names.Add(child.name + (label ? "=\"" + label.text + "\"" : "") + (button && !button.enabled ? "(disabled)" : ""));
            AddShowing(child, names);
        }
    }

    public static void Main()
    {
        BuildScene();
        Engine.Frame(FrameTime);
        Console.WriteLine(Showing());
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Play(line);
            Console.WriteLine(Showing());
        }
    }
}

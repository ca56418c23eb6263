// The host's part of the game: the build list, and each scene's objects made from the game's own
// scripts, as the scenes hold them in the game.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Split on single spaces, this gives the scene names in build order. A name's index is the
    /// level number that Engine.LoadedLevel reports and that "load 0" or Application.LoadLevel(int)
    /// uses, so mainScene at index 0 is what the host opens with no argument.
    /// </summary>
    public static readonly string[] BuildList = (
        "mainScene food4 nextScenefood8 food8 nextScenefood12 food12 nextScenefood20 food20 " +
        "flag4 nextSceneflag8 flag8 nextSceneflag12 flag12 nextSceneFlag20 flag20 " +
        "letter4 nextSceneLetter8 letter8 nextSceneLetter12 letter12 nextSceneLetter20 letter20 " +
        "vehicle4 nextScenevehicle8 vehicle8 nextScenevehicle12 vehicle12 nextScenevehicle20 vehicle20 " +
        "challengeTestScene challenge01_8_20 challenge02_12_40 challenge03_20_60 challenge04_24_70 " +
        "challenge05_8_15 challenge06_12_32 challenge07_20_50 challenge08_24_60 challenge09_8_9 " +
        "challenge10_12_20 challenge11_20_48 challenge12_24_58 challenge13_8_7 challenge14_12_15 " +
        "challenge15_20_36 challenge16_24_48 challengeMeunTest").Split(' ');

    public sealed class Card
    {
        public GameObject Object;
        public float X, Y;
        public string Face;
    }

    // The engine takes this build list and builds its scenes here.
    public static void Use()
    {
        // Use has to run before the first Engine.Load. Until then Engine.Levels is empty,
        // LoadedLevel reads -1 and BuildScene builds nothing.
        Engine.Levels = BuildList;
        Engine.BuildScene = Build;
    }

    /// <summary>
    /// Names are tried in order: the three fixed scenes, then challengeNN_CARDS_SECONDS, then a
    /// category and card count. Any other name, such as the nextScene ones, builds no objects.
    /// </summary>
    public static void Build(string name)
    {
        var challenge = Regex.Match(name, @"^challenge(\d\d)_(\d+)_(\d+)$");
        var category = Regex.Match(name, @"^(food|flag|letter|vehicle)(\d+)$");
        if (name == "mainScene") new GameObject("AdMob").AddComponent<AdMobPluginDebug>();
        else if (name == "challengeTestScene") new GameObject("LevelSelect").AddComponent<MainGUI>();
        else if (name == "challengeMeunTest") new GameObject("ChallengeMenu").AddComponent<challengeMeunTest>();
        else if (challenge.Success)
        {
            // For challenge05_8_15 this gives script cardSelectionChallenge05, 8 cards and 15
            // seconds. Since int.Parse drops the leading zero, the level script is LevelSelected5;
            // only challenge01 gets the plain LevelSelected.
            var n = int.Parse(challenge.Groups[1].Value);
            Level("cardSelectionChallenge" + challenge.Groups[1].Value, int.Parse(challenge.Groups[2].Value),
                int.Parse(challenge.Groups[3].Value), n == 1 ? "LevelSelected" : "LevelSelected" + n);
        }
        else if (category.Success)
        {
            var kind = category.Groups[1].Value;
            var size = category.Groups[2].Value;
            var script = name == "letter20" ? "cardSelectionletter20"
                : "cardSelection" + char.ToUpper(kind[0]) + kind.Substring(1) + size;
            Level(script, int.Parse(size), 0, null);
        }
    }

    // A level: camera, card templates, the dealer and the level's own script on GameController.
    static void Level(string selectionScript, int cards, int seconds, string levelSelected)
    {
        var timed = levelSelected != null;
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        // With the 800-pixel screen height this is 800 / (2 × 4) = 100 pixels a world unit, and
        // the camera's z of -2.15 sits at the screen's vertical centre.
        camera.AddComponent<Camera>().orthographicSize = 4;
        camera.transform.position = new Vector3(0, 10, -2.15f);

        var allCards = new GameObject("allCards");
        allCards.transform.position = new Vector3(0, 0, 20);
        // There is one template per pair, so 12 cards give card1 to card6, 1.2 units apart in x.
        // At z 20 they sit 22.15 units (2215 pixels) above the centre, so Cards() never lists them
        // where they stand.
        for (var k = 1; k <= cards / 2; k++)
        {
            var card = new GameObject("card" + k) { tag = "Cards" };
            card.transform.parent = allCards.transform;
            card.transform.position = new Vector3(k * 1.2f, 0, 20);
            var animation = card.AddComponent<Animation>();
            // "reveal" is added first and so becomes the default clip; Cards() shows a face only
            // when the last clip played is "reveal".
            animation.AddClip("reveal", 0.5f);
            animation.AddClip("hide", 0.5f);
            // Thin in y and 1 × 1 in x and z, the box lies flat under the camera, whose taps cast
            // rays straight down.
            card.AddComponent<BoxCollider>().size = new Vector3(1, 0.1f, 1);
            if (timed) card.AddComponent<cardRevealChallenge>();
            else card.AddComponent<cardReveal>();
        }

        var controller = new GameObject("GameController");
        // Generator names follow the card count, as in cardGenerator12. Every field set here must
        // be a public field of the script, or GetField gives null and Set throws.
        var generator = controller.AddComponent(Script("cardGenerator" + cards));
        Set(generator, "allCards", allCards);
        Set(generator, "parentObject", new GameObject("cardParent"));
        Set(generator, "shadowPlane", new GameObject("shadowPlane"));
        var selection = controller.AddComponent(Script(selectionScript));
        Set(selection, "cardsLeft", cards);
        Set(selection, "particlePoof", new GameObject("particlePoof"));
        foreach (var sound in new[] { "matchSound", "cardFlipUp", "cardFlipDown" })
            Set(selection, sound, new GameObject(sound).AddComponent<AudioSource>());
        // The initialiser goes through the active setter, whose "hidden" line Engine.Say drops
        // while the scene is being built, so both start hidden without output.
        var win = new GameObject("winGUI") { active = false };
        var lose = new GameObject("loseGUI") { active = false };
        lose.AddComponent<GUITexture>();
        Set(selection, "winGUI", win);
        Set(selection, "loseGUI", lose);
        if (!timed) return;

        Set(selection, "timeLeft", seconds);
        Set(selection, "timeGUI", new GameObject("timeGUI").AddComponent<GUIText>());
        // The level script sits on GameController beside the others, so the panel's SendMessage to
        // that object reaches it.
        controller.AddComponent(Script(levelSelected));
        var panel = new GameObject("resultPanel").AddComponent<ResultPanel>();
        panel.win = win;
        panel.lose = lose;
        panel.target = controller;
        panel.next = levelSelected != "LevelSelected16";
    }

    /// <summary>
    /// With throwOnError true, a script name missing from the game's assembly throws
    /// TypeLoadException instead of giving null.
    /// </summary>
    static System.Type Script(string name) { return typeof(MainGUI).Assembly.GetType(name, true); }

    // A public field of a script; a GameObject goes in as the component the field asks for.
    static void Set(Component script, string field, object value)
    {
        var slot = script.GetType().GetField(field);
        var go = value as GameObject;
        // A GameObject field takes the object itself; any other field type gets GetComponent of
        // that type, which is null when the object lacks one.
        slot.SetValue(script, go != null && slot.FieldType != typeof(GameObject) ? go.GetComponent(slot.FieldType) : value);
    }

    // The dealt cards on screen, with their screen points (top-left origin), top row first.
    public static List<Card> Cards()
    {
        var camera = Camera.main;
        if (camera == null) return new List<Card>();
        return GameObject.FindGameObjectsWithTag("Cards").Select(card =>
        {
            // WorldToScreenPoint has a bottom-left origin, so Y is flipped to the top-left origin
            // the host's click uses. Off-screen cards are dropped, and the rest sort top row
            // first, left to right.
            var at = camera.WorldToScreenPoint(card.transform.position);
            return new Card
            {
                Object = card, X = at.x, Y = Screen.height - at.y,
                Face = card.animation.LastClip == "reveal" ? card.name : "hidden"
            };
        }).Where(c => c.X >= 0 && c.X < Screen.width && c.Y >= 0 && c.Y < Screen.height)
            .OrderBy(c => c.Y).ThenBy(c => c.X).ToList();
    }
}

// The level's result panel, the scene's own buttons: they send their message to GameController.
// The last level has no next.
public class ResultPanel : MonoBehaviour
{
    public GameObject win, lose, target;
    public bool next;

    void OnGUI()
    {
        // Engine resets GUI.matrix before each OnGUI, so these rects are screen pixels from the
        // top left. A win outranks a loss, and a button sends its message only on the frame of a
        // tap inside it.
        if (win.active)
        {
            if (next && GUI.Button(new Rect(90, 700, 140, 60), "next")) target.SendMessage("nextUnLockLe");
            if (GUI.Button(new Rect(250, 700, 140, 60), "try again")) target.SendMessage("tryAgainClick");
        }
        else if (lose.active && GUI.Button(new Rect(170, 700, 140, 60), "try again"))
            target.SendMessage("tryAgainClick");
    }
}

// Builds the game's three scenes in code, as Unity would load them from scene files, and plays
// them as a player would. The tests use these same scenes.
using System;
using System.Collections.Generic;
using Dorvatro;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    // Starts the engine afresh with the three scenes registered, and runs scene 0's first frame.
    public static void Start()
    {
        Engine.Reset();
        Engine.AddScene(0, Overworld);
        Engine.AddScene(1, Battle);
        Engine.AddScene(2, End);
        SceneManager.LoadScene(0);
        Engine.Step();
        Engine.Step();
    }

    // The Input System's Move action: every active object gets OnMove, then a frame runs.
    public static void Move(float x, float y)
    {
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            t.gameObject.SendMessage("OnMove", new InputValue(new Vector2(x, y)));
        }
        Engine.Step();
    }

    public static void Press(KeyCode key)
    {
        Engine.Press(key);
        Engine.Step();
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !Engine.HasQuit; i++) Engine.Step();
    }

    // Clicks the active button whose object's name, or whose label's text, is text.
    public static void Click(string text)
    {
        foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
        {
            TMP_Text label = button.GetComponentInChildren<TMP_Text>();
            if (button.name == text || label != null && label.text == text)
            {
                button.onClick.Invoke();
                return;
            }
        }
        Console.WriteLine("No active button " + text);
    }

    // Puts text into the active input field and submits it.
    public static void Type(string text)
    {
        TMP_InputField field = UnityEngine.Object.FindObjectOfType<TMP_InputField>();
        field.text = text;
        field.onSubmit.Invoke(text);
    }

    private static void Overworld()
    {
        Shared();
        GameObject redDoor = Make("RedDoor", 10, 4);
        redDoor.AddComponent<SpriteRenderer>().enabled = false;
        Make("GameManager").AddComponent<GameManager>().RedDoor = redDoor;

        // The dialog box, and the answers' box with an inactive button template.
        GameObject dialogBox = Make("DialogBox");
        TMP_Text dialogText = Label("DialogText", "", dialogBox.transform);
        RectTransform responseBox = UI("ResponseBox", dialogBox.transform);
        RectTransform responseContainer = UI("ResponseContainer", responseBox);
        RectTransform template = UI("ResponseButton", responseContainer);
        template.sizeDelta = new Vector2(200, 40);
        template.gameObject.AddComponent<TMP_Text>();
        template.gameObject.AddComponent<Button>();
        template.gameObject.SetActive(false);
        responseBox.gameObject.SetActive(false);
        GameObject dialogObject = Make("Dialog");
        Dialog dialog = Add<Dialog>(dialogObject, "textLabel", dialogText, "dialogBox", dialogBox);
        dialogObject.AddComponent<TypeWriteEffect>();
        Add<ResponseHendler>(dialogObject, "responseBox", responseBox, "responseButtonTemplate", template, "responseContainer", responseContainer);

        GameObject player = Body(Make("Player"), 1, false);
        player.tag = "Player";
        player.AddComponent<Animator>();
        PlayerMovment movement = Add<PlayerMovment>(player, "dialog", dialog, "dialogMenu", dialogBox, "gravityScale", 1f);

        DialogObject thanks = Talk(new[] { "Sağ ol! Al bu soğuk baklavayı." }, null);
        DialogObject question = Talk(new[] { "Merhaba yolcu, hoş geldin.", "Bana bir iyilik yapar mısın?" },
            new[] { Answer("Evet", thanks), Answer("Hayır", null) });
        GameObject npc = Zone("NPC", 0, 5, 3);
        Add<DialogActivator>(npc, "dialogObject", question);
        DialogueResponseEvents events = Add<DialogueResponseEvents>(npc, "dialogObject", question);
        events.OnValidate();
        Engine.Set(events.Events[0], "onPickedResponse", new UnityEvent());
        events.Events[0].OnPickedResponse.AddListener(() => movement.AddItem("15"));

        Add<NPCFollow>(Make("NPCFollow", -3, -1), "damping", 0.3f, "target", player.transform);
        Add<SmoothCameraFollow>(Make("SmoothCameraFollow"), "damping", 0.3f, "target", player.transform);

        // The door plate with two pushable cubes to its left, one above the other.
        Zone("Door", 10, 1, 2, 4).AddComponent<Door>();
        Body(Make("Kup1", 6, 0), 1, false).tag = "Kup";
        Body(Make("Kup2", 6, 2), 1, false).tag = "Kup";
        Zone("Kapı", -10, 0, 2).tag = "Kapı";
        Zone("Hool", 0, -5, 2).tag = "Hool";
        Zone("HoolExitDoor", -6, -5, 2).tag = "HoolExitDoor";
        Zone("Enemy", 6, -5, 2).tag = "Enemy";
        GameObject.Find("Hool").GetComponent<SpriteRenderer>().enabled = false;
        GameObject.Find("Enemy").GetComponent<SpriteRenderer>().enabled = false;

        GameObject group = Make("Grup", 0, 20);
        Make("Anim1", 0, 0, group.transform).AddComponent<Animator>();
        Make("Anim2", 1, 0, group.transform).AddComponent<Animator>();
        Make("Gölge", 2, 0, group.transform);
        GameObject single = Make("Anim3", 3, 20);
        single.AddComponent<Animator>();
        Add<AnimatedObjectsGroup>(Make("Animasyonlar"), "groupObjects", new List<GameObject> { group, single });
    }

    private static void Battle()
    {
        Shared();
        GameObject player = Make("Player");
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>().gravityScale = 0;
        player.AddComponent<Animator>();
        player.AddComponent<PlayerMovment>();
        GameObject dialogMenu = Make("DialogMenu");

        // The battle's root holds the run canvas and heart, the fight canvas and the marker.
        GameObject manager = Make("BattlerManager");
        Transform root = Make("Battle", 0, 0, manager.transform).transform;
        Transform run = Make("RunCanvas", 0, 0, root).transform;
        Add<UIManager>(Make("UIManager", 0, 0, root), "TimeText", Label("Countdown", "5", run));
        GameObject heart = Body(Make("HeartController", 0, 0, root), 1, false);
        HeartController heartController = Add<HeartController>(heart, "HPInfo", Label("HP", "", run));
        GameObject fight = Make("FightCanvas", 0, 0, root);
        GameObject fightObject = Make("FightObject", 0, -3, root);
        Make("Damager", 0, 0, fightObject.transform).AddComponent<Damager>();

        GameObject enemyParent = Make("EnemyParent", 0, 4);
        Enemy enemy = Add<Enemy>(Make("Enemy", 0, 0, enemyParent.transform), "EnemyType", "Talim", "favMagic", "ez geç",
            "enmeyMaxHealt", 500, "battlerManager", manager,
            "enemyHealtText", Label("EnemyHealth", "", enemyParent.transform), "damageText", Label("Damage", "", enemyParent.transform));

        GameObject spellField = Make("SpellField", 0, 0, fight.transform);
        TMP_InputField input = spellField.AddComponent<TMP_InputField>();
        ReadMagic readMagic = Add<ReadMagic>(Make("ReadMagic", 0, 0, root), "tMP_InputField", input);
        input.onSubmit.AddListener(readMagic.ReadInput);
        AddButton("Büyü", fight, () =>
        {
            spellField.SetActive(true);
            readMagic.OpenInputField();
        });
        AddButton("Merhamet", fight, enemy.Mearcy);
        GameObject items = Make("ItemManager", 0, 0, fight.transform);
        items.AddComponent<ItemManager>();
        AddButton("KurabiyeBtn", items, () => heartController.EatCooki(10));
        AddButton("SoğukBaklava", items, () => heartController.EatCooki(15));
        Add<BattlerManager>(manager, "fightCanvas", fight, "fightObje", fightObject, "runCanvas", run.gameObject, "runObje", heart, "dialogMenu", dialogMenu);

        // Bullets are copied from a prefab kept out of the scene; the spawner ticks in both phases.
        GameObject bullet = Body(Make("BulletPrefab"), 0.5f, true);
        bullet.tag = "Bullet";
        Engine.MakePrefab(bullet);
        Add<Bullet>(Make("Bullet"), "target", heart, "bulletPrefab", bullet, "bulletList", new List<GameObject>());

        spellField.SetActive(false);
        fight.SetActive(false);
        fightObject.SetActive(false);
    }

    private static void End()
    {
        Make("SceneMAnager").AddComponent<SceneMAnager>();
        Label("Son", "Oyun bitti", null);
    }

    // GameData and SceneMAnager, which every playable scene has.
    private static void Shared()
    {
        Make("GameData").AddComponent<GameData>();
        Make("SceneMAnager").AddComponent<SceneMAnager>();
    }

    private static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    private static RectTransform UI(string name, Transform parent)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.parent = parent;
        return (RectTransform)go.transform;
    }

    // Adds a component with its serialized fields set by name and value, in pairs.
    private static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        T component = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2) Engine.Set(component, (string)fields[i], fields[i + 1]);
        return component;
    }

    // A body with no gravity and a square box collider.
    private static GameObject Body(GameObject go, float size, bool trigger)
    {
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        Add<BoxCollider2D>(go, "size", new Vector2(size, size), "isTrigger", trigger);
        return go;
    }

    // A trigger zone with a sprite.
    private static GameObject Zone(string name, float x, float y, float width, float height = 0)
    {
        GameObject go = Make(name, x, y);
        Add<BoxCollider2D>(go, "size", new Vector2(width, height > 0 ? height : width), "isTrigger", true);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    private static TMP_Text Label(string name, string text, Transform parent)
    {
        TMP_Text label = Make(name, 0, 0, parent).AddComponent<TMP_Text>();
        label.text = text;
        return label;
    }

    private static void AddButton(string name, GameObject parent, UnityAction onClick)
    {
        Label(name, name, parent.transform).gameObject.AddComponent<Button>().onClick.AddListener(onClick);
    }

    private static DialogObject Talk(string[] lines, Response[] responses)
    {
        DialogObject talk = ScriptableObject.CreateInstance<DialogObject>();
        Engine.Set(talk, "dialogue", lines);
        Engine.Set(talk, "responses", responses);
        return talk;
    }

    private static Response Answer(string text, DialogObject next)
    {
        Response response = new Response();
        Engine.Set(response, "responseText", text);
        Engine.Set(response, "dialogObject", next);
        return response;
    }
}

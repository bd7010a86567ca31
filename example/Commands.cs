// The player's hands: each typed command acts on the loaded scene as a touch, key or contact
// would, then runs frames, as Unity would.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using MobileInput;

/// <summary>
/// Turns one typed line into an action on the loaded scene and then one frame through Engine.Step.
/// A parse error prints a line starting with "?" and ends the command.
/// </summary>
public static class Commands
{
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    static PointerEventData Pointer(string x, string y) => new PointerEventData(EventSystem.current) { position = new Vector2(F(x), F(y)) };

    public static void Run(string line)
    {
        // Splitting on single spaces with empty entries removed lets extra spaces pass: "  key
        // space " gives ["key", "space"].
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line runs no frame.
        if (a.Length == 0) return;
        try
        {
            switch (a[0])
            {
                // wait and show return here, so no Step runs for them.
                case "wait": Engine.Run(F(a[1])); return;
                case "show": Show(); return;
                case "tap": Input.Tap(); break;
                // Key names match case-insensitively. An unknown name throws ArgumentException,
                // which the catch below reports.
                case "key": Input.Press(Enum.Parse<KeyCode>(a[1], true)); break;
                case "enter": Engine.Touch(Find(a[1]), Find(a[2])); break;
                case "exit": Engine.Untouch(Find(a[1]), Find(a[2])); break;
                case "collide": Engine.Collide(Find(a[1]), Find(a[2])); break;
                case "move": Find(a[1]).transform.position = new Vector3(F(a[2]), F(a[3]), F(a[4])); break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
        {
            // An error in this first phase skips the frame, so Act never runs for that line.
            Console.WriteLine("? " + e.Message);
            return;
        }
        // Commands the first switch does not handle, such as click or touch, act only inside the
        // step's callback. Errors there other than the three parse kinds go to Engine.Report.
        Engine.Step(() =>
        {
            try { Act(a); }
            catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
            {
                Console.WriteLine("? " + e.Message);
            }
            catch (Exception e) { Engine.Report(e); }
        });
    }

    static void Act(string[] a)
    {
        var joystick = UnityEngine.Object.FindObjectOfType<TouchAndMoveJoystick>();
        switch (a[0])
        {
            // These already acted in Run; listing them keeps them out of the default.
            case "tap": case "key": case "enter": case "exit": case "collide": case "move": break;
            case "click":
                var button = Find(a[1]).GetComponent<Button>();
                // A missing, non-interactable or inactive button is refused with a message instead
                // of being invoked.
                if (button == null || !button.interactable || !button.isActiveAndEnabled) throw new ArgumentException(a[1] + " is no usable button");
                button.onClick.Invoke();
                break;
            case "touch": joystick.OnPointerDown(Pointer(a[1], a[2])); break;
            case "drag": joystick.OnDrag(Pointer(a[1], a[2])); break;
            // release, press and lift pass position 0,0; only touch and drag use typed
            // coordinates.
            case "release": joystick.OnPointerUp(Pointer("0", "0")); break;
            case "press": Find(a[1]).GetComponent<NamedAxisButton>().OnPointerDown(Pointer("0", "0")); break;
            case "lift": Find(a[1]).GetComponent<NamedAxisButton>().OnPointerUp(Pointer("0", "0")); break;
            default: throw new ArgumentException("unknown command: " + a[0]);
        }
    }

    static void Show()
    {
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name + "   time scale: " + Time.timeScale);
        var gm = GameManager.Instance;
        if (gm)
        {
            var p = PlayerController.Instance;
            Console.WriteLine("state: " + gm.gameState + $"   health {p.healthCurrent}/{p.healthMax}  energy {p.energyCurrent}/{p.energyMax}  food {p.foodCurrent}/{p.foodMax}  water {p.waterCurrent}/{p.waterMax}");
            // Each public field of GameManager.PlayerData is printed by reflection as name and
            // value, joined by two spaces.
            Console.WriteLine("playerInfo: " + string.Join("  ", typeof(GameManager.PlayerData).GetFields().Select(f => f.Name + " " + f.GetValue(gm.playerInfo))));
        }
        foreach (var go in Engine.Objects.Where(g => g.activeInHierarchy))
        {
            var text = go.GetComponent<Text>();
            if (text != null && text.enabled) Console.WriteLine($"  {go.name}: \"{text.text}\"");
            var image = go.GetComponent<Image>();
            // The 0.## format keeps up to two decimals: 0.5 prints as 0.5, 0.333 as 0.33.
            if (image != null && image.enabled) Console.WriteLine($"  {go.name}: image fill {image.fillAmount:0.##} alpha {image.color.a:0.##}");
        }
    }
}

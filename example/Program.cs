// The start: it does the engine's part. It builds the scene in code, wires every inspector field,
// then runs a frame after each command typed on standard input. The argument, if any, names the
// platform that the engine plays (IPhonePlayer shows the restore button).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Crusher;
using Crusher.Core;
using Crusher.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// Parses the first argument as a RuntimePlatform name, such as IPhonePlayer. A name not in the
// enum throws here, outside the try below, and ends the program before any command runs.
var scene = new Scene(args.Length > 0 ? Enum.Parse<RuntimePlatform>(args[0]) : RuntimePlatform.LinuxPlayer);
string line;
// Reads commands until standard input ends, when ReadLine gives null.
while ((line = Console.ReadLine()) != null)
{
    try
    {
        var output = scene.Run(line);
        if (output.Length > 0) Console.WriteLine(output);
    }
    catch (Exception e)
    {
        // A failing command, such as click with no name or with a name that matches no object, is
        // reported and the loop goes on. If it threw before Run reached Engine.Frame, that
        // command's frame is not run.
        Console.WriteLine("error: " + e.Message);
    }
}

public class Scene
{
    /// <summary>
    /// One frame of a 60-per-second clock; wait turns seconds into a count of these.
    /// </summary>
    public const float FrameSeconds = 1f / 60;

    public readonly Player Player;
    private readonly List<Ore> ores = new List<Ore>();

    public Scene(RuntimePlatform platform)
    {
        // Clears objects, coroutines and the clock, so a new Scene starts from nothing. The
        // platform is set before any script is added, so every script sees it from its Awake on.
        Engine.Reset();
        Application.platform = platform;
        // Pumpkin needs 0 tons, but Take(3) leaves it out of AllAvailableOres. It reaches the game
        // only through the event button's pumpkinOre.
        foreach (var (name, tons) in new[] { ("Stone", 1), ("Copper", 5), ("Gold", 20), ("Pumpkin", 0) })
        {
            var ore = ScriptableObject.CreateInstance<Ore>();
            ore.name = name;
            ore.requiredTons = tons;
            ores.Add(ore);
        }

        // The root object is active, so AddComponent runs Player's Awake at once, which sets
        // Player.Instance before any later script can use it.
        Player = New("Player").AddComponent<Player>();
        Player.AllAvailableOres.AddRange(ores.Take(3));
        Player.LastUnlockedOre = Player.CurrentOre = ores[0];
        New("GoogleAds").AddComponent<GoogleAds>();

        // The scene is wired while hidden, as a scene loads, and then shown.
        var canvas = New("Canvas");
        // While the canvas is inactive, AddComponent skips Awake and OnEnable for each script
        // below it. So every field is filled before its script's Awake, which runs at the
        // SetActive(true) at the end.
        canvas.SetActive(false);

        var dialog = New("ConfirmationDialog", canvas).AddComponent<ConfirmationDialog>();
        // The window starts hidden and only ShowDialog opens it. Its buttons sit under an inactive
        // parent, so click refuses them until then.
        dialog.window = New("DialogWindow", dialog.gameObject, false);
        dialog.titleText = Label("DialogTitle", dialog.window);
        dialog.messageText = Label("DialogMessage", dialog.window);
        dialog.confirmButton = NewButton("DialogConfirm", dialog.window);
        dialog.confirmText = dialog.confirmButton.gameObject.AddComponent<TextMeshProUGUI>();
        dialog.cancelButton = NewButton("DialogCancel", dialog.window);
        dialog.cancelText = dialog.cancelButton.gameObject.AddComponent<TextMeshProUGUI>();

        var generator = New("GeneratorPanel", canvas).AddComponent<GeneratorBonusPanel>();
        generator.generatorSpeed = UpgradeButton("GeneratorSpeed", generator.gameObject);
        generator.generatorCount = UpgradeButton("GeneratorCount", generator.gameObject);
        generator.generatorGravity = UpgradeButton("GeneratorGravity", generator.gameObject);
        generator.pressTime = UpgradeButton("PressTime", generator.gameObject);
        generator.pressRegen = UpgradeButton("PressRegen", generator.gameObject);
        generator.pressSpeed = UpgradeButton("PressSpeed", generator.gameObject);

        var line = New("LinePanel", canvas).AddComponent<LineBonusPanel>();
        line.lineSpeed = UpgradeButton("LineSpeed", line.gameObject);
        line.lineToothCount = UpgradeButton("LineToothCount", line.gameObject);
        line.lineToothSize = UpgradeButton("LineToothSize", line.gameObject);
        line.lineValue = UpgradeButton("LineValue", line.gameObject);

        Label("AdBonus", canvas).gameObject.AddComponent<DisplayAdBonus>();
        Label("TurboBonus", canvas).gameObject.AddComponent<DisplayTurboBonus>();
        NewButton("AdsButton", canvas).gameObject.AddComponent<AdsButtonScript>();

        var oreMark = New("OreButton", canvas).AddComponent<NewOreMark>();
        oreMark.newOreMark = New("NewOreMark", oreMark.gameObject, false);

        // A prefab is not part of the scene: it waits under an inactive holder.
        var prefabs = New("Prefabs");
        prefabs.SetActive(false);
        var slots = New("OreSlots", canvas).AddComponent<OreSlot>();
        // The prefab itself is active under its inactive holder, so a copy made under an active
        // parent comes out active and awake.
        slots.oreSlotPrefab = New("OreSlot", prefabs);
        slots.oreSlotPrefab.AddComponent<OreSlotSetUp>();

        var restore = New("Settings", canvas).AddComponent<IosRestorePurchases>();
        restore.restoreLabel = PlainLabel("RestoreLabel", restore.gameObject, "Restore purchases");
        restore.restoreButton = NewButton("RestoreButton", restore.gameObject);

        var press = New("PressPanel", canvas).AddComponent<PressUpgradeLimit>();
        // The press upgrade is a Text label, not a Button, so click PressUpgrade answers that it
        // cannot be pressed.
        press.upgradeButton = PlainLabel("PressUpgrade", press.gameObject, "Upgrade press").gameObject;
        press.upgradeButton.SetActive(false);
        press.requirementDescription = PlainLabel("PressRequirement", press.gameObject, "Unlock the press first").gameObject;

        var eventButton = NewButton("EventButton", canvas);
        canvas.AddComponent<CheckEventAvailability>().eventButton = eventButton;
        var eventScript = eventButton.gameObject.AddComponent<HaloweenEventButton>();
        eventScript.countDownText = PlainLabel("Countdown", eventButton.gameObject);
        eventScript.pumpkinOre = ores[3];
        eventScript.haloweenDialog = New("EventDialog", canvas, false);
        eventScript.haloweenDialog.AddComponent<HaloweenDialog>().okButton = NewButton("EventOk", eventScript.haloweenDialog);

        var popUp = New("PopUp", canvas, false).AddComponent<HalloweenPopUp>();
        // A scale other than 1 shows in show's output, here as [scale 0.1].
        popUp.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        popUp.unlockedWheelImage = New("WheelImage", popUp.gameObject).AddComponent<Image>();
        popUp.batWheel = new Sprite { name = "BatWheel" };
        popUp.evilPumpkinWheel = new Sprite { name = "EvilPumpkinWheel" };
        popUp.dismissButton = NewButton("Dismiss", popUp.gameObject);

        // Activating the canvas runs Awake then OnEnable for each script, object by object and
        // down into active children. Scripts under the hidden window, event dialog and pop-up stay
        // asleep.
        canvas.SetActive(true);
    }

    private static GameObject New(string name, GameObject parent = null, bool active = true)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        // The object is parented before its state is set. So one made inactive never wakes, and
        // one made active under an inactive parent is still not active in the hierarchy.
        gameObject.SetActive(active);
        return gameObject;
    }

    private static TextMeshProUGUI Label(string name, GameObject parent) => New(name, parent).AddComponent<TextMeshProUGUI>();

    private static Text PlainLabel(string name, GameObject parent, string text = null)
    {
        var label = New(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static Button NewButton(string name, GameObject parent) => New(name, parent).AddComponent<Button>();

    private static Button UpgradeButton(string name, GameObject panel)
    {
        var button = NewButton(name, panel);
        // The value and cost labels are children named after the button, such as
        // GeneratorSpeedValue and GeneratorSpeedCost. The caller keeps only the Button.
        var labels = button.gameObject.AddComponent<UpgradeButton>();
        labels.descriptionPro = Label(name + "Value", button.gameObject);
        labels.cost = Label(name + "Cost", button.gameObject);
        return button;
    }

    /// <summary>
    /// Searches every object made since the reset, inactive ones and prefabs included, in the order
    /// made, and takes the first match. A copy gets (Clone) added to its name, so Find("OreSlot")
    /// gives the prefab.
    /// </summary>
    public GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);

    /// <summary>Runs one command, then one frame; answers what the command prints.</summary>
    public string Run(string command)
    {
        // Splits into at most three words, the third keeping its inner spaces. A blank line gives
        // no words, so FirstOrDefault is null and only a frame runs.
        var words = command.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        var output = "";
        switch (words.FirstOrDefault())
        {
            case "click":
                // As the engine's input: only an active, interactable button can be pressed.
                var button = Find(words[1]).GetComponent<Button>();
                if (button != null && button.gameObject.activeInHierarchy && button.interactable)
                    button.onClick.Invoke();
                else
                    output = words[1] + " cannot be pressed";
                break;
            case "wait":
                // Rounds to whole frames. The loop runs one fewer, and Run's closing frame makes
                // up the count: wait 1 gives 60 frames, 59 of them here, and wait 0 still gives
                // one.
                var frames = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / FrameSeconds);
                for (int i = 1; i < frames; i++) Engine.Frame(FrameSeconds);
                break;
            case "set":
                Set(words[1], words[2]);
                break;
            case "active":
                // The event button follows the event's deadline alone.
                if (words[1] == "EventButton")
                    output = "EventButton follows the event's deadline";
                else
                    Find(words[1]).SetActive(bool.Parse(words[2]));
                break;
            case "show":
                var lines = new List<string>();
                foreach (var root in Engine.Objects.Where(o => o.transform.parent == null)) Describe(root, "", lines);
                output = string.Join("\n", lines);
                break;
            case null:
                break;
            default:
                // An unknown command answers with the help text and returns before the frame, so
                // time does not move.
                return "commands: click NAME, wait SECONDS, set FIELD VALUE, active NAME true|false, show";
        }
        // Every other command, an empty line included, advances one frame, so Start, Update and
        // due coroutines run before the answer returns.
        Engine.Frame(FrameSeconds);
        return output;
    }

    /// <summary>Sets a player field, such as Money or Wheel.TurboPower; an ore is named.</summary>
    private void Set(string path, string value)
    {
        // Field names are walked from the player: Wheel.TurboPower reads Player.Wheel, then sets
        // TurboPower on that object.
        object target = Player;
        var names = path.Split('.');
        foreach (var name in names.SkipLast(1)) target = target.GetType().GetField(name).GetValue(target);
        // Only public instance fields are found, so a property such as
        // ProductionLine.ProductionValue gives no field and throws.
        var field = target.GetType().GetField(names.Last()) ?? throw new ArgumentException("no field " + path);
        // An Ore field takes the ore of that name among all four, Pumpkin included, or null when
        // none matches. Other fields are converted from text, so set Money 250 stores the double
        // 250.
        field.SetValue(target, field.FieldType == typeof(Ore)
            ? ores.FirstOrDefault(ore => ore.name == value)
            : Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
    }

    /// <summary>Adds a line for the object, if active, with its label text, then for its children.</summary>
    private static void Describe(GameObject o, string indent, List<string> lines)
    {
        // An inactive object is skipped with all its children, even active ones.
        if (!o.activeSelf) return;
        // A TextMeshPro text wins over a plain Text on the same object.
        var text = o.GetComponent<TextMeshProUGUI>()?.text ?? o.GetComponent<Text>()?.text;
        // Line breaks become spaces, so each object keeps to one line.
        var description = indent + o.name + (text == null ? "" : ": " + text.Replace("\r\n", " ").Replace("\n", " "));
        if (o.GetComponent<Button>() is { interactable: false }) description += " [disabled]";
        // An Image with no sprite still shows, as [sprite ].
        if (o.GetComponent<Image>() is Image image) description += " [sprite " + image.sprite?.name + "]";
        if (o.GetComponent<OreSlotSetUp>() is OreSlotSetUp slot) description += " [ore " + slot.currentOre?.name + "]";
        if (o.transform.localScale.x != 1) description += " [scale " + o.transform.localScale.x.ToString("0.##") + "]";
        lines.Add(description);
        // Each child is indented two more spaces, in the order it was parented.
        for (int i = 0; i < o.transform.childCount; i++) Describe(o.transform.GetChild(i).gameObject, indent + "  ", lines);
    }
}

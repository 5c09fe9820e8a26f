// Console host: plays the Unity engine's part for one scene, one command a line (see README.md), and
// prints the state after each.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// ReadLine returns null at the end of input, which ends the loop.
var scene = new Scene();
string line;
while ((line = Console.ReadLine()) != null)
    Console.WriteLine(scene.Run(line));

public class Scene
{
    readonly GameObject player = new GameObject("Player", "Player");
    readonly GameObject model = new GameObject("PlayerModel");
    readonly Toggle plate = new GameObject("Plate").AddComponent<Toggle>();
    readonly MobileController controls;

    /// <summary>
    /// Components are added and the plate and model are assigned before Start is sent, so Start
    /// runs with the controller's fields already set.
    /// </summary>
    public Scene()
    {
        player.AddComponent<Alarms>();
        player.AddComponent<Collider>();
        // Each trigger's tag equals its name, so "enter MineSound" finds it with FindWithTag.
        foreach (var tag in new[] { "MineSound", "LaserSound", "HelpUs" })
        {
            var trigger = new GameObject(tag, tag);
            trigger.AddComponent<Collider>();
            trigger.AddComponent<AudioSource>();
        }
        // Both family objects share the tag "Famly" and each has its own AudioSource.
        new GameObject("Mother", "Famly").AddComponent<AudioSource>();
        new GameObject("Sister", "Famly").AddComponent<AudioSource>();
        new GameObject("Main Camera", "MainCamera").AddComponent<CameraControl>();
        controls = new GameObject("Controls").AddComponent<MobileController>();
        controls.PlateState = plate;
        controls.PlayerModel = model;
        Send("Start");
    }

    /// <summary>
    /// Messages go to every object in creation order. Objects whose components lack the method are
    /// skipped, because GetMethod returns null.
    /// </summary>
    void Send(string method)
    {
        foreach (var go in GameObject.scene)
            go.SendMessage(method);
    }

    /// <summary>Carries out one command and returns the state after it.</summary>
    public string Run(string command)
    {
        var words = command.Split(' ');
        switch (words[0])
        {
            case "prefs": PlayerPrefs.SetInt(words[1], int.Parse(words[2])); break;
            case "editor": Application.platform = RuntimePlatform.WindowsEditor; break;
            case "enter": player.SendMessage("OnTriggerEnter", GameObject.FindWithTag(words[1]).GetComponent<Collider>()); break;
            case "plate": plate.isOn = bool.Parse(words[1]); break;
            case "hold": Input.held.Add(words[1]); break;
            // A released key stays in released, so GetKeyUp sees it, until the next frame clears
            // the set.
            case "release": Input.held.Remove(words[1]); Input.released.Add(words[1]); break;
            // Clearing after Update makes a key-up last exactly one frame.
            case "frame": Send("Update"); Input.released.Clear(); break;
            // Coroutines whose resume time is reached by the new clock are run on.
            case "wait": Time.Advance(float.Parse(words[1])); break;
            // Any other word is called on the controls object, e.g. "Firing true" calls
            // Firing(true), and "Zooming" alone calls Zooming with no argument.
            default: controls.gameObject.SendMessage(words[0], words.Length > 1 ? bool.Parse(words[1]) : null); break;
        }
        // Every public bool field of MobileController is reported through reflection, e.g.
        // fireHold=True.
        var flags = typeof(MobileController).GetFields().Where(f => f.FieldType == typeof(bool));
        return string.Join(" ", flags.Select(f => $"{f.Name}={f.GetValue(controls)}"))
            + $" thirdPersonActive={controls.camCtrl.thirdPersonActive} PlayerModel={model.activeSelf}"
            + $" Tutorial={PlayerPrefs.GetInt("Tutorial")} FireT={Tutorial.FireT} ReloadT={Tutorial.ReloadT}"
            + $" CrouchT={Tutorial.CrouchT} ProneT={Tutorial.ProneT}";
    }
}

// Does the Unity engine's part for the menu: builds its scene, sends Awake and Start, then presses the
// buttons named on standard input, one a line, and prints what shows after each.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shares one MenuController between LoadScene and Show: LoadScene is called by Main and by the
/// tests, and Show reads the controller's public fields by reflection after each press.
/// </summary>
public static class MenuStart
{
    /// <summary>
    /// Builds the menu scene as the Inspector fills it and sends Awake then Start, as Unity does.
    /// </summary>
    public static MenuController LoadScene()
    {
        // The controller gets its own GameObject so that the SendMessage calls at the end reach it
        // as one of that object's components.
        MenuController controller = new GameObject("MenuController").AddComponent<MenuController>();
        // Each public instance field whose type is exactly GameObject or Text gets a fresh object
        // named after the field, so the names Show prints match the field names; arrays and other
        // field types are filled in further down.
        foreach (FieldInfo field in typeof(MenuController).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(controller, new GameObject(field.Name));
            }
            else if (field.FieldType == typeof(Text))
            {
                // A Text field needs a GameObject carrying a Text component, whose text starts as
                // an empty string until the controller writes it.
                field.SetValue(controller, new GameObject(field.Name).AddComponent<Text>());
            }
        }
        // Makes Bus1 to Bus3, and Level1 to Level5 with Lock1 to Lock5. BusPrice lines up with
        // Buses: the first bus is free, bus 2 costs 500 and bus 3 costs 1000.
        controller.Buses = Objects("Bus", 3);
        controller.Levels = Objects("Level", 5);
        controller.Locks = Objects("Lock", 5);
        controller.BusPrice = new[] { 0, 500, 1000 };
        // Each level needs a Button, because Show and the tests read its enabled flag through
        // GetComponent<Button>, which gives null when the object has no Button.
        foreach (GameObject level in controller.Levels)
        {
            level.AddComponent<Button>();
        }
        // Only the first bus starts shown, and the four panels below start hidden, so the scene
        // opens on the main menu.
        for (int i = 1; i < controller.Buses.Length; i++)
        {
            controller.Buses[i].SetActive(false);
        }
        controller.playerSelection.SetActive(false);
        controller.levelSelection.SetActive(false);
        controller.loading.SetActive(false);
        controller.videoPanel.SetActive(false);
        // The click sound sits on the audio object. The Admob object is kept in no field, so code
        // that needs it has to find it by that name.
        GameObject audio = new GameObject("AudioManager");
        controller.audioMngr = audio.AddComponent<AudioManager>();
        controller.audioMngr.clickSound = audio.AddComponent<AudioSource>();
        new GameObject("Admob").AddComponent<GoogleMobileAdsDemoScript>();
        // Awake goes before Start, as in Unity. SendMessage calls each one on every component of
        // the controller's object, public or not, and passes over a component that lacks the
        // method.
        controller.gameObject.SendMessage("Awake");
        controller.gameObject.SendMessage("Start");
        return controller;
    }

    /// <summary>
    /// For example, Objects("Lock", 5) gives Lock1 to Lock5.
    /// </summary>
    static GameObject[] Objects(string name, int number)
    {
        return Enumerable.Range(1, number).Select(i => new GameObject(name + i)).ToArray();
    }

    static void Main()
    {
        MenuController controller = LoadScene();
        string line;
        // Each line names a method declared on MenuController followed by its arguments; for
        // example, "Play 2" calls Play(2). Reading stops at the end of input.
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            // DeclaredOnly leaves out members inherited from MonoBehaviour, such as
            // StartCoroutine.
            MethodInfo method = typeof(MenuController).GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
            // A wrong name or a wrong count of words is reported, and the line is skipped without
            // touching the scene.
            if (method == null || method.GetParameters().Length != words.Length - 1)
            {
                Console.WriteLine("No button " + line);
                continue;
            }
            // Each word is converted to its parameter's type, so "3" becomes 3 for an int
            // parameter.
            object[] arguments = method.GetParameters().Select((p, i) => Convert.ChangeType(words[i + 1], p.ParameterType)).ToArray();
            // A static method is invoked with no target. The state is printed after every press.
            method.Invoke(method.IsStatic ? null : controller, arguments);
            Show(controller);
        }
    }

    static void Show(MenuController controller)
    {
        // Flattens each public field's value: an array gives its objects, and any other value
        // gives one GameObject or null. Text fields and BusPrice become null and are dropped
        // below.
        var objects = typeof(MenuController).GetFields().Select(f => f.GetValue(controller))
            .SelectMany(v => v as GameObject[] ?? new[] { v as GameObject });
        // Only objects whose own active flag is set are named, in field order.
        Console.WriteLine("Shown: " + string.Join(" ", objects.Where(o => o != null && o.activeSelf).Select(o => o.name)));
        // A level's state is read from its Button's enabled flag, not from activeSelf.
        Console.WriteLine("Enabled levels: " + string.Join(" ", controller.Levels.Where(l => l.GetComponent<Button>().enabled).Select(l => l.name)));
        Console.WriteLine("Cash: " + controller.totalCash.text + " | Price: " + controller.price.text + " | Panel: " + controller.videoPanelHeader.text + " / " + controller.videoPanelBody.text);
        // SelectedPlayer and SelectedLevel are read from the class, not from the controller
        // instance.
        Console.WriteLine("Bus " + MenuController.SelectedPlayer + ", level " + MenuController.SelectedLevel);
    }
}

// The start: does the host's part. It registers and loads the town, then reads a player's actions
// from standard input, one a line, until the input ends, and saves the settings:
//   click NAME [N]   presses the button whose handler is tmpSet's public method NAME
//   type TEXT        types TEXT into the name field
//   stick X Z        holds the joystick at Horizontal X, Vertical Z
//   wait SECONDS     runs the game that long, in frames of 1/60 s
//   show             prints the active canvases and what they show
using System;
using System.Globalization;
using System.Reflection;
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;

Host.RegisterScene(Town.Name, Town.Build);
Host.LoadScene(Town.Name);
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2);
    string rest = words.Length > 1 ? words[1] : "";
    switch (words[0])
    {
        case "click":
            Click(rest.Split(' '));
            break;
        case "type":
            if (tmpSet.inst.USNameeee.interactable)
                tmpSet.inst.USNameeee.text = rest;
            break;
        case "stick":
            string[] axis = rest.Split(' ');
            CF2Input.SetAxis("Horizontal", float.Parse(axis[0], CultureInfo.InvariantCulture));
            CF2Input.SetAxis("Vertical", float.Parse(axis[1], CultureInfo.InvariantCulture));
            break;
        case "wait":
            Host.Run(float.Parse(rest, CultureInfo.InvariantCulture));
            break;
        case "show":
            Show();
            break;
        case "":
            break;
        default:
            Console.WriteLine("unknown action: " + line);
            break;
    }
}
PlayerPrefs.Save();

static void Click(string[] button)
{
    MethodInfo handler = typeof(tmpSet).GetMethod(button[0], BindingFlags.Public | BindingFlags.Instance);
    if (handler == null)
    {
        Console.WriteLine("no button " + button[0]);
        return;
    }
    object[] number = handler.GetParameters().Length == 1 ? new object[] { int.Parse(button[1]) } : null;
    handler.Invoke(tmpSet.inst, number);
}

static void Show()
{
    CanvasController c = CanvasController.instant;
    foreach (GameObject canvas in new[] { c.Splash_Can, c.Loading_Can, c.playArea_Can, c.Ball_Skin_Can, c.Time_out_Can, c.loadING_black_Can })
    {
        if (!canvas.activeInHierarchy)
            continue;
        Console.WriteLine("== " + canvas.name);
        foreach (Graphic g in canvas.GetComponentsInChildren<Graphic>())
        {
            if (!g.enabled)
                continue;
            if (g is Text text)
                Console.WriteLine($"{g.name}: {text.text}");
            else if (g is Image image)
                Console.WriteLine($"{g.name}: fill {image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture)}");
            else if (g is RawImage picture && picture.texture != null)
                Console.WriteLine($"{g.name}: [{picture.texture.name}]");
        }
    }
}

using System;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The user's commands, one a line; each runs the frames it needs at about 60 a second.
public class Commands
{
    private readonly TextWriter output;

    public Commands(TextWriter output)
    {
        this.output = output;
    }

    public void Frame()
    {
        Host.Frame();
        Thread.Sleep(16);
    }

    // Runs one command; false when it ends the program.
    public bool Do(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "":
                break;
            case "look":
                Camera.main.transform.LookAt(new Vector3(Number(args[0]), 0, Number(args[1])));
                Frame();
                break;
            case "point":
                GvrPointerInputModule.pointed = GameObject.Find(rest);
                if (GvrPointerInputModule.pointed == null)
                    output.WriteLine("no active object " + rest);
                Frame();
                break;
            case "click":
                GvrPointerInputModule.clickDown = true;
                Frame();
                break;
            case "press":
                Hold(rest, true);
                Frame();
                Hold(rest, false);
                Frame();
                break;
            case "hold":
            case "release":
                Hold(rest, words[0] == "hold");
                Frame();
                break;
            case "axis":
                int space = rest.LastIndexOf(' ');
                Host.SetAxis(rest.Substring(0, space), Number(rest.Substring(space + 1)));
                Frame();
                break;
            case "type":
                string[] nameAndText = rest.Split(' ', 2);
                GameObject.Find(nameAndText[0]).GetComponent<Text>().text = nameAndText.Length > 1 ? nameAndText[1] : "";
                Frame();
                break;
            case "wait":
                var until = DateTime.UtcNow.AddSeconds(Number(args[0]));
                while (DateTime.UtcNow < until && !Host.QuitRequested)
                    Frame();
                break;
            case "show":
                if (rest == "")
                    Show();
                else
                    ShowObject(rest);
                break;
            case "quit":
                return false;
            default:
                output.WriteLine("unknown command: " + line);
                break;
        }
        return !Host.QuitRequested;
    }

    private static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    private static void Hold(string key, bool held)
    {
        if (key == "click")
        {
            GvrPointerInputModule.clickDown = held;
            GvrPointerInputModule.clickHeld = held;
        }
        else if (Enum.TryParse(key, true, out KeyCode code))
            Host.SetKey(code, held);
        else
            Host.SetButton(key, held);
    }

    public void Show()
    {
        output.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Text>())
            output.WriteLine("text " + t.name + ": " + Flat(t.text));
        foreach (var t in UnityEngine.Object.FindObjectsOfType<TextMesh>())
            output.WriteLine("text " + t.name + ": " + Flat(t.text));
        int piece = LayerMask.NameToLayer("Piece");
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>())
            if (t.gameObject.layer == piece)
                output.WriteLine("piece " + t.tag + " " + t.name + " at " + (int)t.position.x + "," + (int)t.position.z);
            else if (t.name == "Highlight(Clone)")
                output.WriteLine("highlight at " + (int)t.position.x + "," + (int)t.position.z);
        foreach (var i in UnityEngine.Object.FindObjectsOfType<Image>())
            if (i.sprite != null && !string.IsNullOrEmpty(i.sprite.name))
                output.WriteLine("image " + i.name + ": " + i.sprite.name);
        foreach (var a in UnityEngine.Object.FindObjectsOfType<Animator>())
            if (!string.IsNullOrEmpty(Host.AnimatorState(a)))
                output.WriteLine("animator " + a.name + ": " + Host.AnimatorState(a));
        foreach (var d in UnityEngine.Object.FindObjectsOfType<PlayableDirector>())
            output.WriteLine("director " + d.name + ": " + d.state);
        output.WriteLine("cursor " + Cursor.lockState);
        output.Flush();
    }

    // One active object: its position, its rotation (euler angles) and its Image's colour.
    private void ShowObject(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            output.WriteLine("no active object " + name);
            return;
        }
        Vector3 p = go.transform.position, r = go.transform.eulerAngles;
        string line = "object " + name + " at " + Two(p.x, p.y, p.z) + " rotation " + Two(r.x, r.y, r.z);
        Image image = go.GetComponent<Image>();
        if (image != null)
            line += " colour " + Two(image.color.r, image.color.g, image.color.b);
        output.WriteLine(line);
        output.Flush();
    }

    private static string Two(params float[] values) =>
        string.Join(",", Array.ConvertAll(values, v => (Math.Round(v, 2) + 0.0).ToString("0.00", CultureInfo.InvariantCulture)));

    private static string Flat(string text) => (text ?? "").Replace("\r", "").Replace("\n", " / ");
}

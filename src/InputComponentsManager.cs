/*
 * At Start, writes each joystick name Unity reports into a UI text, one line each, or a single
 * notice if none is connected.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class InputComponentsManager : MonoBehaviour
{
    public Text textFeed;

    private int count;

    public void LogtextFeed(object feed)
    {
        // After seven lines (counts 0 to 6), Remove cuts from the first newline to the end, which
        // drops every appended line; counting then restarts at 0.
        if (count > 6)
        {
            textFeed.text = textFeed.text.Remove(textFeed.text.IndexOf(Environment.NewLine));
            count = 0;
        }

        textFeed.text += Environment.NewLine + feed + " count: " + count;
        count++;
    }

    void Start()
    {
        string[] joystickNames = Input.GetJoystickNames();
        if (joystickNames.Length > 0)
        {
            for (int i = 0; i < joystickNames.Length; i++)
            {
                if (!string.IsNullOrEmpty(joystickNames[i]))
                {
                    LogtextFeed(joystickNames[i]);
                }
                else
                {
                    LogtextFeed(joystickNames[i] + " is empty");
                }
            }
        }
        else
        {
            LogtextFeed("no controller is connected");
        }
    }
}

/*
 * Keeps the A to D key bindings in a static dictionary of names to KeyCodes. Each binding is
 * stored in PlayerPrefs as the KeyCode's enum name under the same name. Awake calls Init, which
 * creates the four entries as KeyCode.None on first use and then loads each one found in
 * PlayerPrefs. SetCodeKey and DeleteKeys change bindings only in memory until SetKeys writes them
 * all out. The A_Key to D_Key getters throw KeyNotFoundException if Init has not run. The class
 * also reads named Input Manager buttons and axes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InputComponents : MonoBehaviour
{
    private const float deadzone = 0f;

    private static Dictionary<string, KeyCode> CodeKeys = new Dictionary<string, KeyCode>();

    /// <summary>
    /// Set true when any binding is missing from PlayerPrefs; Init never resets it to false.
    /// </summary>
    public static bool isPlayerPrefsNull = false;

    private void Awake()
    {
        Init();
    }

    private static void InitializeCodeKeys()
    {
        CodeKeys.Add("A_Key", KeyCode.None);
        CodeKeys.Add("B_Key", KeyCode.None);
        CodeKeys.Add("C_Key", KeyCode.None);
        CodeKeys.Add("D_Key", KeyCode.None);
    }

    public static void Init()
    {
        // The count check lets Init run repeatedly, because a second Add of the same key would
        // throw ArgumentException.
        if (CodeKeys.Count() == 0)
        {
            InitializeCodeKeys();
        }

        // ToList copies the keys, so BindCodeKey can write to the dictionary during the loop
        // without disturbing the enumeration.
        foreach (string key in CodeKeys.Keys.ToList())
        {
            if (PlayerPrefs.HasKey(key))
            {
                BindCodeKey(key);
            }
            else
            {
                isPlayerPrefsNull = true;
            }
        }
    }

    public static bool IsAllMapped()
    {
        // True only when no binding is KeyCode.None; for example, it is false right after
        // DeleteKeys.
        return CodeKeys.Values.ToList().All(code => code != KeyCode.None);
    }

    public static void BindCodeKey(string key)
    {
        // Enum.Parse throws ArgumentException if the stored text is not a KeyCode name.
        CodeKeys[key] = (KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(key));
    }

    public static void SetCodeKey(string key, KeyCode code)
    {
        CodeKeys[key] = code;
    }

    public static KeyCode GetCodeKey(string key)
    {
        return CodeKeys[key];
    }

    public static void SetKeys()
    {
        foreach (KeyValuePair<string, KeyCode> pair in CodeKeys)
        {
            PlayerPrefs.SetString(pair.Key, pair.Value.ToString());
        }
        PlayerPrefs.Save();
    }

    public static void DeleteKeys()
    {
        // Resets memory only; PlayerPrefs keeps the previous names until SetKeys saves again.
        foreach (string key in CodeKeys.Keys.ToList())
        {
            SetCodeKey(key, KeyCode.None);
        }
    }

    public static KeyCode A_Key()
    {
        return CodeKeys["A_Key"];
    }

    public static KeyCode B_Key()
    {
        return CodeKeys["B_Key"];
    }

    public static KeyCode C_Key()
    {
        return CodeKeys["C_Key"];
    }

    public static KeyCode D_Key()
    {
        return CodeKeys["D_Key"];
    }

    public static bool AButtonDown()
    {
        // Input.GetButtonDown throws ArgumentException if the Input Manager has no axis with this
        // name.
        return Input.GetButtonDown("AButton");
    }

    public static bool AButton()
    {
        return Input.GetButton("AButton");
    }

    /// <summary>
    /// Unlike AButton, these report only the frame the button goes down, not while it is held.
    /// </summary>
    public static bool BButton()
    {
        return Input.GetButtonDown("BButton");
    }

    public static bool CButton()
    {
        return Input.GetButtonDown("CButton");
    }

    public static bool DButton()
    {
        return Input.GetButtonDown("DButton");
    }

    public static bool Start()
    {
        return Input.GetButtonDown("Start");
    }

    public static bool Select()
    {
        return Input.GetButtonDown("Select");
    }

    public static float JoystickXAxis()
    {
        float value = 0f;
        value += Input.GetAxis("Analog1_Joy1");
        value += Input.GetAxis("JoystickXAxis");
        // Summing lets either axis drive the value, and the clamp keeps it in -1 to 1; for
        // example, 0.8 + 0.6 = 1.4 becomes 1.
        return Mathf.Clamp(value, -1f, 1f);
    }

    public static bool HasMoveHorizontal()
    {
        // The exact comparison means any nonzero reading, however small, counts as movement.
        return JoystickXAxis() != 0f;
    }

    public static float JoystickYAxis()
    {
        float value = 0f;
        value += Input.GetAxis("Analog2_Joy1");
        value += Input.GetAxis("JoystickYAxis");
        return Mathf.Clamp(value, -1f, 1f);
    }

    public static bool HasMoveVeritical()
    {
        return JoystickYAxis() != 0f;
    }

    public static float JoystickScrollWheel()
    {
        float value = 0f;
        value += Input.GetAxis("Analog3_Joy1");
        value += Input.GetAxis("JoystickScrollWheel");
        return Mathf.Clamp(value, -1f, 1f);
    }

    public static Vector3 MainJoystick()
    {
        // Stick X maps to world X and stick Y maps to world Z, with Y fixed at 0.
        return new Vector3(JoystickXAxis(), 0f, JoystickYAxis());
    }
}

// Stand-in for the rebindable-keys asset: RebindableData holds the default keys and axes as
// inspector fields and a current list the game reads and changes; SaveKeys keeps the current keys
// in PlayerPrefs and ActivateSavedKeys (also on Awake) brings them back.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class RebindableKey
{
    public string inputName;
    public KeyCode input;
}

[Serializable]
public class RebindableAxis
{
    public string axisName;
}

public class RebindableData : MonoBehaviour
{
    public List<RebindableKey> defaultKeys = new List<RebindableKey>();
    public List<RebindableAxis> defaultAxes = new List<RebindableAxis>();
    List<RebindableKey> currentKeys;
    List<RebindableAxis> currentAxes;

    const string Prefix = "rebindableKey_";

    public void Awake()
    {
        ActivateSavedKeys();
        ActivateDefaultAxes();
    }

    public void ActivateDefaultKeys()
    {
        currentKeys = defaultKeys.Select(k => new RebindableKey { inputName = k.inputName, input = k.input }).ToList();
    }

    public void ActivateDefaultAxes()
    {
        currentAxes = defaultAxes.Select(a => new RebindableAxis { axisName = a.axisName }).ToList();
    }

    /// <summary>The saved key of each input where one is saved, else its default.</summary>
    public void ActivateSavedKeys()
    {
        ActivateDefaultKeys();
        foreach (RebindableKey key in currentKeys)
            if (PlayerPrefs.HasKey(Prefix + key.inputName)) key.input = (KeyCode)PlayerPrefs.GetInt(Prefix + key.inputName);
    }

    public List<RebindableKey> GetCurrentKeys() { return currentKeys; }
    public List<RebindableAxis> GetCurrentAxes() { return currentAxes; }

    public void SaveKeys()
    {
        foreach (RebindableKey key in currentKeys) PlayerPrefs.SetInt(Prefix + key.inputName, (int)key.input);
    }
}

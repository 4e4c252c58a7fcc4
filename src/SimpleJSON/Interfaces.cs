using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using SimpleJSON;
using System.Xml.Serialization;
using System.Xml.Schema;

/// <summary>
/// Values are bit flags: Top 1, Bottom 2, Left 4, Right 8, Center 16. Each combined member is the
/// OR of one vertical and one horizontal bit, e.g. BottomLeft 6 = 2 | 4 and TopCenter 17 = 1 | 16.
/// A new combination must follow the same rule, or a mask test on it will report the wrong sides.
/// </summary>
public enum AVAdPositionConfiguration
{
    eAdConfigTop = 1,
    eAdConfigBottom = 2,
    eAdConfigLeft = 4,
    eAdConfigRight = 8,
    eAdConfigCenter = 16,
    eAdConfigBottomLeft = 6,
    eAdConfigBottomRight = 10,
    eAdConfigBottomCenter = 18,
    eAdConfigTopLeft = 5,
    eAdConfigTopRight = 9,
    eAdConfigTopCenter = 17,
};


public delegate void InAppBoughtFunction();
public delegate void PurchaseFailedHandler(AVInAppID id);

namespace SimpleJSON
{
    /// <summary>
    /// Members start at 1, so a tag left at its default of 0 matches none of them.
    /// </summary>
    public enum JSONBinaryTag
    {
        Array = 1,
        Class = 2,
        Value = 3,
        IntValue = 4,
        DoubleValue = 5,
        BoolValue = 6,
        FloatValue = 7,
    }
}

/// <summary>
/// As a struct, an entry read from a List is a copy, so setting isUnlocked or isInUse on it leaves
/// the stored entry unchanged. The themeMaterials list and the UI references are still shared
/// between copies.
/// </summary>
[System.Serializable]
public struct MaterialData
{
    public string name;								// Name of the material.
    public int cost;								// Cost of the material.
    public List<MaterialSize> themeMaterials;		// Array of the material based on the game theme.
    public Sprite icon;                              // Icon of the material.
    public Text nameText;							// Text of material name.
    public Text costText;							// Text of material cost.
    public Image iconImage;							// Image of material icon.
    public bool isUnlocked;							// Check is the material is already selected by user.
    public bool isInUse;							// Check is currently used material.
    public GameObject isInUseSymbol;				// In Use symbol for the material.
}

[System.Serializable]
public struct MaterialSize
{
    public Material material;						// Material.
    public float heightScale; 						// Height of the material.
}

/// <summary>
/// Assigning this struct copies all its slots at once, so rotating previous, active and next on a
/// copy does not update the original. allStackEffects is an array, so all copies share its
/// contents.
/// </summary>
public struct PlatformStruct
{
    // Transform objects.
    public Transform previousPlatformTransform;             // Previous platform transform.
    public Transform activePlatformTransform;               // Active platform transform.
    public Transform nextPlatformTransform;                 // Next platform transform.

    public Platform previousPlatform;                   // Previous platform object.
    public Platform activePlatform;                     // Active platform object.
    public Platform nextPlatform;                       // Next platform object.

    public MeshRenderer previousPlatformRenderer;           // Previous platform renderer object. 
    public MeshRenderer activePlatformRenderer;             // Active platform renderer object.
    public MeshRenderer nextPlatformRenderer;               // Next platform renderer object.

    public Mesh previousPlatformMesh;                       // Mesh of the previous platform.
    public Mesh activePlatformMesh;                         // Mesh of the active platform.
    public Mesh nextPlatformMesh;                           // Mesh of the next platform. 

    public Transform availableOffCut;                       // There will be an existing offcut on the side of each platform. This needs to be set to inactive 
                                                            // before a non vertext type behaviour.

    public DummyPlatform activeDummyOffCut;                 // Active dummy offcut. 

    public StackComboEffect[] allStackEffects;              // Array of stack combo effects. Need to loop through the array based on the amount of combos,
                                                            //  for eg: for every 10 combo we add one more particle effect to the array and since some particle effects must remain
                                                            // constant it is best to loop through than changing it in-real-time.
}

/// <summary>
/// Has the same signature as EventObjectSelected, but the two delegate types are distinct and a
/// value of one cannot be assigned to the other.
/// </summary>
public delegate void EventNearestObject(Transform trans, int index);

public delegate void EventObjectSelected(Transform trans, int index);

public delegate void EventAdImage(string slotId);

public delegate void EventAdData();


/// <summary>
/// Date and time are stored as separate fields with no checks. A default instance has month and day
/// 0, which is not a valid calendar date.
/// </summary>
[System.Serializable]
public struct PeriodicNotificationInfo
{
    public string name;
    public bool isActive;
    public int year;
    public int month;
    public int day;
    public int hour;
    public int minute;
    public int second;
    public string notificationTitle;
    public string notificationContent;
}

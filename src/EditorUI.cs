/*
 * Shows the stored level number and grid size in the top panel. It fills two dropdowns with the
 * sizes 5 to 11. Choosing an entry stores that width or height in PlayerPrefs, and the board reads
 * it when its scene next starts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class EditorUI : MonoBehaviour
{
    int gridX;
    int gridY;

    /// <summary>
    /// Keys serve as option labels, and ElementAt on Values turns an option index back into a
    /// number, so index 2 gives 7; both rely on keys and values enumerating in the same order.
    /// </summary>
    readonly Dictionary<string, int> dropValues = new Dictionary<string, int>()
    {
        { "5" , 5},
        { "6", 6},
        { "7", 7},
        { "8", 8},
        { "9", 9},
        { "10", 10},
        { "11", 11}
    };

    void Start()
    {
        gridX = PlayerPrefs.GetInt("_gridX", 11);
        gridY = PlayerPrefs.GetInt("_gridY", 11);

        // Shows 0 when no level has been stored yet.
        int level = PlayerPrefs.GetInt("_level");

        transform.Find("GameUI/TopPanel/Number").GetComponent<Text>().text = string.Empty + level;
        transform.Find("GameUI/TopPanel/Grid").GetComponent<Text>().text = string.Empty + gridX + "/" + gridY;

        setupDropdown();
    }

    void setupDropdown () {
        Dropdown dropDownX = transform.Find("GameUI/TopPanel/DropdownX").GetComponent<Dropdown>();
        dropDownX.ClearOptions();
        dropDownX.AddOptions(dropValues.Keys.ToList());

        dropDownX.onValueChanged.AddListener(delegate {
            DropdownValueChangedX(dropDownX);
        });

        Dropdown dropDownY = transform.Find("GameUI/TopPanel/DropdownY").GetComponent<Dropdown>();
        dropDownY.ClearOptions();
        dropDownY.AddOptions(dropValues.Keys.ToList());

        dropDownY.onValueChanged.AddListener(delegate {
            DropdownValueChangedY(dropDownY);
        });

        // Selection happens after the listeners are attached, so a change of index fires them and
        // writes the size back. A stored size outside 5 to 11 makes IndexOf return -1.
        selectDropdownValue(dropDownX, gridX);
        selectDropdownValue(dropDownY, gridY);
    }

    void selectDropdownValue (Dropdown dropdown, int value) {
        dropdown.value = System.Array.IndexOf(dropValues.Keys.ToArray(), string.Empty + value);
        dropdown.GetComponent<Dropdown>().Select();
        dropdown.RefreshShownValue();
    }

    void DropdownValueChangedX (Dropdown change) {
        int value = dropValues.Values.ElementAt(change.value);
        PlayerPrefs.SetInt("_gridX", value);
    }

    void DropdownValueChangedY (Dropdown change) {
        int value = dropValues.Values.ElementAt(change.value);
        PlayerPrefs.SetInt("_gridY", value);
    }

    void SliderChangedValue (Slider slider) {
        int value = (int) (slider.value);
        Debug.Log("slider - " + value);
    }
}

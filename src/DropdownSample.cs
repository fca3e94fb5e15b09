using UnityEngine;
using TMPro;

/// <summary>
/// Sample script for showing how to use a TMP_Dropdown and make use of the displayed selection.
/// Note that Start() was a good choice in this particular case but if you are Instantiating your TMP_Dropdown controls at run-time, then use OnEnable() rather than Start()
/// </summary>
public class DropdownSample : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text;
    [SerializeField] private TMP_Dropdown dropdownWithoutPlaceholder;
    [SerializeField] private TMP_Dropdown dropdownWithPlaceholder;

    /// <summary>
    /// Only the placeholder dropdown is checked: a value of -1 there means nothing is chosen and
    /// shows the error. Otherwise both dropdowns' values are shown.
    /// </summary>
    public void OnButtonClick()
    {
        // Display the value and text of the items selected from the dropdowns.
        text.text = dropdownWithPlaceholder.value > -1 ?
            "Selected values:\n" + dropdownWithoutPlaceholder.value + " - " + dropdownWithPlaceholder.value :
            "Error: Please make a selection";
    }
}

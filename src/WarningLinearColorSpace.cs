/*
 * Shows the assigned warning text only when the active color space isn't linear.
 */
using UnityEngine;
using UnityEngine.UI;


public class WarningLinearColorSpace : MonoBehaviour
{
    public Text warningText;

    public void Start()
    {
        warningText.enabled = (QualitySettings.activeColorSpace != ColorSpace.Linear);
    }
}

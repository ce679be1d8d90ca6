using UnityEngine;
using UnityEngine.UI;

public class mouseSensScript : MonoBehaviour
{
    public Slider sensSlider;

    // Start is called before the first frame update
    public void Start()
    {

        // Defaults to 100 when no "sens" value has been saved yet.
        sensSlider.value = PlayerPrefs.GetFloat("sens", 100);

    }

    public void changeSens()
    {
        // Stored under the same "sens" key that Start reads.
        PlayerPrefs.SetFloat("sens", sensSlider.value);
    }

}

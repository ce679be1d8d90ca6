/*
 * Copies the statTracker's kill count into a text label every frame.
 */
using UnityEngine;

public class killTextScript : MonoBehaviour
{
    public statTracker statTracker;
    public TMPro.TMP_Text killText;
    public void Update()
    {
        killText.text = statTracker.kills.ToString();
    }
}

using UnityEngine;

// The match's and the player's stats, shared by the HUD and the post-game scene.
[CreateAssetMenu]
public class statTracker : ScriptableObject
{
    public int kills;
    public int coins;
    public int level;
    public float sublevel;

    public void LoadPlayer()
    {
        level = PlayerPrefs.GetInt("level", 1);
        sublevel = PlayerPrefs.GetFloat("sublevel", 0);
    }

    public void SavePlayer(statTracker stats)
    {
        PlayerPrefs.SetInt("level", stats.level);
        PlayerPrefs.SetFloat("sublevel", stats.sublevel);
    }
}

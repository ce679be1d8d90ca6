/*
 * Keeps the last-awakened manager in a static field; OpenMenu shows the menus named menuName and
 * hides the rest.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    public static MenuManager Instance;
    public GameObject[] menus;

    public void Awake()
    {
        Instance = this;
    }

    public void OpenMenu(string menuName)
    {
        foreach (GameObject menu in menus)
        {
            menu.SetActive(menu.name == menuName);
        }
    }
}

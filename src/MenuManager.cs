using UnityEngine;

public class MenuManager : MonoBehaviour {

    /// <summary>
    /// Enum order is the index into Menus, so values must line up with the array slots.
    /// </summary>
    public enum Menu {
        MainMenu,
        GameMenu,
        EndGame,
        SaveMe
    }

    /// <summary>
    /// Starts empty, so any open or close throws until the array is filled.
    /// </summary>
    static GameObject[] Menus = new GameObject[0];

	public static void CloseMenu(Menu menu)
    {
        Menus[(int)menu].SetActive(false);
    }

    public static void OpenMenu(Menu menu)
    {
        Menus[(int)menu].SetActive(true);
    }
}

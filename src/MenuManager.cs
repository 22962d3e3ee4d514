/*
 * Opens or closes one of four menu GameObjects by enum value, indexing an array built on each
 * access from UiManager's references, so the enum order must match the array order.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {

    public enum Menu {
        MainMenu,
        GameMenu,
        EndGame,
        SaveMe
    }

    /// <summary>
    /// The game's menus, read from UiManager in the enum's order.
    /// </summary>
    static GameObject[] Menus
    {
        get
        {
            UiManager ui = ApplicationManager.instance.UiManagerScript;
            return new GameObject[] { ui.MainMenu, ui.GameMenu, ui.EndGameMenu, ui.SaveMeMenu };
        }
    }

	public static void CloseMenu(Menu menu)
    {
        Menus[(int)menu].SetActive(false);
    }

    public static void OpenMenu(Menu menu)
    {
        Menus[(int)menu].SetActive(true);
    }
}

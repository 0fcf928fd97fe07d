// The three scenes that the scripts load, built in code as the editor would have laid them out. Art
// and sound are blank placeholders that carry only their names.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// An NGUI button: a tap calls the method named in its On Click list.
public class Button : MonoBehaviour
{
    public GameObject target;
    public string method;

    /// <summary>
    /// Game.Tap sends OnClick to the tapped object, and this passes it on as a message to target,
    /// so the Hint button runs BtGoiYOnClick on every component of the PlayMainScripts object that
    /// has it.
    /// </summary>
    void OnClick()
    {
        target.SendMessage(method);
    }
}

public static class Scenes
{
    /// <summary>
    /// Keys must match the names the scripts pass to LoadScene, since LoadPending looks up the
    /// builder by that name; Huongdan1 holds just one tappable Exit object.
    /// </summary>
    public static void Register()
    {
        SceneManager.builders["Menu"] = BuildMenu;
        SceneManager.builders["Huongdan1"] = () => Add<Exit>("Exit", null, true);
        SceneManager.builders["Man1"] = BuildMan1;
    }

    /// <summary>
    /// Objects made without a parent are roots, which a scene change destroys along with their
    /// children; tappable adds the enabled BoxCollider2D that Game.Tap requires.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool tappable = false)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent?.transform;
        if (tappable)
        {
            go.AddComponent<BoxCollider2D>();
        }
        return go;
    }

    static T Add<T>(string name, GameObject parent = null, bool tappable = false) where T : Component, new()
    {
        return Make(name, parent, tappable).AddComponent<T>();
    }

    /// <summary>
    /// The order of creation is the order of GameObject.all, so within a frame GameManager gets
    /// Awake, Start and Update before the other menu objects.
    /// </summary>
    static void BuildMenu()
    {
        Add<GameManager>("GameManager");
        Add<Logoscript>("Logo");
        // The Play button's collider is handed to both Quit and No, so those scripts can act on
        // whether Play takes taps.
        BoxCollider2D playCollider = Add<Playscript>("Play", null, true).GetComponent<BoxCollider2D>();
        Add<OptionScrip>("Option", null, true);
        GameObject dialog = Make("ExitDialog");
        Quitgame quit = Add<Quitgame>("Quit", null, true);
        quit.ExitDialog = dialog;
        quit.playButtonCollider2D = playCollider;
        Add<Yes_Menu_Script>("Yes", dialog, true);
        No_Menu_Script no = Add<No_Menu_Script>("No", dialog, true);
        no.playButtonCollider2D = playCollider;
        no.parent = dialog;
        // The dialog is switched off only after Yes and No are attached, which hides them too, so
        // Find and taps miss all three until a script activates the dialog.
        dialog.SetActive(false);
        Add<Rate>("Rate", null, true);
        Settingsound sound = Add<Settingsound>("Sound", null, true);
        // Game.Screen reads the name of this renderer's sprite to show the sound state.
        sound.gameObject.AddComponent<SpriteRenderer>();
        sound.SoundOnd = new Sprite { name = "on" };
        sound.SoundOff = new Sprite { name = "off" };
        Add<Menu>("Menu");
    }

    static void BuildMan1()
    {
        GameObject main = Make("PlayMainScripts");
        main.AddComponent<AudioSource>();
        // Made first, so PlayMainScripts gets each frame's messages before every other object of
        // the scene.
        PlayMainScripts game = main.AddComponent<PlayMainScripts>();
        // Prefabs are assets, not in the scene: an inactive holder keeps them out of it.
        GameObject prefabs = Make("Prefabs");
        // A copy made from a prefab takes the prefab's own activeSelf, which is true, so tiles and
        // lines copied under the grids are live although their holder is not.
        prefabs.SetActive(false);
        UIGrid grid = Add<UIGrid>("GridConPikachu");
        grid.cellWidth = 90;
        // UIGrid.Reposition places child i at (i % perLine * 90, -(i / perLine) * 105), so with 8
        // per line child 9 lands at (90, -105); with maxPerLine left at 0 every child goes in one
        // row.
        grid.cellHeight = 105;
        game.GridConPikachu = grid.gameObject;
        ConPikachuScripts tile = Add<ConPikachuScripts>("ConPikachu", prefabs, true);
        tile.gameObject.AddComponent<UI2DSprite>();
        tile.gameObject.AddComponent<Animator>();
        tile.gameObject.AddComponent<AudioSource>();
        // Range(0, 33) makes 33 sprites named "kind 0" to "kind 32", and "cleared" is appended as
        // the 34th, at index 33.
        tile._ListSprite = Enumerable.Range(0, 33).Select(kind => new Sprite { name = "kind " + kind }).Append(new Sprite { name = "cleared" }).ToList();
        tile.Chon = Add<UI2DSprite>("Chon", tile.gameObject).gameObject;
        tile.anduoc = new AudioClip { name = "anduoc" };
        game.ConPikachu = tile.gameObject;
        game.PanelLine = Add<UIGrid>("PanelLine").gameObject;
        game.Line = Add<LineScripts>("Line", prefabs).gameObject;
        game.Line.AddComponent<UI2DSprite>();
        game.timeLine = Make("timeLine");
        // Game.Screen reports this x as the position of the time bar.
        game.timeLine.transform.localPosition = new Vector3(-600, 0);
        game.win = Add<Youwin>("WinPanel").gameObject;
        game.lose = Add<Gameover>("LosePanel").gameObject;
        game.pause = Make("PausePanel");
        foreach (GameObject panel in new[] { game.win, game.lose, game.pause })
        {
            // Scale 0 makes Game.Screen report each panel as closed until something scales it up.
            panel.transform.localScale = new Vector3(0, 0, 0);
        }
        game.txtScore = Add<Text>("Score");
        game.txtLv = Add<Text>("Level");
        game.txtHint = Add<Text>("Hints");
        game.txtRandom = Add<Text>("Shuffles");
        game.txtWinLv = Add<Text>("WinLevel", game.win);
        game.txtBonus = Add<Text>("Bonus", game.win);
        game.txtWinScore = Add<Text>("WinScore", game.win);
        game.txtHighScore = Add<Text>("HighScore", game.win);
        game.winEf = new AudioClip { name = "win" };
        game.loseEf = new AudioClip { name = "lose" };
        game.randomEf = new AudioClip { name = "random" };
        game.clickEf = new AudioClip { name = "click" };
        game.bad = new AudioClip { name = "bad" };
        string[,] buttons = { { "Hint", "BtGoiYOnClick" }, { "Shuffle", "BtReRandomOnClick" }, { "Pause", "OnClickPause" }, { "Resume", "Resume" },
            { "Home", "OnClickHome" }, { "Next", "Next" }, { "NewGame", "NewGame" }, { "Video", "OnClickVideo" } };
        // Each row of the table becomes a tappable Button that sends its method name to the
        // PlayMainScripts object.
        for (int i = 0; i < buttons.GetLength(0); i++)
        {
            Button button = Add<Button>(buttons[i, 0], null, true);
            button.target = main;
            button.method = buttons[i, 1];
        }
        EnableButton controller = Add<EnableButton>("Controller_button");
        controller.ShowPause = Make("ShowPause", controller.gameObject);
        Add<cls_play>("Play", controller.ShowPause, true);
        Add<Exitpause>("Exit", controller.ShowPause, true);
        // The pause menu's Play and Exit are hidden with it, so "tap Play" finds them only while
        // ShowPause is active.
        controller.ShowPause.SetActive(false);
        Add<PauseScript>("PauseButton", null, true);
        cls_ctrl_win winControl = Add<cls_ctrl_win>("cls_ctrl_win");
        winControl._you_win = Make("YouWin", winControl.gameObject);
        Countime countime = Add<Countime>("Countime");
        // The label is added to the Countime object itself and assigned as its lbthoigian.
        countime.lbthoigian = countime.gameObject.AddComponent<UILabel>();
    }
}

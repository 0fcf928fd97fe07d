// The engine's part of the game: it builds the scenes, runs the frames and takes, from standard input,
// one command a line: tap NAME, tap ROW COL, key Escape, wait SECONDS. After each it prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Game
{
    /// <summary>
    /// Run cuts any stretch of time into frames of this length and a shorter last one, so wait 1
    /// gives about 30 frames and a 0.15 s tap gives four full frames plus one of 1/60 s.
    /// </summary>
    const float FrameSeconds = 1 / 30f;
    // How long a tap lasts, and the tile's eat animation.
    const float TapSeconds = 0.15f, EatSeconds = 0.2f;

    /// <summary>
    /// Runs before Main's first use of Game, so every scene builder is registered before Start
    /// queues Menu and LoadPending looks it up by name; the quitting handler is what stops both
    /// Main's input loop and Run's frame loop once the scripts call Application.Quit.
    /// </summary>
    static Game()
    {
        Scenes.Register();
        Application.quitting += () => HasQuit = true;
    }

    public static bool HasQuit { get; private set; }

    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        string line;
        // Reading stops at the end of input or as soon as a command made the game quit.
        while (!HasQuit && (line = Console.ReadLine()) != null)
        {
            // Blank lines do nothing and print no screen.
            if (line.Trim().Length > 0)
            {
                Do(line);
                Console.WriteLine(Screen());
            }
        }
        // Saved here too, so progress is written when input simply ends without the game quitting.
        PlayerPrefs.Save();
    }

    // Opens the game afresh on the Menu scene.
    public static void Start()
    {
        PlayerLoop.Reset();
        // A quit from an earlier run leaves the flag set, which would make Run play no frames.
        HasQuit = false;
        SceneManager.LoadScene("Menu");
        // LoadScene only queues the scene: the first frame builds Menu at its end, and the second
        // sends Awake, Start and Update to the new objects.
        Run(2 * FrameSeconds);
    }

    public static void Do(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A one-word line gets an empty verb and falls through to the help text, which also makes
        // words[1] exist in the key and wait branches.
        string verb = words.Length > 1 ? words[0] : "";
        if (verb == "tap" && words.Length == 3 && int.TryParse(words[1], out int row) && int.TryParse(words[2], out int col))
        {
            List<Transform> tiles = Tiles();
            // With no tiles the count is set to 1 only so the bounds test below still works; it
            // then fails and reports no tile.
            int cols = tiles.Count > 0 ? PlayMainScripts.PlayScripts._socot : 1;
            // Tiles are numbered row by row, so with 8 columns, row 2 col 3 is tile 2 * 8 + 3 =
            // 19; any cell past the grid taps null.
            Tap(row >= 0 && col >= 0 && col < cols && row * cols + col < tiles.Count ? tiles[row * cols + col].gameObject : null, "tile " + row + " " + col);
        }
        else if (verb == "tap" && words.Length == 2)
        {
            // Find sees only active objects, so a button on a hidden dialog is reported as not on
            // the screen.
            Tap(GameObject.Find(words[1]), words[1]);
        }
        else if (verb == "key" && Enum.TryParse(words[1], out KeyCode key))
        {
            // The key is held for exactly one frame, so GetKey is true in that frame's Update and
            // the press does not repeat.
            Input.held.Add(key);
            Run(FrameSeconds);
            Input.held.Remove(key);
        }
        else if (verb == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Run(seconds);
        }
        else
        {
            Console.WriteLine("(commands: tap NAME, tap ROW COL, key Escape, wait SECONDS)");
        }
    }

    // As Unity's physics sends OnMouseDown to a collider, and NGUI sends OnPress and OnClick.
    static void Tap(GameObject target, string what)
    {
        if (target == null)
        {
            Console.WriteLine("(no " + what + " on the screen)");
            return;
        }
        BoxCollider2D collider = target.GetComponent<BoxCollider2D>();
        // Only objects built tappable get the messages, and a script can switch a tap off by
        // disabling the collider; time passes either way.
        if (collider != null && collider.enabled)
        {
            target.SendMessage("OnMouseDown");
            target.SendMessage("OnPress", true);
            target.SendMessage("OnPress", false);
            target.SendMessage("OnClick");
        }
        Run(TapSeconds);
    }

    static void Run(float seconds)
    {
        for (float left = seconds; left > 0.0001f && !HasQuit; left -= FrameSeconds)
        {
            PlayerLoop.Frame(Math.Min(left, FrameSeconds));
            // The eat animation ends with an event that calls DaAnXong on the tile.
            foreach (Transform tile in Tiles())
            {
                Animator animator = tile.GetComponent<Animator>();
                // A tile gets DaAnXong once its Chon parameter has been 2 for at least EatSeconds
                // of game time; the DaAn test keeps it from being sent again on later frames.
                if (animator.GetInteger("Chon") == 2 && !tile.GetComponent<ConPikachuScripts>().DaAn && Time.time - animator.changedAt >= EatSeconds)
                {
                    tile.gameObject.SendMessage("DaAnXong");
                }
            }
        }
    }

    static List<Transform> Tiles() => Children("GridConPikachu");

    /// <summary>
    /// Gives an empty list when the grid object is missing or inactive, as on the Menu scene.
    /// </summary>
    static List<Transform> Children(string grid) => GameObject.Find(grid)?.GetComponent<UIGrid>().GetChildList() ?? new List<Transform>();

    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("== " + SceneManager.current);
        string[] shakers = { "Logo", "Play", "Option", "Quit", "Exit" };
        // Every menu object is built at the origin, so one counts as shaking while its world
        // position is off it; a missing object gives null, which is not false, so it is left out.
        string shaking = string.Join(" ", shakers.Where(name => SceneManager.current != "Man1" && GameObject.Find(name)?.transform.position.Equals(new Vector3(0, 0)) == false));
        screen.Append(shaking.Length > 0 ? " | shaking: " + shaking : "");
        if (SceneManager.current == "Menu")
        {
            screen.Append(" | quit dialog " + (GameObject.Find("ExitDialog") != null ? "open" : "closed"));
            screen.Append(" | sound " + GameObject.Find("Sound").GetComponent<SpriteRenderer>().sprite.name);
        }
        if (SceneManager.current != "Man1")
        {
            return screen.ToString();
        }
        PlayMainScripts game = PlayMainScripts.PlayScripts;
        screen.AppendFormat(CultureInfo.InvariantCulture, " | {0} | score {1} | time {2:0.0} s, bar at x {3:0} | hints {4} | shuffles {5}",
            game.txtLv.text, game.txtScore.text, game.timer, game.timeLine.transform.localPosition.x, game.txtHint.text, game.txtRandom.text);
        // Panels are built at scale 0, so one counts as open once it has grown at least halfway
        // toward full size.
        var panels = new[] { ("win", game.win), ("lose", game.lose), ("pause", game.pause) }.Where(panel => panel.Item2.transform.localScale.x >= 0.5f).Select(panel => panel.Item1).ToList();
        if (GameObject.Find("ShowPause") != null)
        {
            panels.Add("ShowPause");
        }
        screen.Append(" | open: " + (panels.Count > 0 ? string.Join(" ", panels) : "none"));
        if (panels.Contains("win"))
        {
            screen.Append("\n" + string.Join(" | ", game.txtWinLv.text, game.txtBonus.text, game.txtWinScore.text.Trim(), game.txtHighScore.text));
        }
        List<Transform> tiles = Tiles();
        int cols = game._socot;
        // Each column label is padded to 4 characters like the cells below it, so with 3 columns
        // the header is "  0   1   2 " and a selected tile of kind 12 prints as " 12*".
        screen.Append("\n   " + string.Concat(Enumerable.Range(0, cols).Select(col => (col + " ").PadLeft(4))));
        for (int i = 0; i < tiles.Count; i++)
        {
            ConPikachuScripts tile = tiles[i].GetComponent<ConPikachuScripts>();
            // Values of zero or below print as ".".
            string kind = tile.GiaTri > 0 ? tile.GiaTri.ToString() : ".";
            string mark = tiles[i].GetComponent<Animator>().GetInteger("Chon") == 1 ? "*" : " ";
            // Each row starts on a new line with its row number padded to 3 characters.
            screen.Append((i % cols == 0 ? "\n" + (i / cols).ToString().PadLeft(3) : "") + (kind + mark).PadLeft(4));
        }
        List<Transform> lines = Children("PanelLine");
        if (lines.Count > 0)
        {
            screen.Append("\nlines: " + string.Join(" ", lines.Select(line => line.GetComponent<UI2DSprite>().width + "x" + line.GetComponent<UI2DSprite>().height)));
        }
        return screen.ToString();
    }
}

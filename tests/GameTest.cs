using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test opens the game afresh on the Menu, with empty prefs kept in memory, and plays it through
// the example's commands.
public abstract class GameTest
{
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.file = null;
        PlayerPrefs.DeleteAll();
        GameControl.isMute = false;
        Console.SetOut(output);
        Game.Start();
    }

    protected static PlayMainScripts Main => PlayMainScripts.PlayScripts;

    protected static void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Game.Do(command);
        }
    }

    protected int Count(string text) => output.ToString().Split(text).Length - 1;

    protected static List<ConPikachuScripts> Tiles => Main.GridConPikachu.GetComponent<UIGrid>().GetChildList().Select(t => t.GetComponent<ConPikachuScripts>()).ToList();

    protected static List<ConPikachuScripts> Marked => Tiles.Where(t => t.GetComponent<Animator>().GetInteger("Chon") == 1).ToList();

    protected static int Lines => Main.PanelLine.GetComponent<UIGrid>().GetChildList().Count;

    // The tiles on the board, row by row, as "row,col:kind".
    protected static string Layout => string.Join(" ", Tiles.Where(t => t.GiaTri > 0).Select(t => t.ChiSoHang + "," + t.ChiSoCot + ":" + t.GiaTri));

    // Plays the level from the menu; a layout replaces its board, in the tiles and the game's array.
    protected static void StartLevel(int level, string layout = null)
    {
        GameManager.instance.numLv = level;
        Play("tap Play");
        if (layout == null)
        {
            return;
        }
        int[,] board = new int[Main._sohang, Main._socot];
        foreach (ConPikachuScripts tile in Tiles)
        {
            board[tile.ChiSoHang, tile.ChiSoCot] = -2;
        }
        foreach (int[] cell in layout.Split(' ').Select(cell => cell.Split(',', ':').Select(int.Parse).ToArray()))
        {
            board[cell[0], cell[1]] = cell[2];
        }
        foreach (ConPikachuScripts tile in Tiles)
        {
            tile.KhoiTao(board[tile.ChiSoHang, tile.ChiSoCot], tile.ChiSoHang, tile.ChiSoCot);
        }
        typeof(PlayMainScripts).GetField("_mangConPikachus", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Main, board);
    }
}

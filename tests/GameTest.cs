using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, in its own GAME_DATA folder, and drives it through the
/// host's clicks, keys and frames.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected const string Tips = "Canvas/Ui003/Border/Tips/";
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA", dataPath);
        LevelTableParse.levelList.Clear();
        Host.Reset();
        Scenes.Register();
        Host.Start(Scenes.First);
    }

    /// <summary>No script threw on the way, but the album's cell template that is no cell.</summary>
    public void Dispose()
    {
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
        Assert.All(Host.Exceptions, e => Assert.Contains("ManageCell.Start", e.StackTrace));
    }

    protected static void Click(string path)
    {
        Assert.Null(Host.Click(path));
        Host.Frame();
    }

    protected static void Wait(float seconds)
    {
        Host.Wait(seconds);
    }

    protected static bool Active(string path)
    {
        GameObject found = Host.Find(path);
        Assert.NotNull(found);
        return found.activeInHierarchy;
    }

    protected static string TextAt(string path)
    {
        return Host.Find(path).GetComponent<Text>().text;
    }

    protected static string SpriteAt(string path)
    {
        return Host.Find(path).GetComponent<Image>().sprite?.name;
    }

    /// <summary>The names of the figure's pieces that show, under one slot.</summary>
    protected static List<string> Worn(string slot)
    {
        return Host.Find("Canvas/Woman/ToyLayer_1/" + slot).transform.Cast<Transform>()
            .Where(t => t.gameObject.activeSelf).Select(t => t.gameObject.name).ToList();
    }

    protected static void SavePrefs(params (string key, int value)[] prefs)
    {
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    /// <summary>From the first scene into the monologue scene, its scripts started.</summary>
    protected static void LoadGame()
    {
        Click("Canvas/Select/Button1");
        Host.Frame();
    }

    /// <summary>From the first scene to chapter select.</summary>
    protected static void EnterGame()
    {
        LoadGame();
        Click("Canvas/Begin/In");
        Wait(0.5f);
    }

    /// <summary>From chapter select into chapter N's monologue.</summary>
    protected static void OpenChapter(int chapter)
    {
        Click("Canvas/Ui002/Panel/Button" + chapter);
        Wait(0.5f);
    }

    /// <summary>Into chapter N's wardrobe, the monologue skipped.</summary>
    protected static void EnterWardrobe(int chapter)
    {
        EnterGame();
        OpenChapter(chapter);
        Click("Canvas/LayerMonolog/ButtonSkip");
    }

    protected static string Icon(string category, int index)
    {
        return Tips + category + "/ScrollRect/IconContainer/Icon(Clone)" + (index > 1 ? "#" + index : "");
    }

    /// <summary>Opens the category's tab, then clicks its Nth icon.</summary>
    protected static void Dress(string category, int index)
    {
        if (!Active(Tips + category + "/ScrollRect")) Click(Tips + category);
        Click(Icon(category, index));
    }

    /// <summary>Chapter 1 wants w10009, Coat01, Shirt01, Bottoms01 and Shoes01; this wears them all.</summary>
    protected static void DressForThreeStars()
    {
        Dress("Hair", 2);
        Dress("Coat", 1);
        Dress("Shirt", 1);
        Dress("Bottoms", 1);
        Dress("Shoes", 1);
    }

    /// <summary>Grades the outfit and waits for the star animation's stop event.</summary>
    protected static void Grade()
    {
        Click("Canvas/Ui003/Button");
        Wait(1.5f);
    }

    protected static int Logged(string line)
    {
        return Host.Logs.Count(l => l == line);
    }
}

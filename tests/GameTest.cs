using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

// Each test starts the engine afresh on the example's scenes and reads what the game logs.
public abstract class GameTest
{
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(log);
        Scenes.Start();
    }

    protected static int Scene => SceneManager.GetActiveScene().buildIndex;

    protected static Transform Find(string name)
    {
        return GameObject.Find(name)?.transform;
    }

    protected static string Text(string name)
    {
        return Find(name).GetComponent<TMP_Text>().text;
    }

    protected static void ToBattle()
    {
        Scenes.Press(KeyCode.P);
        Engine.Step();
    }

    // Waits out the first countdown, so the fight canvas shows.
    protected static void ToFight()
    {
        ToBattle();
        Scenes.Wait(5.1f);
    }

    // Stops the marker once its x passes the check, and returns the damage it will deal.
    protected static int Strike(Func<float, bool> where)
    {
        Transform marker = Find("Damager");
        do Engine.Step(); while (!where(Math.Abs(marker.localPosition.x)));
        Scenes.Press(KeyCode.Space);
        float distance = 2f - Math.Abs(marker.localPosition.x);
        return distance > 0 ? (int)(distance * 100) : 0;
    }
}

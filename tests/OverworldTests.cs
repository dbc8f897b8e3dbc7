/*
 * Plays the first scene through simulated input. Scenes.Move sets a direction that stays held
 * until changed, Wait advances simulated time, and Press and Click send keys and button clicks.
 * The tests then read positions, dialogue text, the scene index, GameData items and the captured
 * log. WalkToNpc and TalkUntilAnswers bring the player into the NPC's zone and through the
 * dialogue up to its two answers, and several tests build on them. Other tests push cubes onto a
 * plate, fall into a hole, walk to the exit, and check the camera, the follower and the animator
 * switch. Timings follow from the player's walking speed of about five units a second.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OverworldTests : GameTest
{
    /// <summary>
    /// Holds up for 0.6 seconds, about three units at walking speed, which puts the player inside
    /// the NPC's zone, then stops.
    /// </summary>
    private static void WalkToNpc()
    {
        Scenes.Move(0, 1);
        Scenes.Wait(0.6f);
        Scenes.Move(0, 0);
    }

    /// <summary>
    /// After E, 1.2 seconds lets the first line finish typing. Space then moves on to the question,
    /// and 1.5 seconds types it out, leaving the answer buttons showing.
    /// </summary>
    private static void TalkUntilAnswers()
    {
        WalkToNpc();
        Scenes.Press(KeyCode.E);
        Scenes.Wait(1.2f);
        Scenes.Press(KeyCode.Space);
        Scenes.Wait(1.5f);
    }

    [Fact]
    public void WalkingMovesThePlayerAndTurnsIt()
    {
        Transform player = Find("Player");
        Scenes.Move(1, 0);
        Scenes.Wait(1);
        // One second at walking speed puts x near five; the range allows for frame rounding.
        Assert.InRange(player.position.x, 4.9f, 5.2f);
        Assert.Equal(1f, player.GetComponent<Animator>().GetFloat("speed"));
        Scenes.Move(-1, 0);
        // Turning left flips localScale.x to -1 at once, before any time passes.
        Assert.Equal(-1f, player.localScale.x);
        Scenes.Move(0, 0);
        Assert.Equal(0f, player.GetComponent<Animator>().GetFloat("speed"));
    }

    [Fact]
    public void TalkingTypesTheLinesAndShowsTheAnswers()
    {
        WalkToNpc();
        Scenes.Press(KeyCode.E);
        Scenes.Wait(0.3f);
        // 0.3 seconds in, only part of the line has been typed, at most 20 characters.
        Assert.InRange(Text("DialogText").Length, 1, 20);
        Scenes.Press(KeyCode.Space);
        // Space while a line is still typing shows the whole line at once rather than skipping to
        // the next.
        Assert.Equal("Merhaba yolcu, hoş geldin.", Text("DialogText"));
        Scenes.Press(KeyCode.Space);
        Scenes.Wait(1.5f);
        Assert.Equal("Bana bir iyilik yapar mısın?", Text("DialogText"));
        Assert.Equal(new[] { "Evet", "Hayır" }, Object.FindObjectsOfType<Button>().Select(b => b.GetComponent<TMP_Text>().text));
        Scenes.Move(1, 0);
        Scenes.Wait(0.2f);
        // While the answers are up, movement input is ignored, so x stays exactly 0.
        Assert.Equal(0, Find("Player").position.x);
    }

    [Fact]
    public void PickingEvetRunsItsEventAndShowsTheFollowUpWhichThenCloses()
    {
        TalkUntilAnswers();
        Scenes.Click("Evet");
        Scenes.Wait(1.5f);
        Assert.Contains("15", GameData.instance.items);
        Assert.Equal("Sağ ol! Al bu soğuk baklavayı.", Text("DialogText"));
        Scenes.Press(KeyCode.Space);
        // Space on the follow-up line closes the dialogue, and the box can no longer be found by
        // name.
        Assert.Null(Find("DialogBox"));
    }

    [Fact]
    public void PickingHayirClosesTheBoxAndThePlayerWalksAgain()
    {
        TalkUntilAnswers();
        Scenes.Click("Hayır");
        Scenes.Move(1, 0);
        Scenes.Wait(0.2f);
        Assert.Null(Find("DialogBox"));
        // The player moves right within 0.2 seconds, so picking Hayır also gives movement back.
        Assert.True(Find("Player").position.x > 0);
    }

    [Fact]
    public void AnswerEventsMayBeFewerThanAnswersAndApplyToOnePickOnly()
    {
        DialogueResponseEvents npc = Object.FindObjectOfType<DialogueResponseEvents>();
        // Engine.Set replaces the private events array with one holding only the first event,
        // fewer than the two answers.
        Engine.Set(npc, "events", new[] { npc.Events[0] });
        TalkUntilAnswers();
        Scenes.Click("Hayır");
        // The first pick, Hayır, has no event at index 1 and must still go through. The dialogue
        // is then reopened through Dialog.ShowDialogue, and picking Evet there must not add item
        // "15", so the earlier showing's events do not apply again.
        Object.FindObjectOfType<Dialog>().ShowDialogue(npc.DialogObject);
        Scenes.Wait(1.2f);
        Scenes.Press(KeyCode.Space);
        Scenes.Wait(1.5f);
        Scenes.Click("Evet");
        Assert.DoesNotContain("15", GameData.instance.items);
    }

    [Fact]
    public void LeavingAZoneClearsOnlyItsOwnInteractable()
    {
        PlayerMovment player = Object.FindObjectOfType<PlayerMovment>();
        WalkToNpc();
        // Entering the NPC's zone sets the player's IIteractable to that NPC's activator, and
        // leaving the zone clears it.
        Assert.Same(Object.FindObjectOfType<DialogActivator>(), player.IIteractable);
        Scenes.Move(0, -1);
        Scenes.Wait(0.5f);
        Assert.Null(player.IIteractable);
        Scenes.Press(KeyCode.E);
        // E with nothing to interact with is only logged.
        Assert.Contains("interactible bos", log.ToString());
        WalkToNpc();
        DialogActivator other = new GameObject("Other").AddComponent<DialogActivator>();
        // Another activator is assigned while the player stands in the NPC's zone. Leaving that
        // zone must leave it in place, because an exit clears only the interactable it set itself.
        player.IIteractable = other;
        Scenes.Move(0, -1);
        Scenes.Wait(0.5f);
        Assert.Same(other, player.IIteractable);
    }

    [Fact]
    public void OnValidateKeepsEventsPadsThemAndNamesThemAfterTheAnswers()
    {
        DialogueResponseEvents npc = Object.FindObjectOfType<DialogueResponseEvents>();
        RespponseEvent first = npc.Events[0];
        first.name = "eski";
        // The array is cut to one event renamed "eski". OnValidate must keep that same instance at
        // index 0, add an event for the second answer, and rename both after the answer texts.
        Engine.Set(npc, "events", new[] { first });
        npc.OnValidate();
        Assert.Same(first, npc.Events[0]);
        Assert.Equal(new[] { "Evet", "Hayır" }, npc.Events.Select(e => e.name));
    }

    [Fact]
    public void PushingCubesOntoThePlateCountsThemInAndOut()
    {
        GameManager manager = Object.FindObjectOfType<GameManager>();
        Scenes.Move(1, 0);
        Scenes.Wait(1.6f);
        // Walking right for 1.6 seconds pushes the first cube onto the plate, so the count is 1.
        Assert.Equal(1, manager.doorCount);
        Scenes.Move(-1, 0);
        Scenes.Wait(0.6f);
        Scenes.Move(0, 1);
        Scenes.Wait(0.4f);
        Scenes.Move(1, 0);
        Scenes.Wait(0.8f);
        // Backing off, moving up and pushing again brings a second cube on, so the count is 2.
        Assert.Equal(2, manager.doorCount);
        Scenes.Wait(0.6f);
        // The held push then carries a cube off the plate, bringing the count back to 1, and that
        // exit is logged.
        Assert.Equal(1, manager.doorCount);
        Assert.Contains("geçti gitti", log.ToString());
    }

    [Fact]
    public void WalkingIntoTheOpenExitLoadsTheNextScene()
    {
        Scenes.Move(-1, 0);
        // Two seconds walking left reach the exit, which is open from the start, and load scene 1.
        Scenes.Wait(2);
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void FallingIntoAHoleIgnoresMovesForThreeSecondsThenRestoresThem()
    {
        Transform player = Find("Player");
        // The hole's renderer shows black while the player is in it and yellow again afterwards.
        SpriteRenderer hole = Find("Hool").GetComponent<SpriteRenderer>();
        Scenes.Move(0, -1);
        Scenes.Wait(0.8f);
        Assert.True(hole.enabled);
        Assert.Equal(Color.black, hole.color);
        // The player's collider becomes a trigger while fallen, so the physics step no longer lets
        // it push anything.
        Assert.True(player.GetComponent<BoxCollider2D>().isTrigger);
        Scenes.Move(1, 0);
        Scenes.Wait(1);
        // The move's own frame runs FixedUpdate before the coroutine clears it.
        Assert.InRange(player.position.x, 0, 0.11f);
        // One second plus 2.2 more takes the time past the three seconds; the move is then given
        // again.
        Scenes.Wait(2.2f);
        Scenes.Move(1, 0);
        Scenes.Wait(0.5f);
        Assert.True(player.position.x > 2);
        Assert.Equal(Color.yellow, hole.color);
        Assert.False(player.GetComponent<BoxCollider2D>().isTrigger);
    }

    [Fact]
    public void WalkingIntoTheHiddenEnemyShowsIt()
    {
        Scenes.Move(1, -1);
        // Walking down-right for 1.4 seconds reaches the hidden enemy, which enables its renderer.
        Scenes.Wait(1.4f);
        Assert.True(Find("Enemy").GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void TheCameraAndTheFollowerCloseInOnTheWalkingPlayer()
    {
        Transform player = Find("Player"), camera = Find("SmoothCameraFollow"), follower = Find("NPCFollow");
        // The camera starts near x = -5 while the player stands at 0.
        Assert.InRange(camera.position.x, -5f, -4.9f);
        float followerGap = Vector3Gap(follower, player);
        Scenes.Move(1, 0);
        Scenes.Wait(1);
        // After a second of walking, the camera trails the player by at most two units.
        Assert.InRange(player.position.x - camera.position.x, 0, 2);
        Assert.True(Vector3Gap(follower, player) < followerGap);
    }

    /// <summary>
    /// Squared distance in the x-y plane. z is left out, and no square root is taken because only
    /// the comparison matters.
    /// </summary>
    private static float Vector3Gap(Transform a, Transform b)
    {
        Vector3 gap = a.position - b.position;
        return gap.x * gap.x + gap.y * gap.y;
    }

    [Fact]
    public void OnOffSwitchTurnsEveryAnimatorOfTheGroupOffAndOn()
    {
        Animator[] animators = new[] { "Anim1", "Anim2", "Anim3" }.Select(n => Find(n).GetComponent<Animator>()).ToArray();
        // SendMessage passes false as the argument; all three animators in the group must switch.
        Find("Animasyonlar").gameObject.SendMessage("OnOffSwitch", false);
        Assert.All(animators, a => Assert.False(a.enabled));
        Find("Animasyonlar").gameObject.SendMessage("OnOffSwitch", true);
        Assert.All(animators, a => Assert.True(a.enabled));
    }

    [Fact]
    public void QuitGameEndsTheGameAndLoadNexteNextSceneSkipsAScene()
    {
        // From scene 0 this loads scene 2, two ahead.
        Find("SceneMAnager").gameObject.SendMessage("LoadNexteNextScene");
        Engine.Step();
        Assert.Equal(2, Scene);
        Find("SceneMAnager").gameObject.SendMessage("QuitGame");
        Assert.True(Engine.HasQuit);
    }
}

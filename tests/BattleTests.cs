/*
 * Plays the battle through the shared GameTest helpers. Each battle test presses P to enter the
 * battle, steps or waits the engine, then reads on-screen labels, the scene index and GameData to
 * check health, damage, spells, mercy, items and the countdown. The fight phase comes after a
 * five-second countdown, when the run canvas is replaced by the fight canvas. Strikes, spells and
 * mercy then either send play back to dodging or end the battle. The 30 maximum health, the
 * enemy's 500 health and the 2-unit aim range are fixed by the assertions themselves. A second
 * class checks an enemy type on its own, outside any scene.
 */
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
    [Fact]
    public void ABulletHitTakesOneHealthAndTheCountdownMovesToTheFight()
    {
        ToBattle();
        int before = GameData.instance.playerHealth;
        // Steps one frame at a time, at most 100 times, and stops at the first change of health,
        // so the check sees exactly one hit rather than however many would land in a fixed wait.
        for (int i = 0; i < 100 && GameData.instance.playerHealth == before; i++) Engine.Step();
        Assert.Equal(before - 1, GameData.instance.playerHealth);
        // The HP label is current health over the 30 maximum, so a health of 29 reads "29/30".
        Assert.Equal(before - 1 + "/30", Text("HP"));
        // 5.1 seconds outlasts the five-second countdown by a margin, so the canvases have already
        // swapped when the checks run.
        Scenes.Wait(5.1f);
        Assert.Null(Find("RunCanvas"));
        Assert.NotNull(Find("FightCanvas"));
    }

    [Fact]
    public void AStrikeDamagesByTheMarkersDistanceThenDodgingResumes()
    {
        ToFight();
        // Stops the marker within 1.5 of the centre, so Strike's formula gives at least (2 - 1.5)
        // * 100 = 50 damage; the exact value is kept to compare with the label.
        int damage = Strike(x => x < 1.5f);
        Scenes.Press(KeyCode.Space);
        // Two seconds after the strike the damage label shows and dodging has not yet resumed; two
        // seconds more and the run canvas is back.
        Scenes.Wait(2);
        Assert.Equal("-" + damage, Text("Damage"));
        Assert.Null(Find("RunCanvas"));
        Scenes.Wait(2);
        Assert.NotNull(Find("RunCanvas"));
        // The second press struck nothing, and the next fight phase shows the marker again.
        Assert.Equal((500 - damage).ToString(), Text("EnemyHealth"));
        Scenes.Wait(5.1f);
        Assert.NotNull(Find("Damager"));
    }

    [Fact]
    public void AStrikeBeyondTheAimRangeDealsNothingAndStillReturnsToDodging()
    {
        ToFight();
        // Past 2.5 from the centre, 2 - |x| is negative and Strike returns 0; the label still
        // shows "-0" rather than staying empty.
        Assert.Equal(0, Strike(x => x > 2.5f));
        Scenes.Wait(4);
        Assert.Equal("-0", Text("Damage"));
        Assert.NotNull(Find("RunCanvas"));
    }

    [Fact]
    public void TheKillingStrikeEndsTheBattleHidesTheEnemyAndLoadsTheNextScene()
    {
        ToFight();
        // Kept as a reference so its active flag can still be read after the strike hides it.
        Transform enemy = Find("EnemyParent");
        // With enemyHealt at 1, any strike of 1 damage or more is lethal, and a strike near the
        // centre deals at least 50.
        Object.FindObjectOfType<Enemy>().enemyHealt = 1;
        Strike(x => x < 1.5f);
        Scenes.Wait(4);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void TypedSpellsDamageTheEnemyAfterThreeSecondsAndTheFieldHides()
    {
        ToFight();
        Scenes.Click("Büyü");
        Scenes.Type("ez geç");
        Scenes.Type("hile");
        Scenes.Type("yanlış");
        // A word that is no spell is only logged; the log is the Console output that GameTest
        // captures.
        Assert.Contains("yanlış büyü yazıldı", log.ToString());
        // An empty label at 2.9 seconds and "-200" a tenth of a second later pin the spell delay
        // to three seconds.
        Scenes.Wait(2.9f);
        Assert.Equal("", Text("Damage"));
        Scenes.Wait(0.1f);
        Assert.Equal("-200", Text("Damage"));
        Assert.Null(Find("SpellField"));
    }

    [Fact]
    public void ASecondSpellWindowStartsFromNothing()
    {
        ToFight();
        Scenes.Click("Büyü");
        Scenes.Type("ez geç");
        // Waits out the fight phase and then the next countdown. In the second window "kes biç"
        // alone must give -10, so nothing typed in the first window carries over.
        Scenes.Wait(5);
        Scenes.Wait(5.1f);
        Scenes.Click("Büyü");
        Scenes.Type("kes biç");
        Scenes.Wait(3);
        Assert.Equal("-10", Text("Damage"));
    }

    [Fact]
    public void MercyAtOrBelowAFifthOfMaxHealthEndsTheBattle()
    {
        ToFight();
        // 100 is exactly a fifth of the 500 maximum, the boundary that still counts as mercy; the
        // next test uses 101.
        Object.FindObjectOfType<Enemy>().enemyHealt = 100;
        Scenes.Click("Merhamet");
        Engine.Step();
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void MercyAboveAFifthOfMaxHealthReturnsToDodging()
    {
        ToFight();
        // One above a fifth of 500, so mercy fails, and the canvases switch within the click with
        // no engine step.
        Object.FindObjectOfType<Enemy>().enemyHealt = 101;
        Scenes.Click("Merhamet");
        Assert.NotNull(Find("RunCanvas"));
        Assert.Null(Find("FightCanvas"));
    }

    [Fact]
    public void EatingTheCookieHealsCappedAtMaxAndRemovesIt()
    {
        ToFight();
        Assert.NotNull(Find("KurabiyeBtn"));
        // Item "15" is not held at the start, so its button is absent.
        Assert.Null(Find("SoğukBaklava"));
        GameData.instance.playerHealth = 15;
        Scenes.Click("KurabiyeBtn");
        // From 15 the cookie adds 10, giving 25, and item "10" leaves the list.
        Assert.Equal(25, GameData.instance.playerHealth);
        Assert.DoesNotContain("10", GameData.instance.items);
        Scenes.Click("KurabiyeBtn");
        // A second click gives 30, not 35, so healing stops at the 30 maximum.
        Assert.Equal(30, GameData.instance.playerHealth);
    }

    [Fact]
    public void AnItemTakenInTheOverworldIsStillHeldInTheBattle()
    {
        // AddItem runs in the overworld before P is pressed; a single GameData after the scene
        // change shows the same instance carried across, not a second copy.
        Object.FindObjectOfType<PlayerMovment>().AddItem("15");
        ToFight();
        Assert.Single(Object.FindObjectsOfType<GameData>());
        Assert.Contains("15", GameData.instance.items);
        Assert.NotNull(Find("SoğukBaklava"));
    }

    [Fact]
    public void StopCountdownHaltsItAndStartCountdownRestartsIt()
    {
        ToBattle();
        Scenes.Wait(1);
        // SendMessage reaches the method by name, so the countdown is driven directly without any
        // button.
        Find("UIManager").gameObject.SendMessage("StopCountdown");
        Scenes.Wait(2);
        // Stopped after one second, the display stays at "4" through two more seconds; restarting
        // resets it to "5" at once.
        Assert.Equal("4", Text("Countdown"));
        Find("UIManager").gameObject.SendMessage("StartCountdown");
        Assert.Equal("5", Text("Countdown"));
        Scenes.Wait(1);
        Assert.Equal("4", Text("Countdown"));
    }

    [Fact]
    public void TheLastHealthLostClosesTheBattleAndLeavesFive()
    {
        ToBattle();
        // With 1 health a single hit empties it. Within two seconds the game is back in scene 0
        // with health reset to 5, not to the maximum.
        GameData.instance.playerHealth = 1;
        Scenes.Wait(2);
        Assert.Equal(0, Scene);
        Assert.Equal(5, GameData.instance.playerHealth);
    }
}

public class EnemyTypeTests : GameTest
{
    [Fact]
    public void AGoblinReadsTheSameThroughEnemyTypeAndAttacksItsOwnWay()
    {
        EnemyType enemy = new Goblin("Gob", 10, 2, "beni sev");
        // The tuple compares all four values, read through the base type, in one assertion.
        Assert.Equal(("Gob", 10, 2, "beni sev"), (enemy.Name, enemy.Health, enemy.Damage, enemy.FavMagic));
        enemy.Attack();
        Assert.Contains("A özel saldırı gerçekleştiriyor!", log.ToString());
    }
}

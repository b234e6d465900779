/*
 * Checks the arcade scene, which the constructor reaches through the camp's portal. It covers the
 * player's grid tracking, the first wave, experience from fireballs, the death panel with Retry
 * and GoToCamp, the level-up choices and the neighbour-square search. Manager and Player look
 * their objects up by name on every access, so after Retry reloads the scene they return the new
 * objects.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ArcadeTests : Game
{
    public ArcadeTests()
    {
        ToArcade();
        // Two 0.02 s steps after GoToArcade give the scene load, which takes effect at the end of
        // a frame, time to run.
        Play.Wait(0.04f);
    }

    static GameManagerArcade Manager => Find<GameManagerArcade>("GameManager");
    static PlayerArcade Player => Find<PlayerArcade>("Player");

    [Fact]
    public void Arcade_QuadTracked_WaveSpawns_FireballsGiveExp_DeathPanel_RetryAndGoToCamp()
    {
        Assert.Equal((4, 4), (Manager.x, Manager.y));
        Assert.Equal(5, Count<EnemyArcade>());
        // With the camera at (0, 0) this click is the world point (1, 0); one second later the
        // player stands in column 5, row 4.
        Play.Click(1, 0);
        Play.Wait(1);
        Assert.Equal((5, 4), (Manager.x, Manager.y));
        Assert.True(WaitFor(() => Text("textExp") != "0 / 20", 20));

        PlayerArcade dead = Player;
        // With life 1 the next hit kills, and time must then stand at 0 while the death panel
        // shows.
        dead.life = 1;
        Assert.True(WaitFor(() => Shown("UIClose"), 60));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Play.Press("Retry"));
        Assert.Equal("ArcadeScene", Host.ActiveScene);
        Assert.NotSame(dead, Player);
        Assert.Equal((10, 1f), (Player.life, Time.timeScale));
        Assert.False(Shown("UIClose"));

        Player.life = 1;
        Assert.True(WaitFor(() => Shown("UIClose"), 60));
        Assert.True(Play.Press("GoToCamp"));
        Assert.Equal(("CampScene", 1f), (Host.ActiveScene, Time.timeScale));
    }

    [Fact]
    public void LevelUp_FreezesTimeAndOffersThree_PressingOneAppliesAndResumes()
    {
        Player.life = 1000;
        Assert.True(WaitFor(() => Shown("UIUpgrade"), 60));
        Assert.Equal((0f, "Lv.1"), (Time.timeScale, Text("textLevel")));
        string choice = Text("textChoice0");
        // The choice text's digits make the bonus, with a leading "0" so that a text without
        // digits parses as 0; digits 1 and 5 give "015", which is 15.
        int bonus = int.Parse("0" + new string(choice.Where(char.IsDigit).ToArray()));

        Assert.True(Play.Press("Choice0"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("UIUpgrade"));
        // Atk speed is checked before Atk because its text also starts with Atk.
        if (choice.StartsWith("Fire ball"))
        {
            Assert.Equal(2, Player.nbFireBall);
        }
        else if (choice.StartsWith("Atk speed"))
        {
            // A bonus of 10 takes the 2-second interval down to 1.8.
            Assert.Equal(2f * (100 - bonus) / 100, Player.shootBasicInterval, 4);
        }
        else if (choice.StartsWith("Atk"))
        {
            Assert.Equal(1 + bonus, Player.damage);
        }
        else
        {
            // Any other choice raises move speed from 2.5 by the bonus percent, so a bonus of 20
            // gives 3.
            Assert.Equal(2.5f * (100 + bonus) / 100, Player.vitesseDeplacement, 4);
        }
    }

    [Fact]
    public void LevelUp_AtFourFireballs_NoFireballChoice()
    {
        Player.life = 1000;
        Player.nbFireBall = 4;
        Assert.True(WaitFor(() => Shown("UIUpgrade"), 60));
        string[] choices = { Text("textChoice0"), Text("textChoice1"), Text("textChoice2") };
        Assert.DoesNotContain(choices, c => c.StartsWith("Fire ball"));
        Assert.Equal(3, choices.Distinct().Count());
    }

    [Fact]
    public void SearchTarget_AtCornerAndEdge_LooksOnlyAtNeighbourSquares()
    {
        EnemyArcade enemy = Object.FindObjectsOfType<EnemyArcade>()[0];
        foreach (GameObject quad in Manager.miniQuadList)
        {
            quad.GetComponent<MiniQuad>().listEnemy.Clear();
        }
        List<EnemyArcade> Square(int x, int y) => Manager.miniQuad[x, y].GetComponent<MiniQuad>().listEnemy;
        // SearchTarget is private, so Search sets the player's grid x and y and then calls it
        // through reflection.
        MethodInfo search = typeof(PlayerArcade).GetMethod("SearchTarget", BindingFlags.Instance | BindingFlags.NonPublic);
        object Search(int x, int y)
        {
            (Player.x, Player.y) = (x, y);
            return search.Invoke(Player, null);
        }

        // A square counts when it is within one column and one row: (1, 1) is a diagonal neighbour
        // of the corner (0, 0); (7, 7) is found from (8, 6) but not from (8, 5), two rows off; and
        // (3, 7) is found from (4, 8) but not from (1, 8).
        Square(1, 1).Add(enemy);
        Assert.Same(enemy, Search(0, 0));
        Assert.Null(Search(8, 8));
        Square(1, 1).Clear();
        Square(7, 7).Add(enemy);
        Assert.Same(enemy, Search(8, 8));
        Assert.Same(enemy, Search(8, 6));
        Assert.Null(Search(8, 5));
        Square(7, 7).Clear();
        Square(3, 7).Add(enemy);
        Assert.Same(enemy, Search(4, 8));
        Assert.Null(Search(1, 8));
    }
}

/*
 * Checks the game's rules end to end by driving Program as the console host does: Program.Start
 * registers the scenes and loads the menu, and each Program.Play sends one line and runs one 0.1 s
 * frame. Begin presses a level's menu button and plays its first frame, PlayUntil steps frames
 * until a condition holds, and Pair and Answer wait for a bubble pair in the input window, then
 * press the complement or a wrong letter. Objects are found through FindObjectsOfType, which sees
 * only active objects in the loaded scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// Plays the example's scenes frame by frame, as the start command does.
public class GameTests
{
    /// <summary>
    /// Base pairing: the key a right answer presses for each upper base.
    /// </summary>
    static readonly Dictionary<string, string> Complement = new() { ["A"] = "T", ["T"] = "A", ["G"] = "C", ["C"] = "G" };

    static string Scene => SceneManager.GetActiveScene().name;

    static string Sprite(Component bubble) => bubble.GetComponent<SpriteRenderer>().sprite.name;

    static T[] All<T>() where T : Object => Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

    // Presses the menu's button for the scene and plays its first frame.
    static MyGameManager Begin(string scene)
    {
        Program.Start();
        Program.Play(scene);
        // The scene switches at the end of the previous frame, so the level's behaviours get Start
        // and their first Update only here.
        Program.Play("");
        return Object.FindObjectOfType<MyGameManager>();
    }

    static void PlayUntil(Func<bool> done)
    {
        // At most 300 frames, 30 s of frame time before timeScale; the assert then fails the test
        // if the condition never came true.
        for (int frame = 0; frame < 300 && !done(); frame++) Program.Play("");
        Assert.True(done());
    }

    // Plays until a new pair stands in the input window.
    static (Bubble upper, BubbleLower lower) Pair()
    {
        BubbleLower lower = null;
        PlayUntil(() => (lower = All<BubbleLower>().FirstOrDefault(b => b.isAccessible && b.type == "hidden")) != null);
        // Single throws unless exactly one upper bubble is in the window at that frame.
        return (All<Bubble>().Single(b => b.isAccessible), lower);
    }

    // Answers the next pair with the complement, or with a wrong letter: the upper base itself.
    static (Bubble upper, BubbleLower lower) Answer(bool right)
    {
        var pair = Pair();
        // Complement maps no base to itself, so pressing the upper base is always a wrong answer.
        Program.Play(right ? Complement[pair.upper.type] : pair.upper.type);
        return pair;
    }

    [Fact]
    public void Menu_buttons_load_the_levels_and_quit()
    {
        Program.Start();
        Assert.Equal("menu", Object.FindObjectOfType<LevelManager>().getScene());
        Program.Play("Tutorial");
        Assert.Equal("Tutorial", Object.FindObjectOfType<LevelManager>().getScene());
        Program.Start();
        Program.Play("SampleScene");
        Assert.Equal("SampleScene", Scene);
        Program.Start();
        Program.Play("quit");
        Assert.True(Player.HasQuit);
    }

    [Fact]
    public void One_music_object_lives_through_scene_loads()
    {
        Program.Start();
        var music = Object.FindObjectOfType<AudioManager>();
        Program.Play("SampleScene");
        Assert.Same(music, Assert.Single(All<AudioManager>()));
    }

    [Fact]
    public void Spawners_send_bubbles_right_and_drop_those_out_of_view()
    {
        var spawner = Begin("Tutorial").upperSpawner;
        var first = Assert.Single(All<Bubble>());
        Assert.Equal(spawner.transform.position, first.transform.position);
        Assert.Equal(new Vector2(spawner.bubbleSpeed, 0), first.GetComponent<Rigidbody2D>().velocity);
        PlayUntil(() => All<Bubble>().Length == 2);
        // With spawnDistance 6, the first bubble has moved 6 to 7 units from xpos -10 when the
        // second appears.
        Assert.InRange(first.transform.position.x - spawner.xpos, spawner.spawnDistance, spawner.spawnDistance + 1);
        PlayUntil(() => !All<Bubble>().Contains(first));
        // The bubble leaves the scene only after passing the view's right edge at 80/9, about
        // 8.89.
        Assert.True(first.transform.position.x > 8.8f);
    }

    [Fact]
    public void Upper_bubble_shows_its_base_and_pairs_with_the_complement()
    {
        var manager = Begin("SampleScene");
        var bases = new HashSet<string>();
        while (bases.Count < 4 && manager.currentScore < 60)
        {
            var (upper, _) = Pair();
            Assert.Equal(upper.type, Sprite(upper));
            Assert.Equal(upper.type, manager.upperType);
            Program.Play(Complement[upper.type]);
            Assert.Equal(upper.type + " paired", Sprite(upper));
            bases.Add(upper.type);
        }
        Assert.Equal(4, bases.Count);
    }

    [Fact]
    public void Lower_bubble_scores_right_letters_and_costs_a_level_for_wrong_or_missed_ones()
    {
        var manager = Begin("SampleScene");
        var (upper, lower) = Answer(true);
        Assert.Equal(Complement[upper.type] + " right", Sprite(lower));
        Assert.Equal(Complement[upper.type] + " right", lower.audioSource.clip.name);
        // One right answer gives score 1 at level 1; the score text shows ten points per answer,
        // as three give "Score: 0030".
        Assert.Equal((1, 1), (manager.currentScore, manager.currentLevel));

        (upper, lower) = Answer(false);
        Assert.Equal(upper.type + " wrong", Sprite(lower));
        Assert.Equal(upper.type + " wrong", lower.audioSource.clip.name);
        Assert.Equal(0, manager.currentLevel);

        // A new run, since the wrong answer above left the level at 0.
        manager = Begin("SampleScene");
        (_, lower) = Pair();
        // No key is pressed, so the pair's lower bubble passes the window's end at 1.5 unanswered.
        PlayUntil(() => lower.transform.position.x > 1.5f);
        Assert.Equal("failed", Sprite(lower));
        Assert.Equal("failed", lower.audioSource.clip.name);
        Assert.Equal(0, manager.currentLevel);
    }

    [Fact]
    public void Every_third_right_answer_raises_level_and_speed_and_level_zero_ends_the_game()
    {
        var manager = Begin("SampleScene");
        Assert.Equal(1.25f, Time.timeScale);
        for (int i = 0; i < 3; i++) Answer(true);
        Assert.Equal("Score: 0030", manager.scoreText.text);
        // Speed grows 0.5 per level from 1.25: level 2 gives 1.75, and level 4 gives 2.5 in
        // Level_and_speed_stop_at_four.
        Assert.Equal((2, 1.75f), (manager.currentLevel, Time.timeScale));

        Answer(false);
        Assert.Equal(1, manager.currentLevel);
        Assert.Equal(1.75f, Time.timeScale);
        Answer(false);
        // At level 0 time slows to 0.1 while the scene stays; GameOver follows only after more
        // frames.
        Assert.Equal(0.1f, Time.timeScale);
        Assert.Equal("SampleScene", Scene);
        PlayUntil(() => Scene == "GameOver");
        Program.Play("SampleScene");
        Assert.Equal("SampleScene", Scene);
    }

    [Fact]
    public void Level_and_speed_stop_at_four()
    {
        var manager = Begin("SampleScene");
        // Fifteen points at three per level would pass level 6 from level 1, but the level stops
        // at 4.
        for (int i = 0; i < 15; i++) manager.AddToScore();
        Assert.Equal((4, 2.5f), (manager.currentLevel, Time.timeScale));
    }

    [Fact]
    public void Scenery_shows_one_human_and_two_lights_for_each_level()
    {
        var manager = Begin("SampleScene");
        for (int level = 1; level <= 4; level++)
        {
            // Level n shows Human n with Light 2n-1 and Light 2n, so level 3 shows Human 3 Light 5
            // Light 6.
            Assert.Contains($" | Human {level} Light {2 * level - 1} Light {2 * level} | ", Program.Play(""));
            for (int i = 0; i < 3; i++) manager.AddToScore();
        }
    }

    [Fact]
    public void Tutorial_scores_only_warns_on_mistakes_and_returns_to_the_menu_after_ten()
    {
        var manager = Begin("Tutorial");
        Answer(false);
        Assert.Equal(1, manager.currentLevel);
        for (int i = 0; i < 10; i++)
        {
            Assert.Equal("Tutorial", Scene);
            Answer(true);
        }
        Assert.Equal("Score: 0100", manager.scoreText.text);
        Assert.Equal("menu", Scene);
    }
}

/*
 * Plays the example through Program.Run from a script of newline-separated commands and checks the
 * console text it writes: audio, analytics, ads, scene changes and the lines that show prints for
 * objects. Play points Console at a new StringWriter for each run, so a run reads back only its
 * own output. Count tallies literal occurrences, and Shown pulls the numbers from one object's
 * printed line, where a digit in the name itself would come first. Config.sharedConfig is replaced
 * before every test, because xUnit builds a new instance per test, while config changes made
 * during a run last until then.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using JigsawPro;
using Xunit;

/// <summary>Each job as a user plays it: commands into the example, its output read back.</summary>
public class SceneTests
{
    public SceneTests()
    {
        // English labels are the default that the label test relies on. Fields an earlier test
        // set, such as NLevelsInTheme, go back to what a new Config holds.
        Config.sharedConfig = new Config { isChinese = false };
    }

    static string Play(string commands)
    {
        var output = new StringWriter();
        // Set before the run so that everything Program.Run prints lands in this writer; it stays
        // installed after Play returns, until the next Play replaces it.
        Console.SetOut(output);
        Program.Run(new StringReader(commands));
        return output.ToString();
    }

    /// <summary>
    /// Regex.Escape makes the parentheses in names such as Egg(Clone) literal; matches don't
    /// overlap, so the count is of separate occurrences.
    /// </summary>
    static int Count(string output, string text) => Regex.Matches(output, Regex.Escape(text)).Count;

    // The numbers on the nth line that shows the object: position, scale, rotation.
    static float[] Shown(string output, string name, int nth) =>
        Regex.Matches(Regex.Matches(output, "^" + Regex.Escape(name) + " .*$", RegexOptions.Multiline)[nth].Value, @"-?\d+(\.\d+)?").Select(m => float.Parse(m.Value)).ToArray();

    [Fact]
    public void HappyChickLaysAnEggAndTheChickHopsOverIt()
    {
        // The first click lays an egg where it lands. After the second click the count and best
        // both read 2, and loading the scene again restarts the count.
        string output = Play("scene HappyChick\nclick 500 400\nwait 2\nshow\nclick 700 300\nwait 0.1\nshow count\nscene HappyChick\nshow\n");
        Assert.Contains("Egg(Clone) (500, 400, 1)", output);
        Assert.Contains("chick (650, 420, 0)", output);
        Assert.Contains("audio: fong", output);
        Assert.Contains("audio: crow2", output);
        Assert.Contains("count (200, 1000, 0) scale (1, 1, 1) rot (0, 0, 0) text \"2\"", output);
        Assert.Contains("best (1700, 1000, 0) scale (1, 1, 1) rot (0, 0, 0) text \"2\"", output);
        // The last show, after the reload, prints count "0" with best still "2", and back and mark
        // are its final lines.
        Assert.EndsWith("text \"0\"\nbest (1700, 1000, 0) scale (1, 1, 1) rot (0, 0, 0) text \"2\"\nback (80, 1000, 0) scale (1, 1, 1) rot (0, 0, 0)\nmark (0, 0, 0) scale (1, 1, 1) rot (0, 0, 0)\n", output);
    }

    [Fact]
    public void TheEggCracksShowsItsLegsAndLeavesCheeping()
    {
        // EggBreak, ShowLeg and Move are called by name on the clone; show then samples the egg at
        // 9.5 s and at 10 s.
        string output = Play("scene HappyChick\nclick 500 400\ncall Egg(Clone) EggBreak\ncall Egg(Clone) ShowLeg\ncall Egg(Clone) Move\nwait 9.5\nshow Egg(Clone)\nwait 0.5\nshow Egg(Clone)\n");
        Assert.Contains("audio: crack", output);
        Assert.DoesNotContain("hidden", output);
        // At 96 a second from 500 the egg passes "mark" at 0 after about 5.2 s: cheeps at 0, 2 and 4 s.
        Assert.Equal(3, Count(output, "audio: cheep"));
        // This is the x of the first printed egg line: at 96 a second for 9.5 s from 500, the egg
        // is at 500 - 912 = -412, inside -420 to -400.
        Assert.InRange(Shown(output, "Egg(Clone)", 0)[0], -420, -400);
        // The show at 10 s prints no egg line, yet nothing was printed as hidden.
        Assert.Equal(1, Count(output, "Egg(Clone) ("));
    }

    [Fact]
    public void BackReturnsToTheMenuOnceAndKeepsMutedMusicOff()
    {
        // 80, 1000 is where the first test shows back. Clicking it and then pressing Escape must
        // leave the page only once. The later click at 500, 400, which lays an egg during play,
        // makes no fong sound.
        string output = Play("config Channel xiaomi\nscene HappyChick\nmute\nclick 80 1000\nkey Escape\nwait 1\nclick 500 400\n");
        Assert.Contains("ads: CloseBanner", output);
        Assert.Equal(1, Count(output, "umeng: PageEnd GameHappyChick"));
        // The music plays once, at start.
        Assert.Equal(1, Count(output, "audio: music"));
        Assert.DoesNotContain("audio: fong", output);
        // Unlike the xylophone test, where leaving unmuted plays music before the menu loads, the
        // muted run ends on the scene line alone.
        Assert.EndsWith("scene: menu\n", output);
    }

    [Fact]
    public void TheXylophonePlaysTappedAndSlidKeys()
    {
        // The keys sit 230 apart, at 155, 385, 615 and 845. The clicks hit xylophone1 once and
        // xylophone2 twice. A touch at 615, held 0.5 s and slid to 845, plays xylophone3 and then
        // xylophone4 before release.
        string output = Play("scene Xylophone\nclick 155 540\nclick 385 540\nclick 385 540\nshow xylophone1\ntouch 615 540\nwait 0.5\ntouch 845 540\nrelease\nshow xylophone3\nkey Escape\n");
        Assert.Equal(1, Count(output, "audio: xylophone1"));
        Assert.Equal(2, Count(output, "audio: xylophone2"));
        Assert.Equal(1, Count(output, "audio: xylophone3"));
        Assert.Equal(1, Count(output, "audio: xylophone4"));
        // After the taps and the slide, the keys' animators are back at Idle.
        Assert.Contains("xylophone1 (155, 540, 0) scale (1, 1, 1) rot (0, 0, 0) animator Idle", output);
        Assert.Contains("xylophone3 (615, 540, 0) scale (1, 1, 1) rot (0, 0, 0) animator Idle", output);
        // Escape plays the button sound, reports leaving, restarts the music and loads Menu, in
        // that order.
        Assert.EndsWith("audio: button\numeng: PageEnd GameXylophone\naudio: music\nscene: Menu\n", output);
    }

    [Fact]
    public void OnlyTheXylophoneIsRelaidOnASixteenByTenScreen()
    {
        // At 1280 by 800 (1.6 to 1) the xylophone page is laid out again, while the drum page
        // keeps its places and scale.
        string output = Play("screen 1280 800\nscene Xylophone\nshow Image\nshow xylophone1\nshow xylophone2\nscene Drum\nshow drum1\nkey Escape\n");
        Assert.Contains("Image (910, 540, 0) scale (0.98, 0.97, 0.97)", output);
        // Compared with the previous test, which has no screen command, the keys move from 155 to
        // 100 and from 385 to 325. Their spacing narrows from 230 to 225, and they shrink to 0.97.
        Assert.Contains("xylophone1 (100, 540, 0) scale (0.97, 0.97, 0.97)", output);
        Assert.Contains("xylophone2 (325, 540, 0) scale (0.97, 0.97, 0.97)", output);
        Assert.Contains("drum1 (360, 540, 0) scale (1, 1, 1)", output);
        Assert.Contains("umeng: PageEnd GameDrum", output);
    }

    [Fact]
    public void TheSongListNumbersCutsAndLaysOutEverySong()
    {
        // The list is shown at the starting screen; the page is then loaded again at 2160 by 1080
        // to see where close goes.
        string output = Play("scene SongSelect\nshow SongList\nscreen 2160 1080\nscene SongSelect\nshow close\n");
        // Each of the twenty songs gets one item line indented by two spaces.
        Assert.Equal(20, Count(output, "  songItem"));
        // A label is the song's position counted from 1, a dot and its name. Song 13's
        // eight-character name is cut to its first four characters plus "...", while song 8's
        // five-character name shows whole.
        Assert.Contains("text \"2.两只老虎\"", output);
        Assert.Contains("songItem铃儿响叮当 (3, 290, 0)", output);
        Assert.Contains("text \"8.铃儿响叮当\"", output);
        // Items 8 and 13 share x 3, and items 13 and 20 share y -280, so these checks pin down
        // both a column and a row.
        Assert.Contains("songItem洋娃娃和小熊跳舞 (3, -280, 0)", output);
        Assert.Contains("text \"13.洋娃娃和...\"", output);
        Assert.Contains("songItem苹果歌 (556, -280, 0)", output);
        // close sits at x 800 on the first screen and at x 975 on the 2160 by 1080 one.
        Assert.Contains("close (800, 455, 1)", output);
        Assert.Contains("close (975, 455, 1)", output);
    }

    [Fact]
    public void ASoundBoardPlaysItsButtonsInTheChosenLanguage()
    {
        // The script opens board 4, shows it at 0.4 s and again 2 s later, and switches to
        // language mode 1. It then taps s4 and leaves, reopens as board 0, taps s1 and leaves
        // muted.
        string output = Play("scene SoundsMenu\ncall SoundButtons GoSoundGame 4\nwait 0.4\nshow SoundsGame\nwait 2\nshow SoundMode4\nshow background\ncall SoundButtons SetLanguareMode 1\nshow English\nshow Chinese\n" +
            "call SoundButtons PlayClip s4\nshow Note(Clone)\nwait 1.1\nshow Note(Clone)\ncall SoundButtons GoSoundsMenu\ncall SoundButtons GoSoundGame 0\nwait 1\ncall SoundButtons PlayClip s1\nmute\ncall SoundButtons GoMenu\n");
        Assert.DoesNotContain("SoundsGame (", output.Split("scene: SoundsGame")[0]);
        Assert.Contains("    s4 (1095, 790, 0) scale (1, 1, 1)", output);
        Assert.Contains("image background4", output);
        // Language mode 1 dims the English button to 0.5 grey and leaves Chinese white; the clip
        // then comes from the CH folder.
        Assert.Contains("English (1660, 990, 0) scale (1, 1, 1) rot (0, 0, 0) image none color (0.5, 0.5, 0.5, 1)", output);
        Assert.Contains("Chinese (1780, 990, 0) scale (1, 1, 1) rot (0, 0, 0) image none color (1, 1, 1, 1)", output);
        Assert.Contains("audio: Sounds/SoundMode4/CH/s4", output);
        // Across two shows there is only one note line at s4's place: the note appears at the
        // button and is no longer there 1.1 s later.
        Assert.Single(Regex.Matches(output, @"^Note\(Clone\) \(1095, 790, 0\)", RegexOptions.Multiline));
        // Board 0 plays from the AnimalMode1 folder, this time in English.
        Assert.Contains("audio: Sounds/AnimalMode1/ENG/s1", output);
        Assert.EndsWith("audio: button\numeng: PageEnd GameSounds\nscene: menu\n", output);
    }

    [Fact]
    public void WideScreensRelayTheSoundBoards()
    {
        // At 2400 by 1080 the boards shrink to 0.9 and their twelve buttons to 0.95, with the
        // buttons' y at 532.8. At 2160 by 1080, below, the boards take 0.95 and the buttons stay
        // at 1, at y 532.4.
        string wide = Play("screen 2400 1080\nscene SoundsGame\nshow Boards\nshow Back\n");
        Assert.Contains("Boards (960, 540, 0) scale (0.9, 0.9, 0.9)", wide);
        Assert.Equal(12, Count(wide, "    buttons (960, 532.8, 0) scale (0.95, 0.95, 0.95)"));
        Assert.Contains("Back (110, 990, 0) scale (0.9, 0.9, 0.9)", wide);
        string wider = Play("screen 2160 1080\nscene SoundsGame\nshow Boards\n");
        Assert.Contains("Boards (960, 540, 0) scale (0.95, 0.95, 0.95)", wider);
        Assert.Equal(12, Count(wider, "    buttons (960, 532.4, 0) scale (1, 1, 1)"));
    }

    [Fact]
    public void AThemeOpensItsLevelsAndBackGoesToTheMenu()
    {
        // The script picks theme 2, shows the page at 0.4 s and waits for the switch. It then
        // reloads the theme page in Classic mode and goes back.
        string output = Play("screen 2160 1080\nscene ThemeSelect\nshow block1\ncall ThemeSelect GoLevelSelect 2\nwait 0.4\nshow ThemeSelect\nwait 0.2\nconfig GameMode Classic\nscene ThemeSelect\ncall ThemeSelect GoBack\nwait 0.6\n");
        Assert.Contains("block1 (500, 540, 0) scale (0.9, 0.9, 0.9)", output);
        // The page object is printed at the origin right after the button sound, with nothing in
        // between.
        Assert.Contains("audio: button\nThemeSelect (0, 0, 0)", output);
        Assert.Contains("scene: LevelSelect", output);
        // Config outlives Play, so the chosen theme can be read here.
        Assert.Equal(2, Config.sharedConfig.CurrentTheme);
        // Leaving in Classic mode reports the page as GameClassic before the menu loads.
        Assert.EndsWith("umeng: PageEnd GameClassic\nscene: Menu\n", output);
    }

    [Fact]
    public void ALevelOpensTheGamePageAndBackTheThemes()
    {
        // Each call is made on a freshly loaded LevelSelect: GoGamePage 3 stores the level and
        // opens GamePage, and GoBack opens ThemeSelect.
        string output = Play("scene LevelSelect\ncall LevelSelect GoGamePage 3\nscene LevelSelect\ncall LevelSelect GoBack\n");
        Assert.Equal(3, Config.sharedConfig.CurrentLevel);
        Assert.EndsWith("scene: GamePage\nscene: LevelSelect\nscene: ThemeSelect\n", output);
    }

    [Fact]
    public void VictoryShowsThePictureCelebratesAndOpensTheNextLevel()
    {
        // Theme 2, level 3 is set before Victory loads. The page is sampled at 0.4 s, 7.4 s and
        // 10.4 s, and the next level is then started.
        string output = Play("config CurrentTheme 2\nconfig CurrentLevel 3\nscene Victory\nshow picture\nwait 0.4\nshow Canvas\nwait 7\nshow Canvas\nwait 3\nshow nextLevel\ncall Vectory GoNextLevel\n");
        // The picture's image name carries the theme and level, 2 and 3.
        Assert.Contains("picture (960, 540, 0) scale (1, 1, 1) rot (0, 0, 0) image ColorBlock-2-3", output);
        // before is the text ahead of the first nextLevel line. after is the text past the second
        // nextLevelTarget, where the 21 celebration objects are counted at one indent level.
        string before = output.Split("nextLevel (")[0], after = output.Split("nextLevelTarget")[2];
        Assert.DoesNotContain("(Clone)", before);
        Assert.Equal(21, Regex.Matches(after, @"^  (HotBallon|bubble\(Clone\)|redrocket|bluerocket|purplerocket)", RegexOptions.Multiline).Count);
        Assert.Contains("nextLevel (1660, 140, 0)", output);
        Assert.EndsWith("audio: button\numeng: StartLevel picture024\nscene: GamePage\n", output);
    }

    [Fact]
    public void CakeVictoryUsesTheCakeBackgroundAndWrapsTheLevel()
    {
        Config.sharedConfig.NLevelsInTheme = 2;
        string output = Play("config GameMode CakeMode\nconfig CurrentLevel 2\nscene Victory\nshow Canvas\ncall Vectory GoNextLevel\nscene Victory\nshow background\nwait 7\n");
        Assert.Contains("bg (960, 540, 0) scale (1, 1, 1) rot (0, 0, 0) inactive", output);
        Assert.Contains("shine (960, 540, 0) scale (1, 1, 1) rot (0, 0, 0) inactive", output);
        // In cake mode the background image follows the level, cakeBg2 for level 2, and bg and
        // shine are left inactive.
        Assert.Contains("background (960, 540, 0) scale (1, 1, 1) rot (0, 0, 0) image cakeBg2 color (1, 1, 1, 1)\n", output);
        // With two levels in the theme, GoNextLevel from level 2 wraps: it reports picture011,
        // opens CakePage, and the reloaded Victory shows cakeBg1.
        Assert.Contains("umeng: StartLevel picture011\nscene: CakePage", output);
        Assert.Contains("image cakeBg1", output);
        Assert.DoesNotContain("error", output);
    }

    [Fact]
    public void LabelsShowEnglishUnlessTheDeviceIsChinese()
    {
        // The constructor's isChinese false gives English; the second run switches it by command,
        // and each run loads the scene again.
        Assert.Contains("text \"Choose a theme\"", Play("scene ThemeSelect\nshow title\n"));
        Assert.Contains("text \"选择主题\"", Play("config isChinese true\nscene ThemeSelect\nshow title\n"));
    }

    [Fact]
    public void SelectingAThicknessDimsItToHalfAlpha()
    {
        string output = Play("scene Drawing\ncall thickness2 EnableSelection\nshow thickness2\ncall thickness2 DisableSelection\nshow thickness2\n");
        // Selecting keeps the colour and sets alpha to 0.5; deselecting restores alpha 1.
        Assert.Contains("thickness2 (100, 400, 0) scale (1, 1, 1) rot (0, 0, 0) image none color (0.2, 0.4, 0.8, 0.5)\nthickness2 (100, 400, 0) scale (1, 1, 1) rot (0, 0, 0) image none color (0.2, 0.4, 0.8, 1)", output);
    }

    [Fact]
    public void TheITweenSamplesSlideTiltAndOpenTheSite()
    {
        // The samples are read at 1.1, 1.4, 2.1 and 2.4 s; then the page's GUI is listed and its
        // site button pressed.
        string output = Play("scene Samples\nwait 1.1\nshow MoveSample\nwait 0.3\nshow RotateSample\nwait 0.7\nshow MoveSample\nwait 0.3\nshow RotateSample\nshow\ngui http://itween.pixelplacement.com\n");
        Assert.InRange(Shown(output, "MoveSample", 0)[0], 1.9, 2);
        // Index 6 is the rotation's x, which follows three position numbers and three scale
        // numbers.
        Assert.InRange(Shown(output, "RotateSample", 0)[6], 85, 90);
        // By 2.1 s the move sample is back near x 0, and by 2.4 s the rotation is back near 0.
        Assert.InRange(Shown(output, "MoveSample", 1)[0], 0, 0.1);
        Assert.InRange(Shown(output, "RotateSample", 1)[6], 0, 5);
        Assert.Contains("  button: http://itween.pixelplacement.com", output);
        Assert.Contains("\n  label: iTween works with C#", output);
        // Pressing the listed button prints its url as the last line.
        Assert.EndsWith("url: http://itween.pixelplacement.com\n", output);
    }
}

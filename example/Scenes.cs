/*
 * Creates the objects the game's scripts expect in their scenes. Boot runs before any frame: it
 * makes the Main object with its audio sources, button clip and LevelManager albums, and registers
 * the Egg and Note prefabs through Resources.Add. Build is installed as Host.BuildScene and runs
 * at the end of the frame that loads a scene, so the scripts it wires up Start in the next frame
 * with their fields already set. Positions are laid out in pixels of the default 1920 by 1080
 * screen, which the stub camera maps to the same world points.
 */
using System.Linq;
using JigsawPro;
using TeldaVel.DrawingAndColoring.Logic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene as its scene file would: the objects, their components, the fields set in the
/// inspector, the prefabs in Resources and blank sprites for the art. The scripts do the rest.
/// </summary>
public static class Scenes
{
    public static AudioSource music;

    /// <summary>The object that outlives scene loads, and the prefabs in Resources.</summary>
    public static void Boot()
    {
        // Main survives scene loads once its behaviours' Start calls DontDestroyOnLoad, which
        // happens in the first frame, before any load queued for that frame's end.
        var main = Make("Main");
        var sources = main.AddComponent<AudioSources>();
        music = sources.music = main.AddComponent<AudioSource>();
        music.clip = new AudioClip { name = "music" };
        // The stub source plays its clip in Start, printing "audio: music" in the first frame
        // unless it is muted before then.
        music.playOnAwake = true;
        sources.soundEffects = main.AddComponent<AudioSource>();
        main.AddComponent<AudioClips>().buttonClip = new AudioClip { name = "button" };
        var levels = main.AddComponent<LevelManager>();
        // Read once here, before any command runs, so with the default Config each album holds 12
        // levels.
        int n = Config.sharedConfig.NLevelsInTheme;
        // Four themes of n levels each; sprites are named by mode, theme and level, counting from
        // 1, e.g. "ColorBlock-2-5".
        levels.ColorBlockAlbums = Enumerable.Range(1, 4).Select(t => new CBAlbum
        {
            Levels = Enumerable.Range(1, n).Select(l => new CBLevel { Pic = Blank("ColorBlock-" + t + "-" + l) }).ToArray()
        }).ToArray();
        levels.ClassicAlbums = Enumerable.Range(1, 4).Select(t => new ClassicAlbum
        {
            Levels = Enumerable.Range(1, n).Select(l => new ClassicLevel { Pic = Blank("Classic-" + t + "-" + l) }).ToArray()
        }).ToArray();

        // The egg is a root with ChickMove and an Animator, a 128 by 160 shell and two leg
        // renderers that start disabled.
        var egg = Make("Egg");
        egg.AddComponent<ChickMove>();
        egg.AddComponent<Animator>();
        var shell = Make("shell", egg.transform);
        shell.AddComponent<SpriteRenderer>().sprite = Blank("egg", 128, 160);
        foreach (var leg in new[] { "leftLeg", "rightLeg" })
        {
            var renderer = Make(leg, shell.transform).AddComponent<SpriteRenderer>();
            renderer.sprite = Blank(leg);
            renderer.enabled = false;
        }
        // Resources.Add takes the prefab out of the scene, so its behaviours never Start; the stub
        // matches paths case-sensitively, so loads must use "Prefabs/Egg" and "prefabs/Note"
        // exactly.
        Resources.Add("Prefabs/Egg", egg);

        var note = Make("Note", null, 0, 0, typeof(RectTransform));
        note.AddComponent<NotaEffect>();
        Make("image", note.transform).AddComponent<Image>();
        Resources.Add("prefabs/Note", note);
    }

    /// <summary>Builds the named scene; a scene the project has no file for stays empty.</summary>
    public static void Build(string scene)
    {
        switch (scene)
        {
            case "HappyChick":
                Make("Main Camera").AddComponent<Camera>();
                var chick = Make("chick", null, 960, 300);
                chick.AddComponent<Animator>();
                var game = Make("ChickGame").AddComponent<ChickGame>();
                game.ChickObj = chick;
                game.countText = Make("count", null, 200, 1000).AddComponent<Text>();
                game.BestCount = Make("best", null, 1700, 1000).AddComponent<Text>();
                // The back collider is 120 by 120 around (80, 1000), so a click within 60 pixels
                // of that point on both axes hits it.
                Box(Make("back", null, 80, 1000), 120, 120);
                Make("mark", null, 0, 0);
                break;
            case "Xylophone":
            case "Drum":
                Make("Main Camera").AddComponent<Camera>();
                Make("Image", null, 960, 540);
                var instrument = Make("Instrument").AddComponent<SimpleInstrument>();
                bool xylophone = scene == "Xylophone";
                // Xylophone keys are 200 by 600 boxes at x = 230i - 75 (155 to 1765); drums are
                // 300 by 300 boxes at x = 400i - 40 (360 to 1560); all sit at y 540.
                instrument.keys = Enumerable.Range(1, xylophone ? 8 : 4).Select(i =>
                {
                    var key = xylophone ? Box(Make("xylophone" + i, null, 230 * i - 75, 540), 200, 600) : Box(Make("drum" + i, null, 400 * i - 40, 540), 300, 300);
                    key.AddComponent<Animator>();
                    // Each key's clip takes the key's name, so a played key prints e.g. "audio:
                    // drum2".
                    key.AddComponent<AudioSource>().clip = new AudioClip { name = key.name };
                    return key;
                }).ToArray();
                break;
            case "SongSelect":
                var list = Make("SongList");
                var item = Make("songItem", list.transform, -550, 290);
                Make("label", item.transform).AddComponent<Text>().text = "1.小星星";
                var panel = Make("SongSelectPanel").AddComponent<SongSelectPanel>();
                panel.SongItem = item;
                panel.songPanelClose = Make("close", list.transform).transform;
                break;
            case "SoundsMenu":
                Make("SoundButtons").AddComponent<SoundButtonEvent>();
                break;
            case "SoundsGame":
                // Children made under this RectTransform get one too, and their local positions
                // are offsets from the screen centre.
                var canvas = Make("Canvas", null, 960, 540, typeof(RectTransform));
                var play = Make("SoundsGame", canvas.transform).AddComponent<SoundsGamePlay>();
                play.background = Make("background", canvas.transform).AddComponent<Image>();
                var boards = Make("Boards", canvas.transform);
                boards.AddComponent<SoundsAspect>();
                // Boards 0 and 1 are AnimalMode1 and AnimalMode2, and boards 2 to 11 are
                // SoundMode2 to SoundMode11, in the order of play.objects.
                play.objects = Enumerable.Range(0, 12).Select(b =>
                {
                    var board = Make(b < 2 ? "AnimalMode" + (b + 1) : "SoundMode" + b, boards.transform);
                    var buttons = Make("buttons", board.transform);
                    buttons.AddComponent<SoundMode>().gameMode = board.name;
                    // The buttons start inactive, so their SoundMode neither Starts nor updates
                    // until it is activated.
                    buttons.SetActive(false);
                    for (int s = 0; s < 18; s++)
                        Make("s" + (s + 1), buttons.transform, 270 * (s % 6) - 675, 250 - 220 * (s / 6)).transform.localScale = Vector3.zero;
                    return board;
                }).ToArray();
                play.backgrounds = Enumerable.Range(0, 12).Select(b => Blank("background" + b)).ToArray();
                play.notas = Enumerable.Range(0, 9).Select(b => Blank("note" + b)).ToArray();
                play.EngObj = Make("English", canvas.transform, 700, 450);
                play.ChObj = Make("Chinese", canvas.transform, 820, 450);
                foreach (var language in new[] { play.EngObj, play.ChObj })
                {
                    language.AddComponent<Image>();
                    language.SetActive(false);
                }
                Make("Back", canvas.transform, -850, 450);
                Make("BackMenu", canvas.transform, -720, 450);
                Make("SoundButtons").AddComponent<SoundButtonEvent>();
                break;
            case "ThemeSelect":
                Make("ThemeSelect").AddComponent<ThemeSelect>();
                Make("block1", null, 500, 540);
                Make("jigsaw1", null, 500, 540);
                var title = Make("title", null, 960, 1000);
                title.AddComponent<Text>().text = "选择主题";
                title.AddComponent<TextEn>().content_en = "Choose a theme";
                break;
            case "LevelSelect":
                Make("LevelSelect").AddComponent<SelectLevel>();
                break;
            case "Victory":
                var ui = Make("Canvas", null, 960, 540, typeof(RectTransform));
                Make("bg", ui.transform);
                Make("shine", ui.transform);
                Make("background", ui.transform).AddComponent<Image>().enabled = false;
                var victory = Make("Vectory", ui.transform).AddComponent<Vectory>();
                victory.image = Make("picture", ui.transform).AddComponent<Image>();
                // These are local to the centred canvas, so nextLevel is at world (2160, 140) and
                // its target at (1660, 140).
                victory.nextLevel = Make("nextLevel", ui.transform, 1200, -400);
                victory.tf = Make("nextLevelTarget", ui.transform, 700, -400).transform;
                victory.cakeBg1 = Blank("cakeBg1");
                victory.cakeBg2 = Blank("cakeBg2");
                var effect = Make("SuccessEfect").AddComponent<SuccessEfect>();
                effect.Canvas = ui;
                // Each prefab is an Image object with a blank sprite of its own name, taken out of
                // the scene by Host.Asset.
                effect.ballonPrefb = Prefab("ballonRed");
                effect.blueBallonPrefb = Prefab("ballonBlue");
                effect.purpleBallonPrefb = Prefab("ballonPurple");
                effect.BubblePrefb = Prefab("bubble");
                effect.redRocketPrefb = Prefab("rocketRed");
                effect.blueRocketPrefb = Prefab("rocketBlue");
                effect.purpleRocketPrefb = Prefab("rocketPurple");
                effect.bubbles = Enumerable.Range(1, 4).Select(b => Blank("bubble" + b)).ToArray();
                break;
            case "Drawing":
                for (int i = 1; i <= 3; i++)
                {
                    var entry = Make("thickness" + i, null, 100, 200 * i);
                    entry.AddComponent<Image>().color = new Color(0.2f, 0.4f, 0.8f);
                    // The entries sit at y 200, 400 and 600 with values 0.025, 0.1 and 0.225,
                    // growing with the square of i.
                    entry.AddComponent<ThicknessSize>().value = 0.025f * i * i;
                }
                break;
            case "Samples":
                Make("MoveSample").AddComponent<MoveSample>();
                Make("RotateSample", null, 0, 3).AddComponent<RotateSample>();
                Make("SampleInfo").AddComponent<SampleInfo>();
                break;
        }
    }

    // UI objects under a RectTransform get one too.
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, System.Type transform = null)
    {
        // An explicit transform type wins; otherwise the object gets a RectTransform only if its
        // parent has one.
        var go = new GameObject(name, transform ?? (parent is RectTransform ? typeof(RectTransform) : typeof(Transform)));
        // The parent is set without keeping the world position, so x and y are local to the
        // parent; z is always 0.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Box(GameObject go, float width, float height)
    {
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return go;
    }

    static GameObject Prefab(string name)
    {
        var prefab = Make(name, null, 0, 0, typeof(RectTransform));
        prefab.AddComponent<Image>().sprite = Blank(name);
        Host.Asset(prefab);
        return prefab;
    }

    static Sprite Blank(string name, int width = 256, int height = 256) => new Sprite(name, width, height);
}

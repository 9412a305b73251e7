/*
 * Builds the game scene with a build type and a filled profile, opens the map scene over it, and
 * checks level buttons, medals, road dots, counters, view switching, bubbles and scene loading as
 * frames run. Open resets the engine and makes the game scene before the caller fills the profile,
 * so the map reads that profile on its first frame. Destroying map.Root and calling Reopen gives a
 * fresh map over the same game and profile, which is how the tests check what the map remembers.
 * An ItemsPanel subclass and direct PlayerProfile calls are checked too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MapTests {
    static MapScene Open(BuildsType builds, Action<PlayerProfile> profile = null) {
        Engine.Reset();
        var game = Scenes.Game(builds);
        profile?.Invoke(game.Profile);
        return Reopen();
    }

    /// <summary>
    /// Activating the root and running one frame lets the map's start-up code run before any
    /// assertion.
    /// </summary>
    static MapScene Reopen() {
        var map = Scenes.Map();
        map.Root.SetActive(true);
        Engine.RunFrame();
        return map;
    }

    /// <summary>
    /// Worked example: Medals(p, 1, 2) gives level 1 a medal of 3 and level 2 a medal of 1, which
    /// the map shows as "gold" and "bronze".
    /// </summary>
    static void Medals(PlayerProfile profile, params int[] levels) {
        foreach (var level in levels) profile.SetLevelStats(level, new LevelStatistics {Medal = level == 1 ? 3 : 1});
    }

    /// <summary>
    /// Only active children count, and these are the road's shown dots.
    /// </summary>
    static int Dots(MapRoad road) =>
        Enumerable.Range(0, road.transform.childCount).Count(i => road.transform.GetChild(i).gameObject.activeSelf);

    /// <summary>
    /// The stub SceneManager sets this name on LoadScene, so it tells which scene a click loaded.
    /// </summary>
    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void MapOpensWithMedalsRoadFingerAndCounter() {
        var map = Open(BuildsType.STANDART, p => Medals(p, 1, 2));
        var c = map.Controller;
        Assert.Equal(new[] {"gold", "bronze", "none", "none"}, map.Standard.Select(b => b.GetComponent<Image>().sprite.name));
        Assert.All(map.Standard, b => Assert.True(b.gameObject.activeSelf));
        // With levels 1 and 2 won the counter reads "2/3", and the bonus counter is hidden in this
        // build.
        Assert.Equal("2/3", c.CompleteSeText.text);
        Assert.False(c.CompleteCeText.gameObject.activeSelf);
        // The road starts with 3 dots and level 4's button at scale 0. After 2.1 s the road shows
        // 7 dots, the button is full size, the finger sits on it and the map has scrolled to -400.
        Assert.Equal(3, Dots(map.RoadSe));
        Assert.Equal(0, map.Standard[3].transform.localScale.x);
        Engine.RunSeconds(2.1f);
        Assert.Equal(7, Dots(map.RoadSe));
        Assert.Equal(1, map.Standard[3].transform.localScale.x);
        Assert.Equal(1, c.Finger.GetComponentInChildren<Image>().color.a);
        Assert.Equal(map.Standard[3].transform.position, c.Finger.transform.position);
        Assert.Equal(new Vector2(-400, 0), c.MoveRect.anchoredPosition);
        Assert.Single(map.Root.GetComponent<AudioSource>().played);

        // On reopening, level 4's button is at scale 1 straight away, so the reveal is not played
        // again.
        UnityEngine.Object.Destroy(map.Root);
        Assert.Equal(1, Reopen().Standard[3].transform.localScale.x);
    }

    [Fact]
    public void CollectorModeOpensBonusLevelsOnceTheStandardOnesAreDone() {
        // In the collector build, with only levels 1 and 2 won, the switch is hidden and the
        // standard view shows.
        var map = Open(BuildsType.COLLECTION, p => Medals(p, 1, 2));
        Assert.False(map.Switch.gameObject.activeSelf);
        Assert.True(map.Controller.IsStandardView);

        UnityEngine.Object.Destroy(map.Root);
        // A medal for level 4 opens the bonus view: the tutor shows and the counter reads "0/2".
        // The switch then flips back to the standard content.
        Medals(GameController.Instance.Profile, 4);
        map = Reopen();
        Assert.True(map.Controller.CollectLevelsTutor.activeSelf);
        Assert.False(map.Controller.IsStandardView);
        Assert.Equal("0/2", map.Controller.CompleteCeText.text);
        Assert.True(map.Controller.CompleteCeText.gameObject.activeSelf);
        map.Switch.onClick.Invoke();
        Assert.True(map.Controller.ContentSE.activeSelf);
        Assert.False(map.Controller.ContentCE.activeSelf);

        // Once the tutor has been shown, the view on reopening follows last_loaded_level: 2 opens
        // the standard view, 51 the bonus one.
        foreach (var (last, standard) in new[] {(2, true), (51, false)}) {
            UnityEngine.Object.Destroy(map.Root);
            GameController.Instance.Profile.SetIntParam("last_loaded_level", last);
            map = Reopen();
            Assert.False(map.Controller.CollectLevelsTutor.activeSelf);
            Assert.Equal(standard, map.Controller.IsStandardView);
        }
    }

    [Fact]
    public void MapCheatsShowEveryLevel() {
        // The cheats build shows every standard and bonus button and the switch, with no medals
        // set.
        var map = Open(BuildsType.MAP_CHEATS);
        Assert.All(map.Standard.Concat(map.Bonus), b => Assert.True(b.gameObject.activeSelf));
        Assert.True(map.Switch.gameObject.activeSelf);
    }

    [Fact]
    public void ClickedLevelIsSavedAndLoadedOrItsCartoonFirst() {
        var map = Open(BuildsType.STANDART, p => Medals(p, 1, 2));
        var profile = GameController.Instance.Profile;
        var scenes = GameController.Instance.GetSceneManager();
        // The fourth button loads Level4 and stores 4 as last_loaded_level.
        map.Standard[3].GetComponent<Button>().onClick.Invoke();
        Assert.Equal("Level4", Scene);
        Assert.Equal(4, profile.GetIntParam("last_loaded_level"));

        // With a cartoon set, the click loads the cartoon first. The game's scene manager keeps
        // level 2 and the after-level cartoon, and the cartoon is marked shown.
        map.Standard[1].CartoonName = "intro";
        map.Standard[1].AfterLevelCartoonName = "outro";
        map.Standard[1].GetComponent<Button>().onClick.Invoke();
        Assert.Equal("intro", Scene);
        Assert.Equal(2, scenes.LevelAfterCartoon);
        Assert.Equal("outro", scenes.AfterLevelCartoonScene);
        Assert.True(profile.IsCartoonShown("intro"));

        // Level 4 is the last standard button opened, so PlayLastAvailableLevel loads it. There is
        // no fifth button, so it still records 4 after level 4 gets a medal.
        map.Controller.PlayLastAvailableLevel();
        Assert.Equal("Level4", Scene);
        Medals(profile, 4);
        UnityEngine.Object.Destroy(map.Root);
        Reopen().Controller.PlayLastAvailableLevel();
        Assert.Equal(4, profile.GetIntParam("last_loaded_level"));
    }

    [Fact]
    public void BubblesShowOnHoverAndCartoonButtonOnceSeen() {
        var map = Open(BuildsType.STANDART, p => Medals(p, 1, 2));
        Assert.False(map.Cartoon.gameObject.activeSelf);
        // Hovering the third button shows the bubble at that button with its level number and
        // minigame. Leaving hides it.
        map.Standard[2].OnPointerEnter(new PointerEventData());
        Assert.True(map.Bubble.activeSelf);
        Assert.Equal("Level 3\nMinigame: icons", map.Bubble.GetComponentInChildren<Text>().text);
        Assert.Equal(map.Standard[2].transform.position, map.Bubble.transform.position);
        map.Standard[2].OnPointerExit(new PointerEventData());
        Assert.False(map.Bubble.activeSelf);

        // The cartoon button stays hidden until "cartoon_intro" is marked shown. Its bubble is
        // MapSceneBubble.Instance, and its click loads that cartoon scene.
        map = Open(BuildsType.STANDART, p => p.SetCartoonShown("cartoon_intro"));
        Assert.True(map.Cartoon.gameObject.activeSelf);
        map.Cartoon.OnPointerEnter(new PointerEventData());
        Assert.Equal("Watch the cartoon again", MapSceneBubble.Instance.GetComponentInChildren<Text>().text);
        map.Cartoon.OnPointerExit(new PointerEventData());
        Assert.False(MapSceneBubble.Instance.gameObject.activeSelf);
        map.Cartoon.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("cartoon_intro", Scene);
    }

    class Panel : ItemsPanel {
        public readonly List<Image> Goods = new List<Image>(), Others = new List<Image>();
        public readonly List<string> Calls = new List<string>();

        /// <summary>
        /// Goods is added first, so it is the group whose items show the tip.
        /// </summary>
        void Awake() {
            AddGroup("Goods", Goods);
            AddGroup("Others", Others);
            PanelAwake();
        }

        /// <summary>
        /// Each hook only records its call, so the test can see which mouse events reach the
        /// subclass and with which index.
        /// </summary>
        internal override void PanelOnEnable() => Calls.Add("enable");
        internal override void PanelOnMouseOver(int index) => Calls.Add("over " + index);
        internal override void PanelOnMouseDown(int index) => Calls.Add("down " + index);
    }

    [Fact]
    public void ItemsPanelTipFollowsTheFirstGroupOnly() {
        Engine.Reset();
        // Two groups of two images at (i, 1) plus a Tip child with a text are built under the
        // root. Activating the root gives the first "enable".
        var root = Scenes.Add(null, "panel", typeof(Panel));
        foreach (var group in new[] {"Goods", "Others"}) {
            var g = Scenes.Add(root.transform, group);
            for (int i = 0; i < 2; i++) Scenes.Add(g.transform, "item" + i, typeof(Image)).transform.position = new Vector3(i, 1);
        }
        var tip = Scenes.Add(root.transform, "Tip");
        Scenes.Add(tip.transform, "text", typeof(Text));
        root.SetActive(true);
        Engine.RunFrame();
        var panel = root.GetComponent<Panel>();
        Assert.False(tip.activeSelf);
        // Goods[1] stands at (1, 1), and the tip moves there.
        panel.OnMouseOverImage(panel.Goods[1]);
        Assert.True(tip.activeSelf);
        Assert.Equal(new Vector3(1, 1), tip.transform.position);
        panel.OnMouseExitImage();
        Assert.False(tip.activeSelf);
        // Pressing Goods[0] records "down 0". Hovering or pressing an item of the second group
        // records nothing and shows no tip.
        panel.OnMouseDownImage(panel.Goods[0]);
        panel.OnMouseOverImage(panel.Others[1]);
        panel.OnMouseDownImage(panel.Others[1]);
        Assert.False(tip.activeSelf);
        // Turning the root off and on again gives the second "enable".
        root.SetActive(false);
        root.SetActive(true);
        Assert.Equal(new[] {"enable", "over 1", "down 0", "enable"}, panel.Calls);
    }

    [Fact]
    public void ProfileKeepsFlagsParamsStatsAndAwards() {
        var profile = new PlayerProfile {BonusLevel = 1};
        // Unknown flags, params and level stats read as false, 0 and a medal of 0.
        Assert.False(profile.HasFlag("seen"));
        profile.SetFlag("seen");
        Assert.True(profile.HasFlag("seen"));
        Assert.Equal(0, profile.GetIntParam("last_loaded_level"));
        profile.SetIntParam("last_loaded_level", 7);
        Assert.Equal(7, profile.GetIntParam("last_loaded_level"));
        Assert.Equal(0, profile.GetLevelStats(9).Medal);
        profile.SetLevelStats(5, new LevelStatistics {Medal = 2, Score = 50});
        profile.SetLevelStats(1, new LevelStatistics {Medal = 3, Score = 70});
        // TotalScore sums all stats, 50 + 70 = 120. GetAllLevelStats lists level 1's 70 before
        // level 5's 50, though level 1 was saved second.
        Assert.Equal(120, profile.TotalScore);
        Assert.Equal(new[] {70, 50}, profile.GetAllLevelStats().Select(s => s.Score));
        profile.AddCollectable(AwardCollectableType.GOLD_X, 2);
        profile.AddCollectable(AwardCollectableType.GOLD_X, 3);
        // AddCollectable adds up, 2 + 3 = 5, while SetCollectable overwrites.
        Assert.Equal(5, profile.GetCollectable(AwardCollectableType.GOLD_X));
        profile.SetCollectable(AwardCollectableType.GOLD_X, 1);
        Assert.Equal(1, profile.GetCollectable(AwardCollectableType.GOLD_X));
        profile.SetAwardCompleted(AwardType.ALL_LEVELS);
        Assert.True(profile.IsAwardCompleted(AwardType.ALL_LEVELS));
        // A pending bonus is reported until ActivateBonus is called.
        Assert.True(profile.HasPendingBonus());
        profile.ActivateBonus(BonusTypes.LYRA);
        Assert.True(profile.IsBonusActive(BonusTypes.LYRA));
        Assert.False(profile.HasPendingBonus());
    }
}

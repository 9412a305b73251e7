// The host's part: builds in code the objects that the engine would load from the game's scenes.
// Each scene is built inactive, so that its fields can be set, and then activated.
using System;
using System.Linq;
using game;
using Interactable;
using UnityEngine;
using UnityEngine.UI;

public class LevelScene {
    public GameObject Root;
    public CLevelController Controller;
    public CUnitController Units;
    public CWaypoints Waypoints;
    public Point[] Points;
    public CWorker Worker;
    public CEnemy Wolf;
    public Boar Boar;
    public InteractableObject Building, Field;
    public CSpawnPoint Spawn;
}

/// <summary>
/// Standard holds levels 1 to 4 in order, so Standard[3] is level 4.
/// </summary>
public class MapScene {
    public GameObject Root;
    public MapSceneController Controller;
    public MapButton[] Standard, Bonus;
    public MapRoad RoadSe;
    public MapCartoonButton Cartoon;
    public GameObject Bubble;
    public Button Switch;
}

public static class Scenes {
    /// <summary>
    /// A RectTransform goes to the constructor so the object gets one in place of a plain
    /// Transform; every other type is added afterwards.
    /// </summary>
    public static GameObject Add(Transform parent, string name, params Type[] types) {
        var go = new GameObject(name, types.Where(t => t == typeof(RectTransform)).ToArray());
        // A parentless object is deactivated before its components are added, so no Awake runs
        // until the caller sets its fields and activates it; children added under it wait with it.
        if (parent == null) go.SetActive(false);
        go.transform.SetParent(parent, false);
        foreach (var type in types.Where(t => t != typeof(RectTransform))) go.AddComponent(type);
        return go;
    }

    public static GameController Game(BuildsType builds = BuildsType.STANDART) {
        var go = Add(null, "GameController", typeof(GameController), typeof(AudioSource));
        // Builds is set while the object is inactive, before Awake creates the services;
        // activation then sets GameController.Instance to this controller.
        go.GetComponent<GameController>().Builds = builds;
        go.SetActive(true);
        return GameController.Instance;
    }

    // Roads: home 0 - 1 - 2 - 3 (building), 2 - 4 - 5 (wolf) - 6 (spawn); apart, 7 (field) - 8 - 9 (boar).
    public static LevelScene Level() {
        var s = new LevelScene();
        s.Root = Add(null, "Level", typeof(CLevelController), typeof(CUnitController), typeof(CWaypoints));
        s.Controller = s.Root.GetComponent<CLevelController>();
        s.Units = s.Root.GetComponent<CUnitController>();
        s.Waypoints = s.Root.GetComponent<CWaypoints>();
        // Pairs of x and y, one per point: point 0 is home at (0,0), point 3 the sawmill's place
        // at (6,0), point 9 the boar's at (2,-6).
        float[] xy = {0, 0, 2, 0, 4, 0, 6, 0, 4, 2, 6, 2, 8, 2, 2, -2, 2, -4, 2, -6};
        s.Points = Enumerable.Range(0, xy.Length / 2).Select(i => new Point {Position = new Vector3(xy[2 * i], xy[2 * i + 1])}).ToArray();
        s.Waypoints.Points.AddRange(s.Points);
        // Pairs of point indexes; Neighbours walks each edge both ways. Points 7 to 9 are joined
        // only to each other, so GetPath from home to the field returns an empty list.
        int[] edges = {0, 1, 1, 2, 2, 3, 2, 4, 4, 5, 5, 6, 7, 8, 8, 9};
        for (int i = 0; i < edges.Length; i += 2) s.Waypoints.Edges.Add(new Edge {Start = edges[i], End = edges[i + 1]});
        s.Units.DoorPoint = s.Points[0];
        var stun = s.Controller.StunInteractablePrefab = Add(s.Root.transform, "stun");
        stun.SetActive(false);
        stun.transform.localPosition = new Vector3(0, 1);

        // These names match what is played: "build" by the sawmill's RequiredWorker, "attack" in
        // FightingState, "awake" and "happy" in their own states.
        s.Worker = Character<CWorker>(s.Root.transform, "worker", s.Points[0], "build", "attack", "stunned", "awake", "happy");
        // IdleState waits these 2 seconds at the idle point before walking home.
        s.Worker.IdleWaitTime = 2;
        s.Building = Interactable(s.Root.transform, "sawmill", s.Points[3]);
        s.Building.RequiredWorkers.Add(new RequiredWorker {WorkerType = E_PEOPLE_TYPE.E_WORKER, Animation = "build"});
        s.Field = Interactable(s.Root.transform, "field", s.Points[7]);
        s.Spawn = Add(s.Root.transform, "spawn", typeof(CSpawnPoint)).GetComponent<CSpawnPoint>();
        // Point 6 ends the branch past the wolf's point 5.
        s.Spawn.RoadPoint = s.Points[6];

        s.Wolf = Character<CEnemy>(s.Root.transform, "wolf", s.Points[5], "attack");
        s.Wolf.Config.Type = EnemyType.WOLF;
        s.Wolf.SpawnPoint = s.Spawn;
        s.Boar = Character<Boar>(s.Root.transform, "boar", s.Points[9], "attack");
        s.Boar.Config.Type = EnemyType.BOAR;
        s.Boar.SpawnPoint = s.Spawn;
        // SetFieldTarget returns this field while it is not "blocked" and no other boar has
        // claimed it.
        s.Boar.Fields.Add(s.Field);
        return s;
    }

    // A character as its prefab holds it: a model under "image" with the animator, a child for
    // each particle effect and, for enemies, the ice block.
    public static T Character<T>(Transform parent, string name, Point at, params string[] animations) where T : CMovingCharacter {
        // Built without a parent, so it stays inactive while its children are added.
        var go = Add(null, name, typeof(T), typeof(SphereCollider), typeof(CharacterStateMachine), typeof(MouseEvents));
        // This world position survives parenting, since the later SetParent call keeps world
        // positions.
        go.transform.position = at.Position;
        var image = Add(go.transform, "image", typeof(Animator));
        Add(image.transform, "worker", typeof(SkinnedMeshRenderer));
        var animator = image.GetComponent<Animator>();
        animator.AddState("idle", 1);
        foreach (var animation in animations) animator.AddState(animation, 1);
        foreach (var effect in CMovingCharacter.EffectToGameObjectName.Values) Add(go.transform, effect).SetActive(false);
        var ice = Add(go.transform, "iceblock");
        Add(ice.transform, "ice", typeof(Animator)).GetComponent<Animator>().AddState("show", 0.5f);
        // includeInactive is needed: the ice object sits under the still inactive character, so a
        // plain search would miss its Animator.
        ice.GetComponentInChildren<Animator>(true).AddState("hide", 0.5f);
        ice.SetActive(false);
        go.transform.SetParent(parent);
        // While the level root is inactive, this character's Awake and Start still wait for the
        // root's activation.
        go.SetActive(true);
        return go.GetComponent<T>();
    }

    static InteractableObject Interactable(Transform parent, string name, Point place) {
        var go = Add(parent, name, typeof(InteractableObject));
        // The object sits one unit above its road point; PlacePos keeps the road point itself,
        // where workers stand.
        go.transform.position = place.Position + new Vector3(0, 1);
        var target = go.GetComponent<InteractableObject>();
        target.PlacePos = place;
        return target;
    }

    // Standard levels 1-4 (3 is a minigame), bonus levels 51-52, a road of dots under each set.
    public static MapScene Map() {
        var s = new MapScene();
        s.Root = Add(null, "MapScene", typeof(RectTransform), typeof(MapSceneController), typeof(AudioSource));
        var c = s.Controller = s.Root.GetComponent<MapSceneController>();
        c.Map = Add(s.Root.transform, "Map", typeof(RectTransform));
        c.MoveRect = c.Map.GetComponent<RectTransform>();
        c.ContentSE = Add(c.Map.transform, "ContentSE");
        c.ContentCE = Add(c.Map.transform, "ContentCE");
        // Level 3 gets the cards minigame, so among these only its bubble gets a minigame line.
        s.Standard = Enumerable.Range(1, 4).Select(n => Button(c.ContentSE.transform, n, n == 3 ? MINIGAME_TYPE.MG_CARDS : MINIGAME_TYPE.NONE)).ToArray();
        s.Bonus = new[] {Button(c.ContentCE.transform, 51, MINIGAME_TYPE.NONE), Button(c.ContentCE.transform, 52, MINIGAME_TYPE.NONE)};
        foreach (var b in s.Bonus) b.IsStandardEdition = false;
        // Level 2's DependantLevels lists level 3.
        s.Standard[1].DependantLevels.Add(s.Standard[2]);
        // Dots at 100, 150 up to 550: level 4 at x 400 is nearest dot 6, so ShowToPoint there
        // shows dots 0 to 6.
        s.RoadSe = Road(c.ContentSE.transform, 100);
        Road(c.ContentCE.transform, 5100);
        s.Bubble = Add(s.Root.transform, "Bubble");
        Add(s.Bubble.transform, "text", typeof(Text));
        // Hidden until MapBubble.Show moves it onto a button and activates it.
        s.Bubble.SetActive(false);
        c.Bubble = s.Bubble;
        c.CompleteSeText = Add(s.Root.transform, "CompleteSe", typeof(Text)).GetComponent<Text>();
        c.CompleteCeText = Add(s.Root.transform, "CompleteCe", typeof(Text)).GetComponent<Text>();
        c.CollectLevelsTutor = Add(s.Root.transform, "CollectLevelsTutor");
        c.CollectLevelsTutor.SetActive(false);
        c.Finger = Add(s.Root.transform, "Finger");
        Add(c.Finger.transform, "image", typeof(Image));
        c.FingerSE = new Sprite {name = "finger_se"};
        c.FingerCE = new Sprite {name = "finger_ce"};
        c.SwitchLevelsButton = Add(s.Root.transform, "Switch", typeof(Button), typeof(SwitchLevelsButton)).GetComponent<SwitchLevelsButton>();
        s.Switch = c.SwitchLevelsButton.GetComponent<Button>();
        s.Cartoon = Add(s.Root.transform, "cartoon_intro", typeof(Button), typeof(MapCartoonButton)).GetComponent<MapCartoonButton>();
        var sceneBubble = Add(s.Root.transform, "SceneBubble", typeof(MapSceneBubble));
        Add(sceneBubble.transform, "text", typeof(Text), typeof(Image));
        return s;
    }

    static MapButton Button(Transform parent, int number, MINIGAME_TYPE miniGame) {
        var go = Add(parent, "level" + number, typeof(RectTransform), typeof(Image), typeof(Button), typeof(MapButton));
        // Both positions are the number times 100, which puts each button on its road's dots:
        // level 4 at (400,0), level 51 at (5100,0).
        go.GetComponent<RectTransform>().anchoredPosition = new Vector2(number * 100, 0);
        go.transform.position = new Vector3(number * 100, 0);
        var button = go.GetComponent<MapButton>();
        button.LevelNumber = number;
        button.MiniGameType = miniGame;
        // Each sprite is stored under the current Count, so if MedalToSprite starts empty the four
        // take keys 0 to 3, 0 being no medal as in LevelStatistics.
        foreach (var medal in new[] {"none", "bronze", "silver", "gold"}) button.MedalToSprite[button.MedalToSprite.Count] = new Sprite {name = medal};
        return button;
    }

    // Dots every 50 units from the first level of the set to past its last.
    static MapRoad Road(Transform parent, float start) {
        var road = Add(parent, "road", typeof(MapRoad));
        // Ten dots, the i-th at start plus 50 times i.
        for (int i = 0; i < 10; i++) Add(road.transform, "dot" + i).transform.position = new Vector3(start + 50 * i, 0);
        return road.GetComponent<MapRoad>();
    }
}

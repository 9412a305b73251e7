// The start: runs a level and the map as the engine would, gives the orders and clicks that a
// player would, and prints what came of them.
using game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

// The game controller is built before the level because FollowEnemyState plays its order sound
// through GameController.Instance, and the wolf kill count is read from its Profile.
var gc = Scenes.Game();
var level = Scenes.Level();
var worker = level.Worker;
// Activating the root runs Awake on the level's components, which sets the CLevelController and
// CWaypoints instances that road queries and enemy checks read.
level.Root.SetActive(true);
Engine.RunFrame();
Report("level loaded");

worker.AddTarget(new WorkerTarget {Type = TargetType.BUILDING, TargetObject = level.Building});
Engine.RunSeconds(3);
Report("worker sent to the sawmill");
System.Console.WriteLine($"worker at work, playing \"build\": {worker.Animator.GetCurrentAnimatorStateInfo(0).IsName("build")}");

worker.StopWorking();
// FollowEnemyState chases the wolf, then FightingState fights for its fixed two seconds before
// setting the wolf to EnemyDieState.
worker.AddTarget(new WorkerTarget {Type = TargetType.ENEMY, TargetEnemy = level.Wolf});
Engine.RunSeconds(2);
Report("worker sent at the wolf");
Engine.RunSeconds(3);
Report("after the fight");
// PutEnemyBackToPool both deactivates an enemy and adds it to Pool, so these two values are read
// side by side.
System.Console.WriteLine($"wolf defeated: active {level.Wolf.gameObject.activeSelf}, back in the pool {level.Spawn.Pool.Contains(level.Wolf)}, " +
    $"enemies left {level.Units.ActiveEnemies.Count}, wolves killed {gc.Profile.GetCollectable(AwardCollectableType.KILL_X_WOLFS)}");
System.Console.WriteLine($"boar: field {level.Field.name} is {level.Field.StatesApi.CurrentStateName}, boar in {level.Boar.StateMachine.CurrentState.Type.Name}");

Object.Destroy(level.Root);
gc.Profile.SetLevelStats(1, new LevelStatistics {Medal = 3, Score = 900});
gc.Profile.SetLevelStats(2, new LevelStatistics {Medal = 1, Score = 300});
SceneManager.LoadScene("Map");
var map = Scenes.Map();
map.Root.SetActive(true);
Engine.RunSeconds(3);
var road = map.RoadSe.transform;
int dots = 0;
for (int i = 0; i < road.childCount; i++) dots += road.GetChild(i).gameObject.activeSelf ? 1 : 0;
System.Console.WriteLine($"map: {map.Controller.CompleteSeText.text} levels done, {dots} road dots shown, " +
    $"finger at {map.Controller.Finger.transform.position}, level 4 shown {map.Standard[3].gameObject.activeSelf}");
// Level 4 was built with MINIGAME_TYPE.NONE, so MapBubble.Show(MapButton) adds no minigame line
// under the level text.
map.Standard[3].OnPointerEnter(new PointerEventData());
System.Console.WriteLine($"hover level 4: bubble \"{map.Bubble.GetComponentInChildren<UnityEngine.UI.Text>().text}\"");
map.Standard[3].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
System.Console.WriteLine($"level 4 clicked: scene {SceneManager.GetActiveScene().name}, last_loaded_level {gc.Profile.GetIntParam("last_loaded_level")}");

// Prints the worker's state type, position and visibility beside the wolf's state type after each
// step.
void Report(string when) {
    System.Console.WriteLine($"{when}: worker {worker.StateMachine.CurrentState.Type.Name} at {worker.transform.position}, " +
        $"visible {worker.IsVisible}, wolf {level.Wolf.StateMachine.CurrentState.Type.Name}");
}

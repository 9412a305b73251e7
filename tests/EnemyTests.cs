/*
 * Sends enemies from Play.Level into death, fight, frozen and boar field states. It then checks
 * the played sound, the profile's award counters, the active enemy list, the spawn pool and
 * positions as time runs. Death goes through EnemyDieState: a plain wolf walks back to its spawn
 * at Points[6] before pooling, while a skeleton stays where it fell. The counter raised depends on
 * the enemy type. Boar cases share the level with a field and a worker and call SetFieldTarget,
 * whose result depends on the boar's state and on whether the field is free.
 */
using game;
using UnityEngine;
using Xunit;
using static Play;

public class EnemyTests {
    [Fact]
    public void DefeatedWolfWalksBackToItsSpawnAndIntoThePool() {
        // The defeat sound is set before the level starts, so the die state has a clip to play
        // through the game's AudioSource.
        var level = Level(s => s.Wolf.Config.DefeatSound = new AudioClip());
        var wolf = level.Wolf;
        int defeated = 0, finished = 0;
        wolf.OnDefeated.AddListener(e => defeated++);
        wolf.Config.OnDeathAnimationFinished.AddListener(() => finished++);
        // Everything asserted before the first run happens inside SetState: the sound, leaving
        // ActiveEnemies, the kill count, the switch to EnemyMoveBackState, and each event raised
        // once.
        wolf.StateMachine.SetState(new EnemyDieState(wolf));
        Assert.Contains(wolf.Config.DefeatSound, GameController.Instance.GetComponent<AudioSource>().played);
        Assert.DoesNotContain(wolf, level.Units.ActiveEnemies);
        Assert.Equal(1, GameController.Instance.Profile.GetCollectable(AwardCollectableType.KILL_X_WOLFS));
        Assert.Equal(typeof(EnemyMoveBackState), State(wolf));
        Assert.Equal((1, 1), (defeated, finished));
        // Walking back uses the plain base speed of 4.
        Assert.Equal(4, wolf.Speed);
        // One second brings the wolf to Points[6]. By then OnDefeated has fired a second time, and
        // the wolf is deactivated and put in the spawn pool.
        Engine.RunSeconds(1);
        Assert.Equal(2, defeated);
        Assert.False(wolf.gameObject.activeSelf);
        Assert.Contains(wolf, level.Spawn.Pool);
        AssertAt(level.Points[6], wolf);
    }

    [Fact]
    public void SkeletonReturnsAfterTwoSecondsAndDyingAnimationAfterItPlays() {
        var level = Level(s => {
            // The wolf becomes a skeleton, while the boar gets a "die" animation state of one
            // second.
            s.Wolf.Config.Type = EnemyType.SKELETON;
            s.Boar.GetComponentInChildren<Animator>(true).AddState("die", 1);
        });
        level.Wolf.StateMachine.SetState(new EnemyDieState(level.Wolf));
        level.Boar.StateMachine.SetState(new EnemyDieState(level.Boar));
        Assert.True(Playing(level.Boar, "die"));
        // At 1.5 s the boar, whose animation is over, is gone while the skeleton still shows. By
        // 2.1 s the skeleton is put away where it started, Points[5], instead of walking to the
        // spawn.
        Engine.RunSeconds(1.5f);
        Assert.True(level.Wolf.gameObject.activeSelf);
        Assert.False(level.Boar.gameObject.activeSelf);
        Engine.RunSeconds(0.6f);
        Assert.False(level.Wolf.gameObject.activeSelf);
        AssertAt(level.Points[5], level.Wolf);
    }

    [Theory]
    [InlineData(EnemyType.BOAR, AwardCollectableType.KILL_X_BOARS)]
    [InlineData(EnemyType.SUCCUBUS, AwardCollectableType.KILL_X_SUCCUBUS)]
    [InlineData(EnemyType.APOLLO_WOLF, AwardCollectableType.KILL_X_WOLFS)]
    [InlineData(EnemyType.SPIRIT, AwardCollectableType.KILL_X_GORGONS)]
    [InlineData(EnemyType.SHROOM, AwardCollectableType.NONE)]
    public void EachKindCountsForItsAward(EnemyType kind, AwardCollectableType award) {
        var level = Level(s => s.Wolf.Config.Type = kind);
        level.Wolf.StateMachine.SetState(new EnemyDieState(level.Wolf));
        // SHROOM maps to NONE, and the NONE counter must stay 0, so no kill is counted for it.
        Assert.Equal(award == AwardCollectableType.NONE ? 0 : 1, GameController.Instance.Profile.GetCollectable(award));
    }

    [Fact]
    public void FightingEnemyStopsFacesTheWorkerAndAttacks() {
        var level = Level();
        // The attack animation starts inside SetState. Within 0.3 s the "image" child has turned
        // towards the worker.
        level.Wolf.StateMachine.SetState(new EnemyFightState(level.Wolf, level.Worker));
        Assert.True(Playing(level.Wolf, "attack"));
        Engine.RunSeconds(0.3f);
        Assert.NotEqual(Quaternion.identity, level.Wolf.transform.Find("image").rotation);
    }

    [Fact]
    public void FrozenEnemyIsOutOfPlayUntilTheIceMelts() {
        var level = Level();
        var wolf = level.Wolf;
        var ice = wolf.transform.Find("iceblock").gameObject;
        // Freezing shows the ice block and takes the wolf out of play at once. It leaves the
        // active list, mouse interaction is disabled and the animator stops.
        wolf.StateMachine.SetState(new EnemyFrozenState(wolf, 1));
        Assert.True(ice.activeSelf);
        Assert.DoesNotContain(wolf, level.Units.ActiveEnemies);
        Assert.True(wolf.MouseEvents.IsInteractionDisabled);
        Assert.False(wolf.Animator.enabled);
        // The ice outlasts the 1 passed to the state: it is still up at 1.2 s and gone by 1.6 s.
        // By then all is restored and the wolf stands idle.
        Engine.RunSeconds(1.2f);
        Assert.True(ice.activeSelf);
        Engine.RunSeconds(0.4f);
        Assert.False(ice.activeSelf);
        Assert.Equal(typeof(StandIdleState), State(wolf));
        Assert.Contains(wolf, level.Units.ActiveEnemies);
        Assert.False(wolf.MouseEvents.IsInteractionDisabled);
        Assert.True(wolf.Animator.enabled);
    }

    [Fact]
    public void BoarBlocksTheFieldThatWorkersWereHeadingTo() {
        var level = Level(s => s.Waypoints.Edges.Add(new Edge {Start = 1, End = 7}));
        level.Worker.AddTarget(new WorkerTarget {Type = TargetType.BUILDING, TargetObject = level.Field});
        Assert.Equal(typeof(MovingToWorkState), State(level.Worker));
        // The worker is already heading for the field. SetFieldTarget gives null here, yet within
        // a second the boar stands on Points[8] attacking, the field turns "blocked" and the
        // worker drops to IdleState.
        Assert.Null(level.Boar.SetFieldTarget());
        Engine.RunSeconds(1);
        AssertAt(level.Points[8], level.Boar);
        Assert.True(Playing(level.Boar, "attack"));
        Assert.Equal("blocked", level.Field.StatesApi.CurrentStateName);
        Assert.Equal(typeof(IdleState), State(level.Worker));
        // After another 1.9 s the boar is still at Points[8], so it keeps blocking.
        Engine.RunSeconds(1.9f);
        AssertAt(level.Points[8], level.Boar);
    }

    [Fact]
    public void BoarWandersWithNoFieldFreeAndGivesItsClaimBackOnLeaving() {
        var level = Level(s => {
            // The field is blocked before the level starts, so no field is free for the boar.
            s.Field.StatesApi.SetStateByName("blocked");
            s.Waypoints.Edges.Add(new Edge {Start = 1, End = 7});
        });
        var boar = level.Boar;
        Assert.Null(boar.SetFieldTarget());
        // Only a walk to the next point stops short where it began, so a few tries must move it.
        bool moved = false;
        for (int i = 0; i < 20 && !moved; i++) {
            Engine.RunSeconds(1);
            moved = (Vector2)boar.transform.position != (Vector2)level.Points[9].Position;
        }
        Assert.True(moved);

        // With the field ripe again, a boar in BoarBehaviorState still gets null. Switching it to
        // StandIdleState lets the same call return the field.
        level.Field.StatesApi.SetStateByName("ripe");
        boar.StateMachine.SetState(new BoarBehaviorState(boar));
        Assert.Null(boar.SetFieldTarget());
        boar.StateMachine.SetState(new StandIdleState(boar));
        Assert.Same(level.Field, boar.SetFieldTarget());
    }
}

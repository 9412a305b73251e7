/*
 * Builds a fresh level through Play.Level for each case, drives the wolf or worker with
 * Engine.RunSeconds, and checks its place, state, rotation, speed and particle children. Road
 * questions go to level.Waypoints. Walks run either as states set on StateMachine or as coroutines
 * wrapped in Play.Then, which flags when they end. Speed checks rest on a wolf base speed of 4,
 * which percent buffs and debuffs scale.
 */
using game;
using UnityEngine;
using Xunit;
using static Play;

public class CharacterTests {
    [Fact]
    public void WalksTheShortestRoadOneShortAndFacesThePlane() {
        // A detour of two roads (5 - 10 - 0) is longer than the four roads through 4, 2 and 1.
        var level = Level(s => {
            s.Waypoints.Points.Add(new Point {Position = new Vector3(3, 6)});
            s.Waypoints.Edges.Add(new Edge {Start = 5, End = 10});
            s.Waypoints.Edges.Add(new Edge {Start = 10, End = 0});
        });
        var wolf = level.Wolf;
        // The target is Points[0], but the walk stops one point short, at Points[1], the last
        // point before it on the chosen road.
        wolf.StateMachine.SetState(new MoveToPointState(wolf, level.Points[0]));
        Engine.RunSeconds(0.4f);
        // At 0.4 s the wolf is mid-walk, so its "image" child has turned. The rotation goes back
        // to identity once it stands idle.
        Assert.NotEqual(Quaternion.identity, wolf.transform.Find("image").rotation);
        Engine.RunSeconds(2.6f);
        AssertAt(level.Points[1], wolf);
        Assert.Equal(typeof(StandIdleState), State(wolf));
        Assert.Equal(Quaternion.identity, wolf.transform.Find("image").rotation);
    }

    [Fact]
    public void PathIsEmptyWithoutRoadAndDangerSkipsTheEnds() {
        var level = Level();
        // With no road to Points[8], the path is empty rather than null. A path to the start point
        // itself holds one entry.
        Assert.Empty(level.Waypoints.GetPath(level.Points[0].Position, level.Points[8]));
        Assert.Single(level.Waypoints.GetPath(level.Points[0].Position, level.Points[0]));
        level.Wolf.SetCurrentPosition(level.Points[3].Position);
        // The wolf stands on the end point Points[3]. With false that end is not checked and the
        // result is null; with true the occupied point is returned.
        Assert.Null(level.Waypoints.GetRoadDangerousPoint(level.Points[0], level.Points[3], false));
        Assert.Same(level.Points[3], level.Waypoints.GetRoadDangerousPoint(level.Points[0], level.Points[3], true));
        // The pick is random, so twenty draws are made. None may be the start point, the wolf's
        // Points[3], or Points[9], where the boar tests expect the boar to start.
        for (int i = 0; i < 20; i++) {
            var free = level.Waypoints.GetRandomFreePoint(level.Points[0]);
            Assert.DoesNotContain(free, new[] {level.Points[0], level.Points[3], level.Points[9]});
        }
    }

    [Fact]
    public void LevelSpeedBonusBuffsWorkersAndSlowsEnemies() {
        var level = Level(s => {
            s.Controller.BonusesController.WorkersSpeedPercent = 50;
            s.Controller.BonusesController.EnemiesSpeedPercent = -25;
        });
        // Worked numbers: the -25 bonus is stored as a debuff of 25, and base speed 4 × 0.75 = 3.
        // The animator's Speed float mirrors it.
        Assert.Equal(50, level.Worker.SpeedPercentBuff);
        Assert.Equal(25, level.Wolf.SpeedPercentDebuff);
        Assert.Equal(3, level.Wolf.Speed);
        Assert.Equal(3, level.Wolf.Animator.GetFloat("Speed"));
        // ResetSpeed recomputes from the base speed and the level debuff, so the forced 10 returns
        // to 3, not 4.
        level.Wolf.Speed = 10;
        level.Wolf.ResetSpeed();
        Assert.Equal(3, level.Wolf.Speed);
    }

    [Fact]
    public void SpeedEffectIsExtendedWhileRunningAndReplacedWhenOver() {
        var wolf = Level().Wolf;
        var fast = wolf.transform.Find("fast_particle").gameObject;
        // The second equal effect extends the first instead of stacking. Speed is 6, only one 50 %
        // step above 4.
        wolf.ApplyEffect(new SpeedEffect(wolf, 1, 50));
        wolf.ApplyEffect(new SpeedEffect(wolf, 1, 50));
        Assert.Equal(6, wolf.Speed);
        Assert.True(fast.activeSelf);
        // At 1.5 s, past the 1 given to each effect, the buff is still on. By 2.5 s it is over:
        // speed is back to 4 and the fast particle is off.
        Engine.RunSeconds(1.5f);
        Assert.Equal(50, wolf.SpeedPercentBuff);
        Engine.RunSeconds(1);
        Assert.Equal(4, wolf.Speed);
        Assert.False(fast.activeSelf);
        // A negative percent slows the wolf: 4 × 0.5 = 2.
        wolf.ApplyEffect(new SpeedEffect(wolf, 1, -50));
        Assert.Equal(2, wolf.Speed);
        Assert.True(wolf.transform.Find("slow_particle").gameObject.activeSelf);
    }

    [Fact]
    public void HiddenCharacterGetsItsEffectsBackWhenShown() {
        var wolf = Level().Wolf;
        var renderer = wolf.GetComponentInChildren<SkinnedMeshRenderer>();
        var love = wolf.transform.Find("inlove_particle").gameObject;
        // The effect set while hidden is recorded. Its particle is switched off by hand, so
        // showing must turn it back on from that record.
        wolf.IsVisible = false;
        Assert.False(renderer.enabled);
        wolf.SetEffectByName(CMovingCharacter.ParticleEffects.IN_LOVE, true);
        love.SetActive(false);
        wolf.IsVisible = true;
        Assert.True(renderer.enabled);
        Assert.True(love.activeSelf);
    }

    [Fact]
    public void InvisibleDisabledStateHidesAndDisablesButKeepsCoroutines() {
        var wolf = Level().Wolf;
        bool arrived = false;
        // The walk started before the state disables the component must still arrive within a
        // second.
        wolf.StartCoroutine(Then(wolf.MoveStraightToPoint(new Point {Position = new Vector3(6, 4)}), () => arrived = true));
        wolf.StateMachine.SetState(new InvisibleDisabledState(wolf));
        Assert.False(wolf.IsVisible);
        Assert.False(wolf.enabled);
        Engine.RunSeconds(1);
        Assert.True(arrived);
        // Depth follows height: the point (6, 4) ends at z 4.
        Assert.Equal(new Vector3(6, 4, 4), wolf.transform.position);
    }

    [Fact]
    public void FollowingEndsWhenCollidersTouch() {
        var level = Level();
        bool caught = false;
        level.Wolf.StartCoroutine(Then(level.Wolf.FollowTarget(level.Worker), () => caught = true));
        Engine.RunSeconds(3);
        Assert.True(caught);
        Assert.True((level.Wolf.transform.position - level.Worker.transform.position).magnitude <= 1);
    }

    [Fact]
    public void FollowingWithoutColliderEndsAtOnce() {
        var level = Level();
        // With no collider, the routine must end inside StartCoroutine, since no frame runs before
        // the assertion.
        level.Wolf.Collider = null;
        bool ended = false;
        level.Wolf.StartCoroutine(Then(level.Wolf.FollowTarget(level.Worker), () => ended = true));
        Assert.True(ended);
    }

    [Fact]
    public void FollowingAtDistanceWalksOneRoadAtATimeAndNeverEnds() {
        var level = Level();
        bool ended = false;
        // After 4 s the routine is still running, with the wolf stopped on Points[0].
        level.Wolf.StartCoroutine(Then(level.Wolf.FollowTargetAtDistance(level.Worker), () => ended = true));
        Engine.RunSeconds(4);
        Assert.False(ended);
        AssertAt(level.Points[0], level.Wolf);
    }
}

using System;
using System.Collections;
using game;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the host afresh and builds its scenes as the example does.
public static class Play {
    public static LevelScene Level(Action<LevelScene> configure = null) {
        Engine.Reset();
        Scenes.Game();
        var level = Scenes.Level();
        configure?.Invoke(level);
        level.Root.SetActive(true);
        Engine.RunFrame();
        return level;
    }

    public static Type State(CMovingCharacter character) => character.StateMachine.CurrentState.Type;

    public static bool Playing(CMovingCharacter character, string animation) =>
        character.Animator.GetCurrentAnimatorStateInfo(0).IsName(animation);

    // Characters add depth by height; the point's place in the plane is what counts.
    public static void AssertAt(Point point, Component character) =>
        Assert.Equal((Vector2)point.Position, (Vector2)character.transform.position);

    public static IEnumerator Then(IEnumerator routine, Action done) {
        yield return routine;
        done();
    }
}

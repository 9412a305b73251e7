/*
 * Gives a worker from Play.Level orders, alarms, stuns, scares and buffs, runs time, and checks
 * its state, place, animation and child objects. Building orders walk it to Points[3] and into
 * WorkingState. Enemy orders go through FollowEnemyState to FightingState. StopWorking or a lost
 * target sends it back to IdleState. Its home is Points[0], where it hides when scared and where a
 * carried pig is dropped.
 */
using game;
using Interactable;
using UnityEngine;
using Xunit;
using static Play;

public class WorkerTests {
    static void Send(CWorker worker, InteractableObject building) =>
        worker.AddTarget(new WorkerTarget {Type = TargetType.BUILDING, TargetObject = building});

    [Fact]
    public void WorkerSentToBuildingWalksThereAndWorks() {
        var level = Level();
        var worker = level.Worker;
        Send(worker, level.Building);
        // The order makes the worker busy at once. Two seconds bring it to Points[3], working with
        // the "build" animation.
        Assert.False(worker.IsFree());
        Engine.RunSeconds(2);
        Assert.Equal(typeof(WorkingState), State(worker));
        AssertAt(level.Points[3], worker);
        Assert.True(Playing(worker, "build"));
        // Removing the target does not end the work; only StopWorking does, which clears the
        // target and frees the worker.
        worker.RemoveTarget(level.Building);
        Assert.Equal(typeof(WorkingState), State(worker));
        worker.StopWorking();
        Assert.Equal(typeof(IdleState), State(worker));
        Assert.Null(worker.TargetObject);
        Assert.True(worker.IsFree());
    }

    [Fact]
    public void OrderIsRefusedWhenAnEnemyStandsOnTheRoad() {
        var level = Level();
        // With the wolf standing on Points[2], the order is refused at once, and no target is
        // kept.
        level.Wolf.SetCurrentPosition(level.Points[2].Position);
        Send(level.Worker, level.Building);
        Assert.Equal(typeof(IdleState), State(level.Worker));
        Assert.Null(level.Worker.TargetObject);
    }

    [Fact]
    public void LostTargetOnTheWaySendsTheWorkerIdle() {
        var level = Level();
        Send(level.Worker, level.Building);
        // Removing a target the worker isn't heading for changes nothing. Cancelling the
        // building's own interaction drops the worker to IdleState.
        level.Worker.RemoveTarget(level.Field);
        Assert.Equal(typeof(MovingToWorkState), State(level.Worker));
        level.Building.CancelInteraction();
        Assert.Equal(typeof(IdleState), State(level.Worker));
    }

    [Fact]
    public void WorkerSentAtEnemyFightsItUntilItDies() {
        var level = Level();
        level.Worker.AddTarget(new WorkerTarget {Type = TargetType.ENEMY, TargetEnemy = level.Wolf});
        // A cancel during the fight does not end it. Two seconds later the worker is idle and the
        // wolf is out of the active enemies.
        Engine.RunSeconds(2.5f);
        Assert.Equal(typeof(FightingState), State(level.Worker));
        Assert.Equal(typeof(EnemyFightState), State(level.Wolf));
        level.Wolf.CancelInteraction();
        Assert.Equal(typeof(FightingState), State(level.Worker));
        Engine.RunSeconds(2);
        Assert.Equal(typeof(IdleState), State(level.Worker));
        Assert.DoesNotContain(level.Wolf, level.Units.ActiveEnemies);
    }

    [Fact]
    public void EnemyThatLeavesBeforeTheFightIsDropped() {
        var level = Level();
        level.Worker.AddTarget(new WorkerTarget {Type = TargetType.ENEMY, TargetEnemy = level.Wolf});
        // Before the fight the worker is only following, so a cancel drops the order at once and
        // clears TargetEnemy.
        Assert.Equal(typeof(FollowEnemyState), State(level.Worker));
        level.Wolf.CancelInteraction();
        Assert.Equal(typeof(IdleState), State(level.Worker));
        Assert.Null(level.Worker.TargetEnemy);
    }

    [Fact]
    public void PlainPigIsCarriedHomeAndEnchantedOneIsLeft() {
        var level = Level();
        // With a Pig on the building, StopWorking switches to carrying. The pig is hidden while
        // carried and shown again at Points[0] two seconds later.
        var pig = level.Building.gameObject.AddComponent<Pig>();
        var worker = level.Worker;
        Send(worker, level.Building);
        Engine.RunSeconds(2);
        worker.StopWorking();
        Assert.Equal(typeof(WorkerCarryPigState), State(worker));
        Assert.False(pig.gameObject.activeSelf);
        Engine.RunSeconds(2);
        Assert.True(pig.gameObject.activeSelf);
        AssertAt(level.Points[0], pig);
        Assert.Equal(typeof(IdleState), State(worker));

        // An enchanted pig is not carried, so StopWorking gives IdleState straight away.
        pig.IsEnchantedWorker = true;
        Send(worker, level.Building);
        Engine.RunSeconds(2);
        worker.StopWorking();
        Assert.Equal(typeof(IdleState), State(worker));
    }

    [Fact]
    public void StunnedWorkerWearsTheStunThenGoesIdle() {
        var level = Level();
        var worker = level.Worker;
        // By 3.1 s the worker is idle, and the "stun" child is gone altogether, not just hidden.
        worker.StunMe();
        Assert.Equal(typeof(StunnedState), State(worker));
        Assert.True(Playing(worker, "stunned"));
        Assert.True(worker.transform.Find("stun").gameObject.activeSelf);
        Engine.RunSeconds(3.1f);
        Assert.Equal(typeof(IdleState), State(worker));
        Assert.Null(worker.transform.Find("stun"));
    }

    [Fact]
    public void ScaredWorkerRunsHomeAndHidesThere() {
        var level = Level();
        var worker = level.Worker;
        Send(worker, level.Building);
        Engine.RunSeconds(2);
        worker.StopWorking();
        // The first scare succeeds, marks the worker, shows the fear particle and blocks a second
        // scare.
        Assert.True(worker.ScareMe());
        Assert.True(worker.WasScaredRecently);
        Assert.True(worker.transform.Find("scary_particle").gameObject.activeSelf);
        Assert.False(worker.CanBeScared());
        // Within 1.6 s the worker hides at home with speed back to 4. In HomeIdleState it can't be
        // scared again and ignores a stun.
        Engine.RunSeconds(1.6f);
        Assert.Equal(typeof(HomeIdleState), State(worker));
        Assert.False(worker.IsVisible);
        Assert.False(worker.transform.Find("scary_particle").gameObject.activeSelf);
        Assert.Equal(4, worker.Speed);
        Assert.False(worker.ScareMe());
        worker.StunMe();
        Assert.Equal(typeof(HomeIdleState), State(worker));
    }

    [Fact]
    public void AlarmBellCallsPlainWorkersOnly() {
        var level = Level();
        var worker = level.Worker;
        worker.AlarmBell(level.Points[2]);
        Assert.Equal(typeof(AlarmBellState), State(worker));
        Engine.RunSeconds(1.1f);
        AssertAt(level.Points[2], worker);
        // A hero ignores the bell, the stun and the scare, and stays in IdleState.
        worker.WorkerType = E_PEOPLE_TYPE.E_HERO;
        worker.StateMachine.SetState(new IdleState(worker));
        worker.AlarmBell(level.Points[3]);
        worker.StunMe();
        Assert.False(worker.ScareMe());
        Assert.Equal(typeof(IdleState), State(worker));
    }

    [Fact]
    public void BagGetsTheIncomeBonusAndEmptyBagsAreIgnored() {
        var level = Level(s => s.Controller.BonusesController.ResourceIncomePercent = 50);
        var worker = level.Worker;
        // A null bag and a bag whose only resource count is 0 are both ignored, so no bag is set
        // and IsBag stays off.
        worker.SetBag(null);
        worker.SetBag(new ResourceList {Resources = {new Resource {Count = 0}}});
        Assert.Null(worker.Bag);
        Assert.False(worker.Animator.GetBool("IsBag"));
        var wood = new Sprite();
        // The 50 % income bonus lifts 4 to 6 and keeps the sprite.
        worker.SetBag(new ResourceList {Resources = {new Resource {Sprite = wood, Count = 4}}});
        Assert.Equal(6, worker.Bag.Resources[0].Count);
        Assert.Same(wood, worker.Bag.Resources[0].Sprite);
        Assert.True(worker.Animator.GetBool("IsBag"));
    }

    [Fact]
    public void MissingWorkAnimationFallsBackToIdle() {
        var worker = Level().Worker;
        worker.SetWorkAnimation("build");
        Assert.True(Playing(worker, "build"));
        // An animation state the animator lacks falls back to "idle".
        worker.SetWorkAnimation("dance");
        Assert.True(Playing(worker, "idle"));
    }

    [Fact]
    public void InvisibilityFadesTheModelAndShieldStopsFear() {
        var worker = Level().Worker;
        var material = worker.transform.Find("image/worker").GetComponent<SkinnedMeshRenderer>().material;
        // Invisibility lowers the outline alpha to 0.25 and prevents fear. Turning it off brings
        // the color alpha back to 1.
        worker.ToggleInvisibilityBuff(true);
        Assert.Equal(0.25f, material.GetColor("_OutlineColor").a);
        Assert.True(worker.transform.Find("invisible_particle").gameObject.activeSelf);
        Assert.False(worker.CanBeScared());
        worker.ToggleInvisibilityBuff(false);
        Assert.Equal(1f, material.GetColor("_Color").a);
        worker.ToggleShieldBuff(true);
        Assert.True(worker.transform.Find("shield").gameObject.activeSelf);
        Assert.False(worker.ScareMe());
        worker.ToggleShieldBuff(false);
        Assert.True(worker.CanBeScared());
    }

    [Fact]
    public void WorkerStartsByKindAndCheersWhenTheLevelEnds() {
        CWorker mercenary = null;
        var level = Level(s => {
            // A mercenary added before the level starts keeps its own Points[4] as home and idle
            // point.
            mercenary = Scenes.Character<CWorker>(s.Root.transform, "mercenary", s.Points[4], "happy");
            mercenary.WorkerType = E_PEOPLE_TYPE.E_MERCENARY;
        });
        Assert.Same(level.Points[0], level.Worker.HomePoint);
        Assert.Same(level.Points[4], mercenary.HomePoint);
        Assert.Same(level.Points[4], mercenary.StayIdlePoint);
        Assert.Equal(typeof(IdleState), State(level.Worker));

        // A worker added after the start still gets Points[0] as home, and plays
        // AwakeAnimationState for about a second before going idle.
        var late = Scenes.Character<CWorker>(level.Root.transform, "late", level.Points[2], "awake");
        Engine.RunFrame();
        Assert.Same(level.Points[0], late.HomePoint);
        Assert.Equal(typeof(AwakeAnimationState), State(late));
        Engine.RunSeconds(1.1f);
        Assert.Equal(typeof(IdleState), State(late));

        // Finishing the level makes the plain worker cheer with "happy", while the mercenary stays
        // idle.
        level.Controller.LevelFinished.Invoke();
        Assert.Equal(typeof(HappyAnimationState), State(level.Worker));
        Assert.True(Playing(level.Worker, "happy"));
        Assert.Equal(typeof(IdleState), State(mercenary));
    }
}

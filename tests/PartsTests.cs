/*
 * Exercises standalone gameplay components one at a time: touchpads, traffic pausing, spinning
 * parts, the target arrow, the minimap, level props, hazard spawning and animation control. Each
 * test builds objects directly and drives them with simulated touches, frames, timed runs and
 * trigger or collision messages sent through Touch. Timed checks pair a run that stops just before
 * an expected change with a short run past it, which pins the moment between the two.
 */
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.OurUtils;
using SWS;
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;
using static UnityEngine.EngineHost;

public class PartsTests : EngineTest
{
    /// <summary>
    /// The touchpad sits under an object that carries a Camera.
    /// </summary>
    static T Pad<T>() where T : CNTouchpad => With<T>("pad", new GameObject("cam", typeof(Camera)));

    /// <summary>
    /// One touch at (x, y), by default (13, 14), followed by a single frame.
    /// </summary>
    static void Finger(TouchPhase ph, float x = 13, float y = 14)
    {
        SetTouches(new Touch { position = new(x, y), phase = ph });
        Frame();
    }

    [Fact]
    public void TouchpadDragAndLift()
    {
        var pad = Pad<CNTouchpad>();
        Finger(TouchPhase.Began, 10, 10);
        Finger(TouchPhase.Moved);
        // From (10, 10) to (13, 14) the finger moves by (3, 4), of length 5, so the axes read
        // (0.6, 0.8).
        Assert.Equal(new Vector3(0.6f, 0.8f, 0), (Vector3)pad.CurrentAxisValues);
        Finger(TouchPhase.Moved, 13, 24);
        // Moving from (13, 14) to (13, 24) gives (0, 10), or (0, 1). The axes follow the latest
        // step, not the offset from the first touch.
        Assert.Equal(new Vector3(0, 1, 0), (Vector3)pad.CurrentAxisValues);
        Finger(TouchPhase.Ended);
        Assert.Equal(Vector2.zero, pad.CurrentAxisValues);
    }

    [Fact]
    public void ThrowableTouchpadDecays()
    {
        var pad = Pad<CNThrowableTouchpad>();
        pad.SpeedDecay = 0.5f;
        Finger(TouchPhase.Began, 10, 10);
        Finger(TouchPhase.Moved);
        // The same (3, 4) move reads with magnitude 0.5 under SpeedDecay 0.5. After lift it reads
        // 0.25, and it reaches zero within 0.2 s.
        Assert.Equal(0.5f, pad.CurrentAxisValues.magnitude, 4);
        Finger(TouchPhase.Ended);
        Assert.Equal(0.25f, pad.CurrentAxisValues.magnitude, 4);
        Run(0.2f);
        Assert.Equal(Vector2.zero, pad.CurrentAxisValues);
    }

    [Theory, InlineData("Player", true), InlineData("Traffic", true), InlineData("Bus", false)]
    public void TrafficPausesForPlayerOrTraffic(string tag, bool pauses)
    {
        var sm = With<splineMove>("car");
        var h = With<TrafficHandlerScript>("front", sm.gameObject);
        Frame();
        var other = Obj("o", tag: tag);
        // Only Player and Traffic tags pause the mover, and leaving the trigger always resumes it.
        Touch(h, "OnTriggerEnter", other);
        Assert.Equal(pauses, sm.paused);
        Touch(h, "OnTriggerExit", other);
        Assert.False(sm.paused);
    }

    [Fact]
    public void WheelsAndTaxiSpin()
    {
        var w = With<TrafficWheelsMovement>();
        w.SpeedOfWheel = 10;
        var t = With<TaxiAnim>();
        t.AnimMovmentSpeed = 5;
        Run(0.06f);
        // After 0.06 s both angles are three times their speed values: 3 × 10 = 30 and 3 × 5 = 15.
        Assert.Equal(30, w.transform.eulerAngles.x, 2);
        Assert.Equal(15, t.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void ArrowFacesLastActiveTarget()
    {
        var a = Obj("a");
        a.transform.position = new Vector3(10, 0, 0);
        var b = Obj("b", active: false);
        var t = With<TagretsOfArrow>("ArrowController");
        t.MaxNoOfTargetsArr = new[] { null, a.transform, b.transform };
        var arrow = With<ArrowController>("arrow");
        Run(1);
        // The null entry and inactive b are skipped, so the arrow points at a, which sits along
        // +x.
        Assert.Equal(Vector3.right, arrow.transform.forward);
        b.SetActive(true);
        Run(0.1f);
        // Once b is active it is chosen over a, the earlier entry.
        Assert.Same(b.transform, t.target);
        b.SetActive(false);
        a.SetActive(false);
        Run(0.1f);
        // With every target inactive, the last choice is kept.
        Assert.Same(b.transform, t.target);
    }

    [Fact]
    public void MinimapArrowAndRadius()
    {
        var arrow = Obj("arrow");
        arrow.AddComponent<RectTransform>();
        arrow.AddComponent<MapArrow>().rotate(Quaternion.Euler(0, 0, 45));
        Assert.Equal(45, arrow.transform.eulerAngles.z, 3);
        var map = Obj("map");
        var r = map.AddComponent<RectTransform>();
        var m = map.AddComponent<InnerMap>();
        r.sizeDelta = new Vector2(200, 100);
        // The radius is half the shorter side: 200 × 100 gives 50, and 80 × 300 gives 40.
        Assert.Equal(50, m.getMapRadius());
        r.sizeDelta = new Vector2(80, 300);
        Assert.Equal(40, m.getMapRadius());
    }

    [Fact]
    public void LevelPropsDoTheirJobs()
    {
        var shown = Obj("s", active: false);
        With<ShowObjectsInThisLev>().showObjects = new[] { shown };
        var hidden = Obj("h");
        With<HideObjectsInThisLev>().HideObjects = new[] { hidden };
        var cp = With<CheckParentObject>();
        cp.ParentObject = Obj("parent");
        var kid = Obj("kid", cp.gameObject, false);
        var cp2 = With<CheckParentObject>();
        cp2.ParentObject = Obj("off", active: false);
        var kid2 = Obj("kid2", cp2.gameObject, false);
        var slider = With<SliderGlobleControl>();
        var cap = Obj("man").AddComponent<CapsuleCollider>();
        cap.gameObject.AddComponent<MyScript>();
        var man = With<ManDestroy>();
        var timed = With<TimedObjectDestructor>();
        var ls = With<LandSlinding>();
        ls.prefab = Obj("rock", tag: "Rock").transform;
        ls.Target = Obj("t");
        ls.Target.transform.position = new Vector3(1, 2, 3);
        var th = With<ThrowingObject>();
        th.thrust = 99;
        // One is subtracted because the prefab itself carries the Rock tag.
        int Rocks() => GameObject.FindGameObjectsWithTag("Rock").Length - 1;

        Frame();
        Assert.True(shown.activeSelf);
        Assert.False(hidden.activeSelf);
        Assert.True(kid.activeSelf);
        Assert.False(kid2.activeSelf);
        // The first frame spawns two rocks at the target position.
        Assert.Equal(2, Rocks());
        Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("rock(Clone)").transform.position);
        Touch(man, "OnTriggerEnter", Obj("x", tag: "Player"));
        Assert.True(man.gameObject.activeSelf);
        // A Player tag alone is ignored; only PlayerCollider deactivates the object.
        Touch(man, "OnTriggerEnter", Obj("x", tag: "PlayerCollider"));
        Assert.False(man.gameObject.activeSelf);
        Touch(th, "OnCollisionEnter", Obj("SUV"));
        Touch(th, "OnCollisionEnter", Obj("Car", tag: "Player"));
        Assert.Equal(Vector3.zero, th.rb.velocity);
        Touch(th, "OnCollisionEnter", Obj("SUV", tag: "Player"));
        // Only a Player-tagged object named SUV sets the velocity, to (0, 0, 5), despite a thrust
        // of 99.
        Assert.Equal(new Vector3(0, 0, 5), th.rb.velocity);

        Run(0.86f);
        Assert.True(timed != null);
        // The destructor fires between 0.86 and 1.06 s after the first frame. By then a third rock
        // has spawned.
        Run(0.2f);
        Assert.True(timed == null);
        Assert.Equal(3, Rocks());
        Run(1.9f);
        Assert.False(cap.isTrigger);
        Run(0.1f);
        // The capsule turns into a trigger between 2.96 and 3.06 s, and a fourth rock appears.
        Assert.True(cap.isTrigger);
        Assert.Equal(4, Rocks());
        Run(6.86f);
        Assert.True(slider.gameObject.activeSelf);
        Run(0.1f);
        // The slider hides between 9.92 s (0.86 + 0.2 + 1.9 + 0.1 + 6.86) and 10.02 s.
        Assert.False(slider.gameObject.activeSelf);
    }

    [Fact]
    public void DotsFollowContentRanges()
    {
        var d = With<DotImageHandling>();
        d.Dot1 = Obj("d1", active: false);
        d.Dot2 = Obj("d2");
        d.Content = Obj("c").AddComponent<RectTransform>();
        // Which dot shows depends on the previous state as well as the position. x = 250 shows
        // Dot1 at first but Dot2 after the step at 50.
        foreach (var (x, one) in new[] { (250f, true), (50f, false), (250f, false), (70f, false), (100f, true), (-5f, true) })
        {
            d.Content.position = new Vector3(x, 0, 0);
            Frame();
            Assert.Equal(one, d.Dot1.activeSelf);
            Assert.Equal(!one, d.Dot2.activeSelf);
        }
    }

    [Fact]
    public void HazardWavesAndScore()
    {
        var pc = With<PointsController>();
        pc.hazard = Obj("hz", tag: "Hz");
        pc.spawnValues = new Vector3(5, 1, 9);
        pc.hazardCount = 2;
        pc.spawnWait = 0.1f;
        pc.startWait = 1;
        pc.scoreText = Obj("score").AddComponent<GUIText>();
        // Before startWait only the template hazard exists and the score reads 0.
        Run(0.9f);
        Assert.Equal("Score: 0", pc.scoreText.text);
        Assert.Single(GameObject.FindGameObjectsWithTag("Hz"));
        Run(1.1f);
        var hz = GameObject.FindGameObjectsWithTag("Hz");
        // Hazards are counted after 2 s in total. hazardCount has also grown from 2, so waves get
        // larger.
        Assert.InRange(hz.Length, 10, 13);
        Assert.InRange(pc.hazardCount, 20, 23);
        foreach (var h in hz)
            if (h != pc.hazard) Assert.True(Mathf.Abs(h.transform.position.x) <= 5 && h.transform.position.z == 9);
        pc.AddScore(7); pc.AddScore(5);
        Assert.Equal("Score: 12", pc.scoreText.text);
    }

    [Fact]
    public void AnimatorSpeedJumpAttacks()
    {
        var ac = With<AnimationController>();
        ac.target = ac.gameObject.AddComponent<Animator>();
        ac.gameObject.AddComponent<Rigidbody>().velocity = new Vector3(3, 5, 4);
        ac.GetComponent<ThirdPersonController>().isJumping = true;
        Frame();
        // speed is the horizontal speed: velocity (3, 5, 4) gives √(3² + 4²) = 5, ignoring y.
        Assert.Equal(5, ac.target.GetFloat("speed"), 4);
        Assert.True(ac.target.GetBool("jump"));
        // Index n holds how long attack n stays set; index 0 is unused.
        float[] delay = { 0, 2.09f, 1.02f, 2.22f, 1.14f, 1.14f, 2.1f };
        var seen = new HashSet<int>();
        int At() => ac.target.GetInteger("attack");
        // A fixed seed makes the random attack sequence repeatable. The loop stops once all six
        // attacks have been seen, or after 60 tries.
        Random.InitState(1);
        for (int i = 0; i < 60 && seen.Count < 6; i++)
        {
            ac.SendMessage("StartAttack");
            int n = At();
            seen.Add(n);
            Run(delay[n] - 0.05f);
            // The attack is still set just before its delay runs out and is cleared 0.05 s after
            // it.
            Assert.Equal(n, At());
            Run(0.1f);
            Assert.Equal(0, At());
        }
        Assert.Equal(6, seen.Count);
    }

    [Theory, InlineData(1, true), InlineData(0, false)]
    public void StatusSuccessOnlyPositive(int s, bool ok)
    {
        // Status 1 counts as success and 0 does not.
        Assert.Equal(ok, CommonTypesUtil.StatusIsSuccess((ResponseStatus)s));
    }
}

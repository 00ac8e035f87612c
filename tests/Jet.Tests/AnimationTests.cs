/*
 * Exercises the SVG animation layer against the MainMenu document: a player bound to the
 * hierarchy, the lower-level Animator stepping one sequence, group binding that hands out track
 * ids, and a sub-player that plays sequences from a queue. Time moves only in fixed steps through
 * Run, so each pose the tests assert follows from exact sums of Step. In Open, the list's y runs
 * linearly from 200 at 0 s to 100 at its 1 s end, which gives 175 at 0.25 s and 125 at 0.75 s.
 * Poses reach the entities only when UpdateHierarchy is called.
 */
using Jet.SVG;
using UnityEngine;
using Xunit;

namespace Jet.Tests
{
    public class AnimationTests : HostTest
    {
        // 1/16 s: a step whose sums are exact, under the player's 0.08 s cap.
        private const float Step = 0.0625f;

        /// <summary>
        /// Built anew with each test instance. The by-index part of the first test calls Menu
        /// again, so its second player binds to a separate hierarchy.
        /// </summary>
        private readonly SVGResource m_Svg = Menu();

        private static SVGResource Menu()
        {
            SVGResource svg = new SVGResource();
            svg.Load("SVG/MainMenu");
            return svg;
        }

        private static SVGAnimationResource Load(string name)
        {
            SVGAnimationResource anim = new SVGAnimationResource();
            // Asserting the load makes a missing asset fail here, not later at a null sequence or
            // track.
            Assert.True(anim.Load("SVG/Animations/" + name));
            return anim;
        }

        private SVGAnimationPlayer Bound(string name)
        {
            SVGAnimationPlayer player = new SVGAnimationPlayer(Load(name));
            // Binding happens before any sequence is played. The tests call PlaySequence only on a
            // player that is already bound.
            player.BindToHierarchy(m_Svg.GetHierarchy());
            return player;
        }

        /// <summary>
        /// Animate runs once per frame, but the pose is written once, after the last step. An
        /// assert therefore sees the time frames * delta: four default steps give 0.25 s.
        /// </summary>
        private static void Run(SVGAnimationPlayer player, int frames, float delta = Step)
        {
            for (int i = 0; i < frames; i++) player.Animate(delta);
            player.UpdateHierarchy();
        }

        /// <summary>
        /// Unlike the player overload, this never writes poses. The queue test calls
        /// UpdateHierarchy itself before it reads a position.
        /// </summary>
        private static void Run(SVGSubAnimationPlayer queue, int frames)
        {
            for (int i = 0; i < frames; i++) queue.Animate(Step);
        }

        /// <summary>
        /// ORs the track index into the high mask, giving the id a bound entity reports. For
        /// example, Id(1) is 0xffff0001, a negative int. An entity without a track reads 0.
        /// </summary>
        private static int Id(int track) { return track | unchecked((int)0xffff0000); }

        [Fact]
        public void PlayerMovesBoundEntitiesToTheInterpolatedKeysOfBothVersions()
        {
            SVGGroup list = m_Svg.FindGroup("OptionList");
            SVGEntity anchor = list.CreatePivot();
            SVGAnimationPlayer player = Bound("MainMenuByName");
            player.PlaySequence("Open");
            // Four steps give 0.25 s, so the list is a quarter of the way through its keys: y 200
            // - 25 = 175, alpha 0.25, rotation 22.5.
            Run(player, 4);
            Assert.Equal(new Vector2(312, 175), (Vector2)list.GetPosition());
            Assert.True(list.GetRotation() == Quaternion.Euler(0, 0, 22.5f));
            Assert.Equal(new Vector2(1.25f, 1.25f), (Vector2)list.GetScale());
            Assert.Equal(0.25f, list.GetColour().a);
            // A pivot created before binding follows its group's track as well.
            Assert.Equal(new Vector2(10, 5), (Vector2)anchor.GetPosition());
            Assert.Equal(new Vector2(25, 100), (Vector2)m_Svg.Find("Option1").GetPosition());

            // Shown at once, with Option1's shorter track holding its last key.
            player.SetSequenceTime(0.75f);
            // SetSequenceTime takes effect without any Animate call. UpdateHierarchy alone writes
            // the 0.75 s pose: y 200 - 75 = 125.
            player.UpdateHierarchy();
            Assert.Equal(125, list.GetPosition().y);
            Assert.Equal(50, m_Svg.Find("Option1").GetPosition().x);

            // Open runs at 10 frames a second: 0.25 s shows frame 0.2 until 0.3.
            player.SetQuantized(true);
            player.SetSequenceTime(0.25f);
            player.UpdateHierarchy();
            Assert.Equal(180, list.GetPosition().y, 3);
            // 0.25 + 0.04 = 0.29, which is still inside frame 0.2, so y stays at 180.
            Run(player, 1, 0.04f);
            Assert.Equal(180, list.GetPosition().y, 3);
            // 0.29 + 0.02 = 0.31 crosses 0.3, and the quantized pose jumps to frame 0.3's y of
            // 170.
            Run(player, 1, 0.02f);
            Assert.Equal(170, list.GetPosition().y, 3);

            SVGResource svg = Menu();
            SVGEntity title = svg.Find("Title"), box = svg.Find("Option2Box");
            SVGAnimationPlayer byIndex = new SVGAnimationPlayer(Load("MainMenuByIndex"));
            byIndex.BindToHierarchy(svg.GetHierarchy());
            byIndex.PlaySequence("Show");
            Run(byIndex, 4);
            Assert.Equal(new Vector2(312, 30), (Vector2)title.GetPosition());
            Assert.Equal(0.25f, title.GetColour().a);
            Assert.Equal(new Vector2(1.5f, 1.5f), (Vector2)box.GetScale());
            Assert.True(box.GetRotation() == Quaternion.Euler(0, 0, 11.25f));
            // Hide lists the box's track first: the remap takes each node to its own track.
            byIndex.PlaySequence("Hide");
            // No Animate call is made, so Hide is shown at its start time.
            byIndex.UpdateHierarchy();
            Assert.Equal(new Vector2(5, 0), (Vector2)box.GetPosition());
            Assert.Equal(new Vector2(312, 0), (Vector2)title.GetPosition());
        }

        [Fact]
        public void PlayerStopsOnItsEndPoseLoopsAndRunsBackward()
        {
            SVGGroup list = m_Svg.FindGroup("OptionList");
            SVGAnimationPlayer player = Bound("MainMenuByName");
            player.Looping(false);
            player.PlaySequence("Open");
            // The 0.5 s delta is cut to the 0.08 s cap before it is added.
            Run(player, 1, 0.5f);
            Assert.Equal(0.08f, player.GetSequenceTime());
            // 0.08 + 12 * 0.08 = 1.04 passes the 1 s end. Without looping the player stops, clamps
            // the time to 1.0 and holds y 100.
            Run(player, 12, 0.08f);
            Assert.False(player.IsPlaying());
            Assert.Equal(1.0f, player.GetSequenceTime());
            Assert.Equal(100, list.GetPosition().y);

            player.SetPlayRate(-1);
            player.PlaySequence("Open");
            // Playing backward from 0.5, one step reaches 0.4375, so y is 200 - 43.75 = 156.25.
            player.SetSequenceTime(0.5f);
            Run(player, 1);
            Assert.Equal(156.25f, list.GetPosition().y, 3);
            // Seven more steps of 0.0625 land exactly on 0, and the player is still playing. Only
            // the step past the start stops it on the start pose.
            Run(player, 7);
            Assert.True(player.IsPlaying());
            Run(player, 1);
            Assert.False(player.IsPlaying());
            Assert.Equal(200, list.GetPosition().y);
            Assert.Equal(0, list.GetColour().a);

            player.SetPlayRate(1);
            player.Looping(true);
            player.PlaySequence("Open");
            // Forty steps make 2.5 s. With looping this is two wraps and a remainder of 0.5,
            // counted from 0 because PlaySequence restarts the time.
            Run(player, 40);
            Assert.True(player.IsPlaying());
            Assert.Equal(2, player.LoopCount());
            Assert.Equal(0.5f, player.GetSequenceTime());
        }

        [Fact]
        public void AnimatorCountsEachPassEitherWayAndHoldsTheKeysAroundItsTime()
        {
            Animator<SVGAnimationFrame> animator = new Animator<SVGAnimationFrame>(1);
            animator.SetAnimation(Load("MainMenuByName").FindSequence("Open"));
            // 2.75 s over a 1 s sequence counts two passes and leaves 0.75. Option1's track has
            // ended by then, so its current and next keys are both 1, and its output holds x 50.
            animator.Advance(2.75f);
            Assert.Equal(2, animator.GetLoopCount());
            AnimState<SVGAnimationFrame> option1 = animator.GetState(1);
            Assert.Equal(1, option1.GetCurrentKeyFrame());
            Assert.Equal(1, option1.GetNextKeyFrame());
            Assert.Equal(50, option1.Output().m_Position[0]);

            // Going back 1.5 from 0.75 reaches -0.75. The time wraps to 0.25, and the backward
            // crossing counts as a third pass.
            animator.Advance(-1.5f);
            Assert.Equal(3, animator.GetLoopCount());
            Assert.Equal(0.25f, animator.GetTime());
            AnimState<SVGAnimationFrame> list = animator.GetState(0);
            Assert.Equal(0, list.GetCurrentKeyFrame());
            Assert.Equal(1, list.GetNextKeyFrame());
            // The time delta is measured from key 0, and 0.25 s in gives y 175.
            Assert.Equal(0.25f, list.GetCurrentTimeDelta());
            Assert.Equal(175, list.Output().m_Position[1]);
        }

        [Fact]
        public void BindToGroupBindsInHierarchyOrderByNameOrByOrderElseThePivot()
        {
            SVGGroup list = m_Svg.FindGroup("OptionList");
            SVGAnimationPlayer player = new SVGAnimationPlayer(Load("MainMenuByName"));
            // Open's tracks: OptionList, Option1, Option0. The group is not its own member, and
            // Option0 comes before Option1.
            player.BindToGroup(list);
            Assert.Equal(0, list.GetAnimationId());
            Assert.Equal(Id(1), m_Svg.Find("Option1").GetAnimationId());
            Assert.Equal(0, m_Svg.Find("Option0").GetAnimationId());

            player.UnBind();
            // With true, tracks are handed out by position in hierarchy order, depth first.
            // Option0 and its two children take tracks 0 to 2, and Open's three tracks run out
            // before Option1.
            player.BindToGroup(list, true);
            Assert.Equal(Id(0), m_Svg.Find("Option0").GetAnimationId());
            Assert.Equal(Id(1), m_Svg.Find("Option0Box").GetAnimationId());
            Assert.Equal(Id(2), m_Svg.Find("Option0Text").GetAnimationId());
            Assert.Equal(0, m_Svg.Find("Option1").GetAnimationId());

            SVGGroup option1 = m_Svg.FindGroup("Option1");
            player.PlaySequence("Spin");
            // Spin's single track lands on the group's pivot. After 16 steps (1.0 s) the pivot
            // stands at (312, 200), turned 90, while the group keeps its own position.
            player.BindToGroup(option1);
            Run(player, 16);
            Assert.Equal(Id(0), option1.GetPivot().GetAnimationId());
            Assert.Equal(new Vector2(312, 200), (Vector2)option1.GetPivot().GetPosition());
            Assert.True(option1.GetPivot().GetRotation() == Quaternion.Euler(0, 0, 90));
            Assert.Equal(new Vector2(0, 100), (Vector2)option1.GetPosition());

            // A group with no members in the hierarchy binds the single track to its pivot.
            SVGGroup empty = new SVGGroup();
            // The group is added to the hierarchy before binding, so it has a place but no
            // members.
            m_Svg.GetHierarchy().AddChild(empty);
            player.BindToGroup(empty);
            Assert.Equal(Id(0), empty.GetPivot().GetAnimationId());
        }

        [Fact]
        public void QueuePlaysInTurnWithLoopsDelayAndHoldAndClearKeepsWhatIsPlaying()
        {
            SVGGroup list = m_Svg.FindGroup("OptionList");
            SVGSubAnimationPlayer queue = new SVGSubAnimationPlayer(Load("MainMenuByName"), m_Svg.GetHierarchy());
            // Constructing the queue with the hierarchy does not bind its inner player, so the
            // player is bound here.
            queue.GetSVGAnimationPlayer().BindToHierarchy(m_Svg.GetHierarchy());
            queue.PlaySequence("Open");
            queue.QueueSequence("Spin", 2);
            queue.QueueSequence("Open", 0, 1.0f, true, 0.2f);
            Run(queue, 1);
            // The rate scales the step: 0.0625 + 2 * 0.0625 = 0.1875.
            queue.SetPlayRate(2);
            Run(queue, 1);
            Assert.Equal(0.1875f, queue.GetSequenceTime());
            // Seven more frames of 0.125 reach 1.0625, past Open's 1 s end, yet both queued
            // entries remain. Spin becomes current on the following frame.
            Run(queue, 7);
            Assert.Equal(2, queue.GetQueueLength());
            Run(queue, 1);
            Assert.Equal("Spin", queue.GetCurrentSequence().GetName());
            Run(queue, 62);
            Assert.Equal(1, queue.LoopCount());
            Run(queue, 1);
            Assert.Equal(1, queue.GetQueueLength());
            // Spin stays current for three more frames, and the queued Open takes over on the
            // fourth.
            Run(queue, 3);
            Assert.Equal("Spin", queue.GetCurrentSequence().GetName());
            Run(queue, 1);
            Assert.Equal("Open", queue.GetCurrentSequence().GetName());
            // Twenty steps make 1.25 s, past Open's end. Asked to hold, the queue stays unfinished
            // and keeps the end pose of y 100.
            Run(queue, 20);
            queue.UpdateHierarchy();
            Assert.False(queue.Finished());
            Assert.Equal(100, list.GetPosition().y);

            queue.PlaySequence("Spin", 5);
            Run(queue, 4);
            // StopLooping cuts Spin's five requested passes short. The queue finishes after 28
            // further frames.
            queue.StopLooping();
            Run(queue, 27);
            Assert.False(queue.Finished());
            Run(queue, 1);
            Assert.True(queue.Finished());

            // Open with 2 plays for 2.0 s, which is 32 steps. One step before the clear and thirty
            // after leave it unfinished, and the 32nd ends it.
            queue.PlaySequence("Open", 2);
            queue.QueueSequence("Spin");
            Run(queue, 1);
            // Clearing drops only the waiting Spin. The Open already playing still counts as in
            // the queue.
            queue.ClearSequenceQueue();
            Assert.True(queue.IsSequenceInQueue("Open"));
            Assert.False(queue.IsSequenceInQueue("Spin"));
            Run(queue, 30);
            Assert.False(queue.Finished());
            Run(queue, 1);
            Assert.True(queue.Finished());
        }
    }
}

/*
 * Checks the engine's core services on the test host: the Engine component singleton, the debug
 * overlay's frame averaging, event dispatch, touch polling into fixed slots, the keyboard wrapper,
 * deferred screen capture, the live editor's registry and the Singleton guard. Where components
 * must update or render, a test sets Time.deltaTime, Input.touches or Screen fields and calls
 * UnityHost.RunFrame. It then reads results back through the component's own API, GUI.labels or
 * the console log the base class captures.
 */
using System;
using System.Text;
using Jet;
using UnityEngine;
using Xunit;

namespace Jet.Tests
{
    public class CoreTests : HostTest
    {
        [Fact]
        public void EngineAwakeMakesTheInstanceWithItsComponentsChild()
        {
            // Before any Engine component exists, Instance returns null and writes a message to
            // the log.
            Assert.Null(Engine.Instance());
            Assert.Contains("Engine not instantiated", Log.ToString());

            // The instance and its EngineComponents child exist as soon as the component is added,
            // before any frame runs.
            Engine engine = new GameObject("Main").AddComponent<Engine>();
            Assert.Same(engine, Engine.Instance());
            Assert.Same(engine.transform, GameObject.Find("EngineComponents").transform.parent);
        }

        [Fact]
        public void DebugOverlayAveragesSixteenFramesAndShowsTextOnce()
        {
            DebugTools tools = new GameObject("Main").AddComponent<DebugTools>();
            tools.m_ShowVersionNumber = true;
            tools.m_VersionNumber = "v1.2";
            Time.deltaTime = 0.05f;
            // Sixteen frames of 0.05 s average to 0.05 s per frame, shown as FPS 1 / 0.05 = 20 and
            // MS 50.
            for (int i = 0; i < 16; i++) UnityHost.RunFrame();
            Assert.StartsWith("v1.2\nFPS:20\nMS:50\n", GUI.labels[0]);
            // At 20 FPS the label is red, and at 100 FPS it is black, so the colour follows the
            // averaged rate.
            Assert.Equal(Color.red, tools.m_Skin.label.normal.textColor);

            Time.deltaTime = 0.01f;
            // Another sixteen frames replace the average wholly: 0.01 s shows 100 FPS and 10 ms.
            for (int i = 0; i < 16; i++) UnityHost.RunFrame();
            Assert.Contains("FPS:100\nMS:10\n", GUI.labels[0]);
            Assert.Equal(Color.black, tools.m_Skin.label.normal.textColor);

            tools.AddDebugText("hello\n");
            UnityHost.RunFrame();
            // Added text appears in the next frame's label, ahead of the SVG traversal counters.
            Assert.Contains("hello\nSVG NodesTraversed: ", GUI.labels[0]);
            Assert.Contains("SVG FindTraversals: ", GUI.labels[0]);
            UnityHost.RunFrame();
            // The text is not kept, and the following frame's label drops it.
            Assert.DoesNotContain("hello", GUI.labels[0]);
        }

        [Fact]
        public void EventsReachTheirRegisteredCallbacksOnly()
        {
            object got = null;
            int calls = 0;
            CallBackManager.CallBackDelegate callBack = delegate (object data) { got = data; calls++; };
            EventManager.Instance().RegisterForEvent(callBack, "Score");
            EventManager.Instance().TriggerEvent("Score", 42);
            // The callback is registered only for Score, so the Other event leaves it alone.
            EventManager.Instance().TriggerEvent("Other", 7);
            Assert.Equal(42, got);
            Assert.Equal(1, calls);

            // Once deregistered, the callback is no longer called, and calls stays at 1.
            EventManager.Instance().DeRegisterForEvent(callBack, "Score");
            EventManager.Instance().TriggerEvent("Score", 5);
            Assert.Equal(1, calls);
        }

        [Fact]
        public void PollTouchDataFillsSlotsAndKeepsThePositionOnRelease()
        {
            TouchData[] slots = new TouchData[2];
            Input.touches = new[] { Finger(5, TouchPhase.Began, 10, 20), Finger(6, TouchPhase.Began, 30, 40) };
            // The return value is the number of slots held down: two fingers began in two free
            // slots.
            Assert.Equal(2, InputUtils.PollTouchData(slots));
            Assert.True(slots[0].touchThisFrame && slots[0].touchDown && slots[1].touchDown);
            Assert.Equal(new Vector3(30, 40, 0), slots[1].position);

            // A third finger finds no free slot and is ignored.
            Input.touches = new[] { Finger(5, TouchPhase.Moved, 11, 21), Finger(7, TouchPhase.Began, 50, 50) };
            // Finger 6 is absent from this frame but never ended, so it still holds slot 1. Slot 0
            // follows finger 5 by id, and finger 7 finds nothing free.
            Assert.Equal(2, InputUtils.PollTouchData(slots));
            Assert.False(slots[0].touchThisFrame);
            Assert.Equal(new Vector3(11, 21, 0), slots[0].position);

            Input.touches = new[] { Finger(5, TouchPhase.Ended, 99, 99) };
            Assert.Equal(1, InputUtils.PollTouchData(slots));
            Assert.True(slots[0].releaseThisFrame);
            // Ended releases slot 0, and the count drops to 1. The position stays at the last
            // Moved point (11, 21), not the release point (99, 99).
            Assert.Equal(new Vector3(11, 21, 0), slots[0].position);

            // The released slot is free again for a finger with a new id.
            Input.touches = new[] { Finger(8, TouchPhase.Began, 60, 70) };
            // Finger 8 takes the freed slot 0, and the count is 2 again with slot 1 still held.
            Assert.Equal(2, InputUtils.PollTouchData(slots));
            Assert.Equal(new Vector3(60, 70, 0), slots[0].position);

            InputManager.Instance().ConsumeInput();
            Assert.True(InputManager.Instance().IsInputConsumed());
            InputManager.Instance().UnConsumeInput();
            Assert.False(InputManager.Instance().IsInputConsumed());
        }

        [Fact]
        public void KeyboardReadsBackWhatWasTyped()
        {
            Keyboard keyboard = new Keyboard();
            Assert.False(keyboard.IsActive());
            keyboard.Open("Name");
            Assert.True(keyboard.IsActive());
            // The wrapper reads the live keyboard's text and done flag each time it is asked.
            TouchScreenKeyboard.current.text = "Player One";
            Assert.Equal("Player One", keyboard.GetInputString());
            Assert.False(keyboard.IsDone());
            TouchScreenKeyboard.current.done = true;
            Assert.True(keyboard.IsDone());
            keyboard.Close();
            Assert.False(keyboard.IsActive());
        }

        [Fact]
        public void ScreenShotCaptureCopiesTheRectangleAfterRender()
        {
            Screen.width = 4;
            Screen.height = 4;
            Screen.pixels = new Color[16];
            // Row-major index 1 * 4 + 2 is the screen pixel at x 2, y 1.
            Screen.pixels[1 * 4 + 2] = Color.red;
            new GameObject("Camera").AddComponent<ScreenShotCapture>();
            Texture2D target = new Texture2D(2, 2);

            // The rectangle starts at (2, 1) and is written at target offset (1, 0), so the red
            // pixel lands at 2 - 2 + 1, 1 - 1 + 0 = (1, 0).
            ScreenShotCapture.QueueCapture(target, new Rect(2, 1, 2, 2), 1, 0);
            Assert.NotEqual(Color.red, target.GetPixel(1, 0));
            // Nothing is copied when the capture is queued. The copy happens when a frame renders.
            UnityHost.RunFrame();
            Assert.Equal(Color.red, target.GetPixel(1, 0));
            // The 4x4 screen is set back to 1024x768.
            Screen.width = 1024;
            Screen.height = 768;
        }

        [Fact]
        public void LiveEditorFindsSortsAndDropsObjects()
        {
            LiveEditor editor = Singleton<LiveEditor>.Instance();
            object b = new object(), a = new object();
            LiveEditor.LiveEditorOnGUIDelegate callback = delegate { };
            editor.RegisterObject(b, "b", callback);
            // A null callback is accepted.
            editor.RegisterObject(a, "a", null);
            Assert.Equal("b", editor.FindObject(b).m_Name);
            Assert.Same(callback, editor.FindObject(b).m_Deleg);

            // Sorting orders objects by name, so a comes before b even though it was registered
            // second.
            editor.SortObjects();
            Assert.True(editor.GetObjects().IndexOf(editor.FindObject(a)) < editor.GetObjects().IndexOf(editor.FindObject(b)));

            editor.DeRegisterObject(a);
            editor.DeRegisterObject(b);
            Assert.Null(editor.FindObject(a));
            Assert.Null(editor.FindObject(b));
        }

        [Fact]
        public void SingletonRefusesPublicConstructorsAndHandsOutOneInstance()
        {
            Assert.Same(Singleton<LiveEditor>.Instance(), Singleton<LiveEditor>.Instance());
            Assert.True(Singleton<LiveEditor>.IsInstanced());
            // StringBuilder has a public constructor, so asking Singleton for it throws.
            Assert.Throws<InvalidOperationException>(() => Singleton<StringBuilder>.Instance());
        }
    }
}

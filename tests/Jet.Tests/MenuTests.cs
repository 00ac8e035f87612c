/*
 * Drives the menu system on the host: the Menus manager that starts from the MenuRoot wired up by
 * the base class, its Main and Quit pages, and a MenuScrollPanel built by hand on a MainMenu
 * layer. Touch turns document points into bottom-up screen touches. Process runs one input update
 * and one layer process, then returns the option list's vertical offset, so each scroll assert
 * sees the panel one step later. After a release, a drag keeps 90% of its speed each step, and
 * past the top end 80% of the overshoot remains each step.
 */
using System.Collections.Generic;
using System.Xml;
using Jet.Menus;
using Jet.SVG;
using UnityEngine;
using Xunit;

namespace Jet.Tests
{
    public class MenuTests : HostTest
    {
        private static Menus.Menus StartMenus()
        {
            StartMenuRoot();
            // The manager is reached as the parent of its first menu layer.
            return (Menus.Menus)Menus.Menus.m_MenuList.m_MenuLayers[0].GetParent();
        }

        /// <summary>Touches at a point of the 1024x768 document, which fills the 1024x768 screen.</summary>
        private static void Touch(TouchPhase phase, float x, float y)
        {
            // Screen y counts up from the bottom, so document y 350 becomes 768 - 350 = 418.
            Input.touches = new[] { Finger(0, phase, x, 768 - y) };
        }

        [Fact]
        public void MenusEnterTheDefaultPageAndChangePagesOverProcessCalls()
        {
            Menus.Menus menus = StartMenus();
            MenuLayer main = menus.FindMenuLayer("MainLayer");
            Assert.Equal("Main", menus.GetCurrentMenu().GetName());
            Assert.True(main.IsVisible() && main.HasFocus());
            // Four frames pass, and the Quit layer stays hidden while Main is current.
            for (int i = 0; i < 4; i++) UnityHost.RunFrame();
            Assert.False(menus.FindMenuLayer("QuitLayer").IsVisible());
            Assert.Null(menus.FindMenu("Nowhere"));
            Assert.Null(menus.FindMenuLayer("Nowhere"));
            Assert.True(menus.IsIdle());

            menus.StartMenu("Quit");
            // StartMenu takes focus away at once, but the page only changes on the next frame.
            Assert.True(menus.PageChanging() && !menus.IsIdle());
            Assert.False(main.HasFocus());
            UnityHost.RunFrame();
            Assert.Equal("Quit", menus.GetCurrentMenu().GetName());
            Assert.Equal("Main", menus.GetLastMenu().GetName());
            Assert.Equal("Main", menus.GetPreviousMenu());
            Assert.False(main.IsVisible());
            Assert.True(menus.IsIdle());

            // A null page exits the menus, and they report finished after one frame.
            menus.StartMenu((MenuPage)null);
            UnityHost.RunFrame();
            Assert.True(menus.MenuFinished());

            // Asked to, the manager terminates the scene once the last page has exited.
            menus.StartMenu("Main");
            UnityHost.RunFrame();
            menus.TerminateSceneWhenFinished();
            menus.StartMenu((MenuPage)null);
            UnityHost.RunFrame();
            // With termination requested, the manager reports neither finished nor idle once the
            // last page exits.
            Assert.False(menus.MenuFinished() || menus.IsIdle());

            menus.SetControllerForPlayer(1, 3);
            Assert.Equal(3, menus.GetControllerForPlayer(1));

            Menus.Menus.SetMenusList("Menus/Missing");
            // A list path that fails to load makes Instance return false.
            Assert.False(new Menus.Menus().Instance());
        }

        [Fact]
        public void MessageBoxShowsOnTheFourthProcessAndPlaysItsSound()
        {
            Menus.Menus menus = StartMenus();
            MenuLayerMessageBox box = (MenuLayerMessageBox)menus.FindMenuLayer("QuitLayer");
            // The sound name is static and outlives the test, so it is emptied here for silence
            // and emptied again at the end.
            MenuLayerMessageBox.s_OpenSFX = string.Empty;
            menus.StartMenu("Quit");
            List<bool> shown = new List<bool>();
            for (int i = 0; i < 4; i++)
            {
                UnityHost.RunFrame();
                shown.Add(box.IsVisible());
            }
            // The box appears only on the fourth frame after Quit starts.
            Assert.Equal(new[] { false, false, false, true }, shown);
            AudioSource source = GameObject.Find("AudioManager").GetComponent<AudioSource>();
            Assert.False(source.isPlaying);

            MenuLayerMessageBox.s_OpenSFX = "MenuOpen";
            // Entering the page directly plays the named sound through the AudioManager source.
            box.EnterPage();
            Assert.Equal("MenuOpen", source.clip.name);
            Assert.True(source.isPlaying);
            MenuLayerMessageBox.s_OpenSFX = string.Empty;

            box.SetText("Quit");
            // SetText takes a key and fills both the title and body text of the box.
            Assert.Equal("Quit the game?", box.GetSVGResource().FindText("ConfirmTitle").GetText());
            Assert.Equal("Your progress is saved.", box.GetSVGResource().FindText("ConfirmText").GetText());

            MenuAction yes = new MenuAction("Yes", "Main", eMenuAction.eAction_Select);
            box.SetMenuActions(yes, null);
            Assert.Same(yes, box.GetSelectAction());
        }

        [Fact]
        public void OptionTapEntersItsPageButADragDoesNot()
        {
            Menus.Menus menus = StartMenus();
            Touch(TouchPhase.Began, 500, 350);
            UnityHost.RunFrame();
            // Moving 70 units between Began and Ended makes this a drag, and no option is entered.
            Touch(TouchPhase.Moved, 500, 280);
            UnityHost.RunFrame();
            Touch(TouchPhase.Ended, 500, 280);
            UnityHost.RunFrame();
            Assert.Equal("Main", menus.GetCurrentMenu().GetName());

            Touch(TouchPhase.Began, 500, 320);
            UnityHost.RunFrame();
            Touch(TouchPhase.Ended, 500, 320);
            UnityHost.RunFrame();
            Input.touches = new Touch[0];
            UnityHost.RunFrame();
            // A tap at y 320 leads to Quit. The change shows only after a further frame with no
            // touches.
            Assert.Equal("Quit", menus.GetCurrentMenu().GetName());
        }

        private class RecordingOption : MenuOption
        {
            public List<int> m_Refreshed = new List<int>();

            public RecordingOption(SVGEntity entity) : base(entity, null) { }

            /// <summary>
            /// Records every virtual index the panel asks this slot to show, in order.
            /// </summary>
            public override void Refresh(int virtualIndex) { m_Refreshed.Add(virtualIndex); }
        }

        /// <summary>A shown, focused MainMenu layer with a panel built from the element and the four option slots.</summary>
        private static MenuScrollPanel Panel(string element, int virtualSize, out MenuLayer layer, out List<RecordingOption> options)
        {
            layer = new MenuLayer();
            layer.LoadSVG("SVG/MainMenu");
            layer.SetVisible(true);
            layer.SetFocus(true);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(element);
            MenuScrollPanel panel = new MenuScrollPanel();
            layer.AttachNode(panel);
            // The panel reads its name and settings from the element, and the four option slots
            // are added after this call.
            panel.SetMenuData(layer, layer.GetSVGResource(), doc.DocumentElement);
            options = new List<RecordingOption>();
            for (int i = 0; i < 4; i++)
            {
                RecordingOption option = new RecordingOption(layer.GetSVGResource().Find("Option" + i));
                panel.AttachNode(option);
                panel.AddMenuOption(option);
                options.Add(option);
            }
            // The virtual size is set once the slots exist.
            panel.SetVirtualSize(virtualSize);
            return panel;
        }

        private static float Process(MenuLayer layer)
        {
            // Input is updated first, so the layer sees this step's touches.
            MenuControllers.UpdateInput();
            layer.Process();
            return layer.GetSVGResource().FindGroup("OptionList").GetOffset().y;
        }

        private const string VerticalList = "<scrollpanel name='OptionList' vertical='1' clipbox='ListClip'/>";

        [Fact]
        public void DragMovesTheListAlongItsAxisThenDecaysAndSpringsBackAtEitherEnd()
        {
            MenuLayer layer;
            List<RecordingOption> options;
            Panel(VerticalList, 10, out layer, out options);
            Touch(TouchPhase.Began, 500, 350);
            Process(layer);
            Touch(TouchPhase.Moved, 540, 330);
            // The move of (40, -20) in document units shifts only y, because the panel is
            // vertical.
            Assert.Equal(-20, Process(layer), 3);
            Assert.Equal(0, layer.GetSVGResource().FindGroup("OptionList").GetOffset().x);
            Touch(TouchPhase.Ended, 540, 330);
            float a = Process(layer), b = Process(layer), c = Process(layer);
            // On release the list keeps moving at 90% of its speed: -20 + 0.9 * -20 = -38.
            Assert.Equal(-38, a, 3);
            // Each further step is 0.9 times the one before.
            Assert.Equal(0.9f, (c - b) / (b - a), 3);

            MenuScrollPanel panel = Panel(VerticalList, 4, out layer, out options);
            Touch(TouchPhase.Began, 500, 300);
            Process(layer);
            Touch(TouchPhase.Moved, 500, 340);
            // Four items fill the four slots, so dragging down 40 past the top moves the list only
            // 20.
            Assert.Equal(20, Process(layer), 3);
            Touch(TouchPhase.Ended, 500, 340);
            // Past the top end, 80% of the overshoot remains each step: 20 gives 16, then 12.8.
            Assert.Equal(16, Process(layer), 3);
            Assert.Equal(12.8f, Process(layer), 3);
            panel.SetScrollOffset(new Vector4(0, -80));
            // An offset set beyond the far end is pulled back by 6 on the next process.
            Assert.Equal(-74, Process(layer), 3);
        }

        [Fact]
        public void LockScrollOffsetClampsThenJumpsOrEasesAndReleases()
        {
            MenuLayer layer;
            List<RecordingOption> options;
            MenuScrollPanel panel = Panel(VerticalList, 20, out layer, out options);
            // Ends 15 slots past the clip box: -380 + 300 - 200 - 15 * 100.
            panel.LockScrollOffset(new Vector4(0, -5000));
            Assert.Equal(-1780, panel.GetScrollOffset().y, 3);
            // A positive offset clamps to the top, 0.
            panel.LockScrollOffset(new Vector4(0, 50));
            Assert.Equal(0, panel.GetScrollOffset().y);

            panel.LockScrollOffset(new Vector4(0, -300), true, true);
            // With both flags set the lock eases. The first process covers -100 of the -300, and
            // the later ones finish the move and release the lock.
            Assert.Equal(-100, Process(layer), 3);
            for (int i = 0; i < 40; i++) Process(layer);
            Assert.Equal(-300, panel.GetScrollOffset().y, 3);
            Assert.False(panel.IsLocked());
        }

        [Fact]
        public void SlotsRecycleOverTheVirtualListAndAParentTiesTheOffset()
        {
            MenuLayer layer;
            List<RecordingOption> options;
            MenuScrollPanel panel = Panel(VerticalList, 10, out layer, out options);
            panel.SetScrollOffset(new Vector4(0, -150));
            Process(layer);
            // Scrolled 150, slot 0 is reused for virtual index 4 and moved to y 400, at 100 per
            // slot.
            Assert.Equal(new Vector4(0, 400), options[0].GetEntity().GetPosition());
            panel.SetScrollOffset(new Vector4(0, -250));
            Process(layer);
            panel.SetScrollOffset(new Vector4(0, 0));
            Process(layer);
            Process(layer);
            // Each slot shows indices four apart. Slot 0 went from 0 to 4 and back, and slot 1
            // went to 5 on scrolling 250 and back to 1.
            Assert.Equal(new[] { 4, 0 }, options[0].m_Refreshed);
            Assert.Equal(new[] { 5, 1 }, options[1].m_Refreshed);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<scrollpanel name='Option1'/>");
            MenuScrollPanel child = new MenuScrollPanel();
            layer.AttachNode(child);
            child.SetMenuData(layer, layer.GetSVGResource(), doc.DocumentElement);
            child.SetParentScrollPanel(panel);
            panel.SetScrollOffset(new Vector4(0, -30));
            Process(layer);
            // A panel tied to a parent takes the parent's offset on the next process.
            Assert.Equal(new Vector4(0, -30), child.GetScrollOffset());

            panel.SetVirtualSize(2);
            Assert.True(options[1].GetEntity().IsVisible());
            // Shrinking the virtual size to 2 hides the slots with no item to show.
            Assert.False(options[2].GetEntity().IsVisible());
        }
    }
}

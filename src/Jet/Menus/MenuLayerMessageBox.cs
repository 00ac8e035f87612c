/*
 * Shows a confirmation message box as a menu layer. Initialize finds its title and text elements
 * in the layer's SVG resource. EnterPage plays the shared opening sound and hides the box, and
 * Process reveals it after a short frame delay. Callers set its wording by tag and store select
 * and cancel actions for other code to read back.
 */
using UnityEngine;
using Jet.SVG;

namespace Jet.Menus
{
    public class MenuLayerMessageBox : MenuLayer
    {
        /// <summary>
        /// Static, so one sound name serves every instance; it is played on each EnterPage.
        /// </summary>
        public static string s_OpenSFX = string.Empty;

        private MenuAction m_SelectAction;
        private MenuAction m_CancelAction;

        private SVGText m_Title;
        private SVGText m_Description;

        private int m_VisibleFrames = 0;

        public MenuLayerMessageBox() { 
        }

        public override bool Initialize()
        {
            SVGResource res = GetSVGResource();

            m_Title = res.FindText("ConfirmTitle");
            m_Description = res.FindText("ConfirmText");

            return base.Initialize();
        }

        public override void EnterPage()
        {
            base.EnterPage();
            m_VisibleFrames = 0;
            SetVisible(false);

            AudioManager.Instance().PlaySFX(s_OpenSFX, 1.0f, false);
        }

        public override void Process()
        {
            // After EnterPage resets the count to 0, the first three Process calls see 0, 1 and 2
            // and keep the box hidden; the fourth sees 3 and shows it.
            SetVisible(m_VisibleFrames > 2);

            m_VisibleFrames++;

            base.Process();
        }

        /// <summary>
        /// A tag such as "Quit" becomes "QuitTitle" and "QuitDescription"; if Initialize found no
        /// element for one of them, that element is skipped.
        /// </summary>
        public void SetText(string tag)
        {
            if (m_Title != null)
            {
                m_Title.SetTextTag(tag + "Title");
            }

            if (m_Description != null)
            {
                m_Description.SetTextTag(tag + "Description");
            }
        }

        /// <summary>
        /// The actions are only stored here and are not run by this class.
        /// </summary>
        public void SetMenuActions(MenuAction selectAction, MenuAction cancelAction)
        {
            m_SelectAction = selectAction;
            m_CancelAction = cancelAction;
        }

        public MenuAction GetSelectAction()
        {
            return m_SelectAction;
        }

        public MenuAction GetCancelAction()
        {
            return m_CancelAction;
        }
    }
}

/*
 * Tests the SVG scene graph and its renderables. It loads the shipped "SVG/MainMenu" document and
 * looks up nodes, bounds and visibility. It covers sibling links and world transforms on bare
 * entities, dictionary text drawn in the GUI pass, number formatting and font caching. It also
 * checks what the donut and hit box submit to the menu renderer. Render counts come from the
 * static SVGMetrics counter, which Rendered resets before each pass.
 */
using System.Collections.Generic;
using Jet.SVG;
using UnityEngine;
using Xunit;

namespace Jet.Tests
{
    public class SvgTests : HostTest
    {
        [Fact]
        public void ShippedDocumentLoadsFindsBoundsAndHides()
        {
            SVGResource svg = new SVGResource();
            // Load reports a missing resource by returning false rather than throwing.
            Assert.True(svg.Load("SVG/MainMenu"));
            Assert.False(new SVGResource().Load("SVG/Missing"));
            SVGGroup list = svg.FindGroup("OptionList");
            Assert.NotNull(list);
            Assert.NotNull(svg.FindText("Title"));
            // Typed finds check the node kind too: "Title" exists as text but not as a group.
            Assert.Null(svg.FindGroup("Title"));
            Assert.Null(svg.Find("Nothing"));

            Vector2 tl, br;
            svg.Find("Option1Box").GetBounds(out tl, out br);
            Assert.Equal(new Vector2(312, 300), tl);
            Assert.Equal(new Vector2(712, 380), br);
            // Offsetting the group moves its children: Option1Box's top-left y goes from 300 to
            // 250.
            list.SetOffset(new Vector4(0, -50));
            svg.Find("Option1Box").GetBounds(out tl, out br);
            Assert.Equal(new Vector2(312, 250), tl);
            // A group's bounds cover its children after the offset, here from (312, 150) to (712,
            // 530).
            list.GetBounds(out tl, out br);
            Assert.Equal(new Vector2(312, 150), tl);
            Assert.Equal(new Vector2(712, 530), br);

            int all = Rendered(svg.GetHierarchy());
            // SetVisible(0) hides the group, and 13 fewer nodes render; -1 restores the full
            // count.
            list.SetVisible(0);
            Assert.Equal(all - 13, Rendered(svg.GetHierarchy()));
            list.SetVisible(-1);
            Assert.Equal(all, Rendered(svg.GetHierarchy()));
        }

        private static int Rendered(SVGEntity root)
        {
            // SVGMetrics is static, so the counter must be reset before each render or earlier
            // passes would add to it.
            SVGMetrics.Reset();
            root.Render();
            return SVGMetrics.NodesRendered;
        }

        [Fact]
        public void SiblingLinksAndWorldMatricesFollowTheTree()
        {
            SVGEntity parent = new SVGEntity(), a = new SVGEntity(), b = new SVGEntity(), c = new SVGEntity();
            parent.AddChild(a);
            parent.AddChild(c);
            // AddChildAfter inserts b after a, so it lands between a and c and both neighbours are
            // relinked.
            parent.AddChildAfter(b, a);
            Assert.Same(b, a.NextSibling());
            Assert.Same(c, b.NextSibling());
            Assert.Same(b, c.PreviousSibling());
            // Removal links a and c directly and detaches b from the parent.
            parent.RemoveChild(b);
            Assert.Same(c, a.NextSibling());
            Assert.Same(a, c.PreviousSibling());
            Assert.Null(b.Parent());
            Assert.Same(c, parent.LastChild());

            // Searches by name pass over nodes that were never named.
            GeNode root = new GeNode(), first = new GeNode(), named = new GeNode(), last = new GeNode();
            named.SetName("Named");
            root.AddChild(first);
            root.AddChild(new GeNode());
            root.AddChild(named);
            root.AddChild(new GeNode());
            root.AddChild(last);
            Assert.Same(named, root.FirstChild("Named"));
            Assert.Same(named, root.LastChild("Named"));
            Assert.Same(named, first.NextSibling("Named"));
            Assert.Same(named, last.PreviousSibling("Named"));
            Assert.Null(root.FirstChild("Missing"));

            // The parent applies scale, then rotation in radians, then translation to the child:
            // (1, 0) × 2 = (2, 0), turned 90° to (0, 2), moved by (10, 0) to (10, 2).
            parent.SetPosition(new Vector4(10, 0));
            parent.SetRotation(Mathf.PI / 2);
            parent.SetScale(2);
            a.SetPosition(new Vector4(1, 0));
            Vector4 world = a.GetWorldPosition();
            Assert.Equal(10, world.x, 4);
            Assert.Equal(2, world.y, 4);

            Quaternion q = Quaternion.Euler(0, 0, 30);
            // QuaternionFromMatrix recovers the rotation of a TRS matrix whatever its translation;
            // Unity's quaternion == tolerates tiny differences.
            Assert.True(q == GeNode.QuaternionFromMatrix(Matrix4x4.TRS(new Vector3(5, 5, 0), q, new Vector3(1, 1, 1))));
        }

        [Fact]
        public void TextTakesDictionaryTagsNumbersAndDrawsInTheGuiPass()
        {
            StartMenuRoot();
            SVGResource svg = new SVGResource();
            svg.Load("SVG/MainMenu");
            SVGText title = svg.FindText("Title");
            // The tag is looked up in the dictionary, so GetText returns the looked-up string, not
            // the tag.
            title.SetTextTag("QuitTitle");
            Assert.Equal("Quit the game?", title.GetText());
            // The text is drawn as a GUI label during the frame, not as a sprite.
            UnityHost.RunFrame();
            Assert.Contains("Quit the game?", GUI.labels);
            // Hiding the root hides the text too, so the next frame records no label.
            svg.GetHierarchy().SetVisible(0);
            UnityHost.RunFrame();
            Assert.DoesNotContain("Quit the game?", GUI.labels);

            MenuTools.s_MenuTools = null;
            MenuTools tools = new MenuTools();
            // None leaves the digits as they are; Commas groups them in threes from the right.
            Assert.Equal("1234567", tools.GetFormattedNumber(1234567, SVGTextNumberFormat.SVGTextNumberFormat_None));
            Assert.Equal("1,234,567", tools.GetFormattedNumber(1234567, SVGTextNumberFormat.SVGTextNumberFormat_Commas));
        }

        [Fact]
        public void FontManagerLoadsCachesAndFallsBack()
        {
            FontManager fonts = new FontManager();
            FontResource font = fonts.LoadFont("Default");
            Assert.Equal(16, font.GetEntry('A').GetWidth());
            Assert.Equal(16.0f / 256, font.GetEntry('B').GetU());
            // A second load of the same name returns the cached instance.
            Assert.Same(font, fonts.LoadFont("Default"));
            // An unknown name falls back to the Default font, through both LoadFont and GetFont.
            Assert.Same(font, fonts.LoadFont("Unknown"));
            Assert.Same(font, fonts.GetFont("Unknown"));
        }

        [Fact]
        public void DonutTakesPageUvsOrARawTextureAndSubmitsItsSegments()
        {
            UnitySpriteRenderer renderer = StartMenuRoot();
            SVGDonut donut = new SVGDonut();
            // The file name "Ring" matches a texture-page mapping, so the donut takes that page's
            // material and its UVs come from that region.
            donut.SetTexture("ui/Ring.png");
            Assert.Equal(new Vector2(0.5f, 0.5f), donut.GetTexCoord1());

            donut.Render();
            List<SDSSpriteRenderer.Sprite> sprites = renderer.GetSprites();
            // A full donut submits its 30 segments as 30 sprites.
            Assert.Equal(30, sprites.Count);
            Assert.Same(MenuRoot.Instance().GetTexturePages().GetTextureMapping("Ring").m_TexturePageRef.m_Material, sprites[0].m_material);

            // Each of the 30 segments spans 360 * fill / 30 degrees, so half a fill ends at the top.
            sprites.Clear();
            donut.SetFillPercent(0.5f);
            donut.Render();
            Assert.Equal(30, sprites.Count);
            Assert.Equal(180, sprites[29].m_verts[3].y, 2);

            // "Glow" has no page mapping, so the raw texture loads and its UVs span the whole
            // image.
            donut.SetTexture("ui/Glow.png");
            Assert.Equal(32, ((Texture2D)sprites[0].m_material.mainTexture).width);
            Assert.Equal(new Vector2(1, 1), donut.GetTexCoord1());

            sprites.Clear();
            // A colour with alpha 0.005 counts as invisible, so no segments are submitted.
            donut.SetColour(new Color(1, 1, 1, 0.005f));
            donut.Render();
            Assert.Empty(sprites);
        }

        [Fact]
        public void HitBoxDrawsATranslucentRedQuadOnlyWhenForced()
        {
            UnitySpriteRenderer renderer = StartMenuRoot();
            SVGHitBox box = new SVGHitBox();
            box.bl = new Vector2(10, 20);
            box.m_Size = new Vector2(30, 40);
            box.SetPosition(new Vector4(100, 0));
            box.Render();
            // Without ForceRender the hit box submits nothing.
            Assert.Empty(renderer.GetSprites());

            box.ForceRender(true);
            box.Render();
            SDSSpriteRenderer.Sprite sprite = Assert.Single(renderer.GetSprites());
            Assert.Equal(new Vector4(1, 0, 0, 0.75f), sprite.m_color);
            // Corners are bl plus the position, (10, 20) + (100, 0) = (110, 20), and that plus the
            // size (30, 40), giving (140, 60).
            Assert.Equal(new Vector3(110, 20, 0), sprite.m_verts[0]);
            Assert.Equal(new Vector3(140, 60, 0), sprite.m_verts[3]);
        }
    }
}

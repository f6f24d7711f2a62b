/*
 * Tests the file manager's document grid: documents grouped by the customer they refer to, the
 * text drawn on each group row, a click on a group button that leaves the group open, and the
 * listing shown for a caller. Each test first empties the store with Ui.Reset, then saves data
 * through the program's own objects on the UI thread via Ui.Run. It reads the grid view and calls
 * handlers by reflection, so it relies on the field names gridFiles and dGVFiles and on the
 * handler gridFiles_CustomDrawGroupRow.
 */
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using K3Daten;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace K3FileManager.Tests
{
    // The grouped listing and the listing for a caller.
    public class ListTests
    {
        static GridView Grid => Ui.Field<GridView>("gridFiles");

        /// <summary>
        /// Records each text the draw handler passes to DrawString instead of painting it, so the
        /// test can read what a group row would show.
        /// </summary>
        class RecordingAppearance : AppearanceObject
        {
            public readonly List<string> Texts = new List<string>();
            public override void DrawString(GraphicsCache cache, string text, Rectangle bounds, Brush brush) => Texts.Add(text);
        }

        static List<centralGeneratedDocuments> AddDocuments(params string[] names)
        {
            string dir = Ui.NewFolder(names);
            Ui.Run(() => Ui.Manager.createNewDocumentsinDB(names.Select(n => new FileInfo(Path.Combine(dir, n))).ToList()));
            return Ui.All<centralGeneratedDocuments>();
        }

        /// <summary>
        /// Saved once before the group index is set, so that groupIndex can read the key the first
        /// save gives. For example, t =&gt; t.TNID makes the customer the head of its own group,
        /// and t =&gt; 0 puts it in no group.
        /// </summary>
        static tblTeilnehmer Customer(string name, Func<tblTeilnehmer, int> groupIndex, int reference = 0)
        {
            tblTeilnehmer t = new tblTeilnehmer { DisplayName = name, Reference = reference };
            Ui.Run(() => t.Save());
            t.GroupIndex = groupIndex(t);
            Ui.Run(() => t.Save());
            return t;
        }

        [Fact]
        public void DocumentsAreGroupedByRelationshipWithTheGroupsHeadNamed()
        {
            Ui.Reset();
            // This gives three groups: index 0 for "Einzel OHG", and one each for the two heads,
            // which "Filiale KG" joins under "Zentrale GmbH".
            tblTeilnehmer alone = Customer("Einzel OHG", t => 0);
            tblTeilnehmer head = Customer("Kopf AG", t => t.TNID);
            tblTeilnehmer otherHead = Customer("Zentrale GmbH", t => t.TNID);
            tblTeilnehmer member = Customer("Filiale KG", t => otherHead.TNID, otherHead.TNID);
            var docs = AddDocuments("a.pdf", "b.pdf", "c.pdf", "d.pdf");
            Ui.Run(() =>
            {
                docs[0].RefTotblTeilnehmerGD = alone;
                docs[1].RefTotblTeilnehmerGD = head;
                docs[2].RefTotblTeilnehmerGD = member;
                docs[3].RefTotblTeilnehmerGD = head;
                docs.ForEach(d => d.Save());
                Ui.Manager.loadForm(true);
            });

            // Three groups, all expanded, each drawn with its text.
            var texts = new List<string>();
            // Group rows have negative handles, so -1 to -3 are the three groups. Their order is
            // not fixed, which is why the texts are sorted before they are compared.
            for (int handle = -1; handle >= -3; handle--)
            {
                Assert.True(Ui.Run(() => Grid.GetRowExpanded(handle)));
                var appearance = new RecordingAppearance();
                using (Bitmap bitmap = new Bitmap(400, 30))
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    // The arguments are built by hand: Info names the column grouped by
                    // GroupIndex, and the bounds give the handler an area to draw in.
                    var args = new RowObjectCustomDrawEventArgs { RowHandle = handle, Bounds = new Rectangle(0, 0, 400, 20), Cache = new GraphicsCache(g), Appearance = appearance,
                        Info = new GridGroupRowInfo { Column = Grid.Columns.Single(c => c.FieldName == "RefTotblTeilnehmerGD.GroupIndex"), DataBounds = new Rectangle(0, 0, 400, 20), ButtonBounds = new Rectangle(2, 2, 16, 16) } };
                    Ui.Call("gridFiles_CustomDrawGroupRow", Grid, args);
                    Assert.True(args.Handled);
                }
                // The handler may draw the same text more than once, but it must draw exactly one
                // distinct text per group.
                texts.Add(appearance.Texts.Distinct().Single());
            }
            Assert.Equal(new[] { "Kopf AG", "ohne Beziehung", "Zentrale GmbH" }, texts.OrderBy(t => t));
            // Data rows have handles 0 to 3. Every document must be listed once, whatever its
            // group.
            Assert.Equal(new[] { "a.pdf", "b.pdf", "c.pdf", "d.pdf" }, Enumerable.Range(0, 4).Select(h => Ui.Run(() => ((centralGeneratedDocuments)Grid.GetRow(h)).DocName)).OrderBy(n => n));

            // A click on a group's button does not collapse it.
            GridControl control = Ui.Field<GridControl>("dGVFiles");
            Rectangle button = Rectangle.Empty;
            // This takes the button bounds the grid works out when it paints group -1. Refresh
            // paints at once, and the handler is detached straight after.
            RowObjectCustomDrawEventHandler capture = (s, e) => { if (e.RowHandle == -1) button = ((GridGroupRowInfo)e.Info).ButtonBounds; };
            Ui.Run(() => { Grid.CustomDrawGroupRow += capture; control.Refresh(); Grid.CustomDrawGroupRow -= capture; });
            Assert.False(button.IsEmpty);
            var click = new MouseEventArgs(MouseButtons.Left, 1, button.X + button.Width / 2, button.Y + button.Height / 2, 0);
            Ui.Run(() =>
            {
                // OnMouseDown and OnMouseUp are protected, so reflection sends a left click to the
                // middle of the button.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { click });
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { click });
            });
            Assert.True(Ui.Run(() => Grid.GetRowExpanded(-1)));
        }

        /// <summary>
        /// Builds one open, one resolved and one extra document, then checks that only the open one
        /// is listed for a caller.
        /// </summary>
        [Fact]
        public void CallerListsOnlyUnresolvedQhDocumentsWithoutDiscountButton()
        {
            Ui.Reset();
            var docs = AddDocuments("offen.pdf", "erledigt.pdf");
            // This document shares the first one's bytes but is saved directly, so its
            // DocumentType is left unset and it must not appear in the list.
            var other = new centralGeneratedDocuments { DocName = "anderer.pdf", docExt = ".pdf", doc = docs[0].doc };
            Ui.Run(() =>
            {
                other.Save();
                new centralGeneratedDocumentsResolved { ResolvedDocumentID = docs.Single(d => d.DocName == "erledigt.pdf").centralStorageID }.Save();
                Ui.Manager.loadForm(FileManager.loadForReason.Normal);
            });
            // Only handles 0 to 2 are read, since at most three documents exist. OfType drops rows
            // that are not documents, including null.
            string[] Listed() => Ui.Run(() => Enumerable.Range(0, 3).Select(h => Grid.GetRow(h)).OfType<centralGeneratedDocuments>().Select(d => d.DocName).ToArray());
            Assert.Equal(new[] { "offen.pdf" }, Listed());
            Assert.False(Ui.Run(() => Ui.Find<Button>(Ui.Window, b => b.Text == "Rabatte buchen").Visible));

            // While the manager is open for discounts, loadForm() keeps the caller's listing.
            Ui.Manager.LoadForReason = FileManager.loadForReason.ForDiscounts;
            // The reason is set on the one shared manager, so it is set back in finally; otherwise
            // later tests would load in discount mode.
            try
            {
                Ui.Run(() => Ui.Manager.loadForm());
                Assert.Equal(new[] { "offen.pdf" }, Listed());
            }
            finally
            {
                Ui.Manager.LoadForReason = FileManager.loadForReason.Normal;
            }
        }
    }
}

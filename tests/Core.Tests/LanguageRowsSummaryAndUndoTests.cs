using System;
using System.Data;
using System.IO;
using System.Linq;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core: language files, synchronizing a table's changed rows,
    // the summary items' price list, undoing and redoing vertex insertions and removals
    public class LanguageRowsSummaryAndUndoTests
    {
        // the 1-based index of a property, as getDisplayNameAttribute(int) and getDescriptionAttribute(int) take it
        static int Prop(csiObject o, string name)
        {
            return Array.FindIndex(o.GetType().GetProperties(), p => p.Name == name) + 1;
        }

        // sets the language whose file (in the component's etc folder) holds the lines given, then removes the file
        static void SetLanguage(csiComponent c, string language, params string[] lines)
        {
            string f = c.getEtcPath() + "language." + language;
            File.WriteAllLines(f, lines);
            try { c.setLanguage(language); }
            finally { File.Delete(f); }
        }

        [Fact]
        public void LanguageFileGivesDisplayNameThenDescription()
        {
            // a language file line VoceSommario.Num=No.;Order number, as saveLanguageFile writes it (display name;description):
            // the summary item's Num is shown as "No." described as "Order number"; before, the two texts were swapped
            csiComponent c = Start.Library(Start.Host);
            csiObject o = c.getObject(csiConst.ot_VoceSommario);
            SetLanguage(c, "t54a", "VoceSommario.Num=No.;Order number");
            Assert.Equal("No.", o.getDisplayNameAttribute(Prop(o, "Num")));
            Assert.Equal("Order number", o.getDescriptionAttribute(Prop(o, "Num")));
        }

        [Fact]
        public void LanguageSwitchedAgainOrWithARepeatedKeyTakesTheNewTexts()
        {
            // a file that gives VoceSommario.Num twice (the later line No.;Order number), then a second language with
            // Nr.;Ordnungsnummer, then a language with no file: the texts are the later line's, then the second language's,
            // then the program's own (Num., Numero d'ordine); before, the repeated key and the second load threw (dropped),
            // so the first text of the first file stayed in all three
            csiComponent c = Start.Library(Start.Host);
            csiObject o = c.getObject(csiConst.ot_VoceSommario);
            int num = Prop(o, "Num");
            SetLanguage(c, "t54b", "VoceSommario.Num=N.;Number", "VoceSommario.Num=No.;Order number");
            Assert.Equal("No.", o.getDisplayNameAttribute(num));
            SetLanguage(c, "t54c", "VoceSommario.Num=Nr.;Ordnungsnummer");
            Assert.Equal("t54c", c.language);
            Assert.Equal("Nr.", o.getDisplayNameAttribute(num));
            c.setLanguage("t54d");
            Assert.Equal("Num.", o.getDisplayNameAttribute(num));
            Assert.Equal("Numero d'ordine", o.getDescriptionAttribute(num));
        }

        [Fact]
        public void SynchronizeAcceptsTheRowsAfterADeletedOne()
        {
            // three typologies accepted, then the first deleted and the second renamed: synchronizing the table removes the
            // first and accepts the rename (two rows, none left changed); before, removing the deleted row shifted the rows
            // and the renamed one was skipped, still modified
            csiComponent c = Start.Library(Start.Host);
            for (int i = 1; i <= 3; i++)
                Start.AddRegistered(c, new csiTipologia(c)).Nome = "T" + i;
            DataTable t = c.getDataTable(new csiTipologia(c).csiType());
            c.syncronize(new csiTipologia(c).csiType());
            t.Rows[0].Delete();
            t.Rows[1]["Nome"] = "T2b";
            c.syncronize(new csiTipologia(c).csiType());
            Assert.Equal(2, t.Rows.Count);
            Assert.All(t.Rows.Cast<DataRow>(), r => Assert.Equal(DataRowState.Unchanged, r.RowState));
        }

        [Fact]
        public void SummaryItemWithoutAPriceList()
        {
            // a file whose objects include the summary items but not the price list (no table 101): a new summary item starts
            // with an empty list of articles; before, it threw a null reference reading the missing table's rows
            Start.Program(new appWeltetiaStudio());
            csiComponent c = csiTaskManager.createDomainByFile(0, true, "");
            Start.Register(c, new csiVoceSommario(c));
            Assert.Null(c.getDataTable(csiConst.ot_VoceElencoPrezzi));
            csiVoceSommario s = Start.AddObject(c, new csiVoceSommario(c));
            new csiVoceSommario(c, s.index);
            Assert.Empty(csiVoceSommario._ListofArticoli);
            Assert.Empty(csiVoceSommario._ListofTariffe);
        }

        // a reach (0, 0)-(10, 0) given the vertex (5, 3) at 2 (5 back and 3 up from the next vertex), with its undo command
        // (drawn in a view that records what it is sent)
        static csiHECRASReach Reach(csiComponent c, csiUndoList l, typeUndoCommand tipo)
        {
            csiHECRASReach r = Start.AddObject(c, new csiHECRASReach(c));
            r.saveCoords(0, new[] { new point3D(0, 0, 0), new point3D(10, 0, 0) });
            csiDrawMode mode = new csiDrawMode { drawmode = 0, cadView = (IEdsCADView)new ReportJobTests2.RecordingView(r.getLink()).GetTransparentProxy() };
            r.insertVertexRelative(mode, 2, -5, 3);
            if (tipo == typeUndoCommand.remove_vertex)
                r.removeVertex(2);
            l.push(new csiUndoCommand(c, "Annulla", "Ripeti", tipo, r) { index = 2, dx = -5, dy = 3, drawmode = mode });
            return r;
        }

        static int Vertices(csiComponent c, csiObject o)
        {
            return ((csiHECRASReach)c.getObject(o.csiType(), "ID", o.ID.ToString())).loadCoords(0).Length;
        }

        [Fact]
        public void UndoOfAVertexInsertionRemovesIt()
        {
            // the vertex (5, 3) inserted at 2 in the reach (0, 0)-(10, 0): undo leaves the two ends, redo brings it back at 2;
            // before, undo only redrew the reach (three vertices) yet said it was done, and redo did nothing
            csiComponent c = Start.Library(Start.Host, Path.Combine(Path.GetTempPath(), "fiume.ras"));
            csiUndoList l = new csiUndoList(c, 10);
            csiHECRASReach r = Reach(c, l, typeUndoCommand.insert_vertex);
            Assert.Equal(3, Vertices(c, r));
            Assert.True(l.undo());
            Assert.Equal(2, Vertices(c, r));
            Assert.True(l.redo());
            point3D[] v = ((csiHECRASReach)c.getObject(r.csiType(), "ID", r.ID.ToString())).loadCoords(0);
            Assert.Equal(new[] { 5.0, 3 }, new[] { v[1].x, v[1].y });
        }

        [Fact]
        public void RedoOfAVertexRemovalRemovesItAgain()
        {
            // the vertex (5, 3) at 2 removed from the reach: undo puts it back (three vertices), redo removes it again (two);
            // before, redo did nothing yet said it was done
            csiComponent c = Start.Library(Start.Host, Path.Combine(Path.GetTempPath(), "fiume.ras"));
            csiUndoList l = new csiUndoList(c, 10);
            csiHECRASReach r = Reach(c, l, typeUndoCommand.remove_vertex);
            Assert.Equal(2, Vertices(c, r));
            Assert.True(l.undo());
            Assert.Equal(3, Vertices(c, r));
            Assert.True(l.redo());
            Assert.Equal(2, Vertices(c, r));
        }
    }
}

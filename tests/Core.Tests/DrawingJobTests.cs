using System;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // schedule, labels and view references on the host's CAD view, which is not here:
    // ReportJobTests2.RecordingView records the calls and answers the view's object (getCsiObject)
    public class DrawingJobTests
    {
        static void Work(csiComponent c, string codice, DateTime inizio, int durata, double costo)
        {
            csiLavorazione w = Start.AddOnce(c, new csiLavorazione(c));
            w.Codice = codice; w.DataInizio = inizio; w.Durata = durata; w.Costo = costo;
        }

        [Fact]
        public void ScheduleSetsItsDatesAndDrawsTheGanttBars()
        {
            // works 01 (1-10 March 2024, 10 days, 1000) and 02 (11-30 March, 20 days, 2000) on a library file;
            // "Imposta date" spans the schedule 1-30 March (30 days); "Reset" gives a diagram 200 long, 20 high, rows 20/10 = 2:
            // one day = 200/30, bar 01 at x 0, y -2, 10*200/30 = 66.667 long; bar 02 at x 66.667, y -4, 133.333 long
            csiComponent c = Start.Library(Start.Record, System.IO.Path.Combine(System.IO.Path.GetTempPath(), "lavori.studio"));
            Work(c, "01", new DateTime(2024, 3, 1), 10, 1000);
            Work(c, "02", new DateTime(2024, 3, 11), 20, 2000);
            csiCronoprogramma s = Start.AddObject(c, new csiCronoprogramma(c));
            Assert.True(Start.Run(s, "Imposta date"));
            Assert.Equal(new DateTime(2024, 3, 1), s.DataInizio);
            Assert.Equal(new DateTime(2024, 3, 30), s.DataFine);
            Assert.Equal(30, s.Durata);
            Assert.True(Start.Run(s, "Reset"));
            ReportJobTests2.RecordingView view = new ReportJobTests2.RecordingView(s.getLink());
            s.draw(new csiDrawMode { cadView = (IEdsCADView)view.GetTransparentProxy() });
            string[] bars = view.Calls.Where(m => m.MethodName == "addRectangle" && (string)m.InArgs[1] == "X")
                .Select(m => string.Join(";", m.InArgs.Skip(2).Take(4).Select(a => ((double)a).ToString("0.###", System.Globalization.CultureInfo.InvariantCulture)))).ToArray();
            Assert.Equal(new[] { "0;-2;66.667;2", "66.667;-4;133.333;2" }, bars);
        }

        // a plan view (drawmode 0) the host registers on the component: it answers its kind (CAD) and its draw mode
        internal class PlanView : ReportJobTests2.RecordingView
        {
            public readonly csiDrawMode Mode;
            public PlanView(string link) : base(link) { Mode = new csiDrawMode { cadView = (IEdsCADView)GetTransparentProxy() }; }
            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                object ret = call.MethodName == "getTypeView" ? (int)csiWindowType.cw_cad : call.MethodName == "getCsiDrawMode" ? Mode : null;
                return ret == null ? base.Invoke(msg) : new ReturnMessage(ret, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void LabelsGeneratedFromTheManholesFieldsAndRedrawnWithTheirStyle()
        {
            // "Genera" on the labels of pozzetti with style "Nome" ({Nome}: {Funzione}, 2 right and 3 up): one label a pozzetto
            // in the plan view, F2 (50, 0) drawn as a leader from (50, 0) to (52, 3) reading "F2: Salto";
            // a new text of the style redraws the labels that use it (redrawStile): "F2 salto 0.5"
            csiComponent c = Start.Rete();
            c.handleCommand = a => { Start.Requests.Add(a); return a.cmd == csiActionCommand.CSI_ACTION_SHOW_LIST_EDITOR ? new System.Collections.Generic.Dictionary<string, string> { { "stringa", a.text } } : csiConsoleCommandManager.handleCommand(a); };
            csiStileEtichetta st = Start.AddRegistered(c, new csiStileEtichetta(c));
            st.Nome = "Nome"; st.Elemento = "PozzettoFogna"; st.Descrizione = "{Nome}: {Funzione}"; st.DistanzaX = 2; st.DistanzaY = 3;
            PlanView view = new PlanView(c.getObject(c.getCsiTypeByName("Fognatura"), 1).getLink());
            c.addRefView(view.Mode.cadView);
            csiEtichetta.cadView = view.Mode.cadView;
            csiObject f2 = c.getObject(c.getCsiTypeByName("PozzettoFogna"), "ID", "2");
            csiEtichetta._DefaultLink = f2.getLink();
            Assert.True(Start.Run(c.getObject(260), "Genera"));
            Assert.Equal(2, c.getObjects(260).Length);
            System.Func<string[]> leaders = () => view.Calls.Where(m => m.MethodName == "addLeader")
                .Select(m => string.Join(";", (double[])m.InArgs[0]) + " " + m.InArgs[1]).ToArray();
            Assert.Contains("50;0;52;3 F2: Salto", leaders());
            view.Calls.Clear();
            st.Descrizione = "{Nome} salto {Salto}";
            Assert.Contains("50;0;52;3 F2 salto 0.5", leaders());
        }
    
        [Fact]
        public void ViewBackgroundDrawingKeptAsADocumentReference()
        {
            // the CAD host links a background drawing to the network's plan view (context "0.0"): a DocReference "sfondo";
            // a file that does not exist is not linked; a second file replaces the first in the same reference; the 3D view has none
            csiComponent c = Start.Rete();
            csiObject net = c.getObject(c.getCsiTypeByName("Fognatura"), 1);
            csiDrawMode plan = new csiDrawMode();
            string a = System.IO.Path.Combine(Start.Dir(c), "rilievo.dxf"), b = System.IO.Path.Combine(Start.Dir(c), "catasto.dxf");
            c.setSharedCad(net, plan, a);
            Assert.Equal("", c.getSharedCad(net, plan));
            System.IO.File.WriteAllText(a, "");
            System.IO.File.WriteAllText(b, "");
            c.setSharedCad(net, plan, a);
            Assert.Equal(a, c.getSharedCad(net, plan));
            c.setSharedCad(net, plan, b);
            Assert.Equal(b, c.getSharedCad(net, plan));
            Assert.Single(c.getObjects(282));
            Assert.Equal("", c.getSharedCad(net, new csiDrawMode { drawmode = 1 }));
        }
    
        [Fact]
        public void GanttCalendarSpansTheChartLength()
        {
            // csiGantt: chart 100 long after a text area 20, 30 days: day i starts at 20 + (i-1)*100/30 (day 30 at 116.667),
            // weeks 30/7 = 4 at 100/4 = 25 (week 4 at 95), months 30/30 = 1 at 20
            csiComponent c = Start.Library(Start.Record, System.IO.Path.Combine(System.IO.Path.GetTempPath(), "gantt.studio"));
            csiGantt g = Start.AddObject(c, new csiGantt(c));
            g.Lt = 20; g.Lg = 100; g.Ht = 6; g.Hg = 20; g.Durata = 30;
            ReportJobTests2.RecordingView view = new ReportJobTests2.RecordingView(g.getLink());
            g.draw(new csiDrawMode { cadView = (IEdsCADView)view.GetTransparentProxy() });
            double[] ticks = view.Calls.Where(m => m.MethodName == "addLine" && (double)m.InArgs[0] == (double)m.InArgs[2] && (double)m.InArgs[0] > 20)
                .Select(m => System.Math.Round((double)m.InArgs[0], 3)).ToArray();
            Assert.Equal(116.667, ticks[28]);
            Assert.Equal(95, ticks.Last());
        }
    }
}

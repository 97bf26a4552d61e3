using System;
using System.IO;
using System.Linq;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core: gas valve type, outdoor hydrant drawn in 3D
    public class GasValvePipeCheckAndPlantDrawTests
    {
        [Fact]
        public void GasValveIsListedAmongAGasBranchOrigins()
        {
            // a gas valve V1 in a gas plant: a gas branch offers it among its origins and recipients, as every gas valve
            // (the valve reported the water valve's type, so the branch, which asks for gas valves, never found it)
            csiComponent c = Start.GasPlant();
            Start.Register(c, new csiValvolaGAS(c), new csiDiramazioneGas(c));
            csiValvolaGAS v = Start.AddObject(c, new csiValvolaGAS(c));
            v.Nome = "V1";
            csiDiramazioneGas d = Start.AddObject(c, new csiDiramazioneGas(c));
            d.checkOrigini();
            Assert.Contains(v.getLinkName(), csiFlowSegment._ListofOrigini);
            d.checkRecapiti();
            Assert.Contains(v.getLinkName(), csiFlowSegment._ListofRecapiti);
        }

        [Fact]
        public void OutdoorHydrantWithoutTypologyDrawsNothingIn3D()
        {
            // an outdoor hydrant with no typology drawn in 3D: nothing is drawn, as in plan (a null reference exception)
            csiComponent c = Start.Library(Start.Host, Path.Combine(Path.GetTempPath(), "idranti.firestop"));
            csiIdranteAntincendioEsterno h = Start.AddObject(c, new csiIdranteAntincendioEsterno(c));
            ReportJobTests2.RecordingView view = new ReportJobTests2.RecordingView(h.getLink());
            csiDrawMode mode = new csiDrawMode { drawmode = 1, cadView = (IEdsCADView)view.GetTransparentProxy() };
            h.draw(mode);
            Assert.DoesNotContain(view.Calls, m => m.MethodName.StartsWith("add3D"));
        }
    }
}

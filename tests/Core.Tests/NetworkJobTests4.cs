using System;
using System.IO;
using System.Linq;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // family D (fourth part) and H9: drainage network, water-surface profile, simulation player, real-time hub,
    // road-network analysis, earthworks
    public class NetworkJobTests4
    {
        // a new model of a domain the default config does not enable (BON.1, ...): the gate stays, the test begins behind it
        // with the steps OpenCsiComponent takes before loading (as NetworkJobTests2.New)
        static csiComponent New(string relFile)
        {
            csiApp app = Start.Program(new appEvnoVoIdraulica());
            string file = Start.Copy(relFile);
            csiComponent c = csiTaskManager.createDomainByFile(csiComponent.getTypeCsiFile(file), true, "");
            c.FileName = file;
            c.handleCommand = Start.Record;
            c.subComponents.Add(new edsApp(c));
            c.registerObjects();
            c.app = app;
            return c;
        }

        static string[] Texts(csiComponent c)
        {
            return c.messages.Select(m => m.msg).ToArray();
        }

        static T Single<T>(csiComponent c, int type) where T : csiObject
        {
            csiObject o = c.getObject(type, 0);
            o.createDataRow();
            o.setDefault();
            c.addNewObject(o);
            return (T)o;
        }

        [Fact]
        public void DrainageNetworkRationalFlowUnderConstantIntensity()
        {
            // D3 csiDefNet.calculate, rational method: one channel 500 m at 0.1 %, open rectangular 2 x 1 m, Ks 50,
            // Ac 10 ha, phi 0.5; rain law a = 36 mm/h, n = 1 -> i = a t^(n-1) = 36 mm/h whatever the duration:
            // Q = phi i Ac / 360 = 0.5 * 36 * 10 / 360 = 0.5 mc/s, u = Q/Ac = 50 l/s/ha;
            // uniform flow: 50 * 2h * (2h/(2+2h))^(2/3) * 0.001^0.5 = 0.5 -> h = 0.37565 m, V = 0.5/(2h) = 0.66551 m/s
            csiComponent c = New("modules/WeltetiaStudio/models/default.def");
            csiReteDeflusso rete = Single<csiReteDeflusso>(c, csiObjectType.ReteDeflusso);
            rete.LungCalcAutom = true;
            rete.PendCalcAutom = true;
            Single<selviRenoloReteDeflusso>(c, csiObjectType.CalcoloReteDeflusso).Metodo = "Razionale";
            csiLeggePioggia lp = Single<csiLeggePioggia>(c, csiObjectType.LeggePioggia);
            lp.Descrizione = "monomia ad un tratto";
            lp.a = 36;
            lp.n = 1;
            csiTipologia tip = new csiTipologia(c);
            tip.createDataRow();
            tip.setDefault();
            tip.Nome = "R2x1";
            tip.setVar("Categoria", "Manufatti.canali");
            tip.setVar("Forma2D", "Rettangolare aperta;2;1");
            tip.setVar("Parametri", "Kgs=50");
            c.addNewObject(tip);
            csiCanale k = new csiCanale(c);
            k.createDataRow();
            k.setDefault();
            k.Nome = "K1";
            k.setVar("Tipologia", "R2x1");
            k.saveCoords(0, new[] { new point3D(0, 0, 10), new point3D(500, 0, 9.5) });
            k.pendenza = 0.1;
            k.Ac = 10;
            k.Phi = 0.5;
            c.addNewObject(k);

            ((csiDefNet)c).calculate(0);
            Assert.Contains("Calcolo effettuato con successo", Texts(c));
            Assert.Equal(0.5, k.Qo, 6);
            Assert.Equal(36, k.intensità, 6);
            Assert.Equal(50, k.u, 4);
            Assert.Equal(0.37565, k.h, 3);
            Assert.Equal(0.66551, k.getVarD("V"), 3);
        }
    }
}

using System;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core: columns, room elements, pipe check, piles, reference systems
    public class ColumnsPilesAndReferenceSystemTests
    {
        internal static csiDrawMode View(csiObject shown)
        {
            return new csiDrawMode { cadView = (IEdsCADView)new ReportJobTests2.RecordingView(shown.getLink()).GetTransparentProxy() };
        }

        [Fact]
        public void ColumnIsNotPlacedInABuildingWithoutFloors()
        {
            // a column placed at (2, 3) in its own view while the building has no floors yet: it spans no floor, so it is not
            // placed (false, no coordinates), not a null reference exception; once floor P1 (level 0, height 270) exists it
            // runs from 0 to 270
            csiComponent c = Start.Library(Start.Host);
            Start.Register(c, new csiPiano(c));
            csiElementoColonna col = Start.AddObject(c, new csiElementoColonna(c));
            csiObject.csiNewObjectRequest req = null;
            Assert.False(col.setLocation(View(col), 2, 3, 0, ref req, 0));
            point3D[] p = col.loadCoords(0);
            Assert.True(p == null || p.Length == 0);
            csiPiano.add(c, "P1", null, 0, 270, 0);
            Assert.True(col.setLocation(View(col), 2, 3, 0, ref req, 0));
            p = col.loadCoords(0);
            Assert.Equal(2, p.Length);
            Assert.Equal(0, p[0].z);
            Assert.Equal(270, p[1].z);
        }

        [Fact]
        public void PipeCheckStopsOnASoilWithoutModulus()
        {
            // a pipe with modulus 30000 laid in a soil whose modulus Et is not assigned: the check ends with
            // "Modulo_E del terreno non assegnato" before it reads the pipe element (the soil modulus was overwritten with 10,
            // so it never did)
            csiComponent c = Start.Library(Start.Host);
            csiTipologia tubo = new csiTipologia(c), terreno = new csiTipologia(c);
            tubo.createDataRow(); tubo.setDefault(); tubo.setParameter("Et", 30000);
            terreno.createDataRow(); terreno.setDefault();
            csiVerificaStatica v = edsCalc.verificaStaticaTubo(null, tubo, terreno, null, 1, 0);
            Assert.Equal("Modulo_E del terreno non assegnato", v.status);
            Assert.Equal(0, CondInt.terreno_ModuloE);
        }

        [Fact]
        public void RoomElementDrawnWhereItStandsOnTheRoomPerimeter()
        {
            // room V1 4 x 5 m; an element 6 along its perimeter stands at (4, 2) (4 along the first side, 2 up the second),
            // in plan and in 3D, not at the perimeter's start (0, 0) wherever it was moved
            csiComponent c = Start.Library(Start.Host);
            csiTipologia t = new csiTipologia(c);
            t.createDataRow(); t.setDefault();
            t.Nome = "QE"; t.setVar("Forma2D", "Rettangolare piena;0.2;0.2");
            c.addNewObject(t);
            Start.Register(c, new csiPiano(c), new csiVano(c));
            csiPiano.add(c, "P1", null, 0, 3, 0);
            csiVano v = csiVano.add(c, "V1", "P1", new[] { new point3D(0, 0, 0), new point3D(4, 0, 0), new point3D(4, 5, 0), new point3D(0, 5, 0) }, "", "", "");
            csiElementoPuntoVano el = Start.AddObject(c, new RoomPoint(c));
            el.Vano = "V1"; el.Tipologia = "QE"; el.setVar("X", 6);
            Assert.NotNull(el.getShape2D(View(v), null));
            Assert.Equal(new[] { 4.0, 2 }, new[] { el.Xe, el.Ye });
            el.setVar("X", 11);
            el.getShape3D(View(v), new csiRifInfo(0, 0, 0, 1, 0));
            Assert.Equal(new[] { 2.0, 5 }, new[] { el.Xe, el.Ye });
        }

        // a point element of a room, as a plant's fixtures are, with its own table
        internal class RoomPoint : csiElementoPuntoVano
        {
            public RoomPoint(csiComponent component) : base(component) { }
            public RoomPoint(csiComponent component, int index) : base(component, index) { }
            public override int csiType() { return 9050; }
            public override string objectName() { return "PuntoVanoProva"; }
        }

        static ColonnaStratigrafica Soil(double fi, double c)
        {
            ColonnaStratigrafica t = new ColonnaStratigrafica();
            t.addStrato(new StratoTerreno("strato 1", 10, 10, 18, fi, 20, c, 0, 0));
            return t;
        }

        [Fact]
        public void PileBaseCapacityWithMeyerhofGetsItsOwnNc()
        {
            // a pile 0.5 x 10 m (L/D 20): on clay (c 50, phi 0) with Terzaghi Nc is 9; then on a sand with some cohesion
            // (phi 30, c 5) with Meyerhof/Berezantev Nc is (Nq - 1) / tan(27°) and the base load uses it, not the 9 kept from before
            Pali.D = 0.5; Pali.L = 10;
            Pali.terreno = Soil(0, 50); Pali.TipoFormula = 0;
            Pali.QlimBase();
            Assert.Equal(9, Pali.Nc);
            Pali.terreno = Soil(30, 5); Pali.TipoFormula = 1;
            double q = Pali.QlimBase();
            double nc = (Pali.Nq - 1) / Math.Tan(27 * Math.PI / 180);
            Assert.Equal(nc, Pali.Nc, 9);
            Assert.Equal(Pali.Ab * (18 * 10 * Pali.Nq + nc * 5), q, 6);
        }

        [Fact]
        public void GlobalToLocalIsTheInverseOfLocalToGlobalWithYInverted()
        {
            // systems at origin (10, 20) turned 30°, with and without the Y axis inverted: local (3, 4) to global and
            // back gives (3, 4) again; with Y inverted and no turn, global (10, -24) is local (0, 4)
            foreach (bool inv in new[] { false, true })
            {
                SistemaRiferimento2D sr = new SistemaRiferimento2D(10, 20, 30, inv);
                point2D p = new point2D(3, 4);
                sr.Local2Global(p);
                sr.Global2Local(p);
                Assert.Equal(3, p.x, 9);
                Assert.Equal(4, p.y, 9);
            }
            SistemaRiferimento2D s0 = new SistemaRiferimento2D(10, 20, 0, true);
            point2D g = new point2D(10, -24);
            s0.Global2Local(g);
            Assert.Equal(0, g.x, 9);
            Assert.Equal(4, g.y, 9);
        }
    }
}

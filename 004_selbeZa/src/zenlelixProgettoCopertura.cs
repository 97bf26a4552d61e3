using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using DocumentFormat.OpenXml.Packaging;
using System.Xml.Serialization;
using DocumentFormat.OpenXml;
using System.Data.Common;

namespace selbeZa {
    public class csiProgettoCopertura {
        // floor of the roof whose "Progetta copertura" command was built last (set by csiCopertura)
        public static string _Piano = "";

        public static void generaMassetti(csiComponent component, csiPiano piano, point3D[] coords, int numX, int numY) {
            if(piano == null) return;
            List<point3D> newCoords = new List<point3D>();
            double lX = System.Math.Abs(coords[1].x-coords[0].x);
            double lY = System.Math.Abs(coords[2].y-coords[1].y);
            double spX = lX/numX;
            double spY = lY/numY;
            double xS, yS;
            csiMassettoPendenza massetto;
            for(int i = 1; i <= numY; i++) {
                for(int j = 1; j <= numX; j++) {
                    massetto = new csiMassettoPendenza(component);
                    massetto.createDataRow();
                    massetto.setDefault();
                    massetto.Piano = piano.Nome;
                    massetto.pendenza = 1;
                    newCoords.Clear();
                    xS = coords[0].x+(j-1)*spX;
                    yS = coords[0].y+(i-1)*spY;
                    newCoords.Add(new point3D(xS,yS,0));
                    newCoords.Add(new point3D(xS+spX,yS,0));
                    newCoords.Add(new point3D(xS+spX,yS+spY,0));
                    newCoords.Add(new point3D(xS,yS+spY,0));
                    massetto.saveCoords(0, newCoords.ToArray());
                    component.addNewObject(massetto);
                }
            }
        }

        public static void generaTetto2Falde(csiComponent component, csiPiano piano, point3D[] coords, double hColmo, double lCornicione, double hGronda) {
            if(piano == null) return;
            List<point3D> newCoords = new List<point3D>();
            double lX = System.Math.Abs(coords[1].x-coords[0].x);
            double lY = System.Math.Abs(coords[2].y-coords[1].y)+2*lCornicione;
            double xS = coords[0].x+0;
            double yS = coords[0].y-lCornicione;
            double zG = hGronda;
            csiFaldaTetto falda = new csiFaldaTetto(component);
            falda.createDataRow();
            falda.setDefault();
            falda.pendenza = 1;
            falda.Piano = piano.Nome;
            newCoords.Clear();
            newCoords.Add(new point3D(xS,yS,zG));
            newCoords.Add(new point3D(xS+lX,yS,zG));
            newCoords.Add(new point3D(xS+lX,yS+lY/2,zG+hColmo));
            newCoords.Add(new point3D(xS,yS+lY/2,zG+hColmo));
            falda.saveCoords(0, newCoords.ToArray());
            component.addNewObject(falda);
            falda = new csiFaldaTetto(component);
            falda.createDataRow();
            falda.Nome = falda.ID.ToString();
            falda.setDefault();
            falda.pendenza = 1;
            falda.Piano = piano.Nome;
            newCoords.Clear();
            newCoords.Add(new point3D(xS,yS+lY/2,zG+hColmo));
            newCoords.Add(new point3D(xS+lX,yS+lY/2,zG+hColmo));
            newCoords.Add(new point3D(xS+lX,yS+lY,zG));
            newCoords.Add(new point3D(xS,yS+lY,zG));
            falda.saveCoords(0, newCoords.ToArray());
            component.addNewObject(falda);
        }

        public static void generaTetto4Falde(csiComponent component, csiPiano piano, point3D[] coords, double hColmo, double lCornicione, double hGronda) {
            if(piano == null) return;
            List<point3D> newCoords = new List<point3D>();
            double lX = System.Math.Abs(coords[1].x-coords[0].x)+2*lCornicione;
            double lY = System.Math.Abs(coords[2].y-coords[1].y)+2*lCornicione;
            double xS = coords[0].x-lCornicione;
            double yS = coords[0].y-lCornicione;
            double zG = hGronda;
            double xC = lY/4;
            if(lX < lY) xC = lX/4;
            csiFaldaTetto falda = new csiFaldaTetto(component);
            falda.createDataRow();
            falda.Nome = falda.ID.ToString();
            falda.setDefault();
            falda.pendenza = 1;
            falda.Piano = piano.Nome;
            newCoords.Clear();
            if(lX >= lY) {
                newCoords.Add(new point3D(xS,yS,zG));
                newCoords.Add(new point3D(xS+lX,yS,zG));
                newCoords.Add(new point3D(xS+lX-xC,yS+lY/2,zG+hColmo));
                newCoords.Add(new point3D(xS+xC,yS+lY/2,zG+hColmo));
            } else {
                newCoords.Add(new point3D(xS,yS,zG));
                newCoords.Add(new point3D(xS+lX,yS,zG));
                newCoords.Add(new point3D(xS+lX/2,yS+xC,zG+hColmo));
            }
            falda.saveCoords(0, newCoords.ToArray());
            component.addNewObject(falda);
            falda = new csiFaldaTetto(component);
            falda.createDataRow();
            falda.Nome = falda.ID.ToString();
            falda.setDefault();
            falda.pendenza = 1;
            falda.Piano = piano.Nome;
            newCoords.Clear();
            if(lX >= lY) {
                newCoords.Add(new point3D(xS+lX,yS,zG));
                newCoords.Add(new point3D(xS+lX-xC,yS+lY/2,zG+hColmo));
                newCoords.Add(new point3D(xS+lX,yS+lY,zG));
            } else {
                newCoords.Add(new point3D(xS+lX,yS,zG));
                newCoords.Add(new point3D(xS+lX,yS+lY,zG));
                newCoords.Add(new point3D(xS+lX/2,yS+lY-xC,zG+hColmo));
                newCoords.Add(new point3D(xS+lX/2,yS+xC,zG+hColmo));
            }
            falda.saveCoords(0, newCoords.ToArray());
            component.addNewObject(falda);
            falda = new csiFaldaTetto(component);
            falda.createDataRow();
            falda.Nome = falda.ID.ToString();
            falda.setDefault();
            falda.pendenza = 1;
            falda.Piano = piano.Nome;
            newCoords.Clear();
            if(lX >= lY) {
                newCoords.Add(new point3D(xS+xC,yS+lY/2,zG+hColmo));
                newCoords.Add(new point3D(xS+lX-xC,yS+lY/2,zG+hColmo));
                newCoords.Add(new point3D(xS+lX,yS+lY,zG));
                newCoords.Add(new point3D(xS,yS+lY,zG));
            } else {
                newCoords.Add(new point3D(xS+lX,yS+lY,zG));
                newCoords.Add(new point3D(xS,yS+lY,zG));
                newCoords.Add(new point3D(xS+lX/2,yS+lY-xC,zG+hColmo));
            }
            falda.saveCoords(0, newCoords.ToArray());
            component.addNewObject(falda);
            falda = new csiFaldaTetto(component);
            falda.createDataRow();
            falda.Nome = falda.ID.ToString();
            falda.setDefault();
            falda.pendenza = 1;
            falda.Piano = piano.Nome;
            newCoords.Clear();
            if(lX >= lY) {
                newCoords.Add(new point3D(xS,yS,zG));
                newCoords.Add(new point3D(xS+xC,yS+lY/2,zG+hColmo));
                newCoords.Add(new point3D(xS,yS+lY,zG));
            } else {
                newCoords.Add(new point3D(xS,yS,zG));
                newCoords.Add(new point3D(xS+lX/2,yS+xC,zG+hColmo));
                newCoords.Add(new point3D(xS+lX/2,yS+lY-xC,zG+hColmo));
                newCoords.Add(new point3D(xS,yS+lY,zG));
            }
            falda.saveCoords(0, newCoords.ToArray());
            component.addNewObject(falda);
        }
        
    }
}

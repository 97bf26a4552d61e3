using System;
using System.Linq;

using selbeZa.core;


namespace selbeZa 
{
    /// <summary>
    /// <h1><b>Vano ascensore   </b></h1>
    /// </summary>
    public partial class csiVanoAscensore : csiBuildingElement
    {
        private csiEdificio edificio;

        /// <summary>Il costruttore di base</summary>
        public csiVanoAscensore(csiComponent component)
            : base(component)
        {          
        }

        /// <summary>Costruttore standard utilizzato da EvnoVo</summary>
        public csiVanoAscensore(csiComponent component, int index)
            : base (component, index)
        {
            init();
        }

        /// <summary>Costruttore</summary>
        public csiVanoAscensore(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

        /// <summary>Questa funzione viene chiamata quando si crea o si apre un progetto</summary>
        public override void init() {
            base.init();
            edificio = (csiEdificio)component.getObject(408, 1);
        }


        /// <summary>Impostazione di default per le proprietà dell'oggetto</summary>
        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(545, "");
            Scala = "(non assegnato)";
            if (!Object.Equals(csiEdificio._ListofPiani, null))
            {
                if (csiEdificio._ListofPiani.Length > 1)
                {
                    daPiano = csiEdificio._ListofPiani[1];
                    aPiano = csiEdificio._ListofPiani[csiEdificio._ListofPiani.Length - 1];
                }
            }
        }

        // This method to return the name of the object in the lisp programming language

        /// <summary>Nome della funzione in "LISP"(attenzione, il nome del simbolo in Visual LISP per questa funzione deve essere lo stesso, 'objectName')</summary>
        public override string objectName()
        {
            return "VanoAscensore";
        }

        public override string objectListName()
        {
            return "VaniAscensore";
        }


        // This method is mandatory. It returns the object ZENLELIX type (i.e. _Comune)

        /// <summary>Questa funzione è fondamentale, restituendo il tipo della variabile in "LISP": dove la lista delle variabili accettate è all'interno di csibasi.cs con tutti i valori di "template" disponibili per EvnoVo</summary>
        public override int csiType()
        {
            return 545;
        }

        // This method MUST return the PARENT type (i.e. _Pianificazione or _Land or _Comune)

        /// <summary>Questa funzione è fondamentale, perchè definisce il "padre" dell'oggetto che si sta creando, da cui dipende (i.e. _Pianificazione for _Land or _Comune)</summary>
        public override int csiParent()
        {
            return 400;
        }




        public override String[] csiParentRelation()
        {
            return new string[] { "daPiano", "Nome"};
        }
        // This method MUST return the tooltip for a certain drawmode

        /// <summary>Questa funzione restituisce il tooltip ai vari menù da visualizzare sia in interfaccia navigabile che in CAD</summary>
        public override string getTooltip(csiDrawMode mode)
        {
            return "Vano ascensore " + Nome;
        }

        // This method MUST return the icon to show in the treeview

        /// <summary>Ritorna l'icona da mostrare rappresentativa dell'oggetto!</summary>
        public override int getIcon(int mode)
        {
            return 1031;
        }

        public override csiRifInfo getRif()
        {
            return edificio.getChildRif();
        }

        //This method can be used for an object to "inherit" the property of another
        
        /// <summary>Assegna le proprietà in ogni sua variabile da un'oggetto preesistente</summary>
        /// <param name="csiObj">Prende un oggetto dello stesso tipo da cui prendere le proprietà</param>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
      }

        
        /// <summary>
        /// Funzione per il controllo dell'oggetto interrogato genericamente in EvnoVo rispetto alle variabili di default e fondamentali contenute all'interno del Dataframe, passando un "sì" o "no" come risultato nella variabile contenuta all'interno bResult!
        /// </summary>
        /// <returns>Ritorno dei risultati delle chiamate nella variabile csiCheck</returns>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            csiCheck output = base.getCheck(mode);

            if (!output.bResult)
                return output;
            return csiCheck.getTrue();
        }


        /// <summary>Funzione per la visualizzazione dell'oggetto all'interno del programma EvnoVo.</summary>
        /// <param name="mode">Compilazione della proprietà "modalità" di rapprsentazione che assume il modo di useDetails, per predefinire i colori da utilizzare (colore del layer con l'attributo di disegno orizzontale o verticale, colore di selezione)</param>
        /// <param name="rif">Punto di riferimento da utilizzare per la rappresentazione ,x y z , dell'elemento</param>
        /// <returns>Ritorna l'oggetto 2D di visualizzazione in EvnoVo e CAD.</returns>        
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiTipologia tipo = getTipologia();
            if (Object.Equals(tipo, null))
                return null;

            csiShape2D shape = new csiShape2D();
            shape.setTooltip(getTooltip(mode));
            shape.setLink(csiType(), ID);
            shape.color = csiColor.foreground;

            point3D[] xy = new point3D[coords.Length];

            for (int i = 1; i <= xy.Length; i++)
            {
                xy[i - 1] = new point3D(coords[i - 1].x, coords[i - 1].y, coords[i - 1].z);

            }

            foreach (point3D p in  xy.Reverse()){
                p.x = p.x - xy[0].x;
                p.y = p.y - xy[0].y;
            }

            shape.setPolyline("//", csiColor.foreground, xy, true, 0, "");
            if (!Object.Equals(rif, null))
                shape.translate(rif.x + getX(), rif.y + getY());
        

            return shape;
        }

        /// <summary>Funzione per la creazione dell'oggetto 3D rappresentativo all'interno del programma EvnoVo.</summary>
        /// <param name="mode">Compilazione della proprietà "modalità" di rapprsentazione che assume il modo di useDetails, per predefinire i colori da utilizzare (colore del layer con l'attributo di disegno orizzontale o verticale, colore di selezione)</param>
        /// <param name="rif">Punto di riferimento da utilizzare per la rappresentazione ,x y z , dell'elemento</param>
        /// <returns>Ritorna l'oggetto 3D di  in EvnoVo e CAD.</returns>        
        public override csiShape3D getShape3D (csiDrawMode mode, csiRifInfo rif){

            csiTipologia tipo = getTipologia();
            if (Object.Equals(tipo, null))
                return null;

            csiShape3D shape = new csiShape3D();
            point3D[] xy = new point3D[coords.Length];
        

            for (int i = 1; i <= xy.Length; i++)
            {
                xy[i - 1] = new point3D(coords[i - 1].x, coords[i - 1].y, coords[i - 1].z);

            }

            foreach (point3D p in xy.Reverse())
            {
                p.x = p.x - xy[0].x;
                p.y = p.y - xy[0].y;
            }



            shape.makePolylineXY(xy, edificio.Altezza*100, true, true,true);
            if (!Object.Equals(rif, null))
                shape.translate(rif.x + getX(), rif.y + getY(), rif.z + getZ());
            shape.setTooltip(getTooltip(mode));
            shape.setLink(csiType(), ID);
            return shape;
        }


        public override void draw(csiDrawMode mode)
        {
            csiObject obj = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
            String old = mode.cadView.changeLayer(objectName());

            csiRifInfo rif = getRif(obj);

            if (obj.csiType() == 408 || obj.csiType() == 400)
            {
                csiPiano pl = (csiPiano)component.getObject(400, "Nome", daPiano);
                if (pl != null)
                    rif = pl.getChildRif();
            }

            if (mode.drawmode == 0)
            {
                csiShape2D shape = getShape2D(mode, rif);
                if (!Object.Equals(shape, null))
                    shape.draw(mode.cadView);
            }
            else if (mode.drawmode == 1)
            {
                csiShape3D shape = getShape3D(mode, rif);
                if (!Object.Equals(shape, null))
                    shape.drawSolid(mode.cadView);
            }
            mode.cadView.changeLayer(old);

        }


        /// <summary>Questa funzione serve per l'inserimento di oggetti grafici su interfacce CAD o GIS</summary>
        public override Boolean newGraphObject(csiObject.csiNewObjectRequest req)
        {
            csiActionCommand comm = new csiActionCommand();
            comm.cmd = 24;
            comm.filter = "rp";
            comm.target = req.cadview;
            comm.csiObj = component.getObject(this.csiType(), 0);
            comm.csiObj.createDataRow();
            comm.csiObj.setDefault();
            comm.ot_type = this.csiType();
            comm.component = this.component;
            if (!Object.Equals(component.handleCommand(comm), null))
                return (false);
            else
                return (true);

        }

     
     
    }
}

/*
 * Represents a floor slab field that belongs to a storey (csiPiano). It holds loads per square
 * metre and inclinations, takes its outline from loadCoords and its thickness from the linked
 * section type. It draws itself as a plan outline, an extruded 3D solid or a longitudinal section.
 * Load values arrive through property setters, through copyFrom, and through calc, which
 * dispatches by variable name to the snow, wind, seismic and self-weight helpers. ExecuteAction
 * resolves commands by the title given in getCommands, so a title must match in both places. The
 * coords array is cached at init and reloaded by several drawing and geometry methods.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;
using selneNor.core;


namespace selneNor
{
	/// <summary>
	///  Classe derivata dall'oggetto csiProduct
	/// </summary>
	public class csiCampoSolaio : csiProduct
	{
		public const string catCarichi="D) Carichi distribuiti al mq";

		/// <summary>
		/// This constructor never calls init, so coords stays unset until draw or another method
		/// loads it.
		/// </summary>
		public csiCampoSolaio(csiComponent component) : base(component)
		{ }
		public csiCampoSolaio(csiComponent component, int index) : base(component, index)
		{ init(); }

		public csiCampoSolaio(csiComponent component, int index, bool bInit) : base(component, index)
		{ if(bInit) init(); }

		public override void setDefault()
		{
			base.setDefault();
			//impostando il tipo di default in base alle intestazione del file (edificio,torre,shed)
			this.copyFrom(this.component.getObject(this.csiType()));
			// Nome is set after the copy, so it overrides any name the copy brought in. The prefix
			// is empty.
			this.Nome=this.component.getNextName(this.csiType(),"");
		}

		public override void init()
		{
			base.init();
			// Caches the outline points that getShape2D, getInclinazione and draw read later.
			this.coords=this.loadCoords();
		}

		public override string objectName() {return "CampoSolaio"; }
		public override string objectListName() { return "CampiSolaio"; }
		public override string getName() { return this.Nome; }
		public override int csiType() { return 404; }
		public override int csiParent() { return 400; }
		/// <summary>
		/// Pairs this object's Piano field with the parent storey's Nome field.
		/// </summary>
		public override string[] csiParentRelation() { return new string[]{"Piano","Nome"}; }
		public override int getIcon(int mode) { return 540; }

		public override string getTooltip(csiDrawMode drawmode)
		{ return this.objectName()+" "+this.Nome+"("+this.getRotZ().ToString("0.##")+"°)"; }


		public override csiRifInfo getRif()
		{
			// Placement comes from the storey that getPiano resolves. That is the first storey
			// when Piano is empty or unassigned.
			csiPiano piano=this.getPiano();
			return piano.getChildRif();
		}

		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			csiCampoSolaio datasource=(csiCampoSolaio)csiObj;
			this.InclX=datasource.InclX;
			this.InclY=datasource.InclY;
			this.G1=datasource.G1;
			this.G2=datasource.G2;
			// Qk is copied before TipoQk. The TipoQk setter then looks up the matching load
			// condition, and when it finds one it replaces the copied Qk with that condition's qk.
			this.Qk=datasource.Qk;
			this.TipoQk=datasource.TipoQk;
			this.Qneve=datasource.Qneve;
			this.Qvento=datasource.Qvento;
			this.E=datasource.E;
		}

		public override bool includiInTavola() { return true; }

		public override bool checkSection(csiSection section)
		{
			// Matches a section only when the angles are nearly parallel. 1 − cos stays below
			// 0.001 up to about 2.56°. A 2° gap gives 0.0006 and matches. A 180° gap gives 2 and
			// does not match, while 360° matches.
			double angolo=System.Math.Abs(this.getRotZ()-section.rotZ);
			if(1.0-System.Math.Cos(angolo*System.Math.PI/180.0)>=0.001) return false;
			return true;
		}

		public override string[] getHideProperties()
		{
			List<string> hides=new List<string>();
			// Hides the style and the absolute and logical coordinates from the property grid,
			// because the outline defines the position.
			hides.AddRange(new string[]{"Stile","X","Y","Z","XLog","YLog","ZLog"});
			return hides.ToArray();
		}

		public override Dictionary<string,csiActionCommand> getCommands()
		{
			Dictionary <string,csiActionCommand> commands= base.getCommands();
			if(System.Object.Equals(commands,null)) commands=new Dictionary<string, csiActionCommand>();
			csiActionCommand command=null;
			// The base drawing and locating commands do not apply to a slab field.
			commands.Remove("Disegna");
			commands.Remove("Localizza");

			//----------------关联尺寸
			command=new csiActionCommand(this.component, this);
			command.cmd=30;
			command.bDataEditView=true;
			command.bDataListView=true;
			command.bCADView=true;
			command.icon=1057;
			command.ot_type=208;
			// Ties the section command to the linked type's object.
			command.objID=this.getTipologia().ID;
			command.title="Sezione solaio";
			commands.Add(command.title, command);

			//----------------插入快捷图元
			command=new csiActionCommand(this.component, this);
			command.cmd=17;
			command.cmd_cad= (int)edsCADView.GlueType.NEARPOINT;
			command.ot_type=this.csiType();
			command.objID=this.ID;
			command.icon=1078;
			command.bCADView=true;
			// The action number is taken from the dictionary size at the moment of insertion, so
			// it depends on how many commands the base returned. Titles must not already exist as
			// keys, because Dictionary.Add throws on duplicates.
			command.action=commands.Count+1;
			command.title="Inserisci blocco quota";
			command.bRefreshView=false;
			commands.Add(command.title, command);

			command=new csiActionCommand(this.component, this);
			command.bSend2obj=true;
			// As above, the command number is the count before adding plus one.
			command.cmd=commands.Count+1;
			command.ot_type=this.csiType();
			command.objID=this.ID;
			command.bMultipleAction=true;
			command.bDataListView=true;
			command.title="Calcola peso proprio";
			command.icon=118;
			commands.Add(command.title, command);

			//----------------切换排布方向
			command=new csiActionCommand(this.component, this);
			command.bSend2obj=true;
			command.cmd=commands.Count+1;
			command.ot_type=this.csiType();
			command.objID=this.ID;
			command.bCADView=true;
			command.title="Cambia orditura";
			command.icon=1118;
			command.bRefreshView=false;
			commands.Add(command.title, command);
			return commands;
		}


		public override bool ExecuteAction(object sender,int action, int param1, int param2, string param3)
		{
			double xorig=0;
			double yorig=0;
			string [] arrarg=null;

			// The action number is mapped back to a command title. Titles not handled here fall
			// through to the base at the end.
			string key=this.component.getCommandKey(this.getCommands(),action);
			if(key.Equals("Genera armature"))
			{
				this.generaArmature();
				return true;
			}
			else if(key.Equals("Elimina pannelli"))
			{
				this.eliminaElementiGenerati(null);
				return true;
			}
			else if(key.Equals("Inserisci blocco quota"))
			{
				IEdsCADView cadView=(IEdsCADView)sender;
				arrarg=param3.Split(';');
				if(arrarg.Length>0) xorig=System.Convert.ToDouble(arrarg[0]);
				if(arrarg.Length>1) yorig=System.Convert.ToDouble(arrarg[1]);
				return true;
			}else if(key.Equals("Cambia orditura"))
			{
				// Turns the span direction by 90° and wraps it below 360. For example, 270 becomes
				// 0 and 300 becomes 30.
				double rotz=this.getVarD("rotZ");
				if(rotz+90.0<360.0)
					this.setVarD("rotZ",rotz+90.0);
				else this.setVarD("rotZ",(rotz+90.0 -360.0));

				// The sender must be a CAD view, because its draw mode is used to redraw this
				// field at once.
				csiDrawMode drawmode=((IEdsCADView)sender).getCsiDrawMode();
				this.redraw(drawmode);
				return true;
			}
			else if(key.Contains("peso proprio"))
			{
				this.G1=this.getPesoProprio();
				return true;
			}
			return base.ExecuteAction(sender,action, param1, param2, param3);
		}

		public virtual double[] getDimCalcSezione() { return null; }
		public virtual double[] getDimDrawSezione() { return null; }
		public virtual void createAnalisiCarichi(string tipo) { }

		public csiPiano getPiano()
		{
			// An empty name or "(non assegnato)" falls back to the storey at index 1.
			if(!Piano.Equals("") && !Piano.Equals("(non assegnato)"))
				return(csiPiano)this.component.getObject(400, "Nome", Piano);
			return(csiPiano)this.component.getObject(400, 1);
		}

		public virtual point3D getPickPoint() { return new point3D(0.0,0.0);}

		//calcola in automatico il peso proprio della campata di solaio
		public virtual double getPesoProprio()
		{
			double g1=0;
			return g1;
		}

		public virtual void generaArmature()
		{
		}

		public double getInclinazione(int dir)
		{
			// Measures the slope between the first two outline points only. It returns 0 when
			// there are fewer than two points, when the run is zero, or for any dir other than 0
			// or 1.
			point3D []refCoords=this.coords;
			if(System.Object.Equals(refCoords,null) || refCoords.Length<2) return 0;
			if(dir==0) //asse x
			{
				double dx=(refCoords[1].x-refCoords[0].x);
				if(dx!=0)
				{
					// Angle in degrees from the rise over the run. For example, a run of 4 and a
					// rise of 1 give about 14.04°.
					double y0=System.Math.Atan2((refCoords[1].z-refCoords[0].z),dx)/System.Math.PI*180.0;
					return y0;
				}else return 0;
			}else if(dir==1) //asse y
			{
				double dx=(refCoords[1].y-refCoords[0].y);
				if(dx!=0)
				{
					double y0=System.Math.Atan2((refCoords[1].z-refCoords[0].z),dx)/System.Math.PI*180.0;
					return y0;
				}else return 0;
			}else return 0;
		}

		//============elimina
		public virtual void eliminaElementiGenerati(IEdsCADView cadView)
		{
			// Removes the objects of type 425 whose CampoSolaio value equals this field's name.
			this.component.clearData(425,"CampoSolaio",this.Nome);
		}

		public override csiShape2D getShape2D(csiDrawMode drawmode,csiRifInfo rif)
		{
			this._tipologia=this.getTipologia();
			csiShape2D rtnval=new csiShape2D();
			rtnval.setTooltip(this.getTooltip(drawmode));
			rtnval.setLink(this.csiType(),this.ID);
			rtnval.color=csiColor.byLayer;

			// Without an outline there is nothing to draw, so callers get null.
			if(System.Object.Equals(this.coords,null) || this.coords.Length==0) return null;
			// Works on copies, so shifting the points does not change the cached coords.
			point3D []vndCoords=new point3D[this.coords.Length];
			for(int i=1; i<=vndCoords.Length;i++)
				vndCoords[i-1]=new point3D(this.coords[i-1].x,this.coords[i-1].y,this.coords[i-1].z);

			// Walks the points in reverse so the first point is shifted last. If it became 0
			// first, the later subtractions would remove nothing. For example, (2,3),(5,3) becomes
			// (0,0),(3,0). Z is left unchanged.
			foreach( point3D cPoint3D in vndCoords.Reverse())
			{
				cPoint3D.x=cPoint3D.x-vndCoords[0].x;
				cPoint3D.y=cPoint3D.y-vndCoords[0].y;
			}

			// The reference point is the first point after the shift.
			rtnval.setPoint(vndCoords[0]);
			// Later drawing goes to this field's "Bordo" sub-layer.
			this._curLayer=this.getSubLayer("Bordo");

			//sposta il disegno rispetto al riferimento precedentemente calcolato
			if(!System.Object.Equals(rif,null)) rtnval.translate(rif.x+this.getX(),rif.y+this.getY());
			return rtnval;

		}


		public override csiShape3D getShape3D(csiDrawMode drawmode,csiRifInfo rif)
		{
			// Both a storey and a section type are needed. Without either, no solid is produced.
			csiPiano piano=this.getPiano();
			if(System.Object.Equals(piano,null)) return null;
			csiTipologia _tipologia=this.getTipologia();
			if(System.Object.Equals(_tipologia,null)) return null;

			csiShape3D rtnval=new csiShape3D();
			rtnval.color=csiColor.byLayer;

			// Reloads the outline here instead of using the cache, so geometry changes since init
			// are picked up.
			coords=this.loadCoords();
			if(System.Object.Equals(coords,null)) return null;
			point3D[] refCoords=coords;
			rtnval.makePolylineXY(refCoords,
			                      _tipologia.Forma2D.getLunghezza(uSdM_L.m),true,true,true);
			// The solid is lowered by the section width, which H also reports as the slab height.
			rtnval.translate(rif.x,rif.y,rif.z-_tipologia.Forma2D.getLarghezza(uSdM_L.m));//solaio
			rtnval.setTooltip(this.objectName()+Nome);
			rtnval.setLink(this.csiType(),this.ID);
			return rtnval;
		}


		public override void draw(csiDrawMode mode)
		{
			// A disabled field draws nothing, including its children.
			if(this.Disabilitato) return;
			if(System.Object.Equals(this.coords,null)) this.coords=this.loadCoords();

			this.component.makeLayers(mode.cadView,this);
			if(mode.bShowContainer)
			{
				// A full redraw draws the container directly. In modified-only mode, only fields
				// flagged by UpdateDraw are redrawn, after their earlier entities are removed by
				// link.
				if(!mode.bOnlyModified) this.drawContainer(mode);
				else	if(mode.bOnlyModified && this.UpdateDraw)
				{
					mode.cadView.removeLink(this.csiType(),this.ID);
					this.drawContainer(mode);
				}
			}
			// Children are drawn after the container, using the same mode object.
			if(mode.bShowChildreen) this.drawChildreen(mode);
		}
		public void drawContainer(csiDrawMode mode)
		{
			csiObject drawObject=this.component.getDrawObject(mode.cadView);

			// Draw modes: 0 is a plan outline and 1 is a 3D solid. Modes 2 and 3 choose a
			// longitudinal or transverse section from the rotation, and 4 is always transverse.
			if(mode.drawmode == 0)
			{
				csiShape2D curSolaio2D =this.getShape2D(mode,getRif(drawObject));
				if(!System.Object.Equals(curSolaio2D,null)) curSolaio2D.draw(mode.cadView);
				curSolaio2D=null;
			}
			else if(mode.drawmode == 1)
			{
				csiShape3D curSolaio3D=this.getShape3D(mode,getRif(drawObject));
				if(!System.Object.Equals(curSolaio3D,null)) curSolaio3D.drawSolid(mode.cadView);
				curSolaio3D=null;
			}
			else if(mode.drawmode == 2)
			{
				// In mode 2, a field at 0 or ±180 degrees is cut along its span. Any other angle
				// gets the transverse section.
				if(this.getRotZ()==0 || this.getRotZ()==180 || this.getRotZ()==-180)
					drawSezioneLongitudinale(mode);
				else
					drawSezioneTrasversale(mode);
			}
			else if(mode.drawmode == 3)
			{
				// Mode 3 reverses the rule: only ±90 degrees gives the longitudinal section.
				if(this.getRotZ()==90 || this.getRotZ()==-90)
					drawSezioneLongitudinale(mode);
				else
					drawSezioneTrasversale(mode);
			}
			else if(mode.drawmode == 4)
			{
				this.drawSezioneTrasversale(mode);
			}
		}

		public void drawChildreen(csiDrawMode mode)
		{
			if(mode.bShowChildreen)
			{
				// Each access entry names a child type to draw under this slab field type.
				List<csiObjectAccess> accessObj=this.component.getAccessObject(this.csiType());
				if(!System.Object.Equals(accessObj,null))
				{
					for(int k=1; k<=accessObj.Count; k++)
					{
						csiObjectAccess val=accessObj[k-1];
						// Skips child types switched off for plan or for 3D, depending on the
						// current mode.
						if(!val.bDrawShow && mode.drawmode==0)
							continue;
						if(!val.bDraw3DShow && mode.drawmode==1)
							continue;
						for(int w=1; w<=this.component.getDataCount(val.ot_type); w++)
						{
							csiObject item=this.component.getObject(val.ot_type,w,false);
							mode.cadView.changeLayer(item.objectListName());
							int nCampoSolaio=item.getPropertyIndex("CampoSolaio");
							// These flags are written into the shared mode object and stay set
							// after the loop, so the caller sees the last entry's values.
							mode.bShowChildreen=val.bShowChildreen;
							mode.bShowContainer=val.bShowContainer;
							// Objects with a CampoSolaio property are drawn only when it names
							// this field. Objects without that property are always drawn.
							if(!(nCampoSolaio==-1))
							{
								if(item.getVar("CampoSolaio").Equals(this.Nome))
									item.draw(mode);
							}else item.draw(mode);
							item=null;
						}
						val=null;
					}
				}
			}
		}

		/// <summary>
		/// 绘制沿梁的 的剖面
		/// </summary>
		/// <param name="mode"></param>
		public void drawSezioneLongitudinale(csiDrawMode mode)
		{
			// The storey's reference is the default. A reference carried by the mode replaces it.
			csiRifInfo rifInfo=this.getRif(this.getPiano());
			if(!System.Object.Equals(mode.rif,null))
				rifInfo=mode.rif;
			// The first dimension from the reloaded outline gives the section length.
			double[] dimension=selneNor.core.geometry.calcDim(this.loadCoords());
			double longit=dimension[0];
			mode.cadView.setTooltip(this.objectName()+Nome);
			mode.cadView.setLink(this.csiType(),this.ID);
			double old_pw=mode.cadView.getPenWidth();
			// Draws a closed rectangle with z = 0. It runs from the field's X along the length,
			// and from 0 to H on the second axis.
			mode.cadView.polyline3DStart(csiColor.byLayer,"VUOTO",4);
			mode.cadView.polyline3DAdd(rifInfo.x+this.getX()+0.0,0,0);
			mode.cadView.polyline3DAdd(rifInfo.x+this.getX()+longit,0,0);
			mode.cadView.polyline3DAdd(rifInfo.x+this.getX()+longit,this.H,0);
			mode.cadView.polyline3DAdd(rifInfo.x+this.getX()+0.0,this.H,0);
			mode.cadView.polyline3DEnd(true);
			// Restores the pen width read before drawing.
			mode.cadView.setPenWidth(old_pw);
		}

		public virtual void drawSezioneTrasversale(csiDrawMode mode)
		{
		}

		public override bool newGraphObject(csiObject.csiNewObjectRequest req)
		{
			base.newGraphObject(req);
			// With no parent given, the current drawing object becomes the parent, and its name
			// fills Piano.
			if(System.Object.Equals(req.objParent,null)) req.objParent=this.component.getDrawObject(req.cadview);

			csiActionCommand command=new csiActionCommand();
			command.cmd =24;
			command.filter = "rp";//只选择一个点
			command.target=req.cadview;
			// Uses the object at index 0 of this type as a scratch instance. It gets a data row
			// and defaults before the point command runs.
			command.csiObj=this.component.getObject(this.csiType(),0);
			command.csiObj.createDataRow();
			command.csiObj.setDefault();
			command.csiObj.setVar("Piano",req.objParent.getVarS("Nome"));
			command.ot_type=this.csiType();
			command.component=this.component;
			// A null result from handleCommand means success. Any returned value makes this method
			// report failure.
			if(!System.Object.Equals(this.component.handleCommand(command),null))
				return false;//命令执行失败
			return true;//命令执行成功
		}


		//prende in ingresso il tipo di elemento acciaio arco solaio, calcola le inclinazioni in direzione x e y e le restituisce in un array
		public double[] calcInclinazioni(double elemRotZ)
		{
			// Both factors start at 1, meaning no reduction. Element rotations other than
			// multiples of 90° keep them at 1.
			double tinx=1.0;
			double tiny=1.0;
			const double dtr=System.Math.PI/180.0;//gradi -> radianti

			// InclX reduces the x factor for elements at 0 or 180° and the y factor at 90 or 270°.
			// For example, InclX 30 at 0° gives tinx 0.866 and tiny 1. InclY swaps the axes.
			if(this.InclX!=0)
			{
				if(elemRotZ==0 || System.Math.Abs(elemRotZ)==180.0)
					tinx=System.Math.Abs(System.Math.Cos(this.InclX*dtr));
				else if(System.Math.Abs(elemRotZ)==90.0 || System.Math.Abs(elemRotZ)==270.0)
					tiny=System.Math.Abs(System.Math.Cos(this.InclX*dtr));
			}
			if(this.InclY!=0)
			{
				if(elemRotZ==0 || System.Math.Abs(elemRotZ)==180.0)
					tiny=System.Math.Abs(System.Math.Cos(this.InclY*dtr));
				else if(System.Math.Abs(elemRotZ)==90.0 || System.Math.Abs(elemRotZ)==270.0)
					tinx=System.Math.Abs(System.Math.Cos(this.InclY*dtr));
			}
			double[] arrInc={tinx,tiny};
			return arrInc;
		}

		public double calcNeve()
		{
			double rv=0;
			// Uses the snow object at index 1 only when it has that type. It opens its editor and
			// then returns qs. Without the object the result is 0.
			var neve=this.component.getObject(3274,1) as selviRenAzioniNeve;
			if(!System.Object.Equals(neve,null))
			{
				csiActionCommand.ShowDataEdit(this.component,this,neve.csiType(),neve.ID,true);
				rv=neve.qs;
			}
			return rv;
		}

		public double calcVento()
		{
			double rv=0;
			var vento=this.component.getObject(3273,1) as selviRenAzioniVento;
            if (!System.Object.Equals(vento,null))
            {
            	csiActionCommand.ShowDataEdit(this.component,this,vento.csiType(),vento.ID,true);
                // The wind value is qb divided by 1000, for example 500 becomes 0.5.
                rv=vento.qb/1000;
            }
			return rv;
		}

		public double calcSisma()
		{
			double rv=0;
			var sisma=this.component.getObject(3275,1) as selviRenAzioniSisma;
            if (!System.Object.Equals(sisma,null))
            {
				csiActionCommand.ShowDataEdit(this.component,this,sisma.csiType(),sisma.ID,true);
                // The seismic value is ag, read after the editor call returns.
                rv=sisma.ag;
            }
			return rv;
		}
		public point3D calcRifLoc()
    	{
    		// Returns the first point's absolute x,y when the outline has other than four points.
    		// With no outline it returns the origin.
    		point3D pt=new point3D(0,0);
    		coords=loadCoords();
    		if(System.Object.Equals(coords,null))return pt;
    		pt.x=coords[0].x;
    		pt.y=coords[0].y;
    		if(coords.Length!=4)return pt;
			if(this.getRotZ()==0)
			{
				pt.x=coords[0].x-this.getX();
				pt.y=coords[0].y-this.getY();
			}else if(this.getRotZ()==90)
			{
				pt.x=coords[1].x-this.getX();
				pt.y=coords[1].y-this.getY();
			}else if(this.getRotZ()==180)
			{
				pt.x=coords[2].x-this.getX();
				pt.y=coords[2].y-this.getY();
			}else if(this.getRotZ()==270)
			{
				pt.x=coords[3].x-this.getX();
				pt.y=coords[3].y-this.getY();
			}else
			{
				// For rotations off the exact quarters, the corner follows the quadrant, and it is
				// taken relative to the field's X,Y. For example, 135° uses coords[1]. Negative
				// angles fall under "<90" and use coords[0].
				if(this.getRotZ()<90)
				{
					pt.x=coords[0].x-this.getX();
					pt.y=coords[0].y-this.getY();
				}else if(this.getRotZ()<180)
				{
					pt.x=coords[1].x-this.getX();
					pt.y=coords[1].y-this.getY();
				}else if(this.getRotZ()<270)
				{
					pt.x=coords[2].x-this.getX();
					pt.y=coords[2].y-this.getY();
				}else
				{
					pt.x=coords[3].x-this.getX();
					pt.y=coords[3].y-this.getY();
				}
			}
			return pt;
    	}
		//核心的综合计算函数
		public override double calc(object sender,string varname, double value)
		{
			// Dispatches by variable name. G1, Qneve, Qvento and E are computed by their helpers.
			// Any other name returns the value passed in.
			if(varname.Equals("G1"))
			{
				return getPesoProprio();
			}else if(varname.Equals("G2"))
			{
				// Opens the list of elementary loads filtered by this field's link plus "|G2". It
				// sets the same key as the default link for new rows. The returned value is
				// unchanged, because the G2 getter sums that list.
				string l="G2";
				string key=this.getLink()+"|"+l;
				csiCaricoElementare.LinkDefault=key ;
				csiActionCommand.ShowListEditor(this.component,this,199,"Carichi Permanenti non strutturali",true,"Link='"+key+"'");
				return value;
			}else if(varname.Equals("Qneve"))
			{
				return calcNeve();
			}else if(varname.Equals("Qvento"))
			{
				return calcVento();
			}else
				if(varname.Equals("E"))
			{
				return calcSisma();
			}
			return value;
		}

		[Description("Piano")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		[RefKey(2, "Piano.Nome")]
		public string Piano
		{
			get
			{
				// With a non-empty storey list, the stored name goes through getCheckString with
				// the first storey as the second argument. With no list it returns an empty
				// string.
				if(!System.Object.Equals(csiEdificio._ListofPiani,null) && csiEdificio._ListofPiani.Length!=0)
					return this.getCheckString("Piano",csiEdificio._ListofPiani[0]);
				return "";
			}
			set { this.setVar("Piano",value); }
		}

		[SdMAttribute(uSdM.cm, uSdM.inch)]
		[Description("Altezza totale del solaio")]
		[Category("C) Geometria")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double H
		{
			// The height is the section type's width, stored on each read.
			get { return this.setVarD("H",this.getTipologia().Forma2D.getLarghezza(uSdM_L.m)); }
		}

		[SdMAttribute(uSdM.cm, uSdM.inch)]
		[Description("Quota calpestio del solaio")]
		[Category("C) Geometria")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Qc
		{
			get
			{
				// The walking level is the storey's quota_pc plus this field's Z.
				double quota=this.getPiano().quota_pc+this.getZ();
				return this.setVarD("Qc",quota);
			}
		}

		[SdMAttribute(uSdM.grado_sg, uSdM.grado_sg)]
		[Description("Inclinazione nella direzione X")]
		[Category("C) Geometria")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double InclX
		{
			get { return this.getVarD("InclX"); }
			set { this.setVar("InclX",value); }
		}

		[SdMAttribute(uSdM.grado_sg, uSdM.grado_sg)]
		[Description("Inclinazione nella direzione Y")]
		[Category("C) Geometria")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double InclY
		{
			get { return this.getVarD("InclY"); }
			set { this.setVar("InclY",value); }
		}

		[SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
		[DecimalAttribute(3)]
		[Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Peso proprio")]
		[Description("Peso proprio solaio\nusare il pulsante (...) per calcolo automatico")]
		[Category(catCarichi)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double G1
		{
			get
			{
				// A stored 0 triggers the automatic self-weight and stores it. A true zero is
				// therefore recomputed on every read.
				double g1=this.getVarD("G1");
				if(g1==0)
				{
					g1=this.getPesoProprio();
					this.setVar("G1",g1);
				}
				return g1;
			}
			set { this.setVar("G1",value); }
		}

		[SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
		[Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Permanenti non strutturali")]
		[Description("Carichi permanenti non strutturali  (Es: massetto,pavimento,intonaco,tramezzi,etc.)\n\rUsare il pulsante per aggiungere alla lista")]
		[Category(catCarichi)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double G2
		{
			// Always recomputed from the elementary loads linked under "link|G2". A value set
			// through the setter is overwritten on the next read.
			get { return this.setVarD("G2",csiCaricoElementare.calc(this.component,this.getLink()+"|G2")); }
			set { this.setVar("G2",value); }
		}

		[DisplayName("Tipo di carico variabile")]
		[Description("Tipo di carico variabile")]
		[Category(catCarichi)]
		[TypeConverter(typeof(objStringConverter))]
		[Position(0, -1, -1)]
		public string TipoQk
		{
			get { return this.getCheckString("TipoQk",csiComponent._ListofQacc[0]); }
			set
			{
				// Choosing a load type copies qk from the type-117 condition with that description
				// into Qk. An unknown description leaves Qk unchanged.
				this.setVar("TipoQk",value);
				csiCondizioneCarico condizione=(csiCondizioneCarico)this.component.getObject(117,"Descrizione",value);
				if(!System.Object.Equals(condizione,null)) this.Qk=condizione.qk;
			}
		}

		[SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
		[DisplayName("Carichi variabili")]
		[Description("Carichi variabili")]
		[Category(catCarichi)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Qk
		{
			get { return this.getVarD("Qk"); }
			set { this.setVar("Qk",value); }
		}

		[SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
		[Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Neve")]
		[Description("Eventuale carico dovuto alla neve")]
		[Category(catCarichi)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Qneve
		{
			get { return this.getVarD("Qneve"); }
			set { this.setVar("Qneve",value); }
		}

		[SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
		[Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Vento")]
		[Description("Eventuale carico dovuto al vento")]
		[Category(catCarichi)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Qvento
		{
			get { return this.getVarD("Qvento"); }
			set { this.setVar("Qvento",value); }
		}

		[SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
		[Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Sisma")]
		[Description("Carico sismico in caso di sbalzi")]
		[Category(catCarichi)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double E
		{
			get { return this.getVarD("E"); }
			set { this.setVar("E",value); }
		}

		[Browsable(false)]
		public double qc
		{
			get
			{
				// The floor level is the storey reference's z plus this field's Z.
				csiRifInfo rif=this.getRif();
				return rif.z+this.getZ();
			}
		}

		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}

			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// Supplies the storey list for Piano and the variable-load list for TipoQk. Other
				// properties get null.
				if(context.PropertyDescriptor.Name.Equals("Piano"))
					return new StandardValuesCollection(csiEdificio._ListofPiani);
				else if(context.PropertyDescriptor.Name.Equals("TipoQk"))
					return new StandardValuesCollection(csiComponent._ListofQacc);
				return null;
			}
		}
	}
}

/*
 * Holds the component's general services, which fall into a few groups. The first builds the cost
 * estimate: it clears the automatic items, runs every enabled criterion over the matching elements
 * or types, adds items and rows, and then rebuilds the totals. The second group loads and exports
 * estimate data, either through XPWE XML or external converter programs. Other members resolve
 * links, drawing backgrounds, GIS rasters, layers and CAD views, and dispatch property, add and
 * remove events to listener objects. Most lookups are DataTable.Select queries. Each selected
 * row's 0-based position plus one becomes the 1-based index that getObject(ot_type, index)
 * expects.
 */
using System;
using selbeZa.core;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using System.IO;
using System.Drawing;
using System.Xml.Serialization;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace selbeZa
{
	//GESTIONE DI UNA COMPONENTE UNICA
	public partial class csiComponent : core.IComponent
	{
		public csiAnagrafica getAnagraficaByNominativo(string nominativo)
		{
			// An empty string, "0" or the "(non assegnato)" placeholder all mean no entity is
			// assigned.
			if (nominativo.Equals("") || nominativo.Equals("0")) return null;
            if (nominativo.Equals("(non assegnato)")) return null;
			// The registry of the base "anagrafica" component is searched first. The associated
			// registry is only tried when that finds nothing.
			csiAnagrafica a = (csiAnagrafica)getCmpBase("anagrafica").getObject((int)csiTypes.CSI_ANAGRAFICA, "Nominativo", nominativo);

			if(Equals(a, null) && !Equals(cmpAnagrafica, null)) 
				a  = (csiAnagrafica)cmpAnagrafica.getObject((int)csiTypes.CSI_ANAGRAFICA, "Nominativo", nominativo); //verifico nella anagrafica associata se ho trovato l'anagrafica

			return a;

		}

		public void clearElencoPrezzi()
		{
			// Clears all type 101 data, which is the store for the price list items read by the
			// "Articolo" lookups below.
			clearData(101);
		}

        public void clearComputo(bool bNotAutomatic)
        {
            // When bNotAutomatic is true, every type 102 item is removed; when false, only items
            // with Automatica = "True" are removed and manual items survive.
            if(bNotAutomatic) clearData(102); else clearData(102, "Automatica", "True");
        }
		
		public void checkCategoriaComputo(string Descrizione)
		{
			// The category is created only when no type 121 object has this description, so
			// repeated calls never create duplicates.
			csiCategoriaComputo cat =(csiCategoriaComputo)getObject(121, "Descrizione", Descrizione);

			if(Equals(cat, null))
			{
				
				cat = new csiCategoriaComputo(this);
				// The data row must exist before defaults and the description are written into it;
				// only then is the object added.
				cat.createDataRow();
				cat.setDefault();
				cat.Descrizione = Descrizione;
				this.addNewObject(cat);
			}

		}

		public void checkCategoriaElencoPrezzi(string Descrizione)
		{
			// Works the same way as checkCategoriaComputo, but on the type 107 price list
			// categories.
			csiCategoriaElencoPrezzi cat =(csiCategoriaElencoPrezzi)getObject(107, "Descrizione", Descrizione);

			if(Equals(cat, null))
			{
				
				cat = new csiCategoriaElencoPrezzi(this);
				cat.createDataRow();
				cat.setDefault();
				cat.Descrizione = Descrizione;
				this.addNewObject(cat);
			}
		}

		public csiVoceComputo addVoceComputo(IComputable cmp, csiCriterioComputo criterio)
		{
            if (Equals(cmp, null)) return null;
			// The quantity is rounded to 2 decimals before the test. For example, 0.004 rounds to
			// 0 and produces no item.
			double qt = Math.Round(cmp.resolveCriterioComputo(criterio),2);

			if (qt > 0)
			{
			
				string cat = criterio.Categoria;
				string art = criterio.Articolo;
				csiVoceElencoPrezzi ep = null;
			
				// "bytipologia" is compared case-insensitively. In this case the price item comes
				// from the element's typology, and its Categoria/Articolo replace the criterion's
				// own.
				if(criterio.Articolo.ToLower().Equals("bytipologia"))
				{
					ep =this.getVoceEP(cmp); //recupera la voce dalla tipologia dell'oggetto
					if (!Equals(ep, null))
					{
						cat = ep.Categoria; //ignoro il criterio per avere lo stesso tipo di calcolo dell'analisi comparativa
						art = ep.Articolo;
					}
                    else
                        return null;
				}
				else
				{
					ep = (csiVoceElencoPrezzi)this.getObject(101, "Articolo", criterio.Articolo);
					// An article code missing from the price list yields no item instead of an
					// item without a unit.
					if(Equals(ep, null)) return null;
				}
				// The item description is "ObjectName.Name" of the computed element.
				csiVoceComputo voce = csiVoceComputo.add(this,cat,art,((csiObject)cmp).objectName() + "." + ((csiObject)cmp).getName() ,qt);	
				// The unit of measure is always copied from the price item that was resolved.
				if(!Equals(voce, null)) voce.setVar("UnMisura",ep.UnMisura);
				return voce;
			}
            else return null;
		}
		
		public virtual void generateComputo(bool bEsploraDati)
		{
	
			addCommentMessage("Generazione computo");
            // Only automatic items are cleared, so manual entries survive regeneration.
            clearComputo(false); // solo le voci automatiche
			// The criteria are read from the type number held in act_ImportStandardFiles, and each
			// one is cast to csiCriterioComputo.
			csiObject[] criteri = getObjects(act_ImportStandardFiles);

			if (!Equals(criteri, null) && criteri.Length > 0)
			{
				
				foreach(csiObject o in criteri)
				{
					csiCriterioComputo criterio = (csiCriterioComputo)o; //recupero il criterio di computazione
					if(criterio.Disabilitato){addCommentMessage("Criterio <" + criterio.Descrizione + "> disabilitato"); continue;}
					// The criterion's Elemento name is mapped to a type number; criteria with an
					// unknown name are skipped.
					int ot_type = getCsiTypeByName(criterio.Elemento);
                    if(ot_type <= 0) continue;
					string filter = criterio.Filtro;
					csiObject[] objs = null;
					csiVoceComputo voce = null;
                    csiRigoComputo rigo = null;

					addCommentMessage("GENERAZIONI VOCI CRITERIO <" + criterio.Descrizione + "> Filtro <" + criterio.Filtro + ">");
					if(bEsploraDati)
					{
                        // In explore mode, the objects are the type 210 entries whose Tipo equals
                        // the element name, not the elements themselves.
                        objs = this.getObjects(210, "Tipo",criterio.Elemento); //solo le tipologie degli oggetti
						if(Equals(objs, null)) continue;
					}
					else
					{
						// A non-empty Filtro is passed as a DataTable filter expression on the
						// element type.
						if(!criterio.Filtro.Equals("")) objs= this.getObjects(ot_type,criterio.Filtro);
						else objs= this.getObjects(ot_type);

						if(Equals(objs, null)) {addCommentMessage("Non esistono elementi da computare!"); continue;}
					}

					//----------------------------------------------------------------------------------------------------------------//
					if(criterio.Articolo.ToLower().Equals("bytipologia"))/////////// by tipologia /////////// 
					//genero le voci per articolo di ciascuna tipologia dell'oggetto..considero il caso che la tipologia non sia impostata !!!
					{

						// Keeps one typology per distinct article code, taking the first enabled
						// element seen for each. Elements without a typology or an article are
						// left out.
						List<csiTipologia> lstTip=new List<csiTipologia>();
						foreach(csiObject dat in objs)
						{
							if(!dat.isDisabilitato())
							{
								csiTipologia tip = dat.getTipologia();
								if(tip != null)
								{
									string _art = ((IComputable)dat).getArticolo();
									if (!_art.Equals(""))
									{ if (lstTip.Find(p=>p.Articolo.Equals(_art)) == null) lstTip.Add(tip); }
								}
							}
						}
						
						foreach(csiTipologia tipologia in lstTip)
						{
                            csiVoceElencoPrezzi ep = getVoceEP(tipologia);
							if(ep != null)
							{
                                // The item starts with quantity 0; the rows added per element
                                // carry the measured amounts.
                                voce = csiVoceComputo.add(this, criterio.Categoria, ep.Articolo, ep.Descrizione, 0);
								if(voce != null)
								{
									voce.Automatica = true;
                                    
									foreach(csiObject dat in objs)
										if(!dat.isDisabilitato())
										{
											csiTipologia tip = dat.getTipologia();
											if(tip != null)
											{
												// An element contributes a row only if its typology
												// name equals the current typology's name.
												if(tip.Nome.Equals(tipologia.Nome)) rigo = ((IComputable)dat).addRigoComputo(this, voce, criterio);
											}
										}
								}
							}
						}
					}
					//----------------------------------------------------------------------------------------------------------------//
					else if(criterio.Articolo.ToLower().Equals("bynomi"))
					{
						foreach(csiObject dat in objs)
                        {
                            if (!dat.isDisabilitato())
                            {
                                csiTipologia tip = dat.getTipologia();
                                if (tip != null)
                                {
                                    // Under "bynomi", the typology name itself is used as the
                                    // price list article code.
                                    csiVoceElencoPrezzi ep = getVoceEP(tip.Nome);
                                    if (ep != null)
                                    {
                                        voce = csiVoceComputo.add(this, criterio.Categoria, ep.Articolo, ep.Descrizione, 0);
                                        if (voce != null)
                                        {
                                            voce.Automatica = true;
                                            rigo = ((IComputable)dat).addRigoComputo(this, voce, criterio);
                                        }
                                    }
                                }
                            }
                        }
                    }
					
					else
					{
						if(!bEsploraDati)
						{
							// By default, every enabled element adds a row to the single item of
							// the criterion's article.
							csiVoceElencoPrezzi ep = getVoceEP(criterio.Articolo);
							if(ep != null)
							{
                                voce = csiVoceComputo.add(this, criterio.Categoria, ep.Articolo, ep.Descrizione, 0);
                                if (voce != null)
								{
									voce.Automatica = true;
									foreach(csiObject dat in objs)
                                        if (!dat.isDisabilitato())
                                        {
                                            rigo = ((IComputable)dat).addRigoComputo(this, voce, criterio);
                                        }
										else
											addCommentMessage("Elemento <" + dat.getName() + "> disabilitato");
                                    
								}
							}
						}
						else
						{
							foreach(csiObject dat in objs)
                                if (!dat.isDisabilitato())
                                {
                                    // In explore mode, each object gets its own item, with the
                                    // quantity computed by addVoceComputo rather than a row.
                                    voce = this.addVoceComputo((IComputable)dat, criterio);
                                    if (!Equals(voce, null)) voce.Automatica = true;
                                }
						}
						
					}

				}
			}
			else { csiActionCommand.ShowMessage(this, this, "Non esistono criteri per la generazione delle voci!"); return;}

			// The totals run only after all criteria are processed: the item update first, then
			// the summary, then the category estimate.
			addCommentMessage("generate " + getDataCount(102) + " voci");
			csiVoceComputo.update(this);

			csiVoceSommario.makeSommario(this, 0);

			csiVoceCategoriaComputo.makeComputo(this, 0);
			
		}
      

		public string getDescrizioneEP(string voceEP)
		{
			// "" and "0" both mean unassigned and return an empty description.
			if(voceEP.Equals("") || voceEP.Equals("0")) return "";
			csiVoceElencoPrezzi voce = (csiVoceElencoPrezzi)getObject(101, "Articolo", voceEP);
			if(!Equals(voce, null)) return voce.Descrizione; else return "";
		}

		public string getUdmEP(string voceEP)
		{
			if(voceEP.Equals("") || voceEP.Equals("0")) return "";
			csiVoceElencoPrezzi voce = (csiVoceElencoPrezzi)getObject(101, "Articolo", voceEP);
			if(!Equals(voce, null)) return voce.UnMisura; else return "";
			
		}
		
        public csiVoceElencoPrezzi getVoceEP(IComputable cmp)
		{
			// cmp must also be a csiObject for this cast to work.
			csiTipologia tipologia = ((csiObject)cmp).getTipologia();

			if(Equals(tipologia, null)) return null;
			string art = tipologia.getVarS("Articolo");
			if (art.Equals("0") || art.Equals("")) return null;
			csiVoceElencoPrezzi ep;
			// The article is searched in the typology's own component, which may differ from this
			// one.
			ep = (csiVoceElencoPrezzi)tipologia.component.getObject(101, "Articolo", art);

            return ep;
		}

		public csiVoceElencoPrezzi getVoceEP(csiTipologia t)
		{
			if(Equals(t, null)) return null;
			
			string art = t.getVarS("Articolo");
			if (art.Equals("0") || art.Equals("")) return null;

			csiVoceElencoPrezzi ep = (csiVoceElencoPrezzi)t.component.getObject(101, "Articolo", art);

            return ep;
		}
	
        public csiVoceElencoPrezzi getVoceEP(string art)
        {
            if (art.Equals("0") || art.Equals("")) return null;
            csiVoceElencoPrezzi ep = (csiVoceElencoPrezzi)getObject(101, "Articolo", art);
            return ep;
        }

		public void LoadXPWE(string filename)
		{
		
			// The whole dataset is cleared first, so loading replaces the current data rather than
			// merging into it.
			csiDataSet.Clear();
			XmlDocument xmldoc = new XmlDocument();
			// With a null resolver, external DTDs and entities referenced by the file are not
			// fetched.
			xmldoc.XmlResolver = null;
			xmldoc.Load(filename);

			int index;
			csiObject dato;

			// Each of the three sections is mapped the same way. Attributes and child element
			// texts fill the properties of the same name, and names with no matching property are
			// ignored.
			XmlNodeList docls = xmldoc.SelectNodes("PweDocumento/PweDatiGenerali/PweDGCapitoliCategorie/PweDGSuperCategorie/DGSuperCategorieItem");
			
			foreach(XmlNode node in docls)
			{
				dato = new csiCategoriaElemento(this);
				dato.createDataRow();
				foreach (XmlAttribute att in node.Attributes) 
				{
					index = dato.getPropertyIndex(att.Name);
					if(index >-1) dato.setVar(att.Name,att.Value);
				}
				
				foreach (XmlNode children in node.ChildNodes) 
				{
                    index = dato.getPropertyIndex(children.Name);
                    if (index > -1) dato.setVar(children.Name, children.InnerText);
				}
				addNewObject(dato);

			}
			docls = xmldoc.SelectNodes("PweDocumento/PweMisurazioni/PweElencoPrezzi/EPItem");
			
			foreach(XmlNode node in docls)
			{
				dato = new csiVoceElencoPrezzi(this);
				dato.createDataRow();
				foreach (XmlAttribute att in node.Attributes) 
				{
					index = dato.getPropertyIndex(att.Name);
					if(index >-1) dato.setVar(att.Name,att.Value);
				}
				
				foreach (XmlNode children in node.ChildNodes) 
				{
                    index = dato.getPropertyIndex(children.Name);
                    if (index > -1) dato.setVar(children.Name, children.InnerText);
				}
				addNewObject(dato);

			}
			docls = xmldoc.SelectNodes("PweDocumento/PweMisurazioni/PweVociComputo/VCItem");
			
			foreach(XmlNode node in docls)
			{
				dato = new csiVoceComputo(this);
				dato.createDataRow();
				foreach (XmlAttribute att in node.Attributes) 
				{
					index = dato.getPropertyIndex(att.Name);
					if(index >-1) dato.setVar(att.Name,att.Value);
				}
				
				foreach (XmlNode children in node.ChildNodes) 
				{
                    index = dato.getPropertyIndex(children.Name);
                    if (index > -1) dato.setVar(children.Name, children.InnerText); 
				}
				addNewObject(dato);

			}

			// The file name is recorded only after all three sections have loaded.
			FileName = filename;
		}

        public virtual int exportComputo2Excel(string filename,int mode)
        {
            // Runs the external converter with the active file and the target file as quoted
            // arguments, and returns the ShellCommand result. The import variant passes true as
            // the last argument.
            int ret = csiActionCommand.ShellCommand(this, this, getBinPath() + "Cmp2Xls.exe", "_240364 \"" + getActiveFileName(0) + "\" \"" + filename + "\"", false);
            return ret;
        }

        public virtual int exportComputo2Xpwe(string filename, int mode)
        {
            int ret = csiActionCommand.ShellCommand(this, this, getBinPath() + "Cmp2Xpwe.exe", "_240364 \"" + getActiveFileName(0) + "\" \"" + filename + "\"", false);
            return ret;
        }

        public virtual int importComputoFromXpwe(string filename, int mode)
        {
            int ret = csiActionCommand.ShellCommand(this, this, getBinPath() + "Xpwe2Cmp.exe", "_240364 \"" + getActiveFileName(0) + "\" \"" + filename + "\"", true);
            return ret;
        }

		public string[] checkElementiComputo()
		{
			List<string> _elementi = new List<string>();
			foreach(KeyValuePair<int, csiConfigObject> kvp in csiConfigObjects)
            	if (kvp.Value.bComputo) _elementi.Add(this.getObject(kvp.Key,0).objectName());
			return _elementi.ToArray();
		}

        

		public csiVoceElencoPrezzi getArticolo(string Name)
		{
			 csiVoceElencoPrezzi etp=null;
			 etp=(csiVoceElencoPrezzi)getObject(101,"Articolo",Name);
			 // Falls back to the attached price component, which applies the same rule, so the
			 // lookup can pass through a chain of components.
			 if(!Equals(etp, null)) return etp;
			 else
			 if(!Equals(cmpPrezzi, null)) return cmpPrezzi.getArticolo(Name);
			 else 
			 return null;
		}

		//LINKED DRAWING

		public string getSharedCad(csiObject obj, csiDrawMode mode)
		{
			
			// The background file is keyed by the object's link name and the view context of the
			// draw mode.
			return csiDocReference.getFilenameSfondo(this, obj.getLinkName(), mode.getViewContext());
		}

		public void setSharedCad(csiObject obj, csiDrawMode mode, string filename)
		{

			// A file that does not exist is ignored silently. Otherwise an existing background
			// reference is updated, or a new one is added.
			if(System.IO.File.Exists(filename))
			{
				csiDocReference rif = csiDocReference.getSfondo(this, obj.getLinkName(), mode.getViewContext());
				if(rif != null)
					rif.Document = filename;
				else
					csiDocReference.addSfondo(this, obj.getLinkName(), mode.getViewContext(), filename);
			}
		}

		

		//CAD COMPONENT
		public virtual string[] getDrawings()
		{
			string[] drawings= new string[1];
			// A single "GENERICA" drawing is the base answer; overriding classes can list more.
			drawings[0]="GENERICA";
			return drawings;
		}

		public virtual void draw(IEdsCADView caddraw, string drawname)
		{}
		

		public virtual int getDrawMode(int ot_type, string drawname)
		{
			return 0;
		}

		//GIS COMPONENT

		public virtual string getGISRaster(int ot_type)
		{
			// Only the territory type has a raster; every other type gets an empty string.
			if(ot_type == csiTerritorio.CSI_TYPE)
				return csiTerritorio.raster;
			else return "";
		}


		public virtual worldData getGISWorldData(int ot_type)
		{
			if(ot_type == csiTerritorio.CSI_TYPE)
				return csiTerritorio.rasterWorld;
			else return null;
		}


		public virtual string getGISDem(int ot_type)
		{
			if(ot_type == csiTerritorio.CSI_TYPE)
				return csiTerritorio.dem;
			else return "";
		}


		public virtual worldData getGISDemWorldData(int ot_type)
		{
			if(ot_type == csiTerritorio.CSI_TYPE)
				return csiTerritorio.demWorld;
			else return null;
		}

		public virtual csiDrawMode getCsiDrawMode(int ot_type, int objID)
		{
			// Returns the draw mode of the first CAD view (view type 1) showing this object type,
			// or null if none does.
			foreach(IEdsView view in views)
				if(view.getTypeView()== 1) //solo componenti non recalls
					if(view.getObjType() == ot_type) //solo oggetti dello stesso tipo
					{
						IEdsCADView cad = view as IEdsCADView;

						csiDrawMode mode = cad.getCsiDrawMode();
                        return mode;

					}
			return null;
		}

		public void drawReferences(csiDrawMode mode, string link)
		{
			// The type 109 references whose Link equals link are drawn only when the mode requests
			// references.
			if(mode.bReference)
			{
				csiObject[] objs = getObjects(109, "Link", link);
				if(!Equals(objs, null))
				{
					foreach(csiObject dat in objs)
						dat.draw(mode);
				}
			}
		}

		public void loadBlocks()
        {
            string[] blks = null;
            string[] dirs = null;
            List<string> drawings = new List<string>();
            drawings.Add("(non assegnato)");

            try
            {
                // If either directory listing fails, the list holds only the placeholder.
                dirs = System.IO.Directory.GetDirectories(getBlocksPath(), "*.");
                blks = System.IO.Directory.GetFiles(getBlocksPath(), "*.dwg");
            }
            catch
            {
                _ListofBlocks = drawings.ToArray();
                return;
            }

            if (!Equals(dirs, null))
                foreach (string dir in dirs) drawings.Add(System.IO.Path.GetFileName(dir));

            if (!Equals(blks, null))
                foreach (string blk in blks) drawings.Add(System.IO.Path.GetFileName(blk));

            // Subfolder names and .dwg file names are sorted together into one list.
            drawings.Sort();
            _ListofBlocks = drawings.ToArray();
        }

		//restituisce l'oggetto collegato alla view
		public csiObject getDrawObject(IEdsCADView view)
		{
			csiObjectLink  cslink = new csiObjectLink(view.getCsiObject());
			
			return cslink.getCsiObject(this);
		}

		public IEdsCADView getAssociateCADView(int view_ot_type)
		{
			IEdsView view = getLastActiveView();
			if(!Equals(view, null))
			{
				if(view.getTypeView() == 2) //componente tematico
				{
					if(view.getObjType() ==  view_ot_type) //quardo il tematico è del tipo richiesto recuepro la view associata
					{
						IEdsView  cad = view.getAssociateView(); //dovrebbe essere quella che mi serve

						if (!Equals(cad, null))
						{
							if(cad.getTypeView() == 1) // la uso solo del tipo corratto
								return (IEdsCADView)cad; //restituisco a vista richiamata

						}
					}
				}
					
			}
			return null;
		}

		

		
		//LAYERS
		public void setLayer(string Name, bool bActive)
		{
			csiDataRow lay = getCsiDataRow(916,"Layer","Nome",Name);
			if(!Equals(lay, null)) lay.set("Attivo", bActive);
		}

		public void setLayers(bool bActive)
		{
			csiDataRow[] lay =  getCsiDataRows(916);
			if(!Equals(lay, null))
			{
				foreach(csiDataRow l in lay)
					l.set("Attivo", bActive);
			}
		}

		public void updateDrawObjects()
		{
			// The layer, text style and dimension style lists are rebuilt from the Nome column of
			// types 916, 921 and 922.
			_ListofLayers = this.fillStringList(_ListofLayers, 916, "Nome", false); //checkdisabled
            _ListofTextStyles = this.fillStringList(_ListofTextStyles, 921, "Nome", false);
            _ListofDimensionStyles = this.fillStringList(_ListofTextStyles, 922, "Nome", false);
			
			//raccolta fonts
			_ListofFonts = new string[System.Drawing.FontFamily.Families.Length];
			// The font list is resized to the installed families and filled in their enumeration
			// order.
			for(int i=1; i<= System.Drawing.FontFamily.Families.Length;i++)
				_ListofFonts[i-1] = System.Drawing.FontFamily.Families[i-1].Name;
			
			
		}

		public void makeLayers(IEdsCADView cadView, csiProduct ele)
		{
		}

		public void makeLayers(csiProduct ele)
		{
            if (Equals(ele, null)) return;
			csiTipologia tipologia=null;
			
			// Index 0 is the type's default object, so the type's default typology is used instead
			// of the object's own.
			if (ele.index == 0) tipologia = this.getDefaultTipologia(ele.csiType());
			else tipologia = ele.getTipologia();

			if(Equals(tipologia, null)) return;
			
			string[]subLayers = ele.getSubLayers();
			
			makeSubLayers(tipologia, subLayers);
			
		}

		public void makeLayers(int ot_type_alias)
		{
			csiObjectAlias alias = this.getAlias(ot_type_alias);//restituisce campi alias
			csiTypeObject av;
			
			// The alias must point to a registered type, whose default typology is then loaded.
			if (!csiTypeObjects.TryGetValue(alias.ot_type, out av)) return; //altrimenti non mi restituisce la tipologia AV
			
			csiTipologia tipologia = getTipologia(av.defaultTipologia, true);

			if(Equals(tipologia, null)) return;
			// Sub-layer names come from the parent type's object at index 0.
			csiProduct ele = (csiProduct)getObject(alias.ot_type_parent, 0);
			if(Equals(ele, null)) return;
			string[]subLayers = ele.getSubLayers();
			
			makeSubLayers(tipologia, subLayers);
		}

		public void makeSubLayers(csiTipologia tipologia, string[] subLayers)
		{
			//layers now is not used
		}

		public virtual void traslateElements(double dx, double dy, double rotZ)
		{
			
		}
	
		public virtual void onLoad()
		{
            this.onLoad(false);
		}

        public virtual void onLoad(bool bNew)
		{

			// Archive files and ordinary files run different load checks; the territory's points
			// are then created in both cases.
			if(this.isArchivio(""))
				checkOnLoadArchivio();
			else	
				checkOnLoad();
            csiTerritorio territorio = getTerritorio();
            if (territorio != null) territorio.createPoints();
				
		}

		
		//Gestione della rimozione simultanea di una entità collegata quale ad es. una tipologia. questa operazione chima un controllo che non deve lasciare oggetti collgati
		public void onRemoving(int ot_type, string propName, string propValue)
		{
			//prendo tutti gli elementi
			csiDataRow[] rows =  getCsiDataRows(ot_type, propName, propValue);
			// Each matching row is turned back into its object by ID, and that object runs its own
			// removal check.
			if (!Equals(rows, null)) foreach(csiDataRow row in rows) this.getObject(ot_type,"ID",row.getI("ID").ToString(),false).onRemoving();
		}

		public virtual void OnMoveTerritorio(point3D pto)
		{

		}

		//--------------------------- COMPONENTS EVENT ---------------------//
		//USATO QUANDO SI DEVE RICREARE IL CATALOGO
		public void setListener(bool active)
		{
			bListener = active;
		}
		public void OnChangeProperty(int ot_type_event, string propertyName, string oldValue, string newValue)
		{
			// While bListener is false, no listener is notified.
			if(bListener) //don't fire any event if don't want to..
				foreach(csiObjectEvent csiE in EventListener)
				{
					if(csiE.ot_type_event == ot_type_event) //type of object to listen
						if(csiE.name.Equals(propertyName)) //type of fired action
						{
							csiE.oldValue = oldValue;
							csiE.newValue = newValue;
							// The listener count is read once before the loop, and objects are
							// addressed from index 1.
							for(int i = 1, imax = this.getDataCount(csiE.ot_type_listener) ; i <= imax ; i++)
							{
								//generate objects to listen
								csiObject obj = this.getObject(csiE.ot_type_listener, i, false);
								obj.onEvent(csiE);
							}
						}
				}
		}
		// as above, telling the listeners (IDChange) which object changed
		public void OnChangeProperty(int ot_type_event, int IDChange, string propertyName, string oldValue, string newValue)
		{
			// IDChange is set on every matching event entry even when listening is off, and it
			// stays set on the shared entry afterwards.
			foreach(csiObjectEvent csiE in EventListener)
				if(csiE.ot_type_event == ot_type_event && csiE.name.Equals(propertyName))
					csiE.IDChange = IDChange;
			OnChangeProperty(ot_type_event, propertyName, oldValue, newValue);
		}
		public void OnRemovingObject(int ot_type_event, csiObject toRemove)
		{
			if(bListener) //don't fire any event if don't want to..
				foreach(csiObjectEvent csiE in EventListener)
				{	
					if(csiE.ot_type_event == ot_type_event)
					{
						// The shared event entry is changed in place, so type and toRemove persist
						// into later dispatches of the same entry.
						csiE.type = event_type.removeObject;
						csiE.toRemove = toRemove;
						for(int i = 1, imax = this.getDataCount(csiE.ot_type_listener)  ; i <= imax ; i++)
						{
							csiObject obj = this.getObject(csiE.ot_type_listener, i);
							 obj.onEvent(csiE);
						}
					}
				}

		}
		public void OnAddObject(int ot_type_event, string objName, string objValue)
		{
			if(bListener) //don't fire any event if don't want to..
				foreach(csiObjectEvent csiE in EventListener)
				{
					if(csiE.ot_type_event == ot_type_event) //type of object to listen
					{
						// name is overwritten with objName, which changes what later property
						// events on this entry will match.
						csiE.name = objName;
						csiE.Value = objValue;
						for(int i = 1, imax = this.getDataCount(csiE.ot_type_listener)  ; i <= imax ; i++)
						{
							csiObject obj = this.getObject(csiE.ot_type_listener, i);
							 obj.onEvent(csiE);
						}

					}
				}

		}

		//END COMPONENTS EVENT

		public virtual csiCheck canRemove(csiObject obj)
		{
			csiCheck check = new csiCheck("", true);
	        
            // A type 208 typology in use cannot be removed; an unused one asks for confirmation.
            // The territory is never removable.
            if (obj.csiType() == 208)
			{
				if(isTipologiaUtilizzata(obj.getVarS("Nome"))) check.setFalse("Impossibile eliminare una tipologia utilizzata");
				else check.setQuery("Sei sicuro di voler eliminare l'elemento " + obj.objectName() + " potrebbe essere associato ad altri elementi?");
			}
			else if (obj.csiType() == csiTerritorio.CSI_TYPE) check.setFalse("Impossibile eliminare il territorio!");
            else check.setQuery("Sei sicuro di voler eliminare l'elemento " + obj.objectName()  + " potrebbe essere associato ad altri elementi?");
			return check;
		}

		public virtual string[] getList(int ot_type, string topic, csiObject objRequest)
		{
			string[] undefined = {"(non assegnato)"};
			return undefined;
		}

		public csiObject getElementoByLinkName(int[] ot_types, string LinkName)
		{
			csiObject element = null;
			// Returns the first match, searching the types in array order and then each type's
			// objects in row order.
			for(int i=1; i <= ot_types.Length; i++)
			{
				csiObject[] objs = getObjects(ot_types[i-1]);
				if (!Equals(objs, null) && objs.Length > 0)
				{
			
					for(int j=1; j <= objs.Length; j++)
						if(objs[j-1].getLinkName().Equals(LinkName)) return objs[j-1];
				}
			}
			return element;
		}
	
		//non necessita o no di accesso ai dati o del case..
        public virtual csiTypeObject getTypeObject(int ot_type)
        {
            csiTypeObject o = null;
            if (csiTypeObjects.TryGetValue(ot_type,out o)) return o;
            else return null;
        }

        public virtual csiObjectAlias getAliasObject(int ot_type)
        {
            csiObjectAlias o = null;
            if (csiAliasObjects.TryGetValue(ot_type, out o)) return o;
            else return null;
        }

        public virtual csiObject getObject(int ot_type)
        {
            csiObject o = null;
            // Returns the registered prototype for the type, not an object backed by a data row.
            if (csiObjects.TryGetValue(ot_type, out o)) return o;
            else return null;
        }

		//gestione del case in modo da non istanziare un csiobject
		//e per velocizzare il processo di genrazione dei dati -o-...
        public virtual csiObject getDefaultObject(int ot_type)
        {
			//verifico che la ricerca sia corretta
            csiObject o;
            if (csiObjects.TryGetValue(ot_type, out o)) return o;
            else return null;
        }

		//restituisce un oggetto di default associato alla tabella dati
        public virtual csiObject getDefaultObject2(int ot_type)
        {
            csiObject o = null;
            if (csiObjects.TryGetValue(ot_type, out o))
            {
                if (!Equals(o, null))
                {
                    o.createDataRow(false);
                    o.init();
                    o.setDefault();
                }
                return o;
            }
            else return null;
        }

        public csiObject getObjectAutomatic(int ot_type, int index)
        {
            try
            {
                csiObject o = null;
                if (csiObjects.TryGetValue(ot_type, out o))
                {
                    // A new instance is built through the (component, index) constructor of the
                    // prototype's class. Any exception makes the method return null.
                    o = (csiObject)Activator.CreateInstance(o.GetType(), this, index);
                    if (o != null) 
                        o.createDataRow();
                    return o;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }
		            
		//ATTENZIONE l'indice riferito ai dati parte da 1
        public virtual csiObject getObject(int ot_type, int index)
        {
            // The index is 1-based, and this overload always asks for initialisation.
            return getObject(ot_type, index, true);
        }

        public IObject getIObject(int ot_type, int index)
        {
        	return getObject(ot_type, index);
        }

        public virtual csiObject getObject(int ot_type, string propName, string propValue)
		{
			return getObject(ot_type, propName, propValue, true);
		}

        public virtual csiObject getObject(int ot_type, string propName, string propValue, bool bInit)
		{
			DataRow[] objs=null;
			
			//recupero la tabella dei dati
			DataTable table = getDataTable(ot_type);
			if(Equals(table, null)) return null;

			//restituisce prima occorrenza
            if (propName.Equals("")) return null;

			try
            {
                // The value is escaped before being quoted. A filter that fails, for example on an
                // unknown column, returns null.
                objs = table.Select(propName + "='" + escapeFilterValue(propValue) + "'");
			}
            catch
            {
                return null;
            }

            if (!Equals(objs, null) && objs.Length > 0)
            {
                // Only the first match is used, and its 0-based table position is turned into the
                // 1-based object index.
                int j = table.Rows.IndexOf(objs[0]);
                csiObject ckso = getObject(ot_type, j + 1, bInit);
                if(ckso != null) ckso.createDataRow();
                return ckso;
            }
			
			
			return null;
		}

		public virtual csiObject getObjectF(int ot_type, string filter)
		{
			DataRow[] objs=null;
			
			//recupero la tabella dei dati
			DataTable table = getDataTable(ot_type);
			if(Equals(table, null)) return null;

			try
			{
				// filter is a raw DataTable expression such as "Nome='A' AND Livello>1".
				objs = table.Select(filter);
			}
			catch
			{ return null;}

			if(!Equals(objs, null) && objs.Length > 0)
			{
				int j = table.Rows.IndexOf(objs[0]);
				csiObject ckso = getObject(ot_type, j+1);
			    ckso.createDataRow();
				return ckso;
			}
			
			else return null;
		}

        public virtual csiObject getObject(int ot_type, string propName1, string propValue1, string propName2, string propValue2)
		{
			return getObject(ot_type, propName1, propValue1, propName2, propValue2, true);
		}

        public virtual csiObject getObject(int ot_type, string propName1, string propValue1, string propName2, string propValue2, bool bInit)
		{
			//recupero la tabella dei dati
			DataTable table = getDataTable(ot_type);
			if(table == null) return null;
			DataRow[] objs=null;
			
			//restituisce prima occorrenza
			objs = table.Select(propName1 + "='" + escapeFilterValue(propValue1) + "' AND " + propName2 + "='" + escapeFilterValue(propValue2) + "'");
			
			
			if(objs.Length == 0) return null;
			else
			{
				int j = table.Rows.IndexOf(objs[0]);
				csiObject ckso = getObject(ot_type, j+1);
				ckso.createDataRow();
				return ckso;
			}
		}

        public virtual List<csiProduct> getElements(int ot_type, string propName, string propValue)
		{
			List<csiProduct>ols= new List<csiProduct>();

			//recupero la tabella dei dati
			DataTable table = getDataTable(ot_type);

			//restituisce tutte le occorrenze
			DataRow[] objs = table.Select(propName + "='" + propValue + "'");
			if(objs.Length > 0)
			{
				for(int i=1; i <= objs.Length; i++)
				{
					int j = table.Rows.IndexOf(objs[i-1]);
					ols.Add((csiProduct)getObject(ot_type, j+1));
				}
				
			}

			return ols;
		}

        public csiProduct getElementByLinkName(int ot_type, string linkname)
		{
			csiObject[] objs = getObjects(ot_type);

			if(!Equals(objs, null))
				foreach(csiObject k in objs)
					if(((csiProduct)k).getLinkName().Equals(linkname)) return (csiProduct)k;

           return null;
		}
		
        public virtual List<csiProduct> getLinkElements(int ot_type, string link)
		{
			List<csiProduct>ols= new List<csiProduct>();
            
			//recupero la tabella dei dati
			DataTable table = getDataTable(ot_type);
			if(Equals(table, null)) return ols;
			for(int i=1; i <= table.Rows.Count; i++)
			{
				// Rows are matched on an exact "parent" value, so every row of the type is
				// expected to hold a string there.
				if(((string)table.Rows[i-1]["parent"]).Equals(link))
					ols.Add((csiProduct)getObject(ot_type,i));
			}

		    return ols;
		}

		public virtual csiObject[] getObjects(int ot_type, string filter)
		{
			//restituisce tutte le occorrenze..
			DataTable table = getDataTable(ot_type);
			DataRow[] objs=null;
			
			// A null or empty filter selects every row.
			if (filter != null && !filter.Equals("")) 
				objs = table.Select(filter);
			else
				objs = table.Select();
			// Returns null, not an empty array, when nothing matches; callers test for null.
			if(objs.Length > 0)
			{
				csiObject[] cskos  = new csiObject[objs.Length];
				for(int i=1; i <= objs.Length; i++)
				{
					int j = table.Rows.IndexOf(objs[i-1]);
					cskos[i-1] = getObject(ot_type, j+1);
				
				}

				return cskos;
			}
			else return null;
		}

		//restituisce una selezione di elementi filtrando e fornendo un ordinamento
        public virtual csiObject[] getObjectsFS(int ot_type, string filter, string order)
		{
			//restituisce tutte le occorrenze..
			DataTable table = getDataTable(ot_type);
            if (table == null) return null;
			// order is a DataTable sort expression, for example "Nome ASC".
			DataRow[] objs = table.Select(filter,order);
			
			if(objs.Length > 0)
			{
				csiObject[] cskos  = new csiObject[objs.Length];
				for(int i=1; i <= objs.Length; i++)
				{
					int j = table.Rows.IndexOf(objs[i-1]);
					cskos[i-1] = getObject(ot_type, j+1);
				
				}
					return cskos;
			}
			else return null;
		}
				
		public virtual csiObject[] getObjects(int ot_type, string propName, string propValue)
		{
			// Unlike the single getObject lookup, this overload passes bInit = false.
			return getObjects(ot_type, propName, propValue, false);
		}

        public virtual csiObject[] getObjects(int ot_type, string propName, string propValue, bool bInit)
		{
			//restituisce tutte le occorrenze..
            
			DataTable table = getDataTable(ot_type);
			DataRow[] objs=null;
            try
            {
                objs = table.Select(propName + "='" + escapeFilterValue(propValue) + "'");
			}
            catch
            {
                return null;
            }

            if (!Equals(objs, null) && objs.Length > 0)
            {
                csiObject[] cskos = new csiObject[objs.Length];

                for(int i=1; i <= objs.Length; i++)
				{
					int j = table.Rows.IndexOf(objs[i-1]);
					cskos[i-1] = getObject(ot_type, j+1, bInit);
				}
				return cskos;
			}
			else return null;
		}

		
        public virtual csiDataRow[] getCsiDataRows(int ot_type)
        {
            return getCsiDataRows(ot_type,"","");
        }

        public virtual csiDataRow[] getCsiDataRows(int ot_type, string propName, string propValue)
		{
			List<csiDataRow> r = new List<csiDataRow>();
			//restituisce tutte le occorrenze..
			DataTable table = getDataTable(ot_type);
			DataRow[] objs;
			string filter = "";
			// With an empty property name the filter stays empty and all rows are wrapped. The
			// result is an empty array, never null.
			if(!propName.Equals("")) filter = propName + "='" + propValue + "'";
			
			objs = table.Select(filter);
			if(!Equals(objs, null) && objs.Length > 0)
			{
				foreach(DataRow dr in objs)
					r.Add(new csiDataRow(dr));

			}
			return r.ToArray();
		}

		public virtual csiDataRow[] getCsiDataRowsFS(int ot_type, string filter, string order)
		{
			List<csiDataRow> r = new List<csiDataRow>();
			//restituisce tutte le occorrenze..
			DataTable table = getDataTable(ot_type);
            
            // A missing table yields an empty array.
            if (!Equals(table, null))
            {
			
			    DataRow[] objs;

			    objs = table.Select(filter, order);
			    if(!Equals(objs, null) && objs.Length > 0)
			    {
				    foreach(DataRow dr in objs)
					    r.Add(new csiDataRow(dr));

			    }
            }
			
			return r.ToArray();
		}

        public virtual csiObject[] getObjects(int ot_type, string propName, string propValue, string propName2, string propValue2, bool bInit)
		{
			//restituisce tutte le occorrenze..
			DataTable table = getDataTable(ot_type);
			

			//verifica della presenza dell'apostrofo <'>
			if(propValue.Contains('\'')) propValue = propValue.Replace("'", "''");
			if(propValue2.Contains('\'')) propValue2 = propValue2.Replace("'", "''");
			
			DataRow[] objs = table.Select(propName + "='" + propValue + "' AND " + propName2 + "='" + propValue2 + "'");
			if(objs.Length > 0)
			{
				csiObject[] cskos  = new csiObject[objs.Length];

				for(int i=1; i <= objs.Length; i++)
				{
					int j = table.Rows.IndexOf(objs[i-1]);
					cskos[i-1] = getObject(ot_type, j+1, bInit);
				}
					return cskos;
			}
			else return null;
		}

	}
}

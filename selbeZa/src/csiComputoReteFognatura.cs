/*
 * Builds a default estimate for a sewer network. onDataEditShow offers it when there are no
 * kind-101 price-list entries. makeStandard then refreshes type usage, adds categories, creates
 * price-list entries for used types, adds a length-based counting rule, generates items and opens
 * the summary editor. If getObjects returns null, only a message is shown.
 */
using System;
using System.Drawing.Design;

namespace selbeZa { 
public class csiComputoReteFognatura : csiPannelloComputo {
	public csiComputoReteFognatura(csiComponent component) : base(component, 0) {
	}
	public csiComputoReteFognatura(csiComponent component, int index) : base(component, index) {
	}
	public csiComputoReteFognatura(csiComponent component, int index, bool bInit) : base(component, index) {
	}
	public override void setDefault() {
		base.setDefault();
	}
	public override string objectName() { 
		return "ComputoReteFognatura"; 
	}
	public override int csiType() {
		return 3173;
	}
	public override void makeStandard() {
		// Refresh usage first, because the loop below reads Utilizzata.
		component.UpdateUtilizzoTipologie();
		csiCategoriaElencoPrezzi.add(component, "Tubazioni");
		csiCategoriaElencoPrezzi.add(component, "Pozzetti");
		csiCategoriaComputo.add(component, "Condotte");
		csiCategoriaComputo.add(component, "Pozzetti");

		csiObject[] tipologie = component.getObjects(208);
		if(tipologie != null) {
			foreach(csiObject ob in tipologie){
				csiTipologia tipo = ob as csiTipologia;
				if(tipo.Utilizzata) {
					// An existing entry with the same name is reused, so running this again adds
					// no duplicate.
					csiVoceElencoPrezzi item = (csiVoceElencoPrezzi)component.getObject(101, "Nome", tipo.Nome);
					if(item == null) {
						string sCat = "";
						if(tipo.Elemento.Equals("CollettoreScarico"))
							sCat = "Tubazioni";
						else if(tipo.Elemento.Equals("PozzettoFogna"))
							sCat = "Pozzetti";
						// Types whose Elemento matches neither case keep an empty category and get
						// no entry.
						if(!sCat.Equals(""))
							csiVoceElencoPrezzi.add(component, tipo.Nome, sCat, tipo.Descrizione, tipo.Udm, tipo.Costo);
					}
				}
			}
			// This is added whenever the type list is non-null, even if no type was used.
			csiCriterioComputo.add(component, "CollettoreScarico", "ByNomi", "", "Lunghezza", "Condotte");
			makeVoci();
			csiActionCommand.ShowListEditor(component, this, 122, "Sommario", true);
		}
		else {
			csiActionCommand.ShowMessage(component, this, "Non ci sono ancora tipologie utilizzate. Non è possibile creare il computo automatico");
		}
	}
	public override void onDataEditShow() {
		bool bvuoto = false;
		// Empty means zero price-list entries.
		bvuoto = (component.getDataCount(101) == 0);
		if(bvuoto) {
			if(csiActionCommand.ShowQueryYesNo(component, this, "Il computo è vuoto. Vuoi creare un computo atomaticamente? Verranno creati: un elenco prezzi che si basa sulle tipologie utilizzate, un criterio di computo, verranno generate le voci e quindi visualizzato il sommario.")){
				makeStandard();
			}
		}
	}
}
}

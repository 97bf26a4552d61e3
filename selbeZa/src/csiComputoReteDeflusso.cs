/*
 * Estimate of a drainage network (type 3199, the "Computo" command of the network), as the sewer
 * network's: with no price-list entries it offers makeStandard, which creates the entries of the
 * channel types in use, a length-based counting rule for the channels, the items and the summary.
 */
using System;

namespace selbeZa {
public class csiComputoReteDeflusso : csiPannelloComputo {
	public csiComputoReteDeflusso(csiComponent component) : base(component, 0) {
	}
	public csiComputoReteDeflusso(csiComponent component, int index) : base(component, index) {
	}
	public csiComputoReteDeflusso(csiComponent component, int index, bool bInit) : base(component, index) {
	}
	public override string objectName() { 
		return "ComputoReteDeflusso"; 
	}
	public override int csiType() {
		return 3199;
	}
	public override void makeStandard() {
		component.UpdateUtilizzoTipologie();
		csiCategoriaElencoPrezzi.add(component, "Canali");
		csiCategoriaComputo.add(component, "Canali");

		csiObject[] tipologie = component.getObjects(208);
		if(tipologie != null) {
			foreach(csiObject ob in tipologie){
				csiTipologia tipo = ob as csiTipologia;
				if(tipo.Utilizzata && tipo.Elemento.Equals("Canale")) {
					csiVoceElencoPrezzi item = (csiVoceElencoPrezzi)component.getObject(101, "Nome", tipo.Nome);
					if(item == null)
						csiVoceElencoPrezzi.add(component, tipo.Nome, "Canali", tipo.Descrizione, tipo.Udm, tipo.Costo);
				}
			}
			csiCriterioComputo.add(component, "Canale", "ByNomi", "", "Lunghezza", "Canali");
			makeVoci();
			csiActionCommand.ShowListEditor(component, this, 122, "Sommario", true);
		}
		else {
			csiActionCommand.ShowMessage(component, this, "Non ci sono ancora tipologie utilizzate. Non è possibile creare il computo automatico");
		}
	}
	public override void onDataEditShow() {
		if(component.getDataCount(101) == 0) {
			if(csiActionCommand.ShowQueryYesNo(component, this, "Il computo è vuoto. Vuoi creare un computo atomaticamente? Verranno creati: un elenco prezzi che si basa sulle tipologie utilizzate, un criterio di computo, verranno generate le voci e quindi visualizzato il sommario.")){
				makeStandard();
			}
		}
	}
}
}

using System;
using selbeZa;

namespace selbeZa
{
	/// <summary>
	/// Componente di costruzione.
	/// </summary>
	/// <remarks>
	/// Componente di creazione di oggetti vettoriali di costruzioni
	/// <para>
	/// Local class for BuildMod, extention of <see cref="csiComponent"/>
	/// </para>
	/// </remarks>
	public class csiBuildMod : csiComponent
	{
		public csiBuildMod(String path) : base(path, "")
		{
		}

		/// <summary>
		/// Registrazione degli oggetti di costruzione appartenenti al componente
		/// </summary>
		/// <remarks>
		/// Un oggetto viene registrato attraverso chiamata al metodo registerObject() fornendo una istanza di classe ( e opzionalmente lista e template_name).
		/// </remarks>
		public override void registerObjects()
		{
			base.registerObjects();

			registerObject(new csiRecinzione(this), "Recinzioni", "Recinzione.default");
			registerObject(new csiPianta(this), "Piante", "Pianta.default");
			registerObject(new csiPiscina(this), "Piscine", "Piscina.default");

			foreach (ISubComponent sb in subComponents)
			{
				if (!Equals(sb, null))
				{
					sb.setComponent(this);
					sb.registerObjects();
				}
			}

			createDataSet();
		}

		/// <summary>
		/// Costruzione dell'oggetto associato al tipo fornito
		/// </summary>
		/// <remarks>
		/// Il metodo getObject() istanzia l'oggetto sulla base di un indice. 
		/// L'indice è determinato dalla posizione dell'oggetto all'interno della lista associata all'oggetto e viene registrata nell'oggetto stesso.
		/// L'indice determina quale è l'oggetto specifico fornito.
		/// </remarks>
		/// <param name="ot_type">tipo di oggetto</param>
		/// <param name="index">indice dell'oggetto</param>
		/// <returns>l'oggetto restituito</returns>
		public override csiObject getObject(int ot_type, int index)
		{
			return getObject(ot_type, index, true);
		}

		/// <summary>
		/// Costruzione dell'oggetto associato al tipo fornito
		/// </summary>
		/// <remarks>
		/// Il metodo getObject() istanzia l'oggetto sulla base di un indice. 
		/// L'indice è determinato dalla posizione dell'oggetto all'interno della lista associata all'oggetto e viene registrata nell'oggetto stesso.
		/// L'indice determina quale è l'oggetto specifico fornito.
		/// </remarks>
		/// <param name="ot_type">tipo di oggetto</param>
		/// <param name="index">indice dell'oggetto</param>
		/// <param name="bInit">inizializzazione</param>
		/// <returns>l'oggetto restituito</returns>
		public override csiObject getObject(int ot_type, int index, bool bInit)
		{
			csiObject obj = null;
			switch (ot_type)
			{
				case 3183:
					obj = new csiRecinzione(this, index, bInit);
					break;
				case 3178:
					obj = new csiPianta(this, index, bInit);
					break;
				case 3179:
					obj = new csiPiscina(this, index, bInit);
					break;
				default:
					obj = base.getObject(ot_type, index, bInit);
					break;
			}

			if (!Equals(obj, null))
			{
				obj.createDataRow();
			}

			return obj;
		}

		public override String getVersion()
		{
			return "1.0.1";
		}

		public override String getInfo()
		{
			return "Costruzione";
		}

		public override int getCodeApp()
		{
			return 92;
		}

		public override String getDriverName()
		{
			return "BuildMod";
		}

		public override csiObject getMainObject()
		{
			return this.getObject(csiTerritorio.CSI_TYPE, 1);
		}

		public override String getStatusInfo()
		{
			if (this.subComponents.Count == 1)
				return this.subComponents[0].getStatusInfo();
			else
				return "";
		}

		public override void ExecuteAction(object sender, int action, int param1, int param2, String param3)
		{
			csiActionCommand cmd = new csiActionCommand(this, sender);

			switch (action)
			{
				default:
					base.ExecuteAction(sender, action, param1, param2, param3);
					break;
			}
		}

		public override int getRootImage()
		{
			return 194;
		}
	}
}

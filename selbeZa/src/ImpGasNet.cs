using System;
using System.Collections.Generic;


namespace selbeZa
{
	/// <summary>
	/// Классы используемый для расчета распределения газа по сети и падения давления в сети
	/// </summary>
	public class ImpGasNet
	{
		/// <summary>
		/// Плотность газа ро кг/м3 (для метана=0.6)
		/// если газ отличен от метана, то и плотность нужно вычислять заново
		/// </summary>		
		public static double ro_gas = 0.6;
		/// <summary>
		/// Высшая теплота сгорания для метана = 38162
		/// </summary>
		public static double Hs_gas = 38162.0;
		/// <summary>
		/// Низшая теплота сгорания для метана = 34445
		/// </summary>
		public static double Hi_gas = 34445.0;
		/// <summary>
		/// Коэффициент кинематической вязкости [м.кв/с]
		/// </summary>
		public static double nic_gas = 1.65E-5;

		/// <summary>
		/// список типов фасонных элементов
		/// </summary>
		public static string[] tRaccordi = { "curva a 90°", "raccordo a T", "raccordo a croce", "raccordo a gomito", "rubinetto" };

		/// <summary>
		/// Значения потерь напора при транспортировке природного газа (используется при расчете распределительных сетей при давлениях свыше 1600 до 16000 мм.в.ст.),(мм.в.ст.)
		/// D-диаметр рассчитываемого газопровода
		/// raccordo-тип фасонного элемента
		/// </summary>
		/// <param name="D"></param>
		/// <param name="raccordo"></param>
		/// <returns></returns>
		public static double getDHLoc_CH4(int D, string raccordo)
		{
			double dH = 0.0;
			int k = ExtStrings.indexOfContain(raccordo, tRaccordi);
			if (k == 0) return dH;
			for (int i = 1; i <= DHLoc_CH4.GetLength(0); i++)
			{
				if (D <= DHLoc_CH4[i - 1, 0]) return DHLoc_CH4[i - 1, k];
			}

			return dH;
		}
		/// <summary>
		/// Значения потерь напора при транспортировке природного газа (используется при расчете распределительных сетей при давлениях свыше 1600 до 16000 мм.в.ст.),(мм.в.ст.)
		/// </summary>
		public static double[,] DHLoc_CH4 = new double[4, 6]{					    // D
												{22.3,0.2,0.8,1.5,1,0.3},			// 57 - 82
												{53.9,0.5,2,4,1.5,0.8}, 			// 89 - 100
												{81.7,0.8,4,8,3,1.5},				// 108 - 130
												{300,1.5,6.5,13,4.5,2}				// 133 - 300
		                                    };
		/// <summary>
		/// Значения потерь напора при транспортировке СУГ
		/// D-диаметр рассчитываемого газопровода
		/// raccordo-тип фасонного элемента
		/// </summary>
		/// <param name="D"></param>
		/// <param name="raccordo"></param>
		/// <returns></returns>
		public static double getDHLoc_GPL(int D, string raccordo)
		{
			double dH = 0.0;
			int k = ExtStrings.indexOfContain(raccordo, tRaccordi);
			if (k == 0) return dH;
			for (int i = 1; i <= DHLoc_GPL.GetLength(0); i++)
			{
				if (D <= DHLoc_GPL[i - 1, 0]) return DHLoc_GPL[i - 1, k];
			}

			return dH;
		}
		/// <summary>
		/// Значения потерь напора при транспортировке СУГ
		/// </summary>
		public static double[,] DHLoc_GPL = new double[4, 6]{					// D
												{22.3,0.2,1,2,1,0.3},			// 57 - 82
												{53.9,0.5,2.5,5,2,0.8}, 		// 89 - 100
												{81.7,1,4.5,9,3,1.5},			// 108 - 130
												{300,1.5,7.5,15,5,2}			// 133 - 300
		                                     };

		//-----------------------------------------------------------
		/// <summary>
		/// Класс описывает узел газосети
		/// </summary>
		public class Nodo
		{
			public Nodo(int num, int tipo, double x, double y, double z)
			{
				this.num = num;
				this.tipo = tipo;
				this.x = x;
				this.y = y;
				this.z = z;
			}
			/// <summary>
			/// Номер узла
			/// </summary>
			public int num;
			/// <summary>
			/// Тип: 1-источник питания, 2-узел, 3-узел с потребительской нагрузкой
			/// </summary>
			public int tipo;
			/// <summary>
			/// Координаты узла
			/// </summary>
			public double x;
			public double y;
			public double z;
			/// <summary>
			/// для tipo=3 - нагрузка узла
			/// </summary>
			public double Qn;
			/// <summary>
			/// давление в узле
			/// </summary>
			public double H;

			/// <summary>
			/// Имя линка "Nxx_link"
			/// </summary>
			public string linkName;

			/// <summary>
			/// используется при вычислении
			/// </summary>
			public bool bCalc;

			/// <summary>
			/// Оставляем только название блока LC - linkCollection, CR - Condominio
			/// </summary>
			public string getLinkName()
			{
				int ind = linkName.IndexOf('_');
				if (ind >= 0) return linkName.Substring(0, linkName.Length - (linkName.Length - ind)); else return linkName;
			}
			/// <summary>
			/// Если tipo=1 возвращает true
			/// </summary>
			/// <returns></returns>
			public bool isAlimentazione() { return (tipo == 1); }
			/// <summary>
			/// Если tipo=2 возвращает true
			/// </summary>
			/// <returns></returns>
			public bool isInterno() { return (tipo == 2); }
			/// <summary>
			/// Если tipo=3 возвращает true
			/// </summary>
			/// <returns></returns>
			public bool isUtenza() { return (tipo == 3); }
			/// <summary>
			/// Расчётный расход м3/ч
			/// </summary>
			/// <returns></returns>
			public double getQv() { return Qn * 3600 / Hs_gas; }

		}
		/// <summary>
		/// Класс описывает линейный трубопровод
		/// </summary>
		public class Tratto
		{
			/// <summary>
			/// Номер формулы
			/// </summary>
			public static int formula;

			/// <summary>
			/// номер трубопровода
			/// </summary>
			public int num;
			/// <summary>
			/// номер начала
			/// </summary>
			public int num1;
			/// <summary>
			/// номер конца
			/// </summary>
			public int num2;

			/// <summary>
			/// нужен для отрисовки
			/// </summary>
			public csiColor color;

			/// <summary>
			/// диаметр в мм.
			/// </summary>
			public double di;
			/// <summary>
			/// объемный расход газа в м3/час 
			/// </summary>
			public double Qv;
			/// <summary>
			/// длина в метрах
			/// </summary>
			public double L;

			/// <summary>
			/// Скорость газа м/с
			/// </summary>
			public double V;
			public double Re;
			public double lambda;

			/// <summary>
			/// потери напора на длине трубопровода
			/// </summary>
			public double dp;


			/// <summary>
			/// Имя линка "Txx_link"
			/// </summary>
			public string linkName;
			/// <summary>
			/// используется при вычислении
			/// </summary>
			public bool bCalc;

			public Tratto(int num, int num1, int num2, double L, double D)
			{
				this.num = num;
				this.num1 = num1;
				this.num2 = num2;
				this.L = L;
				this.di = D;
			}
			/// <summary>
			/// Оставляем только название блока LC - linkCollection, CR - Condominio
			/// </summary>
			public string getLinkName()
			{
				int ind = linkName.IndexOf('_');
				if (ind >= 0) return linkName.Substring(0, linkName.Length - (linkName.Length - ind)); else return linkName;
			}
			/// <summary>
			/// вычисление потерь давления в трубопроводе
			/// </summary>
			public void calcPerdite()
			{
				double Qm = this.Qv / 3600;
				double Di = di / 1000;
				double ro_ca = ImpGasNet.ro_gas;
				double nic = nic_gas;
				this.Re = 0.000354 * this.Qv / (Di * nic);
				if (Re == 0) { lambda = 0; V = 0; dp = 0; return; }
				lambda = 0.0072 + 0.612 / Math.Pow(Re, 0.35) + 0.00029 * Math.Pow(Re, 0.109) / Di;
				this.V = Qm / (Math.PI * Di * Di / 4);
				dp = lambda * Math.Pow(V, 2) * ro_ca * L / (200 * Di);
			}

		}
		/// <summary>
		/// Список узлов
		/// </summary>
		public List<Nodo> Nodi;
		/// <summary>
		/// Список трубопроводов
		/// </summary>
		public List<Tratto> Tratti;

		/// <summary>
		/// Конструктор
		/// </summary>
		public ImpGasNet()
		{
			init();
		}
		public void init()
		{
			Nodi = new List<Nodo>();
			Tratti = new List<Tratto>();
		}
		/// <summary>
		/// Поиск узла по номеру
		/// </summary>
		/// <param name="num"></param>
		/// <returns></returns>
		public Nodo findNodo(int num)
		{
			return Nodi.Find(nodo => nodo.num == num);
		}
		/// <summary>
		/// Ищет узел по имени связанного блока
		/// </summary>
		/// <param name="linkName"></param>
		/// <returns></returns>
		public Nodo findNodoByLinkName(string linkName)
		{
			return Nodi.Find(nodo => nodo.linkName.Equals(linkName));
		}



		/// <summary>
		/// Вычисляет потерю напора в узле nodo
		/// </summary>
		/// <param name="nodo"></param>
		/// <returns></returns>
		public double calcDHtot(Nodo nodo)
		{
			double dH = 0.000;
			if (nodo == null) return dH;
			Tratto t = this.Tratti.Find(tratto => tratto.num2 == nodo.num);
			while (t != null)
			{
				if (t.dp.Equals(Double.NaN))
					break;
				dH += t.dp;
				t = Tratti.Find(tratto => tratto.num2 == t.num1);
			}
			return dH;
		}


		/// <summary>
		/// Поиск трубопровода по номеру
		/// </summary>
		/// <param name="num"></param>
		/// <returns></returns>
		public Tratto findTratto(int num)
		{
			return Tratti.Find(tratto => tratto.num == num);
		}
		/// <summary>
		/// Поиск трубопровода по источнику
		/// </summary>
		/// <param name="num"></param>
		/// <returns></returns>
		public Tratto findTrattoByOrigine(int num)
		{
			return Tratti.Find(tratto => tratto.num1 == num);
		}
		/// <summary>
		/// Поиск трубопровода по получателю
		/// </summary>
		/// <param name="num"></param>
		/// <returns></returns>
		public Tratto findTrattoByRecapito(int num)
		{
			return Tratti.Find(tratto => tratto.num2 == num);
		}
		/// <summary>
		/// Поиск трубопровода по связанному блоку
		/// </summary>
		/// <param name="linkName"></param>
		/// <returns></returns>
		public Tratto findTrattoByLinkName(string linkName)
		{
			return Tratti.Find(tratto => tratto.linkName.Equals(linkName));
		}

		/// <summary>
		/// Возвращает список узлов - источников питания
		/// </summary>
		/// <returns></returns>
		public List<Nodo> getNodiAlimentazione()
		{
			return Nodi.FindAll(nodo => nodo.tipo == 1);
		}
		/// <summary>
		/// Возвращает список внутренних узлов
		/// </summary>
		/// <returns></returns>
		public List<Nodo> getNodiInterni()
		{
			return Nodi.FindAll(nodo => nodo.tipo == 2);
		}
		/// <summary>
		/// Возвращает список узлов, в которых есть потребительская нагузка
		/// </summary>
		/// <returns></returns>
		public List<Nodo> getNodiUtenza()
		{
			return Nodi.FindAll(nodo => nodo.tipo == 3);
		}
		/// <summary>
		/// Ищет узел с входными координатами точка 3D
		/// если eps не больше 0, то возвращает null
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="z"></param>
		/// <param name="eps"></param>
		/// <returns></returns>
		public Nodo findNodo(double x, double y, double z, double eps)
		{
			if (eps > 0.0)
				return Nodi.Find(nodo => Math.Abs(nodo.x - x) <= eps && Math.Abs(nodo.y - y) <= eps && Math.Abs(nodo.z - z) <= eps / 10.0);
			else
				return null;
		}
		/// <summary>
		/// Добавить узел питания
		/// Если не найден узел с координатами (x,y,z), то создаётся новый узел
		/// </summary>
		/// <param name="pt"></param>
		/// <param name="H"></param>
		/// <param name="eps"></param>
		/// <returns></returns>
		public Nodo addNodoAlimentazione(point3D pt, double H, double eps, string linkName)
		{
			Nodo nodo = findNodo(pt.x, pt.y, pt.z, eps);
			if (nodo == null)
			{
				//новый узел
				nodo = new Nodo(Nodi.Count + 1, 1, pt.x, pt.y, pt.z);
				nodo.H = H;
				nodo.linkName = linkName;
				Nodi.Add(nodo);
			}
			return nodo;
		}
		/// <summary>
		/// Добавить узел утилизации
		/// Если не найден узел с координатами (x,y,z), то создаётся новый узел
		/// </summary>
		/// <param name="pt"></param>
		/// <param name="Qn"></param>
		/// <param name="eps"></param>
		/// <returns></returns>
		public Nodo addNodoUtenza(point3D pt, double Qn, double eps, string linkName)
		{
			Nodo nodo = findNodo(pt.x, pt.y, pt.z, eps);
			if (nodo == null)
			{
				//новый узел
				nodo = new Nodo(Nodi.Count + 1, 3, pt.x, pt.y, pt.z);
				nodo.Qn = Qn;
				nodo.linkName = linkName;
				Nodi.Add(nodo);
			}
			return nodo;
		}
		/// <summary>
		/// Добавить промежуточный узел
		/// Если не найден узел с координатами (x,y,z), то создаётся новый узел
		/// </summary>
		/// <param name="pt"></param>
		/// <param name="eps"></param>
		/// <returns></returns>
		public Nodo addNodoInterno(point3D pt, double eps, string linkName)
		{
			Nodo nodo = findNodo(pt.x, pt.y, pt.z, eps);
			if (nodo == null)
			{
				//новый узел
				nodo = new Nodo(Nodi.Count + 1, 2, pt.x, pt.y, pt.z);
				nodo.linkName = linkName;
				Nodi.Add(nodo);
			}
			return nodo;
		}
		/// <summary>
		/// Возвращает давление в узле, если узла не существует возвращает 0.0
		/// </summary>
		/// <param name="num"></param>
		/// <returns></returns>
		public double getNodoH(int num)
		{
			ImpGasNet.Nodo nodo = findNodo(num);
			if (!object.Equals(nodo, null))
				return nodo.H;
			else
				return 0.0;
		}
		/// <summary>
		/// Возвращает нагрузку узла, если узла не существует возвращает 0.0
		/// </summary>
		/// <param name="num"></param>
		/// <returns></returns>
		public double getNodoQn(int num)
		{
			ImpGasNet.Nodo nodo = findNodo(num);
			if (!object.Equals(nodo, null))
				return nodo.Qn;
			else
				return 0.0;
		}
		/// <summary>
		/// Возвращает расход газа в трубопроводе, если трубопровода не существует возвращает 0.0
		/// </summary>
		/// <param name="num"></param>
		/// <returns></returns>
		public double getTrattoQv(int num)
		{
			ImpGasNet.Tratto tratto = findTratto(num);
			if (!object.Equals(tratto, null))
				return tratto.Qv;
			else
				return 0.0;
		}
		/// <summary>
		/// Возвращает потерю напора в трубопроводе, если трубопровода не существует возвращает 0.0
		/// </summary>
		/// <param name="num"></param>
		/// <returns></returns>
		public double getTrattoDp(int num)
		{
			ImpGasNet.Tratto tratto = findTratto(num);
			if (!object.Equals(tratto, null))
				return tratto.dp;
			else
				return 0.0;
		}
		/// <summary>
		/// Возвращает скорость газа в трубопроводе, если трубопровода не существует возвращает 0.0
		/// </summary>
		/// <param name="num"></param>
		/// <returns></returns>
		public double getTrattoV(int num)
		{
			ImpGasNet.Tratto tratto = findTratto(num);
			if (!object.Equals(tratto, null))
				return tratto.V;
			else
				return 0.0;
		}
		/// <summary>
		/// Возвращает давление в источнике
		/// </summary>
		/// <param name="num"></param>
		/// <returns></returns>
		public double getTrattoHIni(int num)
		{

			ImpGasNet.Tratto tratto = this.findTratto(num);
			if (!object.Equals(tratto, null))
				return this.getNodoH(tratto.num1);
			else
				return 0.0;
		}
		/// <summary>
		/// Возвращает давление в приёмнике
		/// </summary>
		/// <param name="num"></param>
		/// <returns></returns>
		public double getTrattoHEnd(int num)
		{

			ImpGasNet.Tratto tratto = this.findTratto(num);
			if (!object.Equals(tratto, null))
				return this.getNodoH(tratto.num2);
			else
				return 0.0;
		}


		/// <summary>
		/// Добавить новый трубопровод
		/// если трубопровод с таким linkName уже есть, возвращает его
		/// </summary>
		/// <param name="num1">узел начала</param>
		/// <param name="num2">узел конца</param>
		/// <param name="L"></param>
		/// <param name="D"></param>
		/// <param name="linkName"></param>
		/// <returns></returns>
		public Tratto addTratto(int num1, int num2, double L, double D, string linkName)
		{
			Tratto tratto = this.findTrattoByLinkName(linkName);
			if (tratto != null) return tratto;
			int num = this.Tratti.Count + 1;
			tratto = new Tratto(num, num1, num2, L, D);
			tratto.linkName = linkName;
			this.Tratti.Add(tratto);
			return tratto;
		}


		private void AssociaQ(Nodo nodo, double Qv)
		{
			if (nodo.isAlimentazione()) return;
			Tratto tratto = this.findTrattoByRecapito(nodo.num);
			if (tratto == null) throw (new Exception("Non esiste un tratto che ha come recapito: " + nodo.linkName));
			//для трубопровода находим узел источник
			Nodo sorgente = this.findNodo(tratto.num1);
			if (sorgente == null) throw (new Exception("Nodo " + tratto.num1.ToString() + " non trovato"));
			//к расходу в трубопроводе добавляем расход
			tratto.Qv += Qv;
			AssociaQ(sorgente, Qv);
		}
		/// <summary>
		/// Проверка входных данных
		/// </summary>
		private void check()
		{
		}
		/// <summary>
		/// Проведение расчета и вывод результата в журнал
		/// </summary>
		public void Calculate()
		{
			Log.add("->Calculate()");
			check();

			Log.add("############################## DATI DI INPUT");

			//узлы питания	
			List<Nodo> LN = this.getNodiAlimentazione();
			Log.add("Numero di nodi di alimentazione: " + LN.Count.ToString());
			for (int i = 1; i <= LN.Count; i++)
			{
				string coords = LN[i - 1].x.ToString("0.##") + "," + LN[i - 1].y.ToString("0.##") + "," + LN[i - 1].z.ToString("0.##");
				Log.add("Nodo('" + LN[i - 1].linkName + "'): n" + LN[i - 1].num.ToString() + " H=" + LN[i - 1].H.ToString("0.##") + " ->(" + coords + ")");
			}
			//Узлы с потр. нагрузкой
			LN = this.getNodiUtenza();
			Log.add("Numero di nodi utenza: " + LN.Count.ToString());
			for (int i = 1; i <= LN.Count; i++)
			{
				string work = "";
				string coords = LN[i - 1].x.ToString("0.##") + "," + LN[i - 1].y.ToString("0.##") + "," + LN[i - 1].z.ToString("0.##");
				Log.add("Nodo('" + LN[i - 1].linkName + "'): n" + LN[i - 1].num.ToString() + " Qn=" + LN[i - 1].Qn.ToString("0.##") + " Qv=" + LN[i - 1].getQv().ToString("0.##") + " ->(" + coords + ")" + work);
			}

			//Внутренние узлы
			LN = this.getNodiInterni();
			Log.add("Numero di nodi interni: " + LN.Count.ToString());
			for (int i = 1; i <= LN.Count; i++)
			{
				string work = "";
				string coords = LN[i - 1].x.ToString("0.##") + "," + LN[i - 1].y.ToString("0.##") + "," + LN[i - 1].z.ToString("0.##");
				Log.add("Nodo('" + LN[i - 1].linkName + "'): n" + LN[i - 1].num.ToString() + " ->(" + coords + ")" + work);
			}

			// Трубопроводы			
			Log.add("Numero di tratti: " + this.Tratti.Count.ToString());
			for (int i = 1; i <= this.Tratti.Count; i++)
			{
				Nodo nodo1 = this.findNodo(this.Tratti[i - 1].num1);
				Nodo nodo2 = this.findNodo(this.Tratti[i - 1].num2);
				if ((nodo1 == null) || (nodo2 == null))
					Log.add("Errore nel tratto: ('" + this.Tratti[i - 1].linkName + "')");
				else
					Log.add("Tratto('" + this.Tratti[i - 1].linkName + "'): t" + this.Tratti[i - 1].num.ToString() + " n" + this.Tratti[i - 1].num1.ToString() + " (" + nodo1.linkName +
							  ")  n" + this.Tratti[i - 1].num2.ToString() + " (" + nodo2.linkName + ")  D=" + this.Tratti[i - 1].di.ToString("0") + " L=" + this.Tratti[i - 1].L.ToString("0.##"));
			}

			//Distribuzione flussi
			foreach (Tratto t in Tratti)
				t.Qv = 0.0;
			//Рассчитываем поток в трубопроводе
			foreach (Nodo n in getNodiUtenza())
			{
				try
				{
					AssociaQ(n, n.getQv());
				}
				catch (Exception)
				{
					Log.add("Errore in AssociaQ: ('" + n.linkName + "')");
					return;
				}
			}

			Log.add("#CONTROLLO PORTATE NEI TRATTI");
			foreach (Tratto t in Tratti)
				if (t.Qv == 0.0)
				{
					Log.add("Qv=0 nel tratto: " + t.linkName);
				}


			//Вычисление падения напора в трубопроводе				
			foreach (Tratto t in Tratti)
				t.calcPerdite();
			//Обратный ход расчёта		
			foreach (Tratto t in Tratti)
				t.bCalc = false;
			foreach (Nodo n in Nodi)
				n.bCalc = false;
			bool res;
			do
			{
				res = false;
				foreach (Tratto t in Tratti)
				{
					if (!t.bCalc)
					{
						Nodo n1 = this.findNodo(t.num1);
						if (n1 != null && (n1.bCalc || n1.isAlimentazione()))
						{
							Nodo n2 = this.findNodo(t.num2);
							if (n2 == null) continue;
							n2.H = n1.H - t.dp;
							n2.bCalc = true;
							t.bCalc = true;
							res = true;
						}
					}
				}
			} while (res);

			foreach (Tratto t in Tratti)
				t.calcPerdite(); //пересчитать потери

			Log.add("#RISULTATI PORTATE NEI TRATTI");
			for (int i = 1; i <= Tratti.Count; i++)
			{
				Log.add("Tratto('" + Tratti[i - 1].linkName + "'): Qv[mc/h]=" + Tratti[i - 1].Qv.ToString("0.##") +
							" Re=" + Tratti[i - 1].Re.ToString("0.######") +
							" lambda=" + Tratti[i - 1].lambda.ToString("0.######") +
							" V[m/s]=" + Tratti[i - 1].V.ToString("0.##") +
							" dp[mbar]=" + Tratti[i - 1].dp.ToString("0.####"));

			}

			Log.add("#RISULTATI PRESSIONI NEI NODI");
			for (int i = 1; i <= Nodi.Count; i++)
			{
				Log.add("Nodo('" + Nodi[i - 1].linkName + "'): H[mbar]=" + Nodi[i - 1].H.ToString("0.####"));
			}
			Log.add("<-Calculate()");
		}

	}
}

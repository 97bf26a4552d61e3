/*
 * Sets up the grit-removal tank component. The constructors hand the owning component to the base
 * element, and only the three-argument one can run init at once. init fills in starting sizes
 * before the sizing steps run.
 */
namespace selneNor
{
	/// <summary>
	/// DEPURATORE
	/// </summary>
	public partial class csiDepDissabbiatura : csiElementoDep, ICsiInsert
	{

		public csiDepDissabbiatura(csiComponent component)
		  : base(component)
		{
		}

		public csiDepDissabbiatura(csiComponent component, int index)
		  : base(component, index)
		{
		}

        public csiDepDissabbiatura(csiComponent component, int index, bool bInit)
          : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Runs the base defaults first, then copies from the object the component returns for this
        /// type, so copied values are applied last.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            this.copyFrom(component.getObject(csiType()));
        }


		public override void init()
		{
			base.init();
			// A field that is still 0 counts as unset and gets a default, so a value deliberately
			// set to 0 is replaced too. The defaults give a 6 x 3 x 2 m tank.
			if (D == 0) D = 600;
			if (Pendenza == 0) Pendenza = 1;
			if (Alt == 0) Alt = 2.0;
			if (Lung == 0) Lung = 6.0;
			if (Larg == 0) Larg = 3.0;
			if (Cis == 0) Cis = 20.0;
            // Q has no setter, so its default is written straight into the stored variable.
            if (Q == 0.0) setVar("Q", 20);
			dimensionaAdduzione();
			dimensionaVasca();
		}


		override public string objectName()
		{
			return "DepDissabbiatura";
		}


		override public int csiType()
		{
			return (int)ECompType.DepDissabb;
		}


		override public int getIcon(int mode)
		{
			return (int)ECompIcone.DepDissabb;
		}


		//  ***CALCOLOPROGETTO***
		private void dimensionaAdduzione()
		{
		}

		private void dimensionaVasca()
		{
		}



	}
}

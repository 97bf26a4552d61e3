/*
 * Holds one object type number with its permissions: eight draw and display flags, new, modify and
 * delete flags, and two limits. The eight draw flags pack into one byte-sized access word, bit
 * 0x01 for bDrawShow up to 0x80 for bShowContainer. ToString writes the type and that word as
 * "type.word", and the string constructor reads it back. typename, bNew, bModify, bDelete, nMax
 * and nMaxGroup are not part of that text form.
 */
namespace selbeZa
{
	public class csiObjectAccess
	{
        public bool bDrawShow;
        public bool bDrawNew;
        public bool bDrawModify;
        public bool bDrawErase;
        public bool bAsChild;
        public bool bDraw3DShow;
        public bool bShowChildreen;
        public bool bShowContainer;

        public string typename = "";
		public int ot_type = 0;
        public bool bNew = true;
        public bool bModify = true;
        public bool bDelete = true;
        public int nMax = -1;
        public int nMaxGroup = -1;

        public csiObjectAccess()
        {
        }
        /// <summary>
        /// Copies every field of oa, so later changes to either instance do not affect the other.
        /// </summary>
        public csiObjectAccess(csiObjectAccess oa)
        {
            typename = oa.typename;
            ot_type = oa.ot_type;
            bDrawShow = oa.bDrawShow;
            bDrawNew = oa.bDrawNew;
            bDrawModify = oa.bDrawModify;
            bDrawErase = oa.bDrawErase;
            bAsChild = oa.bAsChild;
            bDraw3DShow = oa.bDraw3DShow;
            bShowChildreen = oa.bShowChildreen;
            bShowContainer = oa.bShowContainer;
            bNew = oa.bNew;
            bModify = oa.bModify;
            bDelete = oa.bDelete;
            nMax = oa.nMax;
            nMaxGroup = oa.nMaxGroup;
        }
		/// <summary>
		/// Draw flags stay false, and nMaxGroup keeps its default of -1.
		/// </summary>
		public csiObjectAccess(int ot_type, bool bNew, bool bModify, bool bDelete, int nMax)
		{
			this.ot_type = ot_type;
			this.bNew = bNew;
			this.bModify = bModify;
			this.bDelete = bDelete;
            this.nMax = nMax;
        }
		public csiObjectAccess(int ot_type, bool bNew, bool bModify, bool bDelete, int nMax, int nMaxGroup)
		{
			this.ot_type = ot_type;
			this.bNew = bNew;
			this.bModify = bModify;
			this.bDelete = bDelete;
			this.nMax = nMax;
            this.nMaxGroup = nMaxGroup;
        }
		/// <summary>
		/// bNew, bModify and bDelete keep their default of true, and nMax and nMaxGroup keep -1.
		/// </summary>
		public csiObjectAccess(int ot_type, bool bDrawShow, bool bDrawNew, bool bDrawModify, bool bDrawErase, bool bAsChild, bool bDraw3DShow, bool bShowChildreen, bool bShowContainer)
		{
			this.ot_type = ot_type;
			this.bDrawShow = bDrawShow;
			this.bDrawNew = bDrawNew;
			this.bDrawModify = bDrawModify;
			this.bDrawErase = bDrawErase;
			this.bAsChild = bAsChild;
			this.bDraw3DShow = bDraw3DShow;
			this.bShowChildreen = bShowChildreen;
			this.bShowContainer = bShowContainer;
		}
		/// <summary>
		/// Parses the "type.word" text from ToString; any other number of parts, such as "5" or
		/// "1.2.3", leaves every default in place. Convert.ToInt16 throws on non-numeric parts or
		/// on values outside the Int16 range.
		/// </summary>
		public csiObjectAccess( string s )
		{
			string[] t = s.Split(new char[] {'.'});
			if ( !Equals(t,null) )
				if ( t.Length == 2 )
				{
					ot_type = System.Convert.ToInt16(t[0]);
					setAccessWord( System.Convert.ToInt16(t[1]) );
				}
		}
		public int getAccessWord()
		{
			// The word starts at zero, so the else branches only clear bits that are already
			// clear; the result is always between 0 and 255.
			int word = 0;
                  if ( bDrawShow )		word |= 0x01; else word &= ~0x01;
                  if ( bDrawNew )        word |= 0x02; else word &= ~0x02;
                  if ( bDrawModify )     word |= 0x04; else word &= ~0x04;
                  if ( bDrawErase )		word |= 0x08; else word &= ~0x08;
                  if ( bAsChild )		word |= 0x10; else word &= ~0x10;
                  if ( bDraw3DShow )	word |= 0x20; else word &= ~0x20;
                  if ( bShowChildreen )	word |= 0x40; else word &= ~0x40;
                  if ( bShowContainer )	word |= 0x80; else word &= ~0x80;
			return word;
		}
		/// <summary>
		/// Only the low eight bits are read, so 0x109 sets the same flags as 9, namely bDrawShow
		/// and bDrawErase.
		/// </summary>
		public void setAccessWord( int word)
		{
                  bDrawShow = (word&0x01)>0;
                  bDrawNew = (word&0x02)>0;
                  bDrawModify = (word&0x04)>0;
                  bDrawErase = (word&0x08)>0;
                  bAsChild = (word&0x10)>0;
                  bDraw3DShow = (word&0x20)>0;
                  bShowChildreen = (word&0x40)>0;
                  bShowContainer = (word&0x80)>0;
		}
		public override string ToString()
		{
			// For type 3 with only bDrawShow and bDrawNew set, this yields "3.3".
			return ot_type.ToString()+"."+getAccessWord().ToString();
		}
	}
}

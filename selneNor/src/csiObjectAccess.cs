/*
 * Describes what may be done with one object type: eight drawing and display flags that pack into
 * an access word, plus new, modify and delete permissions and two count limits. ToString writes
 * "ot_type.word" and the string constructor parses that same form. A round trip therefore carries
 * ot_type and the eight flags only, while typename, the permissions and the limits come back at
 * their defaults.
 */
using System;

namespace selneNor
{
    public class csiObjectAccess
    {
        public string typename = "";
        public int ot_type = 0;
        public bool bDrawShow = false;
        public bool bDrawNew = false;
        public bool bDrawModify = false;
        public bool bDrawErase = false;
        public bool bAsChild = false;
        public bool bDraw3DShow = false;
        public bool bShowChildreen = false;
        public bool bShowContainer = false;

        /// <summary>
        /// Permissions start true and both limits start at -1. Constructors that do not take them
        /// keep these defaults.
        /// </summary>
        public bool bNew = true;
        public bool bModify = true;
        public bool bDelete = true;
        public int nMax = -1;
        public int nMaxGroup = -1;

        public csiObjectAccess()
        {
        }
        /// <summary>
        /// Copies every field, typename included, so it is the only constructor here that carries
        /// over all state.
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
        /// Sets ot_type and the eight flags only, and leaves typename empty.
        /// </summary>
        public csiObjectAccess
            (int ot_type
            , bool bDrawShow
            , bool bDrawNew
            , bool bDrawModify
            , bool bDrawErase
            , bool bAsChild
            , bool bDraw3DShow
            , bool bShowChildreen
            , bool bShowContainer
            )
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
        /// Needs exactly two dot-separated parts, or the object keeps its defaults. Each part goes
        /// through Convert.ToInt16, which throws on non-numeric text or on values outside
        /// -32768..32767. For "5.9", ot_type is 5 and word 9 sets bDrawShow and bDrawErase.
        /// </summary>
        public csiObjectAccess(string s)
        {
            string[] ss = s.Split('.');
            if (ss != null && ss.Length == 2)
            {
                ot_type = Convert.ToInt16(ss[0]);
                setAccessWord(Convert.ToInt16(ss[1]));
            }
        }

        /// <summary>
        /// Bit values run bDrawShow 1, bDrawNew 2, bDrawModify 4, bDrawErase 8, bAsChild 16,
        /// bDraw3DShow 32, bShowChildreen 64, bShowContainer 128, so the word lies in 0..255.
        /// Because word starts at 0, the clearing branches change nothing. bDrawShow with bAsChild
        /// gives 17.
        /// </summary>
        public int getAccessWord()
        {
            int word = 0;
            if (bDrawShow) word |= 1; else word &= ~1;
            if (bDrawNew) word |= 2; else word &= ~2;
            if (bDrawModify) word |= 4; else word &= ~4;
            if (bDrawErase) word |= 8; else word &= ~8;
            if (bAsChild) word |= 16; else word &= ~16;
            if (bDraw3DShow) word |= 32; else word &= ~32;
            if (bShowChildreen) word |= 64; else word &= ~64;
            if (bShowContainer) word |= 128; else word &= ~128;

            return word;
        }

        /// <summary>
        /// Bits above 128 are ignored, so 300 (256+32+8+4) sets bDraw3DShow, bDrawErase and
        /// bDrawModify and clears the other flags.
        /// </summary>
        public void setAccessWord(int word)
        {
            bDrawShow = (word & 1) > 0;
            bDrawNew = (word & 2) > 0;
            bDrawModify = (word & 4) > 0;
            bDrawErase = (word & 8) > 0;
            bAsChild = (word & 16) > 0;
            bDraw3DShow = (word & 32) > 0;
            bShowChildreen = (word & 64) > 0;
            bShowContainer = (word & 128) > 0;
        }

        public override string ToString()
        {
            return ot_type.ToString() + "." + getAccessWord().ToString();
        }
    }
}

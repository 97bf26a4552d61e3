/*
 * Declares attribute classes that tag model properties with metadata such as ranges, value types,
 * variable names, positions, units, decimals and behaviour flags. Each one only keeps its
 * constructor arguments in public fields for other code to read. The two Description subclasses
 * also add an Update method that replaces the text after the attribute is built. Shorter
 * constructors chain to longer ones and fill the missing arguments from the given ones or with
 * fixed values.
 */
using System;
namespace selbeZa {
	/**
	 * <summary>RangeAttribute</summary>
	 */
	public class RangeAttribute : Attribute {
		public string range;
		public RangeAttribute(string range) {
			this.range = range;
		}
	};
	/**
	 * <summary>WDescriptionAttribute</summary>
	 */
	public class WDescriptionAttribute : System.ComponentModel.DescriptionAttribute {
		public WDescriptionAttribute(string description) :
			base(description) {
		}
		/// <summary>
		/// Writes the protected DescriptionValue that DescriptionAttribute.Description returns, so
		/// the text shown for the property can change after the attribute is built;
		/// UDescriptionAttribute does the same.
		/// </summary>
		public void Update(string description) {
			DescriptionValue = description;
		}
	};
	/**
	 * <summary>TypeAttribute</summary>
	 */
	public class TypeAttribute : Attribute {
		/// <summary>
		/// Explicit values 0 to 4, with non_definito as 0, so a zeroed field reads as undefined.
		/// </summary>
		public enum type { non_definito = 0, stringa = 1, intero = 2, decimale = 3, logico = 4 };
		public type tipo;
		public TypeAttribute(type tipo) {
			this.tipo = tipo;
		}
	};
	/**
	 * <summary>csiVarAttribute</summary>
	 */
	public class csiVarAttribute : Attribute
	{
		public string csivar;

		public csiVarAttribute(string csivar)
		{
			this.csivar = csivar;
		}
	};
    /**
	 * <summary>PositionAttribute</summary>
	 */
    public class PositionAttribute : Attribute
    {
        public int list_pos;
        public int prop_pos;
        public int modlist_pos;

        /// <summary>
        /// One position fills all three fields: Position(4) gives list, property and modified-list
        /// positions of 4.
        /// </summary>
        public PositionAttribute(int pos) : this(pos, pos) { }
        /// <summary>
        /// The modified-list position copies list_pos: Position(3, 7) gives list 3, property 7 and
        /// modlist 3.
        /// </summary>
        public PositionAttribute(int list_pos, int prop_pos) {
            this.list_pos = list_pos;
            this.prop_pos = prop_pos;
            modlist_pos = list_pos;
        }
        public PositionAttribute(int list_pos, int prop_pos, int modlist_pos)
        {
            this.list_pos = list_pos;
            this.prop_pos = prop_pos;
            this.modlist_pos = modlist_pos;
        }
    };
    /**
	 * <summary>RefKeyAttribute</summary>
	 */
    public class RefKeyAttribute : Attribute
    {
        public int refType;
        public string refValue;
            
        public RefKeyAttribute(int refType, string refValue)
        {
            this.refType = refType;
            this.refValue = refValue;
        }
    }
    /**
	 * <summary>FilterColorAttribute</summary>
	 */
    public class FilterColorAttribute : Attribute
    {
        /// <summary>
        /// The false initializer is always overwritten, since the only constructor assigns the
        /// field.
        /// </summary>
        public bool bActive = false;

        public FilterColorAttribute(bool bActive)
        {
            this.bActive = bActive;
        }
    }
    /**
	 * <summary>JsonAttribute</summary>
	 */
    public class JsonAttribute : Attribute
    {
        public bool bActive = false;

        /// <summary>
        /// With no argument the flag is true, the opposite of the field initializer.
        /// </summary>
        public JsonAttribute() : this(true) { }
        public JsonAttribute(bool bActive)
        {
            this.bActive = bActive;
        }
    }
    /**
	 * <summary>RefreshAttribute</summary>
	 */
    public class RefreshAttribute : Attribute
    {
        public csiRefreshMode mode;

        /// <summary>
        /// Only the extension flag is given; both drawing flags become false.
        /// </summary>
        public RefreshAttribute(bool bExtension) : this(bExtension, false, false) { }
        public RefreshAttribute(bool bExtension, bool bDraw2D, bool bDraw3D) {
            mode = new csiRefreshMode(bExtension, bDraw2D, bDraw3D);
        }
    }
    /**
	 * <summary>WriteModeAttribute</summary>
	 */
    public class WriteModeAttribute : Attribute
    {
        public writeMode tipo;
        public WriteModeAttribute(writeMode tipo)
        {
            this.tipo = tipo;
        }
    }
    /**
	 * <summary>ExtendedAttribute</summary>
	 */
    public class ExtendedAttribute : Attribute
    {
        public bool bEsteso = false;

        public ExtendedAttribute(bool bEsteso) {
            this.bEsteso = bEsteso;
        }
    }
    /**
	 * <summary>SdM</summary>
	 */
    public class SdMAttribute : Attribute
    {
        public uSdM si;
        public uSdM sa;
        /// <summary>
        /// One unit fills both fields: SdM(uSdM.sec) sets si and sa to seconds.
        /// </summary>
        public SdMAttribute(uSdM si) : this(si, si) { }
        public SdMAttribute(uSdM si, uSdM sa)
        {
            this.si = si;
            this.sa = sa;
        }
    }
    /**
	 * <summary>DecimalAttribute</summary>
	 */
    public class DecimalAttribute : Attribute
    {
        public int dec;

        public DecimalAttribute(int dec)
        {
            this.dec = dec;
        }
    }
	/**
	 * <summary>UDescriptionAttribute</summary>
	 */
    public class UDescriptionAttribute : System.ComponentModel.DescriptionAttribute {
        public UDescriptionAttribute(string description) :
            base(description) {
        }
        public void Update(string description) {
            DescriptionValue = description;
        }
    };
	/**
	 * <summary>csiFlagsAttribute</summary>
	 */
    public class csiFlagsAttribute : Attribute {
        /// <summary>
        /// Both true initializers are overwritten by the only constructor, so every use states both
        /// flags.
        /// </summary>
        public bool bModify = true;
        public bool bCalculate = true;

        public csiFlagsAttribute(bool bModify, bool bCalculate) {
            this.bModify = bModify;
            this.bCalculate = bCalculate;
        }
    }
	/**
	 * <summary>DBAttribute</summary>
	 */
    public class DBAttribute : Attribute
    {
        /// <summary>
        /// As with the other flag attributes, the only constructor always replaces the false
        /// initializer.
        /// </summary>
        public bool bNotDBColumn = false;

        public DBAttribute(bool bNotDBColumn)
        {
            this.bNotDBColumn = bNotDBColumn;
        }
    };
}

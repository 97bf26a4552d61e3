/*
 * Base class describing an application to the host; subclasses override its virtual hooks to
 * answer per-extension questions about licensing, grouping, wizards and titles. License state is
 * the bit mask config (plus configEx), read and written by 1-based positions through getFlag and
 * setFlag. getFlag(string) translates a feature name into such a position through funzioni. Usage
 * time builds up in app_elapsed from app_start, and per module in the mod_* arrays that subclasses
 * create. getStatus packs these together with the csiTaskManager status bits into a block
 * encrypted by SoftKey, and setStatus reads app_elapsed back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

namespace selbeZa
{
    public class csiApp
    {
        /// <summary>
        /// numeri di tipo degli oggetti dell'impianto interno (RF)
        /// </summary>
        public enum Types { cINT = 574, cLIN = 561, cSTR = 560 }

        // codici applicazione dei moduli (getCodeApp)
        public const int COD_SWM = 90;
        public const int COD_RN = 95;

        public string Name = "";
        /// <summary>
        /// Feature bit mask: getFlag(n) and setFlag(n, ...) both use bit n-1.
        /// </summary>
        public long config = 0;
        public long configEx = 0;
        public string code;
        /// <summary>
        /// A name's position in this list gives the bit number that getFlag(string) reads. When the
        /// list is null, every named feature counts as enabled.
        /// </summary>
        public string[] funzioni = null;
        public DateTime scadenza = new DateTime(0);
        public ISubComponent appClass = null;
		public bool bTest;
        public DateTime app_start;
        public uint app_elapsed;
        /// <summary>
        /// Null in this class and created by subclasses that track modules. getStatus leaves the
        /// module counters out when any of the three counter arrays is null.
        /// </summary>
        public DateTime[] mod_start;
        public ushort[] mod_opened;
        public ushort[] mod_closed;
        public uint[] mod_elapsed;

        public csiApp(string Name)
        {
            this.Name = Name;
            app_start = DateTime.Now;
        }

        /// <summary>
        /// Layout before encryption: 4 bytes of app_elapsed, then four 2-byte values, one per byte
        /// of the 32-bit status word, then all mod_opened, mod_closed and mod_elapsed values. With
        /// 64 slots that is 4 + 8 + 128 + 128 + 256 = 524 bytes.
        /// </summary>
        public byte[] getStatus()
        {
            BitArray bits = new BitArray(32);
            bits[0] = csiTaskManager.demo;
            bits[1] = csiTaskManager.free;
            bits[2] = csiTaskManager.subscription;

            byte[] aa = new byte[4];
            // CopyTo puts bit 0 in the lowest bit of aa[0], so demo, free and subscription become
            // the values 1, 2 and 4 of that byte, and aa[1] to aa[3] stay 0.
            bits.CopyTo(aa, 0);

            List<byte> list = new List<byte>();
            list.AddRange(BitConverter.GetBytes(app_elapsed));
            foreach (byte a in aa)
                list.AddRange(BitConverter.GetBytes((short)a));

            if (mod_opened != null && mod_closed != null  && mod_elapsed != null)
            {
                foreach (ushort a in mod_opened)
                    list.AddRange(BitConverter.GetBytes(a));
                foreach (ushort a in mod_closed)
                    list.AddRange(BitConverter.GetBytes(a));
                foreach (uint a in mod_elapsed)
                    list.AddRange(BitConverter.GetBytes(a));
            }

            byte[] b = SoftKey.getCryptBlock(list.ToArray(),false);
            return b;
        }

        /// <summary>
        /// Expects the three module arrays to be set; if any of them is null, its loop throws.
        /// </summary>
        public string printStatus()
        {
            StringBuilder bld = new StringBuilder();
            bld.AppendLine("demo=" + (csiTaskManager.demo).ToString());
            bld.AppendLine("free=" + (csiTaskManager.free).ToString());
            bld.AppendLine("subscription=" + (csiTaskManager.subscription).ToString());
            bld.AppendLine("elapsed_time=" + (app_elapsed).ToString());
            bld.AppendLine("opened:");
            foreach (ushort a in mod_opened)
                bld.Append(a + " ");
            bld.AppendLine("-----");
            bld.AppendLine("closed:");
            foreach (ushort a in mod_closed)
                bld.Append(a + " ");
            bld.AppendLine("-----");
            bld.AppendLine("elapsed:");
            foreach (uint a in mod_elapsed)
                bld.Append(a + " ");
            bld.AppendLine("-----");
            return bld.ToString();
        }
            
        public void setStatus(byte[] status)
        {
            byte[] a1 = SoftKey.getDecryptBlock(status,false);
            // Restores only app_elapsed, from the 32-bit value at byte offset 4 of the decrypted
            // block.
            app_elapsed = BitConverter.ToUInt32(a1, 4);
        }

        public virtual string getAppTitle()
        {
            return Name + " v" + getCompactVersion(getVersion());
        }

        public virtual string getAppTitle(string ext)
        {
            return getAppTitle();
        }

        public virtual bool isTest()
		{
			return false;
		}

        public virtual long getTestFlags()
        {
            return 0;
        }

        public virtual string getLayerPrefix()
        {
            return "";
        }

        public static string getCompactVersion(string s)
        {
            string[] parts = s.Split('.');
            if (parts.Length >= 2)
                return parts[0] + "." + parts[1];
            else if (parts.Length == 1)
                return parts[0];
            else
                return "";
        }

        public virtual bool existWizard(int ot_type, string ext)
        {
            return false;
        }

        public virtual int getTypeMainObject(string ext)
        {
            return 0;
        }

        public virtual string getCompactVersion()
        {
            return getCompactVersion(getVersion());
        }

        public virtual string getVersion()
        {
            return "";
        }

        public virtual int getCode()
        {
            return 0;
        }

        public virtual csiColor getColor()
        {
            return csiColor.white;
        }

        public virtual bool isFree()
        {
            return false;
        }

        public virtual bool isFree(long flags)
        {
            return false;
        }

        public void setFlag(int pos, bool active)
        {
            // pos is 1-based: pos 1 is the value 1, and pos 14 is 8192.
            long k = Convert.ToInt64(Math.Pow(2, pos - 1));
            if (active)
                config |= k;
            else
                config &= ~k;

        }

        public virtual void setFlags(string mode)
        {
        }

        public bool getFlag(int pos)
        {
            long k = Convert.ToInt64(Math.Pow(2, pos - 1));
            return (config & k) > 0;
        }

        public bool getFlagEx(int pos)
        {
            long k = Convert.ToInt64(Math.Pow(2, pos - 1));
            // Applies the same bit rule to configEx.
            return (configEx & k) > 0;
        }

        public virtual bool isMultiDomain()
        {
            return false;
        }

        public virtual bool getDomainEnabled(string ext)
        {
            return true;
        }

        /// <summary>
        /// True when any listed extension is enabled; an empty array gives false.
        /// </summary>
        public bool getOneDomainEnabled(string [] exts)
        {
            foreach (string ext in exts)
                if (getDomainEnabled(ext))
                    return true;
            return false;
        }

        public virtual int getModeArchivio(string ext, string tipoArchivio)
        {
            return -1;
        }

        public virtual bool getDomainTest(string ext)
        {
            return false;
        }

        public virtual string getGroup(string ext)
        {
            return "Default";
        }
  
        public virtual string getImageName()
        {
            return "img" + Name;
        }

        public virtual int getImageWidth()
        {
            return 200;
        }

        public virtual int getImageHeight()
        {
            return 200;
        }

        public virtual string getIconName()
        {
            return "ico" + Name;
        }

        public virtual string getDriverName()
        {
            return "";
        }

        public virtual bool getFlagImportGIS(string ext)
        {
            return false;
        }

        public virtual bool getFlagExportGIS(string ext)
        {
            return false;
        }

        public virtual bool getFlagImportBIM(string ext)
        {
            return false;
        }

        public virtual bool getFlagExportBIM(string ext)
        {
            return false;
        }

        public virtual bool getFlagImportExcel(string ext)
        {
            return false;
        }

        public virtual bool getFlagExportExcel(string ext)
        {
            return false;
        }

        public virtual bool getFlagAdvancedImportCAD(string ext)
        {
            return false;
        }

        public virtual bool getFlagAdvancedExportCAD(string ext)
        {
            return false;
        }

        public virtual bool getFlagAdvancedComputo(string ext)
        {
            return false;
        }

        public virtual bool getFlagDatabase(string ext)
        {
            return false;
        }

        public virtual bool getFlagDTM(string ext)
        {
            return false;
        }

        public virtual bool getFlagExportJson(string ext)
        {
            return false;
        }

        public virtual bool isMonoDomain()
        {
            return true;
        }

        public virtual bool isMonoApplication()
        {
            return true;
        }

        public bool getFlag(string funcName)
        {            
            if (!object.Equals(funzioni,null))
            {
                // A match at position i reads bit i-1. A position of 0 or below reports false, so
                // the first entry of funzioni never enables a feature.
                int i = ExtStrings.indexOfContain(funcName, funzioni);
                if (i > 0)
                    return getFlag(i);
                else
                    return false;
            }
            else
                return true;
        }

        public virtual int getIndex(string ext)
        {
            return -1;
        }

        public virtual void onOpen(string ext)
        {
        }

        public virtual void onClose(string ext)
        {

        }

        public virtual void onClose()
        {
            // Adds whole seconds since app_start, which the constructor sets; fractions of a
            // second are dropped.
            if (app_start != DateTime.MinValue)
            {
                TimeSpan span = DateTime.Now.Subtract(app_start);
                app_elapsed += (uint)span.TotalSeconds;
            }
        }
    }

}

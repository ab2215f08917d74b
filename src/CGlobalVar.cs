/*
 * Keeps the program-wide state as static members: serial settings, shared communication and form
 * instances, frame byte constants, the device address, two tag_RAM register images and the DAC
 * reference codes that FormDacRef edits. OpenCfg and SaveCfg move the write image RamCFG_300_W to
 * and from an INI file as four-digit hex strings, and StrToWord parses each entry on load.
 * CalcuCHKS stores the complemented 16-bit sum of that image in its CRC slot.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace D03
{
    class CGlobalVar
    {
        public static string stic_strCom = "COM1";			
        public static string stic_strBps = "9600";			
        public static string stic_strParity = "None";		
        public static string stic_DisOut = "2.0000";	
	
	    /// <summary>
	    /// Built once during type initialization, before any static field is first used, and shared
	    /// by every caller.
	    /// </summary>
	    public static CComunication m_SerialComu = new CComunication();
        public static FormLookOutput FrmLookOutput=new FormLookOutput();
        public static FormSample FrmSample=new FormSample();
      


        //条件判断
        public const float PI = 3.1415927f;
        public const int TIME_OUT = 200;

        //PC to slave
        public const byte START_CODE = 0x68;
        public const byte MODE_CODE = 0x02;
        public const byte END_CODE = 0x16;

        public static ushort ADDR = 1;//压力变送器设备地址，默认是1

        //conf
        public static tag_RAM RamCFG_300_W = new tag_RAM(49);
        /// <summary>
        /// The read and write images are tag_RAM structs, so assigning one to the other or to a
        /// local copies every register rather than sharing them.
        /// </summary>
        public static tag_RAM RamCFG_300_R = new tag_RAM(49);
        
        public static UInt16 DAC_MinV = 1894;
        public static UInt16 DAC_MaxV = 9984;
        public static UInt16 DAC_MinI = 2082;
        public static UInt16 DAC_MaxI = 9984;
        
        /// <summary>
        /// Static initializers run in textual order, so this takes DAC_MinI's value 2082; moved
        /// above DAC_MinI it would start at 0.
        /// </summary>
        public static UInt16 DAC_CurrI = DAC_MinI;

        public static UInt16[,] stic_nFiltTable = 
		{
			{0,0,0,0,0,0},
			{16384,43681,8288,2817,5634,2817},
			{16384,45417,7406,3671,7343,3671},
			{16384,47128,6624,4600,9200,4600},
			{16384,48814,5933,5595,11191,5595},
			{16384,50477,5326,6651,13302,6651},
			{16384,52117,4796,7762,15523,7762},
			{16384,53738,4338,8924,17848,8924},
			{16384,55341,3946,10136,20271,10136},
			{16384,56929,3617,11394,22789,11394},
			{16384,58503,3348,12699,25398,12699},
			{16384,60067,3135,14050,28100,14050},
			{16384,61622,2977,15446,30893,15446},
			{16384,63171,2871,16890,33780,16890},
			{16384,64716,2818,18382,36764,18382},
			{16384,724,2817,19924,39849,19924},
			{16384,2269,2867,21519,43039,21519},
			{16384,3817,2969,23170,46340,23170},
			{16384,5372,3123,24879,49758,24879},
			{16384,6935,3333,26651,53303,26651},
			{16384,8508,3599,28491,56982,28491}
		};

        public static double[] stic_fPGainTable =
		{
			5,5.48,5.97,6.56,7.02,8,9.09,
			10,10.53,11.11,12.5,13.33,14.29,16,
			17.39,18.18,19.05,20,22.22,25,30.77,
			36.36,40,44.44,50,57.14,66.67,80,100,133.33,200,400
		};

        ////////////////////////////////////////////
        /// <summary>
        /// 字符串转换为UInt16，16进制
        /// </summary>
        /// <param name="str"></param>
        /// <param name="Reg"></param>
        public static bool StrToWord(string str, out UInt16 Reg)
        {
            byte[] t;
            t = new byte[str.Length];
            str = str.Trim();
            str = str.ToUpper();

            char[] tt;
            tt = str.ToCharArray(0, str.Length);

            // After trimming and upper-casing, each character maps to its hex value 0–15. Any
            // other character, including a space inside the string, shows an error box and returns
            // false with Reg set to 0.
            for (int i = 0; i < str.Length; i++)
            {
                switch (tt[i])
                {
                    case '0':
                        t[i] = 0;
                        break;
                    case '1':
                        t[i] = 1;
                        break;
                    case '2':
                        t[i] = 2;
                        break;
                    case '3':
                        t[i] = 3;
                        break;
                    case '4':
                        t[i] = 4;
                        break;
                    case '5':
                        t[i] = 5;
                        break;
                    case '6':
                        t[i] = 6;
                        break;
                    case '7':
                        t[i] = 7;
                        break;
                    case '8':
                        t[i] = 8;
                        break;
                    case '9':
                        t[i] = 9;
                        break;
                    case 'A':
                        t[i] = 10;
                        break;
                    case 'B':
                        t[i] = 11;
                        break;
                    case 'C':
                        t[i] = 12;
                        break;
                    case 'D':
                        t[i] = 13;
                        break;
                    case 'E':
                        t[i] = 14;
                        break;
                    case 'F':
                        t[i] = 15;
                        break;
                    default:
                        MessageBox.Show("数据格式错误！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Reg = 0;
                        return false;
                }             
            }
            // Digit j is weighted by 16 raised to its distance from the right end, so "1a3"
            // becomes 1×256 + 10×16 + 3 = 419. A fifth digit needs weight 65536, which
            // Convert.ToInt16 rejects with an OverflowException, so input is limited to four
            // digits. An empty string gives 0 and true.
            int ii = 0;
            for (int j = 0; j < str.Length; j++)
            {
                ii += t[j] * Convert.ToInt16((Math.Pow(2, 4 * (str.Length - 1 - j))));
            }

            Reg = Convert.ToUInt16(ii);
            return true;
        }
        /// <summary>
        /// function:打开配置文件,并读取配置
        /// </summary>
        /// <param name="strFilePath"></param>
        public static void OpenCfg(string strFilePath)
        {
            UInt16 rtnValue = 0;
            string valueWrite;
            // Being a struct, ramRead is a copy: entries reach RamCFG_300_W only at the end, so a
            // bad entry returns early and leaves the global image as it was.
            tag_RAM ramRead = RamCFG_300_W;
            for (int i = 0; i < ramRead.tagLength; i++)
            {
                // The key is the decimal slot number under section "Ram配置". The current value,
                // formatted as four lowercase hex digits, is passed as the third argument.
                valueWrite = OperateIniFile.ReadIniData("Ram配置", Convert.ToString(i), string.Format("{0:x4}", ramRead[i]), strFilePath);
                bool bl = StrToWord(valueWrite, out rtnValue);
                if (bl != true)
                {
                    return;
                }

                ramRead[i] = rtnValue;
            }
            RamCFG_300_W = ramRead;
        }
        /// <summary>
        /// 保存配置
        /// </summary>
        /// <param name="strFilePath"></param>
        /// <returns></returns>
        public static bool SaveCfg(string strFilePath)
        {
            string valueWrite;
            for (int i = 0; i < RamCFG_300_W.tagLength; i++)
            {
                // Each slot is written as four lowercase hex digits, e.g. 419 becomes "01a3",
                // which StrToWord reads back as 419. The first failed write returns false, with
                // earlier slots already written.
                valueWrite = string.Format("{0:x4}",RamCFG_300_W[i]) ;
                bool bl = OperateIniFile.WriteIniData("Ram配置", Convert.ToString(i), valueWrite, strFilePath);
                if (bl != true)
                {
                    return false;
                }
            }
            return true;
        }

        //浮点数转换为字节数组
        public static void DoubleToChar(out byte[] Charout, float DataIn)
        {
            Charout =BitConverter.GetBytes(DataIn);
        }

        //字节数组转换为浮点数
        public static void CharToDouble(out float DataOut, byte[] CharIn)
        {
            DataOut = BitConverter.ToSingle(CharIn, 0);   
        }

        public static UInt16[] CacheData = new UInt16[8];
        /// <summary>
        /// 计算校验和
        /// </summary>
        public static void CalcuCHKS()
        {
            UInt16  value = 0;
            UInt16 CRC = 0;
            // Sums slots 0 to tagLength − 1, which includes slot 47 (CRC as it stands) and slot
            // 48, which reads as 0. The ushort sum wraps modulo 65536: 0xFFFF + 0x0002 gives
            // 0x0001, and its complement 0xFFFE is stored.
            for (int i = 0; i < RamCFG_300_W.tagLength; i++)
            {
                value = RamCFG_300_W[i];
                CRC +=value;
            }
            RamCFG_300_W.CRC = (UInt16)~(CRC);
        }
    }
}

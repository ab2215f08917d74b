/*
 * Builds, sends and checks two kinds of frames over one serial port: a command frame with a
 * byte-sum checksum, and a Modbus RTU frame with CRC-16. Callers fill m_SendCmd or m_SendModbus.
 * WriteCmd or Write485Cmd puts the frame into pSendBuf and writes it. ReadCmd or ReadModbus then
 * read into pRecvBuf and check the reply with RecvCmd or RecvModbus. On a bad or missing reply the
 * read loops resend pSendBuf as it stands, and both protocols share the retry counters.
 */
using System;
using System.Windows.Forms;

namespace D03
{
    /// <summary>
    /// One command frame, in wire order: start code, mode code, address low and high, command code,
    /// data length, m_Length data items, checksum, end code.
    /// </summary>
    class tagCmdData
    {
        public byte m_StartCode = CGlobalVar.START_CODE;
        public byte m_ModeCode = CGlobalVar.MODE_CODE;
        public byte m_AddrL;
        public byte m_AddrH;
        public byte m_CmdCode;
        public byte m_Length;
        public System.Collections.ArrayList m_data = new System.Collections.ArrayList();
        public byte m_CS;
        public byte m_EndCode = CGlobalVar.END_CODE;
        /// <summary>
        /// Adds the header bytes and the first m_Length data items into a byte, so the sum wraps;
        /// e.g. a total of 0x1F0 leaves 0xF0. The end code is not included.
        /// </summary>
        public void CacuCS()
        {
            m_CS = 0;
            m_CS += m_StartCode;
            m_CS += m_ModeCode;
            m_CS += m_AddrL;
            m_CS += m_AddrH;
            m_CS += m_CmdCode;
            m_CS += m_Length;
            for (int i = 0; i < m_Length; i++)
            {
                // Items may be wider integers, since FormLookOutput adds a ushort, so each is
                // converted to a byte.
                m_CS += Convert.ToByte(m_data[i]);
            }
        }
    };

    class CComunication
    {
        public System.IO.Ports.SerialPort m_SerialMain = 
        new System.IO.Ports.SerialPort();

        public tagCmdData m_SendCmd = new tagCmdData();
        public tagCmdData m_RecvCmd = new tagCmdData();
        public byte[] pSendBuf = new byte[60];
        public byte[] pRecvBuf = new byte[60];
        public byte[] m_SendModbus = new byte[20];
        public byte[] m_RecvModbus = new byte[20];
        public int m_nSendModLenth = 8;
        public int m_nRecvModLenth = 8;

        /// <summary>
        /// Persist across calls; the read loops stop once either reaches 3, and only WriteCmd and
        /// Write485Cmd reset them, so later reads return false at once.
        /// </summary>
        int m_nTimeoutTimes = 0;
        int m_nErrorTimes = 0;

        public CComunication()
        {
            m_SerialMain.Parity = System.IO.Ports.Parity.None;
            m_SerialMain.ReadTimeout = 100;
            m_SerialMain.DataBits = 8;
            m_SerialMain.StopBits = System.IO.Ports.StopBits.One;
        }

		//计算crc函数
		public ushort crc16(byte[] p, byte len)
		{
			// Modbus CRC-16: start at 0xFFFF, XOR in each byte, then shift right eight times,
			// XORing 0xA001 whenever the bit shifted out was 1.
			ushort wCrc = 0xFFFF;
			for (byte i = 0; i < len; i++)   /*this is to calculate the value for each byte*/
			{
				wCrc ^= p[i];
				for (byte j = 0; j < 8; j++)
				{
					if ((wCrc & 0x0001) == 1)
					{
						wCrc >>= 1;
						wCrc ^= 0xA001;
					}
					else
					{
						wCrc >>= 1;
					}
				}
			}
			return wCrc;  /*the value is returned*/
		}

        public bool OpenCom()
        {
            // The port is closed first so the settings below can be applied; a failing close
            // returns false.
            if (this.m_SerialMain.IsOpen)
            {
                try
                {
                    this.m_SerialMain.Close();
                }
                catch
                {
                    return false;
                }
            }

            this.m_SerialMain.PortName = CGlobalVar.stic_strCom;
            this.m_SerialMain.BaudRate = Convert.ToInt32(CGlobalVar.stic_strBps);
            // Any parity text other than "None" or "Odd" selects Even.
            if (CGlobalVar.stic_strParity == "None")
            {
                m_SerialMain.Parity = System.IO.Ports.Parity.None;
            }
            else if (CGlobalVar.stic_strParity == "Odd")
            {
                m_SerialMain.Parity = System.IO.Ports.Parity.Odd;
            }
            else
            {
                m_SerialMain.Parity = System.IO.Ports.Parity.Even;
            }
            this.m_SerialMain.ReadTimeout = 100;
            this.m_SerialMain.WriteTimeout = 100;
            this.m_SerialMain.DataBits = 8;
            this.m_SerialMain.StopBits = System.IO.Ports.StopBits.One;
            try
            {
                m_SerialMain.Open();
            }
            catch
            {
                return false;
            }

            return true;
        }

		/// <summary>
		/// Single attempt with no resend: after 100 ms, read up to 60 bytes and return true only if
		/// RecvCmd accepts them; any exception gives false.
		/// </summary>
		public bool ReadCmdOnce()
		{
			try
			{
				System.Threading.Thread.Sleep(100);
				Array.Clear(pRecvBuf, 0, pRecvBuf.Length);
				if (m_SerialMain.Read(pRecvBuf, 0, 60) > 0)
				{
					if (RecvCmd() == true)
					{
						return true;
					}
				}
			}
			catch
			{
				return false;
			}
			return false;
		}

        /// <summary>
        /// Reads and checks a command reply, resending the last frame after each bad or missing
        /// reply until a counter reaches 3.
        /// </summary>
        public bool ReadCmd()
        {
            int rRet = 0;
            while ((m_nTimeoutTimes < 3) && (m_nErrorTimes < 3))
            {
                rRet = 0;
            	// Each try waits 200 ms and reads; bytes arriving end the loop, while two
            	// exceptions such as read timeouts count as one missing reply.
            	while (rRet < 2)
            	  {
					System.Threading.Thread.Sleep(200);
					try
					{
						Array.Clear(pRecvBuf, 0, pRecvBuf.Length);
						if (m_SerialMain.Read(pRecvBuf, 0, 60) > 0)
						{
							break;
						}
					}
					catch
					{
						rRet++;
					}
				}

            	if(rRet<2)
            	{
					if (RecvCmd() == true)
					{
						return true;
					}
					else
					{
						m_nErrorTimes++;
                        System.Threading.Thread.Sleep(200);
						try
						{
							// Resends m_Length + 8 bytes, which matches only while m_SendCmd is
							// unchanged since WriteCmd.
							m_SerialMain.Write( pSendBuf, 0, m_SendCmd.m_Length + 8);
						}
						catch
						{
							MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return false;
						}
					}
				}
				else
				{
					m_nTimeoutTimes++;
                    System.Threading.Thread.Sleep(200);
					try
					{
						m_SerialMain.Write( pSendBuf, 0, m_SendCmd.m_Length + 8);
					}
					catch
					{
						MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return false;
					}
				}
            }

            return false;

        }

		/// <summary>
		/// Same retry scheme as ReadCmd, but checks with RecvModbus and resends m_nSendModLenth
		/// bytes plus two CRC bytes.
		/// </summary>
		public bool ReadModbus()
        {
            int rRet = 0;
            while ((m_nTimeoutTimes < 3) && (m_nErrorTimes < 3))
            {
                rRet = 0;
            	while (rRet < 2)
            	  {
					System.Threading.Thread.Sleep(200);
					try
					{
						Array.Clear(pRecvBuf, 0, pRecvBuf.Length);
						if (m_SerialMain.Read(pRecvBuf, 0, 60) > 0)
						{
							break;
						}
					}
					catch
					{
						rRet++;
					}
				}

            	if(rRet<2)
            	{
					if (RecvModbus() == true)
					{
						return true;
					}
					else
					{
						m_nErrorTimes++;
                        System.Threading.Thread.Sleep(200);
						try
						{
							m_SerialMain.Write( pSendBuf, 0, m_nSendModLenth + 2);
						}
						catch
						{
							MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return false;
						}
					}
				}
				else
				{
					m_nTimeoutTimes++;
                    System.Threading.Thread.Sleep(200);
					try
					{
						m_SerialMain.Write( pSendBuf, 0, m_nSendModLenth + 2);
					}
					catch
					{
						MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return false;
					}
				}

            }

            return false;

        }

        /// <summary>
        /// Sends m_Length + 8 bytes; e.g. m_Length 1 gives six header bytes, one data byte,
        /// checksum and end code.
        /// </summary>
        public bool WriteCmd()
        {
            FormatCmd();
            try
            {
                m_SerialMain.Write(pSendBuf, 0, m_SendCmd.m_Length + 8);
            }
            catch
            {
                return false;
            }
            m_nErrorTimes = 0;
            m_nTimeoutTimes = 0;
            return true;
        }
        
        /// <summary>
        /// Copies the first m_nSendModLenth bytes of m_SendModbus and appends their CRC, low byte
        /// first; e.g. with 6 bytes the CRC sits at indices 6 and 7.
        /// </summary>
        public bool Write485Cmd()
        {
            ushort usCrc = 0;

            for(int i = 0; i < m_nSendModLenth; i++)
            {
                pSendBuf[i] =  m_SendModbus[i];
            }

            usCrc = crc16(m_SendModbus, (byte)m_nSendModLenth);
            pSendBuf[m_nSendModLenth] = (byte)usCrc;
            pSendBuf[m_nSendModLenth + 1] = (byte)(usCrc >> 8);
            try
            {
                m_SerialMain.Write(pSendBuf, 0, m_nSendModLenth + 2);
            }
            catch
            {
                return false;
            }
            m_nErrorTimes = 0;
            m_nTimeoutTimes = 0;
            return true;
        }

        /// <summary>
        /// Data starts at index 6, so the checksum lands at 6 + m_Length and the end code at 7 +
        /// m_Length; the checksum is recomputed from the current fields.
        /// </summary>
        public void FormatCmd()
        {
            pSendBuf[0] = m_SendCmd.m_StartCode;
            pSendBuf[1] = m_SendCmd.m_ModeCode;
            pSendBuf[2] = m_SendCmd.m_AddrL;
            pSendBuf[3] = m_SendCmd.m_AddrH;
            pSendBuf[4] = m_SendCmd.m_CmdCode;
            pSendBuf[5] = m_SendCmd.m_Length;
            for (int i = 0; i < m_SendCmd.m_Length; i++)
            {
                pSendBuf[6 + i] = Convert.ToByte(m_SendCmd.m_data[i]);
            }
            m_SendCmd.CacuCS();
            pSendBuf[6 + m_SendCmd.m_Length] = m_SendCmd.m_CS;
            pSendBuf[7 + m_SendCmd.m_Length] = m_SendCmd.m_EndCode;
        }
        
        /// <summary>
        /// Copies fields into m_RecvCmd as each passes, so a failure part way can leave it holding
        /// a mix of this reply and older fields.
        /// </summary>
        public bool RecvCmd()
        {
            int j = 0;
            byte bCs = 0;
            m_RecvCmd.m_data.Clear();
            // The start code must lie within the first 10 bytes; bytes before it are skipped.
            for (j = 0; j < 10; j++)
            {
                if (pRecvBuf[j] == CGlobalVar.START_CODE)
                {
                    break;
                }
            }

            if (j >= 10)
            {
                return false;
            }
            if (pRecvBuf[j] != CGlobalVar.START_CODE)
            {
                return false;
            }
            m_RecvCmd.m_StartCode = pRecvBuf[j];
            bCs += pRecvBuf[j];

            if (pRecvBuf[j + 1] != CGlobalVar.MODE_CODE)
            {
                return false;
            }
            m_RecvCmd.m_ModeCode = pRecvBuf[j + 1];
            bCs += pRecvBuf[j + 1];

            if (pRecvBuf[j + 2] != m_SendCmd.m_AddrL)
            {
                return false;
            }
            m_RecvCmd.m_AddrL = pRecvBuf[j + 2];
            bCs += pRecvBuf[j + 2];

            if (pRecvBuf[j + 3] != m_SendCmd.m_AddrH)
            {
                return false;
            }
            m_RecvCmd.m_AddrH = pRecvBuf[j + 3];
            bCs += pRecvBuf[j + 3];

            // The reply code is the request code with the high bit set; e.g. 0x1B expects 0x9B.
            if (pRecvBuf[j + 4] != (0x80 | m_SendCmd.m_CmdCode))
            {
                return false;
            }
            m_RecvCmd.m_CmdCode = pRecvBuf[j + 4];
            bCs += pRecvBuf[j + 4];

            m_RecvCmd.m_Length = pRecvBuf[j + 5];
            bCs += pRecvBuf[j + 5];
            // Refuses a length over 45 or a frame past the 60-byte buffer; e.g. start 9 with
            // length 45 needs 62 bytes, while start 7 ends exactly at index 59.
            if (pRecvBuf[j + 5] > 45 || j + 8 + pRecvBuf[j + 5] > pRecvBuf.Length)
            {
                return false;
            }
            for (int i = 0; i < pRecvBuf[j + 5]; i++)
            {
                m_RecvCmd.m_data.Add(pRecvBuf[j + 6 + i]);
                bCs += pRecvBuf[j + 6 + i];
            }

            if (pRecvBuf[j + 6 + pRecvBuf[j + 5]] != bCs)
            {
                return false;
            }
            m_RecvCmd.m_CS = pRecvBuf[j + 6 + pRecvBuf[j + 5]];

            if (pRecvBuf[j + 7 + pRecvBuf[j + 5]] != CGlobalVar.END_CODE)
            {
                return false;
            }
            m_RecvCmd.m_EndCode = pRecvBuf[j + 7 + pRecvBuf[j + 5]];
            return true;
        }

        public bool RecvModbus()
        {
            int j;
            ushort usCrc = 0;
            for (j = 0; j < 50; j++)
            {
                if (pRecvBuf[j] == (byte)CGlobalVar.ADDR)
                {
                    m_RecvModbus[0] = pRecvBuf[j];
                    break;
                }
            }

            if (j >= 50)
            {
                return false;
            }

            // Only function codes 0x03 and 0x06 pass; a code with the high bit set fails.
            if (pRecvBuf[j + 1] != 0x03 && pRecvBuf[j + 1] != 0x06)
            {
                return false;
            }
            m_RecvModbus[1] = pRecvBuf[j + 1];

            for (int i = 2; i < m_nRecvModLenth; i++)
            {
                m_RecvModbus[i] = pRecvBuf[j + i];
            }

            // CRC is read low byte first; e.g. with m_nRecvModLenth 8 the frame is j to j+7 and
            // the CRC sits at j+8 and j+9.
            usCrc = (ushort)(pRecvBuf[j  + m_nRecvModLenth + 1] * 256 + pRecvBuf[j  + m_nRecvModLenth]);
            if (usCrc != crc16(m_RecvModbus, (byte)m_nRecvModLenth))
            {
                return false;
            }
            return true;
        }

    }
}

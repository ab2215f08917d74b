/*
 * Tests the frame layer of CComunication without a port. ReadCfgCommand fills m_SendCmd with a
 * request, FormatCmd turns it into bytes in pSendBuf, and PutReply writes a hand-built reply into
 * pRecvBuf for RecvCmd to parse. RecvCmd is judged against the request still held in m_SendCmd, so
 * each test builds the request first. crc16 is checked against a fixed check value.
 */
using System;
using D03;
using Xunit;

namespace D03.Tests
{
    public class ComunicationTests
    {
        /// <summary>
        /// Request to address 5 with command 0x12 and the three data bytes 0x52, 32 and 8; its
        /// frame is the one the FormatCmd test expects.
        /// </summary>
        private static CComunication ReadCfgCommand()
        {
            CComunication com = new CComunication();
            com.m_SendCmd.m_AddrL = 5;
            com.m_SendCmd.m_AddrH = 0;
            com.m_SendCmd.m_CmdCode = 0x12;
            com.m_SendCmd.m_Length = 3;
            com.m_SendCmd.m_data.Add(0x52);
            com.m_SendCmd.m_data.Add(32);
            com.m_SendCmd.m_data.Add(8);
            return com;
        }

        /// <summary>
        /// Frame layout: 0x68, 0x02, address low, address high, command, data length, data,
        /// checksum, 0x16. A nonzero csError is added to the checksum to corrupt it.
        /// </summary>
        private static void PutReply(CComunication com, byte addrL, byte cmd, byte[] data, int csError)
        {
            byte[] frame = new byte[data.Length + 8];
            frame[0] = 0x68; frame[1] = 0x02; frame[2] = addrL; frame[3] = 0; frame[4] = cmd; frame[5] = (byte)data.Length;
            Array.Copy(data, 0, frame, 6, data.Length);
            byte cs = 0;
            // The checksum is the byte sum, modulo 256, of every byte from the 0x68 start up to
            // the last data byte.
            for (int i = 0; i < 6 + data.Length; i++) cs += frame[i];
            frame[6 + data.Length] = (byte)(cs + csError);
            frame[7 + data.Length] = 0x16;
            Array.Clear(com.pRecvBuf, 0, com.pRecvBuf.Length);
            // A stray byte goes in front of the frame, so a good reply is accepted only if RecvCmd
            // skips it.
            com.pRecvBuf[0] = 0xFF;   // 前导噪声
            Array.Copy(frame, 0, com.pRecvBuf, 1, frame.Length);
        }

        [Fact]
        public void FormatCmd_builds_the_frame_with_its_checksum()
        {
            CComunication com = ReadCfgCommand();
            com.FormatCmd();
            // Checksum 0xFE: 0x68+0x02+0x05+0x00+0x12+0x03+0x52+0x20+0x08 = 254.
            byte[] expected = { 0x68, 0x02, 0x05, 0x00, 0x12, 0x03, 0x52, 0x20, 0x08, 0xFE, 0x16 };
            byte[] sent = new byte[expected.Length];
            Array.Copy(com.pSendBuf, sent, sent.Length);
            Assert.Equal(expected, sent);
        }

        [Fact]
        public void RecvCmd_accepts_a_good_reply_and_refuses_a_wrong_address_command_or_checksum()
        {
            CComunication com = ReadCfgCommand();
            byte[] data = { 1, 2, 3, 4, 5, 6, 7, 8 };

            // The accepted reply command is 0x92, which is the request's 0x12 with bit 7 set. The
            // eight data bytes land in m_RecvCmd.m_data.
            PutReply(com, 5, 0x92, data, 0);
            Assert.True(com.RecvCmd());
            Assert.Equal(8, com.m_RecvCmd.m_data.Count);
            Assert.Equal((byte)8, com.m_RecvCmd.m_data[7]);

            PutReply(com, 6, 0x92, data, 0);
            Assert.False(com.RecvCmd());
            PutReply(com, 5, 0x91, data, 0);
            Assert.False(com.RecvCmd());
            PutReply(com, 5, 0x92, data, 1);
            Assert.False(com.RecvCmd());
        }

        [Fact]
        public void Crc16_is_the_modbus_crc()
        {
            byte[] text = System.Text.Encoding.ASCII.GetBytes("123456789");
            // 0x4B37 is the published check value of CRC-16/MODBUS for the ASCII text "123456789".
            Assert.Equal(0x4B37, new CComunication().crc16(text, 9));
        }
    }
}

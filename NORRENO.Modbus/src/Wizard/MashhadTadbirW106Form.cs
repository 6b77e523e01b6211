/*
 * Wizard page that turns a checklist of 24 electrical quantities into Modbus RTU
 * read-input-registers requests for a second device type. The checklist order set in the
 * constructor is the index GetParameters switches on to pick an address, length and sign for each
 * checked item. CreateReadingParameter assembles the 8-byte frame for the chosen net number and
 * appends a CRC from CalcluteCrcModbus. Unlike the Tdl104 page, this page halves length into a
 * register count and marks every value with one decimal place. WizardForm shows and hides the page
 * through its IWizard members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NORRENO.Base.Fields.ModbusReading;

namespace NORRENO.Modbus.Wizard
{
    public partial class MashhadTadbirW106Form : Form, IWizard
    {
        public MashhadTadbirW106Form()
        {
            InitializeComponent();
            // GetParameters switches on each name's position in this array, so changing the order
            // would tie items to the wrong registers.
            string[] items = new string[] 
            { 
                "V1",
                "V2",
                "V3",
                "I1",
                "I2",
                "I3",
                "P1",
                "P2",
                "P3",
                "Q1",
                "Q2",
                "Q3",
                "S1",
                "S2",
                "S3",
                "PF1",
                "PF2",
                "PF3",
                "THDV1",
                "THDV2",
                "THDV3",
                "THDI1",
                "THDI2",
                "THDI3",
            };

            foreach (string s in items)
                chblst.Items.Add(s);
        }
        #region IWizard Members

        /// <summary>
        /// Reports little-endian whatever is checked on the page.
        /// </summary>
        public ByteOrder Endian
        {
            get { return ByteOrder.LittleEndian; }
        }

        /// <summary>
        /// Each loop pass adds exactly one entry, so the array always holds 24 items in checklist
        /// order, with null for each unchecked one. chblst must hold at least 24 items for
        /// GetItemChecked not to throw.
        /// </summary>
        public ReadingParameter[] GetParameters()
        {

            List<ReadingParameter> lst = new List<ReadingParameter>();

            for (int i = 0; i < 24; i++)
            {
                if (!chblst.GetItemChecked(i))
                {
                    lst.Add(null);
                    continue;
                }

                switch (i)
                {
                    case 0:  lst.Add(CreateReadingParameter(0, 4)); break;//  "V1",
                    case 1:  lst.Add(CreateReadingParameter(2, 4)); break;//  "V2",
                    case 2:  lst.Add(CreateReadingParameter(4, 4)); break;//  "V3",
                    case 3:  lst.Add(CreateReadingParameter(16, 4)); break;//  "I1",
                    case 4:  lst.Add(CreateReadingParameter(18, 4)); break;//  "I2",
                    case 5:  lst.Add(CreateReadingParameter(20, 4)); break;//  "I3",
                    case 6:  lst.Add(CreateReadingParameter(26, 4, true)); break;//  "P1",
                    case 7:  lst.Add(CreateReadingParameter(28, 4, true)); break;//  "P2",
                    case 8:  lst.Add(CreateReadingParameter(30, 4, true)); break;//  "P3",
                    case 9:  lst.Add(CreateReadingParameter(32, 4, true)); break;//  "Q1",
                    case 10: lst.Add(CreateReadingParameter(34, 4, true)); break;//  "Q2",
                    case 11: lst.Add(CreateReadingParameter(36, 4, true)); break;//  "Q3",
                    case 12: lst.Add(CreateReadingParameter(38, 4)); break;//  "S1",
                    case 13: lst.Add(CreateReadingParameter(40, 4)); break;//  "S2",
                    case 14: lst.Add(CreateReadingParameter(42, 4)); break;//  "S3",
                    case 15: lst.Add(CreateReadingParameter(50, 2)); break;//  "PF1",
                    case 16: lst.Add(CreateReadingParameter(51, 2)); break;//  "PF2",
                    case 17: lst.Add(CreateReadingParameter(52, 2)); break;//  "PF3",
                    case 18: lst.Add(CreateReadingParameter(55, 2)); break;//  "THDV1",
                    case 19: lst.Add(CreateReadingParameter(56, 2)); break;//  "THDV2",
                    case 20: lst.Add(CreateReadingParameter(57, 2)); break;//  "THDV3",
                    case 21: lst.Add(CreateReadingParameter(58, 2)); break;//  "THDI1",
                    case 22: lst.Add(CreateReadingParameter(59, 2)); break;//  "THDI2",
                    case 23: lst.Add(CreateReadingParameter(60, 2)); break;//  "THDI3",
                }
            }
            return lst.ToArray();
        }

        /// <summary>
        /// Here length is halved for the register count, so length 4 requests 2 registers.
        /// ResponseLength 5 + length then gives 9: 3 header bytes, 4 data bytes and 2 CRC bytes.
        /// </summary>
        private ReadingParameter CreateReadingParameter(int address, int length, bool signed = false)
        {
            int h = address / 256;
            int l = address % 256;
            // For example, length 2 gives lh 0 and ll 1, and length 4 gives lh 0 and ll 2.
            int lh = (length/2) / 256;
            int ll = (length/ 2) % 256;

            List<byte> CommandByte = new List<byte>();

            // The NumericUpDown keeps the net number within 1–99, so it fits in one byte.
            CommandByte.Add((byte)numNetNumber.Value);   //  [00]  device number
            CommandByte.Add(4);          //  [01]  function read command         
            CommandByte.Add((byte)h);     //  [02]  Start Address High Byte
            CommandByte.Add((byte)l);     //  [03]  Start Address Low Byte
            CommandByte.Add((byte)lh);   //  [04]  Register Count High Byte
            CommandByte.Add((byte)ll);      //  [05]  Register Count Low Byte

            // The CRC is computed over bytes 0–5 and then appended low byte first, as Modbus RTU
            // frames carry it.
            ushort crc = CalcluteCrcModbus(CommandByte.ToArray(), 0, CommandByte.Count);

            CommandByte.Add((byte)(crc % 256));     //  [06]  CRC Low Byte
            CommandByte.Add((byte)(crc / 256));     //  [07]  CRC High Byte

            ReadingParameter param = new ReadingParameter();
            param.Act = ActState.Disable;
            // The copy needs param.Command to already hold at least 8 bytes, or Array.Copy throws.
            Array.Copy(CommandByte.ToArray(), param.Command, CommandByte.Count);
            param.CommandLength = 8;
            param.ResponseLength = (byte)(5 + length);
            // Index 3 skips the address, function and byte-count bytes of the reply.
            // ResponseAnswerLength is length / 2, so it is 2 for length 4 and 1 for length 2.
            param.ResponseAnswerStart = 3;
            param.ResponseAnswerLength = (byte)(length / 2);
            param.ResponseAnswerSigned = signed ? Signed.PositiveNegative : Signed.OnlyPositive;
            // One decimal place is set for every quantity on this page, where the Tdl104 page sets
            // none.
            param.ResponseAnswerDecimalPlace = 1;

            return param;
        }

        /// <summary>
        /// Modbus CRC-16. It begins at 0xFFFF, and each bit shifts right with an xor of 0xA001 when
        /// the bit shifted out was 1. length becomes an end index by adding start.
        /// </summary>
        private ushort CalcluteCrcModbus(byte[] buf, int start, int length)
        {
            ushort crc = 0xffff;
            ushort val;
            length += start;
            for (int pos = start; pos < length; pos++)
            {
                val = buf[pos];
                crc ^= val;               // XOR byte into least sig. byte of crc
                for (int i = 8; i != 0; i--)
                {             // Loop over each bit
                    bool lowBitSet = ((crc & 0x01) == 0x01);
                    crc >>= 1;                        // Shift right one bit
                    if (lowBitSet)       // Check if the shifted-out bit was set
                        crc ^= 0xa001;      // if so, xor with (CRC-16) polynomial word
                }
            }
            return crc;
        }
        #endregion

        #region IWizard Members


        /// <summary>
        /// base.Show calls Form.Show on the embedded page.
        /// </summary>
        void IWizard.Show()
        {
            base.Show();
        }

        void IWizard.Hide()
        {
            // this.Hide resolves to the inherited Control.Hide, not this explicit interface
            // member, so the call does not loop.
            this.Hide();
        }

        #endregion
    }


}

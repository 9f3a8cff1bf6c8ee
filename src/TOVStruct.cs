/*
 * Keeps one device's configuration in public structs, reads it from a text file of hex command
 * lines, and writes it back out in the same line format. The constructor fills built-in defaults
 * and then calls LoadConfigFile on the default file. LoadConfigFile opens the file for LoadConfig,
 * which parses each "AA55" line into a command byte, data bytes and optional quoted text.
 * InterpretCommandLine copies those values into the matching fields, and the BCD exception values
 * are converted to numbers once all lines are read. generate_config_cmdlines walks CommandTable in
 * order, formats the current fields as command lines into config_sb and saves them to a file that
 * LoadConfig can read back.
 */
using System;
using System.Text;
using System.IO;

namespace tov_vista
{
    /// <summary>
    /// Every setting lives in a public field that InterpretCommandLine writes and
    /// generate_config_cmdlines reads. A field added here survives a save-and-load round trip only
    /// if both methods handle it.
    /// </summary>
    class TOVStruct
    {
        /// <summary>
        /// Reset to zero at the start of each LoadConfig. It counts AA55 lines whose command has no
        /// case in InterpretCommandLine, or whose parsing threw anything other than
        /// FormatException. Lines with non-hex text are not counted here.
        /// </summary>
        public int loadcfg_error_count;

        /// <summary>
        /// Filled by commands 0x02, 0x03 and 0x04. Its bool fields are written as 1 or 0, and any
        /// nonzero byte reads back as true.
        /// </summary>
        public struct DisplayControlStruct
        {
            /// <summary>
            /// CharSize travels as the enum ordinal, so Normal, Medium and Large are bytes 0, 1 and
            /// 2. A byte from the file is cast without a range check, so an undefined value is kept
            /// and written back unchanged.
            /// </summary>
            public enum CharSizeEnum { Normal, Medium, Large };
            public Byte xoff;
            public Byte yoff;
            public Byte CharIntensity;
            public Byte BackGroundIntensity;
            public bool BackGroundEnable;
            public CharSizeEnum CharSize;
            public bool TransparentEnable;
        }
        public DisplayControlStruct DisplayControl;

        /// <summary>
        /// Its fields are spread over commands 0x11, 0x13, 0x71, 0x72, 0x73 and 0x80. The three
        /// timer enable flags are inverted on the wire: a byte of 0 means enabled.
        /// </summary>
        public struct PrintControlStruct
        {
            /// <summary>
            /// As with every enum in this class, member order fixes the byte value in the config
            /// file. Inserting or reordering members changes how existing files are read.
            /// </summary>
            public enum FormattingEnum { None, Left, Right, FitOneLine, FitTwoLines };
            public enum COM1PortEmulationEnum { ESC_POS, PLAIN_TEXT };
            public enum AltCurrencyEnum { Pound, Euro, Yen };
            public Byte NumLines;
            public Byte NumChars;
            public Byte MinChars;
            public Byte SkipChars;
            public Byte ScrollTimer;
            public Byte ExceptTimer;
            public Byte ClearTimer;
            public bool ScrollTimerEnable;
            public bool ExceptTimerEnable;
            public bool ClearTimerEnable;
            public bool ForceCarriageReturn;
            public FormattingEnum Formatting;
            public COM1PortEmulationEnum COM1PortEmulation;
            public AltCurrencyEnum AltCurrency;
        }
        public PrintControlStruct PrintControl;

        /// <summary>
        /// Command 0x30 sets every field here except ContactType, which comes from 0x40, and
        /// DrawerOpeningTime, which comes from 0x31. Enable becomes true only when its byte is
        /// exactly 1.
        /// </summary>
        public struct Alarm1_Control_Struct
        {
            /// <summary>
            /// Alarm 1's trigger enums have a fifth member (ordinal 4) that Alarm 2's lack. Because
            /// casts are unchecked, a 4 sent for Alarm 2 is still stored, as an unnamed value.
            /// </summary>
            public enum ExceptionTrigEnum { None, Any, FirstHalf, SecondHalf, Drawer };
            public enum ContactTrigEnum { None, Any, Input1, Input2, Input1_Drawer };
            public enum ContactTypeEnum { Close, Open };
            public enum AlarmOutputEnum { PullLow, Off };
            public bool Enable;
            public ExceptionTrigEnum ExceptionTrig;
            public ContactTrigEnum ContactTrig;
            public ContactTypeEnum ContactType;
            public AlarmOutputEnum AlarmOutput;
            public Byte AlarmActivationTime;
            public Byte DrawerOpeningTime;
        }
        public Alarm1_Control_Struct Alarm1_Control;

        /// <summary>
        /// Takes bytes 5 to 9 of the shared 0x30 command and byte 1 of the 0x40 command. It has no
        /// drawer time.
        /// </summary>
        public struct Alarm2_Control_Struct
        {
            public enum ExceptionTrigEnum { None, Any, FirstHalf, SecondHalf };
            public enum ContactTrigEnum { None, Any, Input1, Input2};
            public enum ContactTypeEnum { Close, Open };
            public enum AlarmOutputEnum { PullLow, Off };
            public bool Enable;
            public ExceptionTrigEnum ExceptionTrig;
            public ContactTrigEnum ContactTrig;
            public ContactTypeEnum ContactType;
            public AlarmOutputEnum AlarmOutput;
            public Byte AlarmActivationTime;
        }
        public Alarm2_Control_Struct Alarm2_Control;

        /// <summary>
        /// Packed into two bytes by command 0x50. In the first byte, the low nibble is the baud
        /// ordinal and the high nibble is a parity code. In the second byte, the low nibble is
        /// software flow control and the high nibble is the auto-baud flag. HWFlowControl has no
        /// bits on the wire, so loading always sets None.
        /// </summary>
        public struct POSCom1_Struct
        {
            /// <summary>
            /// bps9600_auto has no wire code of its own. It is written as baud 2 (bps9600) with
            /// 0x10 in the second byte, and it is read back whenever that high nibble is 1.
            /// </summary>
            public enum BaudEnum {bps2400, bps4800, bps9600, bps14400, bps19200,
                                    bps28800, bps38400, bps57600, bps115200, bps9600_auto};
            public enum DataBitsEnum { bit7, bit8 };
            /// <summary>
            /// OddEven together with DataBits chooses parity code 1 (8 data bits) or 2 (7 data
            /// bits). None always reads back with 8 data bits, so the constructor's 7-bit default
            /// with no parity becomes 8-bit after a round trip.
            /// </summary>
            public enum ParityEnum { None, OddEven };
            public enum HWFlowControlEnum { None, RTS_DTR };
            public enum SWFlowControlEnum { None, XOnXOff };
            public BaudEnum Baud;
            public DataBitsEnum DataBits;
            public ParityEnum Parity;
            public HWFlowControlEnum HWFlowControl;
            public SWFlowControlEnum SWFlowControl;
        }
        public POSCom1_Struct POSCom1;

        /// <summary>
        /// Command 0x60 uses the same nibble packing as COM1 but has no auto-baud. Its parity
        /// nibble is cast straight to ParityEnum, so 1 means OddEven.
        /// </summary>
        public struct ProgCom2_Struct
        {
            public enum BaudEnum { bps2400, bps4800, bps9600, bps14400, bps19200, bps28800, bps38400, bps57600, bps115200};
            public enum ParityEnum { None, OddEven };
            public enum SWFlowControlEnum { None, XOnXOff };
            public BaudEnum Baud;
            public ParityEnum Parity;
            public SWFlowControlEnum SWFlowControl;
        }
        public ProgCom2_Struct ProgCom2;
        
        /// <summary>
        /// Sixteen slots, each set by its own command 0x20 to 0x2F, whose low nibble is the slot
        /// index. Str comes from the quoted text on the line, not from hex bytes.
        /// </summary>
        public struct ExceptionStruct
        {
            public enum StrMatchEnum { Ignore, Match};
            public enum ValueMatchEnum { Ignore, LessThan, GreaterThan, NotEqual, Equal};
            public bool Enable;
            public string Str;
            public StrMatchEnum StrMatch;
            public ValueMatchEnum ValueMatch;
        }
        /// <summary>
        /// Indexed in step with ExceptionValue and fExceptionValue: slot n in each array describes
        /// the same exception.
        /// </summary>
        public ExceptionStruct[] Exception = new ExceptionStruct[16];

        /// <summary>
        /// Default match texts for the sixteen slots. The constructor copies all of them but leaves
        /// only slots 0 to 7 enabled.
        /// </summary>
        private string[] EXCEPTION_INIT_STR = { "VOID", "NOSALE", "REFUND", "COUPON", "PAID OUT", "RETURN",
                                               "CANCEL", "NO-SALE", "", "", "", "", "", "", "", "Thank You" };

        /// <summary>
        /// Four BCD bytes per slot, created as zeros in the constructor. Loading writes into these
        /// same arrays in place from bytes 3 to 6 of an exception command.
        /// </summary>
        public Byte[][] ExceptionValue = new Byte[16][];
        /// <summary>
        /// Decimal form of ExceptionValue. It is refreshed only by Convert_bcd6_to_float_value at
        /// the end of LoadConfig, so it stays 0 when no file was loaded.
        /// </summary>
        public double[] fExceptionValue = new double[16];

        /// <summary>
        /// Both fields come from command 0x90: byte 0 sets MemLogType and byte 1 sets PCLogType.
        /// </summary>
        public struct LogStruct
        {
            public enum MemLogTypeEnum { None, Exception, Transaction };
            public enum PCLogTypeEnum { None, Exception, Transaction };
            public MemLogTypeEnum MemLogType;
            public PCLogTypeEnum PCLogType;
        }
        public LogStruct Log;

        /// <summary>
        /// ID comes from command 0x14 as two big-endian bytes. StartupString comes from the quoted
        /// text of 0x12. BuzzerVolumeIndex is a position in BuzzerVolumeTable, not a volume byte.
        /// </summary>
        public struct TOVInfoStruct
        {
            public UInt16 ID;
            public string StartupString;
            public byte BuzzerVolumeIndex;
        }
        public TOVInfoStruct TOVInfo;

        /// <summary>
        /// Maps an index of 0 to 7 to the byte written for command 0x70. Loading maps an incoming
        /// byte to the index of the largest entry not above it; for example, 10 gives index 4,
        /// which is written back as 8. An index above 7 would throw IndexOutOfRangeException during
        /// generation.
        /// </summary>
        public byte[] BuzzerVolumeTable = {0, 1, 2, 4, 8, 16, 32, 64};

        /// <summary>
        /// Cleared and refilled by each generate_config_cmdlines call. It still holds the generated
        /// text when saving the file fails.
        /// </summary>
        public StringBuilder config_sb = new StringBuilder();

        public byte[] CmdDataBuffer = new byte[100];

        // Store what the following commands, their code and number of parameters
        public struct CmdStruct
        {
            public string OpStr;
            public byte OpCode;
            public byte Length;
        }

        /// <summary>
        /// Sets the order and running numbers of generate_config_cmdlines output. Length is only
        /// copied into the written length byte; the loader trusts whatever length byte the file
        /// holds. The sixteen exception entries must stay in order, because generation assigns
        /// slots with a counter rather than from OpCode. Set Time, Get Time and Upload Config have
        /// no case there, so they produce no output and no number.
        /// </summary>
        public CmdStruct[] CommandTable =
{
            new CmdStruct {OpCode=0x02, Length=0x02, OpStr="Display Offset"},
            new CmdStruct {OpCode=0x03, Length=0x04, OpStr="Display Attribute"},
            new CmdStruct {OpCode=0x04, Length=0x01, OpStr="Transparent Text"},
            new CmdStruct {OpCode=0x11, Length=0x09, OpStr="Print Control"},
            new CmdStruct {OpCode=0x12, Length=0x18, OpStr="Device Startup String"},
            new CmdStruct {OpCode=0x13, Length=0x01, OpStr="Skip Chars"},
            new CmdStruct {OpCode=0x14, Length=0x02, OpStr="Device ID"},
            new CmdStruct {OpCode=0x20, Length=0x13, OpStr="Exception String1"},
            new CmdStruct {OpCode=0x21, Length=0x13, OpStr="Exception String2"},
            new CmdStruct {OpCode=0x22, Length=0x13, OpStr="Exception String3"},
            new CmdStruct {OpCode=0x23, Length=0x13, OpStr="Exception String4"},
            new CmdStruct {OpCode=0x24, Length=0x13, OpStr="Exception String5"},
            new CmdStruct {OpCode=0x25, Length=0x13, OpStr="Exception String6"},
            new CmdStruct {OpCode=0x26, Length=0x13, OpStr="Exception String7"},
            new CmdStruct {OpCode=0x27, Length=0x13, OpStr="Exception String8"},
            new CmdStruct {OpCode=0x28, Length=0x13, OpStr="Exception String9"},
            new CmdStruct {OpCode=0x29, Length=0x13, OpStr="Exception String10"},
            new CmdStruct {OpCode=0x2A, Length=0x13, OpStr="Exception String11"},
            new CmdStruct {OpCode=0x2B, Length=0x13, OpStr="Exception String12"},
            new CmdStruct {OpCode=0x2C, Length=0x13, OpStr="Exception String13"},
            new CmdStruct {OpCode=0x2D, Length=0x13, OpStr="Exception String14"},
            new CmdStruct {OpCode=0x2E, Length=0x13, OpStr="Exception String15"},
            new CmdStruct {OpCode=0x2F, Length=0x13, OpStr="Exception String16"},
            new CmdStruct {OpCode=0x30, Length=0x0A, OpStr="Alarm 1 & 2"},
            new CmdStruct {OpCode=0x31, Length=0x01, OpStr="Drawer Time"},
            new CmdStruct {OpCode=0x40, Length=0x02, OpStr="Input Trigger"},
            new CmdStruct {OpCode=0x50, Length=0x02, OpStr="COM1_ECR"},
            new CmdStruct {OpCode=0x60, Length=0x02, OpStr="COM2_PROG"},
            new CmdStruct {OpCode=0x70, Length=0x01, OpStr="Buzzer Volume"},
            new CmdStruct {OpCode=0x71, Length=0x01, OpStr="Force Carriage Return"},
            new CmdStruct {OpCode=0x72, Length=0x01, OpStr="Alt-Currency"},
            new CmdStruct {OpCode=0x73, Length=0x01, OpStr="Minimum Chars"},
            new CmdStruct {OpCode=0x80, Length=0x01, OpStr="Printer Emulation"},
            new CmdStruct {OpCode=0x90, Length=0x02, OpStr="Memory Logging & Com2 Printing"},
            new CmdStruct {OpCode=0xA0, Length=0x06, OpStr="Set Time"},
            new CmdStruct {OpCode=0xA1, Length=0x00, OpStr="Get Time"},
            new CmdStruct {OpCode=0xF0, Length=0x00, OpStr="Upload Config"},
        };
        
        /// <summary>
        /// Defaults are set first, and then cfg_default.txt overrides whatever commands it
        /// contains. The path is relative to the working directory. If the file is missing, the
        /// defaults stay and fExceptionValue remains all zero, because the BCD conversion runs only
        /// inside LoadConfig.
        /// </summary>
        public TOVStruct()
        {
            DisplayControl.xoff = 21;
            DisplayControl.yoff = 58;
            DisplayControl.CharIntensity = 7;
            DisplayControl.BackGroundIntensity = 2;
            DisplayControl.BackGroundEnable = true;
            DisplayControl.CharSize = DisplayControlStruct.CharSizeEnum.Normal;
            DisplayControl.TransparentEnable = true;

            PrintControl.NumLines = 10;
            PrintControl.NumChars = 40;
            PrintControl.MinChars = 0;
            PrintControl.SkipChars = 0;
            PrintControl.ScrollTimer = 2;
            PrintControl.ExceptTimer = 19;
            PrintControl.ClearTimer = 156;
            PrintControl.ScrollTimerEnable = false;
            PrintControl.ExceptTimerEnable = false; 
            PrintControl.ClearTimerEnable = true;
            PrintControl.ForceCarriageReturn = true;
            PrintControl.Formatting = PrintControlStruct.FormattingEnum.FitOneLine;
            PrintControl.COM1PortEmulation = PrintControlStruct.COM1PortEmulationEnum.ESC_POS;
            PrintControl.AltCurrency = PrintControlStruct.AltCurrencyEnum.Pound;

            // Gives every slot a matching, enabled default and a fresh zeroed four-byte value. The
            // next loop then turns slots 8 to 15 back off.
            for (int i = 0; i < 16; i++)
            {
                Exception[i].Enable = true;
                Exception[i].StrMatch = ExceptionStruct.StrMatchEnum.Match;
                Exception[i].ValueMatch = ExceptionStruct.ValueMatchEnum.Ignore;
                Exception[i].Str = EXCEPTION_INIT_STR[i];
                ExceptionValue[i] = new Byte[4];
                fExceptionValue[i] = 0;
            }
            // After this, slots 8 to 15 start disabled with string matching set to Ignore, even
            // where their default text is not empty.
            for (int i = 8; i < 16; i++)
            {
                Exception[i].Enable = false;
                Exception[i].StrMatch = ExceptionStruct.StrMatchEnum.Ignore;
            }
            TOVInfo.StartupString = "VALSALIN TOV-340";
            // Written by generation as the two bytes 00 01.
            TOVInfo.ID = 1;
            TOVInfo.BuzzerVolumeIndex = 7;

            Alarm1_Control.Enable = true;
            Alarm1_Control.ExceptionTrig = Alarm1_Control_Struct.ExceptionTrigEnum.Any;
            Alarm1_Control.ContactType = Alarm1_Control_Struct.ContactTypeEnum.Close;
            Alarm1_Control.ContactTrig = Alarm1_Control_Struct.ContactTrigEnum.Any;
            Alarm1_Control.AlarmOutput = Alarm1_Control_Struct.AlarmOutputEnum.PullLow;
            Alarm1_Control.AlarmActivationTime = 8;
            Alarm1_Control.DrawerOpeningTime = 30;

            Alarm2_Control.Enable = false;
            Alarm2_Control.ExceptionTrig = Alarm2_Control_Struct.ExceptionTrigEnum.SecondHalf;
            Alarm2_Control.ContactType = Alarm2_Control_Struct.ContactTypeEnum.Close;
            Alarm2_Control.ContactTrig = Alarm2_Control_Struct.ContactTrigEnum.Input2;
            Alarm2_Control.AlarmOutput = Alarm2_Control_Struct.AlarmOutputEnum.PullLow;
            Alarm2_Control.AlarmActivationTime = 8;

            POSCom1.Baud = POSCom1_Struct.BaudEnum.bps9600;
            POSCom1.DataBits = POSCom1_Struct.DataBitsEnum.bit7;
            POSCom1.Parity = POSCom1_Struct.ParityEnum.None;
            POSCom1.HWFlowControl = POSCom1_Struct.HWFlowControlEnum.None;
            POSCom1.SWFlowControl = POSCom1_Struct.SWFlowControlEnum.None;

            ProgCom2.Baud = ProgCom2_Struct.BaudEnum.bps9600;
            ProgCom2.Parity = ProgCom2_Struct.ParityEnum.None;
            ProgCom2.SWFlowControl = ProgCom2_Struct.SWFlowControlEnum.XOnXOff;

            Log.MemLogType = LogStruct.MemLogTypeEnum.None;
            Log.PCLogType = LogStruct.PCLogTypeEnum.None;

            // The return value is ignored. Load problems show only through loadcfg_error_count,
            // and a missing file leaves it unchanged.
            LoadConfigFile(@".\datafiles\cfg_default.txt");
        }

        /// <summary>
        /// Returns -1 when the file does not exist. Otherwise it returns the count of commands
        /// applied, and the reader is closed even when the load throws.
        /// </summary>
        public int LoadConfigFile(string filename)
        {
            if (!File.Exists(filename))
            {
                return -1;
            }

            // LoadConfig disposes the reader itself, and the using block disposes it again.
            // StreamReader allows Dispose to be called more than once.
            using (StreamReader tovstreamdata = new System.IO.StreamReader(filename))
                return (LoadConfig(tovstreamdata));
        }

        // Read the file back and update display & host with whats in file
        public int LoadConfig(StreamReader readfile)
        {
            // Applies every "AA55 cc ll data…" line in order, so a later line for the same command
            // overrides an earlier one. For example, "AA55 02 02 15 3A" gives cmd 0x02, len 2 and
            // bytes 0x15 and 0x3A, which set xoff to 21 and yoff to 58.
            int count = 0;
            // Per-call counter: only the errors from this file remain afterwards.
            loadcfg_error_count = 0;
            string fileln;

            while ((fileln = readfile.ReadLine()) != null)
            {
                // Read from file line by line
                string quoted_str, nospace_ln;
                int str_start = 0;
                // A fresh zeroed buffer for each line. Bytes a line does not supply reach
                // InterpretCommandLine as 0, not as leftovers from an earlier line; for example, a
                // Display Attribute line cut short by a quote sets BackGroundEnable false and
                // CharSize Normal.
                Byte[] cmd_value = new Byte[100];
                Byte cmd, len;
                quoted_str = null;

                // Only spaces are removed, and only for the hex parsing. A line starting with a
                // tab will not match the prefix. Quoted text is taken from the original line, so
                // spaces inside it are kept.
                nospace_ln = fileln.Replace(" ", "");
                if (nospace_ln.Length >= 4)
                {
                    // The prefix check ignores case. Comment headers, blank lines and the "Total
                    // Config Lines" trailer written by generation fail it and are skipped
                    // silently.
                    if (String.Compare(nospace_ln.Substring(0, 4), "aa55", true) == 0)
                    {
                        try
                        {
                            // The text is taken between the first quote and the next one. With no
                            // closing quote, IndexOf returns -1, the length becomes negative,
                            // Substring throws ArgumentOutOfRangeException, and the line is
                            // counted as an error.
                            str_start = fileln.IndexOf("\"");
                            if (str_start != -1)
                            {
                                str_start++;
                                quoted_str = fileln.Substring(str_start, fileln.IndexOf("\"", str_start) - str_start);
                            }

                            // After spaces are removed, characters 4 and 5 hold the command and 6
                            // and 7 hold the length, both in hex. For example, "AA552013…" gives
                            // cmd 0x20 and len 0x13.
                            cmd = Convert.ToByte(nospace_ln.Substring(4, 2), 16);
                            len = Convert.ToByte(nospace_ln.Substring(6, 2), 16);
                            Byte i;
                            // Reads up to len hex pairs starting at offset 8, and stops early at a
                            // quote. This lets quoted-text commands declare more bytes than they
                            // give in hex: exception lines give 7 of 19, and the startup string
                            // gives none of 24. Reading past the end of the line throws and counts
                            // as an error, and so does more than 100 pairs without a quote.
                            for (i = 0; i < len; i++)
                            {
                                if (nospace_ln[8 + i * 2] != '"')
                                {
                                    cmd_value[i] = Convert.ToByte(nospace_ln.Substring(8 + i * 2, 2), 16);
                                }
                                else
                                {
                                    break;
                                }
                            }
                            // A false return means the command byte has no case, for example 0xA0,
                            // 0xA1 or 0xF0, and the line is counted as an error.
                            if (InterpretCommandLine(cmd, cmd_value, quoted_str))
                            {
                                count++;
                            }
                            else
                            {
                                loadcfg_error_count++;
                            }
                        }
                        catch (Exception exc)
                        {
                            // A FormatException comes from non-hex text in the command, length or
                            // data. It is thrown before InterpretCommandLine runs, so nothing from
                            // that line is applied and nothing is counted.
                            if (exc is FormatException)
                            {
                                // Exception set if cmd bytes out of range/unmatching
                                // Just ignoring lines with no effect
                            }
                            else
                            {
                                loadcfg_error_count++;
                            }
                        }
                    }
                }
            }
            // Runs after all lines so that fExceptionValue reflects the final BCD bytes. It also
            // replaces slot 7's bytes.
            Convert_bcd6_to_float_value();
            // Disposes the caller's reader, so the caller cannot read from it afterwards.
            readfile.Dispose();

            // The number of lines that InterpretCommandLine accepted; it does not include lines
            // that were skipped or failed.
            return (count);
        }

        /// <summary>
        /// Reads data bytes at fixed positions for each command and never checks how many bytes the
        /// line actually supplied; it relies on LoadConfig's zero-filled buffer. The handled cases
        /// only assign fields, so they cannot throw. The method returns true for a handled command
        /// and false otherwise.
        /// </summary>
        bool InterpretCommandLine(Byte cmd, Byte[] indat, string str)
        {
            int stridx = 0;
            Byte baud, parity, autobaud, swf;
            // Exception commands 0x20 to 0x2F are folded into one case, with the low nibble kept
            // as the slot. For example, 0x2A becomes case 0x20 with slot 10.
            if (cmd >= 0x20 && cmd <= 0x2F)
            {
                stridx = 0x0F & cmd;
                cmd &= 0xF0;
            }
            switch (cmd)
            {
                case 0x02:
                    //-------------------Display Offset----------------
                    DisplayControl.xoff = indat[0];
                    DisplayControl.yoff = indat[1];
                    break;

                case 0x03:
                    //-------------------Display Attribute------------
                    DisplayControl.CharIntensity = indat[0];
                    DisplayControl.BackGroundIntensity = indat[1];
                    // Any nonzero byte enables the background here. The alarm and exception Enable
                    // flags, by contrast, need exactly 1.
                    DisplayControl.BackGroundEnable = (indat[2] > 0) ? true : false;
                    DisplayControl.CharSize = (DisplayControlStruct.CharSizeEnum)indat[3];
                    break;

                case 0x04:
                    //-------------------Transparent -------------
                    DisplayControl.TransparentEnable = (indat[0] > 0) ? true : false;
                    break;

                case 0x11:
                    //-------------------Print Control------------
                    PrintControl.NumLines = indat[0];
                    PrintControl.NumChars = indat[1];
                    PrintControl.ScrollTimer = indat[2];
                    PrintControl.ClearTimer = indat[3];
                    PrintControl.ExceptTimer = indat[4];
                    // Inverted flags: a byte of 0 enables. For example, bytes 00 01 00 turn the
                    // scroll timer on, the clear timer off and the except timer on.
                    PrintControl.ScrollTimerEnable = (indat[5] == 0);
                    PrintControl.ClearTimerEnable = (indat[6] == 0);
                    PrintControl.ExceptTimerEnable = (indat[7] == 0);
                    PrintControl.Formatting = (PrintControlStruct.FormattingEnum)indat[8];
                    break;

                case 0x13:
                    //-------------------Skip Chars------------
                    PrintControl.SkipChars = indat[0];
                    break;

                case 0x20:
                    //-------------------Exceptions String1-------------
                    {
                        // Only exactly 1 enables the slot; 2, for example, disables it.
                        Exception[stridx].Enable = (indat[0] == 1) ? true : false;
                        Exception[stridx].StrMatch = (ExceptionStruct.StrMatchEnum)indat[1];
                        Exception[stridx].ValueMatch = (ExceptionStruct.ValueMatchEnum)indat[2];
                        ExceptionValue[stridx][0] = indat[3];
                        ExceptionValue[stridx][1] = indat[4];
                        ExceptionValue[stridx][2] = indat[5];
                        ExceptionValue[stridx][3] = indat[6];
                        // Str becomes null when the line had no quoted text. Generation then
                        // writes it as an empty pair of quotes.
                        Exception[stridx].Str = str;
                    }
                    break;

                case 0x30:
                    //--------------------Alarm 1 & 2-----------------
                    {
                        Alarm1_Control.Enable = (indat[0] == 1) ? true : false;
                        Alarm1_Control.ExceptionTrig = (Alarm1_Control_Struct.ExceptionTrigEnum)indat[1];
                        Alarm1_Control.ContactTrig = (Alarm1_Control_Struct.ContactTrigEnum)indat[2];
                        Alarm1_Control.AlarmOutput = (Alarm1_Control_Struct.AlarmOutputEnum)indat[3];
                        Alarm1_Control.AlarmActivationTime = indat[4];
                        Alarm2_Control.Enable = (indat[5] == 1) ? true : false;
                        Alarm2_Control.ExceptionTrig = (Alarm2_Control_Struct.ExceptionTrigEnum)indat[6];
                        Alarm2_Control.ContactTrig = (Alarm2_Control_Struct.ContactTrigEnum)indat[7];
                        Alarm2_Control.AlarmOutput = (Alarm2_Control_Struct.AlarmOutputEnum)indat[8];
                        Alarm2_Control.AlarmActivationTime = indat[9];
                    }
                    break;
                case 0x31:
                    //--------------------Drawer Opening Time--------
                    {
                        Alarm1_Control.DrawerOpeningTime = indat[0];
                    }
                    break;
                case 0x40:
                    //--------------------Input Trigger---------------
                    {
                        Alarm1_Control.ContactType = (Alarm1_Control_Struct.ContactTypeEnum)indat[0];
                        Alarm2_Control.ContactType = (Alarm2_Control_Struct.ContactTypeEnum)indat[1];
                    }
                    break;
                case 0x12:
                    //--------------------Startup String-------------
                    TOVInfo.StartupString = str;
                    break;
                case 0x14:
                    //---------------------Device ID-----------------
                    TOVInfo.ID = (UInt16)(indat[0] * 256 + indat[1]);
                    break;
                case 0x50:
                    //----------------------COM1----------------
                    {
                        // For example, bytes 0x22 0x01 give baud 2 (bps9600), parity code 2
                        // (OddEven, 7 bits), XOnXOff flow control and no auto-baud.
                        baud = (byte)(indat[0] & 0x0f);
                        parity = (byte)((indat[0] & 0xf0) >> 4);
                        swf = (byte)(indat[1] & 0x0f);
                        autobaud = (byte)((indat[1] & 0xf0) >> 4);
                        POSCom1.Baud = (POSCom1_Struct.BaudEnum)baud;
                        POSCom1.SWFlowControl = (POSCom1_Struct.SWFlowControlEnum)swf;
                        // The auto-baud flag overrides whatever the baud nibble held.
                        if (autobaud == 1)
                        {
                            POSCom1.Baud = POSCom1_Struct.BaudEnum.bps9600_auto;
                        }
                        if (parity == 1)
                        {
                            POSCom1.Parity = POSCom1_Struct.ParityEnum.OddEven;
                            POSCom1.DataBits = POSCom1_Struct.DataBitsEnum.bit8;
                        }
                        else if (parity == 2)
                        {
                            POSCom1.Parity = POSCom1_Struct.ParityEnum.OddEven;
                            POSCom1.DataBits = POSCom1_Struct.DataBitsEnum.bit7;
                        }
                        else
                        {
                            POSCom1.Parity = POSCom1_Struct.ParityEnum.None;
                            POSCom1.DataBits = POSCom1_Struct.DataBitsEnum.bit8;
                        }
                        // There is no hardware-flow bit in this command, so every COM1 load resets
                        // it to None.
                        POSCom1.HWFlowControl = POSCom1_Struct.HWFlowControlEnum.None;
                    }
                    break;
                case 0x60:
                    //-------------------COM2-------------------------
                    {
                        baud = (byte)(indat[0] & 0x0f);
                        parity = (byte)((indat[0] & 0xf0) >> 4);
                        swf = (byte)(indat[1] & 0x0f);
                        ProgCom2.Baud = (ProgCom2_Struct.BaudEnum)baud;
                        ProgCom2.SWFlowControl = (ProgCom2_Struct.SWFlowControlEnum)swf;
                        // The parity nibble is cast directly: 1 gives OddEven, and any other
                        // nonzero value is kept as an unnamed enum value.
                        ProgCom2.Parity = (ProgCom2_Struct.ParityEnum)parity;
                    }
                    break;
                // Each threshold is the next BuzzerVolumeTable entry, so the incoming byte is
                // rounded down to a table value. For example, 0 gives index 0, 5 gives index 3,
                // and anything from 64 to 255 gives index 7.
                case 0x70:
                    //------------------------Volume----------------------
                    if (indat[0] < 1)
                    {
                        TOVInfo.BuzzerVolumeIndex = 0;
                    }
                    else if (indat[0] < 2)
                    {
                        TOVInfo.BuzzerVolumeIndex = 1;
                    }
                    else if (indat[0] < 4)
                    {
                        TOVInfo.BuzzerVolumeIndex = 2;
                    }
                    else if (indat[0] < 8)
                    {
                        TOVInfo.BuzzerVolumeIndex = 3;
                    }
                    else if (indat[0] < 16)
                    {
                        TOVInfo.BuzzerVolumeIndex = 4;
                    }
                    else if (indat[0] < 32)
                    {
                        TOVInfo.BuzzerVolumeIndex = 5;
                    }
                    else if (indat[0] < 64)
                    {
                        TOVInfo.BuzzerVolumeIndex = 6;
                    }
                    else
                    {
                        TOVInfo.BuzzerVolumeIndex = 7;
                    }
                    break;
                case 0x71:
                    //--------------------Forced Carriage Return-----------
                    PrintControl.ForceCarriageReturn = (indat[0] == 0x01);
                    break;
                case 0x72:
                    //--------------------Alt-Currency----------
                    PrintControl.AltCurrency = (PrintControlStruct.AltCurrencyEnum)indat[0];
                    break;
                case 0x73:
                    //--------------------Min Chars----------
                    PrintControl.MinChars = indat[0];
                    break;
                case 0x80:
                    //--------------------Printer Emulation-----------
                    PrintControl.COM1PortEmulation = (PrintControlStruct.COM1PortEmulationEnum)indat[0];
                    break;
                case 0x90:
                    //--------------------Memory Logging-----------------
                    {
                        Log.MemLogType = (LogStruct.MemLogTypeEnum)indat[0];
                        Log.PCLogType = (LogStruct.PCLogTypeEnum)indat[1];
                    }
                    break;
                default:
                    // An unknown command changes no state; LoadConfig counts it as an error.
                    return (false);
            }
            return (true);
        }

        /// <summary>
        /// Each handled CommandTable entry emits a "// n.Name" header, an "AA55 op len data" line
        /// followed by the fixed trailer commentstr, and a blank line. The result is in the format
        /// LoadConfig reads. With the constructor defaults, Display Offset becomes "AA55 02 02 15
        /// 3A" plus the trailer. The loader reads only len pairs, so the trailer is never parsed.
        /// </summary>
        public void generate_config_cmdlines()
        {
            String setcfgstr = "AA55 ";

            String commentstr = " FFXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX";
            config_sb.Clear();
            string str;
            int cmdcnt;
            // Counts exception entries as they are met. Slot n is written for the nth "Exception
            // String" entry in CommandTable, whatever its OpCode.
            byte stridx = 0;
            cmdcnt = 0;

            foreach (var i in CommandTable)
            {
                // Incremented before the switch and undone in the default case, so only emitted
                // commands are numbered and totalled.
                cmdcnt++;
                switch (i.OpStr)
                {
                    case ("Display Offset"):
                        //-------------------Display Offset having code 0x02------------
                        {
                            config_sb.Append("// " + cmdcnt + "." + i.OpStr + Environment.NewLine);
                            config_sb.Append(setcfgstr);
                            // The length byte comes from the table, not from the number of data
                            // bytes actually written.
                            str = string.Format("{0:X2} {1:X2} ", i.OpCode, i.Length);
                            config_sb.Append(str);

                            str = string.Format("{0:X2} {1:X2}", DisplayControl.xoff, DisplayControl.yoff);
                            config_sb.Append(str).Append(commentstr + Environment.NewLine + Environment.NewLine);
                        }
                        break;

                    case ("Display Attribute"):
                        //-------------------Display Attribute having code 0x03------------
                        {
                            config_sb.Append("// " + cmdcnt + "." + i.OpStr + "\r\n");
                            config_sb.Append(setcfgstr);
                            str = string.Format("{0:X2} {1:X2} ", i.OpCode, i.Length);
                            config_sb.Append(str);

                            str = string.Format("{0:X2} {1:X2} {2:X2} {3:X2}",
                                 DisplayControl.CharIntensity,
                                 DisplayControl.BackGroundIntensity,
                                 (DisplayControl.BackGroundEnable == true) ? 1 : 0,
                                 (Byte)DisplayControl.CharSize);
                            config_sb.Append(str).Append(commentstr + "\r\n\r\n");
                        }
                        break;
                    case ("Transparent Text"):
                        //-------------------Transparent Text having code 0x04------------
                        {
                            config_sb.Append("// " + cmdcnt + "." + i.OpStr + "\r\n");
                            config_sb.Append(setcfgstr);
                            str = string.Format("{0:X2} {1:X2} ", i.OpCode, i.Length);
                            config_sb.Append(str);

                            str = string.Format("{0:X2}", (DisplayControl.TransparentEnable == true) ? 1 : 0);
                            config_sb.Append(str).Append(commentstr + "\r\n\r\n");
                        }
                        break;
                    case ("Print Control"):
                        //-------------------Print Control having code 0x11------------
                        {
                            config_sb.Append("// " + cmdcnt + "." + i.OpStr + "\r\n");
                            config_sb.Append(setcfgstr);
                            str = string.Format("{0:X2} {1:X2} ", i.OpCode, i.Length);
                            config_sb.Append(str);

                            str = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2} {7:X2} {8:X2}",
                                PrintControl.NumLines,
                                PrintControl.NumChars,
                                PrintControl.ScrollTimer,
                                PrintControl.ClearTimer,
                                PrintControl.ExceptTimer,
                                (PrintControl.ScrollTimerEnable == true) ? 0 : 1,
                                (PrintControl.ClearTimerEnable == true) ? 0 : 1,
                                (PrintControl.ExceptTimerEnable == true) ? 0 : 1,
                                (Byte)PrintControl.Formatting);
                            config_sb.Append(str).Append(commentstr + "\r\n\r\n");
                        }
                        break;

                    case ("Device Startup String"):
                        //-------------------Device Startup String having code 0x12------------
                        {
                            config_sb.Append("// " + cmdcnt + "." + i.OpStr + "\r\n");
                            config_sb.Append(setcfgstr);
                            str = string.Format("{0:X2} {1:X2} ", i.OpCode, i.Length);
                            config_sb.Append(str);
                            // Written as quoted text only. The loader stops at the quote, so the
                            // 0x18 length is never filled with hex.
                            str = "\"" + TOVInfo.StartupString + "\"";
                            config_sb.Append(str).Append(commentstr + "\r\n\r\n");
                        }
                        break;

                    case ("Skip Chars"):
                        //-------------------Skip Characters------------
                        {
                            config_sb.Append("// " + cmdcnt + "." + i.OpStr + "\r\n");
                            config_sb.Append(setcfgstr);
                            str = string.Format("{0:X2} {1:X2} ", i.OpCode, i.Length);
                            config_sb.Append(str);
                            str = string.Format("{0:X2}", PrintControl.SkipChars);
                            config_sb.Append(str).Append(commentstr + "\r\n\r\n");
                        }
                        break;

                    case ("Device ID"):
                        //-------------------Device ID------------
                        {
                            config_sb.Append("// " + cmdcnt + "." + i.OpStr + "\r\n");
                            config_sb.Append(setcfgstr);
                            str = string.Format("{0:X2} {1:X2} ", i.OpCode, i.Length);
                            config_sb.Append(str);
                            // Written high byte first, matching the loader: an ID of 300 becomes
                            // "01 2C".
                            str = string.Format("{0:X2} {1:X2}", (Byte)(TOVInfo.ID >> 8), (Byte)TOVInfo.ID);
                            config_sb.Append(str).Append(commentstr + "\r\n\r\n");
                        }
                        break;

                    case ("Alarm 1 & 2"):
                        //-------------------Alarm 1 & 2------------
                        {
                            config_sb.Append("// " + cmdcnt + "." + i.OpStr + "\r\n");
                            config_sb.Append(setcfgstr);
                            str = string.Format("{0:X2} {1:X2} ", i.OpCode, i.Length);
                            config_sb.Append(str);
                            str = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2} {7:X2} {8:X2} {9:X2}",
                                 (Alarm1_Control.Enable == true) ? 1 : 0,
                                 (Byte)Alarm1_Control.ExceptionTrig,
                                 (Byte)Alarm1_Control.ContactTrig,
                                 (Byte)Alarm1_Control.AlarmOutput,
                                 Alarm1_Control.AlarmActivationTime,
                                 (Alarm2_Control.Enable == true) ? 1 : 0,
                                 (Byte)Alarm2_Control.ExceptionTrig,
                                 (Byte)Alarm2_Control.ContactTrig,
                                 (Byte)Alarm2_Control.AlarmOutput,
                                 Alarm2_Control.AlarmActivationTime);
                            config_sb.Append(str).Append(commentstr + "\r\n\r\n");
                        }
                        break;
                    case ("Drawer Time"):
                        //-------------------Drawer Opening Time------------
                        {
                            config_sb.Append("// " + cmdcnt + "." + i.OpStr + "\r\n");
                            config_sb.Append(setcfgstr);
                            str = string.Format("{0:X2} {1:X2} ", i.OpCode, i.Length);
                            config_sb.Append(str);
                            str = string.Format("{0:X2}", Alarm1_Control.DrawerOpeningTime);
                            config_sb.Append(str).Append(commentstr + "\r\n\r\n");
                        }
                        break;

                    case ("Input Trigger"):
                        //-------------------Trigger Input------------
                        {
                            config_sb.Append("// " + cmdcnt + "." + i.OpStr + "\r\n");
                            config_sb.Append(setcfgstr);
                            str = string.Format("{0:X2} {1:X2} ", i.OpCode, i.Length);
                            config_sb.Append(str);
                            str = string.Format("{0:X2} {1:X2}",
                                    (byte)Alarm1_Control.ContactType,
                                    (byte)Alarm2_Control.ContactType);
                            config_sb.Append(str).Append(commentstr + "\r\n\r\n");
                        }
                        break;

                    case ("COM1_ECR"):
                        //-------------------COM1_ECR-------------------
                        {
                            config_sb.Append("// " + cmdcnt + "." + i.OpStr + "\r\n");
                            config_sb.Append(setcfgstr);
                            str = string.Format("{0:X2} {1:X2} ", i.OpCode, i.Length);
                            config_sb.Append(str);
                            Byte Baud = 0, Param = 0;
                            // Auto-baud is written as baud ordinal 2 with 0x10 in the second byte,
                            // which the loader reads back as bps9600_auto.
                            if (POSCom1.Baud == POSCom1_Struct.BaudEnum.bps9600_auto)
                            {
                                Param = 0x10;
                                Baud = 0x2;
                            }
                            else
                            {
                                Baud = (Byte)POSCom1.Baud;
                            }
                            if (POSCom1.Parity == POSCom1_Struct.ParityEnum.OddEven)
                            {
                                if (POSCom1.DataBits == POSCom1_Struct.DataBitsEnum.bit7)
                                {
                                    // Parity goes in the high nibble of the first byte: 0x20 for 7
                                    // data bits and 0x10 for 8. For example, bps19200 (4) with
                                    // OddEven and 8 bits gives 0x14.
                                    Baud |= 0x20;
                                }
                                else
                                {
                                    Baud |= 0x10;
                                }
                            }

                            // Software flow sets the low nibble of the second byte. With auto-baud
                            // on, the result is 0x11.
                            if (POSCom1.SWFlowControl == POSCom1_Struct.SWFlowControlEnum.XOnXOff)
                            {
                                Param |= 0x1;
                            }
                            str = string.Format("{0:X2} {1:X2}", Baud, Param);
                            config_sb.Append(str).Append(commentstr + "\r\n\r\n");
                        }
                        break;

                    case ("COM2_PROG"):
                        //-------------------COM2_PROG-------------------
                        {
                            config_sb.Append("// " + cmdcnt + "." + i.OpStr + "\r\n");
                            config_sb.Append(setcfgstr);
                            str = string.Format("{0:X2} {1:X2} ", i.OpCode, i.Length);
                            config_sb.Append(str);
                            Byte Baud = 0, Param = 0;
                            Baud = (Byte)ProgCom2.Baud;
                            if (ProgCom2.Parity == ProgCom2_Struct.ParityEnum.OddEven)
                            {
                                // OddEven adds 0x10, which the loader's parity nibble reads back
                                // as 1.
                                Baud |= 0x10;
                            }
                            if (ProgCom2.SWFlowControl == ProgCom2_Struct.SWFlowControlEnum.XOnXOff)
                            {
                                Param |= 0x1;
                            }
                            str = string.Format("{0:X2} {1:X2}", Baud, Param);
                            config_sb.Append(str).Append(commentstr + "\r\n\r\n");
                        }
                        break;

                    case ("Buzzer Volume"):
                        //-------------------Buzzer Volume-------------
                        {
                            config_sb.Append("// " + cmdcnt + "." + i.OpStr + "\r\n");
                            config_sb.Append(setcfgstr);
                            str = string.Format("{0:X2} {1:X2} ", i.OpCode, i.Length);
                            config_sb.Append(str);
                            // Writes the table value, not the index: index 7 writes 0x40.
                            str = string.Format("{0:X2}", BuzzerVolumeTable[TOVInfo.BuzzerVolumeIndex]);
                            config_sb.Append(str).Append(commentstr + "\r\n\r\n");
                        }
                        break;

                    case ("Force Carriage Return"):
                        //-------------------Forced Carriage Return-----------
                        {
                            config_sb.Append("// " + i.OpStr + "\r\n");
                            config_sb.Append(setcfgstr);
                            str = string.Format("{0:X2} {1:X2} ", i.OpCode, i.Length);
                            config_sb.Append(str);
                            str = string.Format("{0:X2}", (PrintControl.ForceCarriageReturn == true) ? 0x01 : 0x00);
                            config_sb.Append(str).Append(commentstr + "\r\n\r\n");
                        }
                        break;

                    case ("Alt-Currency"):
                        //--------------------Alt-Currency----------
                        {
                            config_sb.Append("// " + cmdcnt + "." + i.OpStr + "\r\n");
                            config_sb.Append(setcfgstr);
                            str = string.Format("{0:X2} {1:X2} ", i.OpCode, i.Length);
                            config_sb.Append(str);
                            str = string.Format("{0:X2}", (byte)PrintControl.AltCurrency);
                            config_sb.Append(str).Append(commentstr + "\r\n\r\n");
                        }
                        break;

                    case ("Minimum Chars"):
                        //--------------------Min Chars----------
                        {
                            config_sb.Append("// " + cmdcnt + "." + i.OpStr + "\r\n");
                            config_sb.Append(setcfgstr);
                            str = string.Format("{0:X2} {1:X2} ", i.OpCode, i.Length);
                            config_sb.Append(str);
                            str = string.Format("{0:X2}", PrintControl.MinChars);
                            config_sb.Append(str).Append(commentstr + "\r\n\r\n");
                        }
                        break;

                    case ("Printer Emulation"):
                        //--------------------Printer Emulation-----------
                        {
                            config_sb.Append("// " + cmdcnt + "." + i.OpStr + "\r\n");
                            config_sb.Append(setcfgstr);
                            str = string.Format("{0:X2} {1:X2} ", i.OpCode, i.Length);
                            config_sb.Append(str);
                            str = string.Format("{0:X2}", (byte)PrintControl.COM1PortEmulation);
                            config_sb.Append(str).Append(commentstr + "\r\n\r\n");
                        }
                        break;

                    case ("Memory Logging & Com2 Printing"):
                        //-------------------Memory Logging ------------
                        {
                            config_sb.Append("// " + cmdcnt + "." + i.OpStr + "\r\n");
                            config_sb.Append(setcfgstr);
                            str = string.Format("{0:X2} {1:X2} ", i.OpCode, i.Length);
                            config_sb.Append(str);
                            str = string.Format("{0:X2} {1:X2}",
                                 (byte)Log.MemLogType,
                                 (byte)Log.PCLogType);
                            config_sb.Append(str).Append(commentstr + "\r\n\r\n");
                        }
                        break;

                    case ("Exception String1"):
                    case ("Exception String2"):
                    case ("Exception String3"):
                    case ("Exception String4"):
                    case ("Exception String5"):
                    case ("Exception String6"):
                    case ("Exception String7"):
                    case ("Exception String8"):
                    case ("Exception String9"):
                    case ("Exception String10"):
                    case ("Exception String11"):
                    case ("Exception String12"):
                    case ("Exception String13"):
                    case ("Exception String14"):
                    case ("Exception String15"):
                    case ("Exception String16"):
                        //-------------------Exceptions ------------
                        {
                            config_sb.Append("// " + cmdcnt + "." + i.OpStr + "\r\n");
                            config_sb.Append(setcfgstr);
                            str = string.Format("{0:X2} {1:X2} ", i.OpCode, i.Length);
                            config_sb.Append(str);
                            // An object array is passed so that string.Format receives seven
                            // separate arguments. The int and byte values all format with X2.
                            object[] tmpcfg = {(Exception[stridx].Enable == true) ? 1 : 0,
                                            (byte)Exception[stridx].StrMatch,
                                            (byte)Exception[stridx].ValueMatch,
                                            ExceptionValue[stridx][0],
                                            ExceptionValue[stridx][1],
                                            ExceptionValue[stridx][2],
                                            ExceptionValue[stridx][3]
                                 };
                            str = string.Format("{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2} ", tmpcfg);
                            // A null Str concatenates as empty, giving "".
                            str += "\"" + Exception[stridx].Str + "\"";
                            config_sb.Append(str).Append(commentstr + "\r\n\r\n");
                            // Moves to the next slot for the next exception entry in the table.
                            stridx++;
                        }
                        break;

                    default:
                        // Entries without a case, such as the time and upload commands, are left
                        // out of the numbering and the total.
                        cmdcnt--;
                        break;
                }
            }
            try {
			    // Overwrites the file at a path relative to the working directory. The total line
			    // is appended only after the writer opens. Any exception is swallowed, so the
			    // caller is never told whether the save happened, though config_sb still holds the
			    // text.
			    System.IO.StreamWriter cfgsavefile = new System.IO.StreamWriter(@".\datafiles\tmp_download_n_saveconfig.txt");
                config_sb.Append("Total Config Lines: " + cmdcnt);
                cfgsavefile.Write(config_sb);
                cfgsavefile.Dispose();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Reads each slot's four bytes as eight BCD digits with two decimals. For example, 0x12
        /// 0x34 0x56 0x78 gives 123456.78. Nibbles above 9 are not rejected: 0xA0 in the first byte
        /// adds 10 * 100000. Slot 7's bytes are replaced on every call, so its file values never
        /// survive a load, and a later generated file writes the replacement bytes instead.
        /// </summary>
        public void Convert_bcd6_to_float_value()
        {
            // special treatment for PLU
            ExceptionValue[7] = new Byte[] { 0x65, 0x43, 0x21, 0x12 };

            for (int i = 0; i < 16; i++)
            {
                // Digit weights run from 100000 down to 0.01, two digits per byte: the high nibble
                // holds the larger place.
                fExceptionValue[i] = (ExceptionValue[i][0] >> 4) * 100000 + (ExceptionValue[i][0] & 0x0f) * 10000;
                fExceptionValue[i] += (ExceptionValue[i][1] >> 4) * 1000 + (ExceptionValue[i][1] & 0x0f) * 100;
                fExceptionValue[i] += (ExceptionValue[i][2] >> 4) * 10 + (ExceptionValue[i][2] & 0x0f);
                // The fractional parts are computed in double arithmetic, so results such as 0.7 +
                // 0.08 may not be exact decimal values.
                fExceptionValue[i] += (ExceptionValue[i][3] >> 4) * 0.1 + (ExceptionValue[i][3] & 0x0f) * 0.01;
            }
        }
    }
}

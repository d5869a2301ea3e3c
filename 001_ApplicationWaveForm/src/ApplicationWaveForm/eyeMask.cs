/*
 * Loads eye masks and serves them by index; each mask has a standard, a minimum-margin and a
 * maximum-margin variant, and each variant is a top, middle and bottom polygon. The constructor
 * reads one mask from a text file under the application's startup folder, and ReadUserMask later
 * parses a chosen file and swaps it in for the last list entry. The file's first line picks the
 * parser. One format is a table of ten rows per polygon. Another is a polygon-region format whose
 * setup block can make the mask fixed and rescale Y. The third gives five parameters from which
 * the polygons are computed.
 */
using System;
using System.IO;
using System.Globalization;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace ApplicationWaveForm
{
    class eyeMask
    {
        /// <summary>
        /// One mask variant: three polygons plus the number of points each uses. The arrays start
        /// with ten slots, but the five-parameter reader replaces them with arrays of four or six.
        /// </summary>
        public class Mask
        {
            public int TopNumPoints;
            public int MiddleNumPoints;
            public int BottomNumPoints;
            public System.Drawing.PointF[] Top = new System.Drawing.PointF[10];
            public System.Drawing.PointF[] Middle = new System.Drawing.PointF[10];
            public System.Drawing.PointF[] Bottom = new System.Drawing.PointF[10];
        }

        /// <summary>
        /// One loaded mask: names, type and the three variants. The Mask objects exist from
        /// construction, so the readers fill them in place or replace their arrays.
        /// </summary>
        private class MaskInfo
        {
            public string ShortName;
            public string LongName;
            public MaskTypes MaskType;
            public Mask StandardMask = new Mask();
            public Mask MinMarginMask = new Mask();
            public Mask MaxMarginMask = new Mask();
        }

        /// <summary>
        /// Only the constructor and ReadUserMask change this list, and ReadUserMask removes one
        /// entry before adding one, so it holds a single mask.
        /// </summary>
        private List<MaskInfo> _eyeMasks;
        /// <summary>
        /// The number after '#' on the first line of a table-format file; the other two formats
        /// leave it unchanged.
        /// </summary>
        private int _MaskVersion;

        public enum MaskTypes
        {
            RelativeMask,
            FixedMask
        }

        /// <summary>
        /// Reads the built-in mask from ModuleAppDll\eyeMask.txt under the startup folder with the
        /// table parser; any I/O or parse error propagates out of the constructor.
        /// </summary>
        public eyeMask()
        {
            _eyeMasks = new List<MaskInfo>();

            StreamReader sr = new StreamReader(System.Windows.Forms.Application.StartupPath + @"\ModuleAppDll" +
                @"\eyeMask.txt");

            string Line = sr.ReadLine();
            // For a first line such as "Version #2", IndexOf finds '#' and "2" is parsed; with no
            // '#', IndexOf returns -1 and the whole line is parsed.
            _MaskVersion = Convert.ToInt32(Line.Substring(Line.IndexOf("#") + 1));

            MaskInfo mi;

            mi = ReadMaskBitMasterV1(sr);

            _eyeMasks.Add(mi);
        }

        /// <summary>
        /// Parses the table format: a header line with names and type, then the top, middle and
        /// bottom blocks in that order. Each block is a skipped heading line followed by exactly
        /// ten rows of six numbers: X and Y for the standard, minimum-margin and maximum-margin
        /// variants.
        /// </summary>
        private static MaskInfo ReadMaskBitMasterV1(StreamReader sr)
        {
            int CPos1;
            int CPos2;

            MaskInfo mi = new MaskInfo();

            string Line = sr.ReadLine();
            // For "<ABC ; Long Name> Relative": ';' is at 5, so ShortName is Substring(1, 3) =
            // "ABC". '>' is at 16, so LongName is Substring(7, 9) = "Long Name". The tail starts
            // two characters after '>', at "Relative".
            CPos1 = Line.IndexOf(';');
            mi.ShortName = Line.Substring(1, CPos1 - 1 - 1);
            CPos2 = Line.IndexOf('>');
            mi.LongName = Line.Substring(CPos1 + 2, CPos2 - CPos1 - 2);
            Line = Line.Substring(CPos2 + 2);

            // A tail containing RELATIVE in any letter case gives a relative mask; anything else,
            // including an empty tail, gives a fixed one.
            if (Line.ToUpper().Contains("RELATIVE"))
            {
                mi.MaskType = MaskTypes.RelativeMask;
            }
            else
            {
                mi.MaskType = MaskTypes.FixedMask;
            }

            // Skips the top block's heading line; the middle and bottom blocks are preceded by the
            // same skip.
            Line = sr.ReadLine();

            mi.StandardMask.TopNumPoints =
                mi.MinMarginMask.TopNumPoints =
                mi.MaxMarginMask.TopNumPoints = 0;

            for (int i = 0; i < 10; i++)
            {
                Line = sr.ReadLine();
                string[] Line2;

                // An empty separator array makes Split break on whitespace, and RemoveEmptyEntries
                // drops the empty pieces, so columns may be separated by any run of spaces or
                // tabs.
                Line2 = Line.Split(new char[0], StringSplitOptions.RemoveEmptyEntries);

                mi.StandardMask.Top[i].X = Convert.ToSingle(Line2[0], CultureInfo.InvariantCulture);
                mi.StandardMask.Top[i].Y = Convert.ToSingle(Line2[1], CultureInfo.InvariantCulture);
                // An X of -1 marks an unused row. The point is still stored at row i, but the
                // count tallies only rows whose X differs from -1; Y plays no part.
                if (mi.StandardMask.Top[i].X != -1)
                {
                    mi.StandardMask.TopNumPoints++;
                }

                mi.MinMarginMask.Top[i].X = Convert.ToSingle(Line2[2], CultureInfo.InvariantCulture);
                mi.MinMarginMask.Top[i].Y = Convert.ToSingle(Line2[3], CultureInfo.InvariantCulture);
                if (mi.MinMarginMask.Top[i].X != -1)
                {
                    mi.MinMarginMask.TopNumPoints++;
                }

                mi.MaxMarginMask.Top[i].X = Convert.ToSingle(Line2[4], CultureInfo.InvariantCulture);
                mi.MaxMarginMask.Top[i].Y = Convert.ToSingle(Line2[5], CultureInfo.InvariantCulture);
                if (mi.MaxMarginMask.Top[i].X != -1)
                {
                    mi.MaxMarginMask.TopNumPoints++;
                }
            }

            Line = sr.ReadLine();

            mi.StandardMask.MiddleNumPoints =
                mi.MinMarginMask.MiddleNumPoints =
                mi.MaxMarginMask.MiddleNumPoints = 0;

            for (int i = 0; i < 10; i++)
            {
                Line = sr.ReadLine();
                string[] Line2;

                Line2 = Line.Split(new char[0], StringSplitOptions.RemoveEmptyEntries);

                mi.StandardMask.Middle[i].X = Convert.ToSingle(Line2[0], CultureInfo.InvariantCulture);
                mi.StandardMask.Middle[i].Y = Convert.ToSingle(Line2[1], CultureInfo.InvariantCulture);
                if (mi.StandardMask.Middle[i].X != -1)
                {
                    mi.StandardMask.MiddleNumPoints++;
                }

                mi.MinMarginMask.Middle[i].X = Convert.ToSingle(Line2[2], CultureInfo.InvariantCulture);
                mi.MinMarginMask.Middle[i].Y = Convert.ToSingle(Line2[3], CultureInfo.InvariantCulture);
                if (mi.MinMarginMask.Middle[i].X != -1)
                {
                    mi.MinMarginMask.MiddleNumPoints++;
                }

                mi.MaxMarginMask.Middle[i].X = Convert.ToSingle(Line2[4], CultureInfo.InvariantCulture);
                mi.MaxMarginMask.Middle[i].Y = Convert.ToSingle(Line2[5], CultureInfo.InvariantCulture);
                if (mi.MaxMarginMask.Middle[i].X != -1)
                {
                    mi.MaxMarginMask.MiddleNumPoints++;
                }
            }

            Line = sr.ReadLine();

            mi.StandardMask.BottomNumPoints =
                mi.MinMarginMask.BottomNumPoints =
                mi.MaxMarginMask.BottomNumPoints = 0;

            // Bottom block, read last; the reader stops after its tenth row and ignores anything
            // that follows in the stream.
            for (int i = 0; i < 10; i++)
            {
                Line = sr.ReadLine();
                string[] Line2;

                Line2 = Line.Split(new char[0], StringSplitOptions.RemoveEmptyEntries);

                mi.StandardMask.Bottom[i].X = Convert.ToSingle(Line2[0], CultureInfo.InvariantCulture);
                mi.StandardMask.Bottom[i].Y = Convert.ToSingle(Line2[1], CultureInfo.InvariantCulture);
                if (mi.StandardMask.Bottom[i].X != -1)
                {
                    mi.StandardMask.BottomNumPoints++;
                }

                mi.MinMarginMask.Bottom[i].X = Convert.ToSingle(Line2[2], CultureInfo.InvariantCulture);
                mi.MinMarginMask.Bottom[i].Y = Convert.ToSingle(Line2[3], CultureInfo.InvariantCulture);
                if (mi.MinMarginMask.Bottom[i].X != -1)
                {
                    mi.MinMarginMask.BottomNumPoints++;
                }

                mi.MaxMarginMask.Bottom[i].X = Convert.ToSingle(Line2[4], CultureInfo.InvariantCulture);
                mi.MaxMarginMask.Bottom[i].Y = Convert.ToSingle(Line2[5], CultureInfo.InvariantCulture);
                if (mi.MaxMarginMask.Bottom[i].X != -1)
                {
                    mi.MaxMarginMask.BottomNumPoints++;
                }
            }

            return mi;
        }

        #region DCAVer1.0 Mask Members

        /// <summary>
        /// Collects key/value pairs from the lines between the first line containing SETUP and the
        /// next line containing END_SETUP, matched in any letter case. The stream is rewound both
        /// before and after, so the caller gets the reader back at the start of the file whatever
        /// position it passed in.
        /// </summary>
        static NameValueCollection ReadDCASetupRegion(StreamReader sr)
        {
            NameValueCollection setupCol = new NameValueCollection();
            string line;
            string[] lines;

            System.Text.RegularExpressions.Regex reg_WHITESPACE = new System.Text.RegularExpressions.Regex(@"\s+", System.Text.RegularExpressions.RegexOptions.Singleline);
            System.Text.RegularExpressions.Regex reg_NG_WHITESPACE_COMMENT = new System.Text.RegularExpressions.Regex(@"(^\s|\s$|[a-z]|(\s*/\*.*\*/\s*))", System.Text.RegularExpressions.RegexOptions.Singleline);

            // Setting Position alone would leave stale text in the reader's buffer, so
            // DiscardBufferedData must follow it.
            sr.BaseStream.Position = 0;
            sr.DiscardBufferedData();

            do
            {
                line = sr.ReadLine();
            } while ((!line.ToUpper().Contains("SETUP") && (sr.EndOfStream == false)));

            // If no line contains SETUP, or the SETUP line is the last one, the search ends at end
            // of stream and the collection comes back empty.
            if (sr.EndOfStream == false)
            {
                line = sr.ReadLine();
                // Neither the END_SETUP line nor a line read just as the stream ends is stored.
                while (!line.ToUpper().Contains("END_SETUP") && (sr.EndOfStream == false))
                {
                    line = reg_WHITESPACE.Replace(line, ' '.ToString());
                    line = reg_NG_WHITESPACE_COMMENT.Replace(line, "");

                    if (line.Length > 0)
                    {
                        lines = line.Split(' ');

                        // The first token is the key and the rest, rejoined with single spaces, is
                        // the value. A repeated key overwrites the earlier value, and a line
                        // holding only a key stores an empty string.
                        setupCol[lines[0]] = string.Join(' '.ToString(), lines, 1, lines.Length - 1);
                    }

                    line = sr.ReadLine();
                }
            }

            sr.BaseStream.Position = 0;
            sr.DiscardBufferedData();

            return setupCol;
        }

        /// <summary>
        /// Parses the first value stored under cmd with invariant culture. When the key is absent
        /// it returns false and leaves param untouched. When the value does not parse, TryParse
        /// sets param to 0 and false is returned.
        /// </summary>
        static bool GetDCASetupRegionFloat(NameValueCollection col, string cmd, ref float param)
        {
            bool nRet = false;

            string[] ret = col.GetValues(cmd);

            if (ret != null)
            {
                int i = 0;
                if (i < ret.Length)
                {
                    nRet = float.TryParse(ret[i], NumberStyles.Float, CultureInfo.InvariantCulture, out param);
                }
            }
            return nRet;
        }

        /// <summary>
        /// Bit 0x01 records a parsed Y1 and 0x02 a parsed Y2, and only 0x03 (both) makes the mask
        /// fixed. With only Y1 present the result is relative, and Y2Scale keeps the value the
        /// caller passed in.
        /// </summary>
        static MaskTypes GetDCAMaskTypes(NameValueCollection col, ref float Y1Scale, ref float Y2Scale)
        {
            MaskTypes uRet = MaskTypes.RelativeMask;
            uint uRecvChk = 0;

            if (GetDCASetupRegionFloat(col, ":MTES:SCAL:Y1", ref Y1Scale) == true)
            {
                uRecvChk |= 0x01;
            }
            if (GetDCASetupRegionFloat(col, ":MTES:SCAL:Y2", ref Y2Scale) == true)
            {
                uRecvChk |= 0x02;
            }

            if (0x03 == uRecvChk)
            {
                uRet = MaskTypes.FixedMask;
            }

            return (uRet);
        }

        /// <summary>
        /// Parses the polygon-region format. It scans forward for a line containing AMET and
        /// rejects the file unless that line mentions NRZEYE or ECMEAN. It then rewinds and takes
        /// the first quoted line as the long name. Next it reads the setup block to set the type
        /// and Y scale, and finally walks the file from the start collecting regions until a line
        /// containing END_SETUP.
        /// </summary>
        static MaskInfo ReadDCAMaskMSK(StreamReader sr)
        {
            MaskInfo MaskData = new MaskInfo();
            string Line;

            do
            {
                Line = sr.ReadLine();
            } while (!Line.Contains("AMET") && !sr.EndOfStream);

            // If no line contains AMET, the last line read is the one checked. The message box is
            // shown before the throw because ReadUserMask catches the exception and returns only
            // false.
            if (!Line.ToUpper().Contains("NRZEYE") && !Line.ToUpper().Contains("ECMEAN"))
            {
                AppMngWrapper.AmIfMessageBox((IntPtr)0, "Can not load this type of mask.", "Eye Mask Select", 0);
                Exception exc = new Exception("Mask format not supported.");
                throw (exc);
            }

            sr.BaseStream.Position = 0;
            sr.DiscardBufferedData();
            do
            {
                Line = sr.ReadLine();
            } while (!Line.Contains("\""));

            // Placeholder; ReadUserMask overwrites ShortName with the file name.
            MaskData.ShortName = "User Defined";
            MaskData.LongName = Line.Trim(new char[] { '"', '\t' });

            NameValueCollection setupCol = ReadDCASetupRegion(sr);

            float fRelY1BaseLine = float.NaN;
            float fRelY2BaseLine = float.NaN;

            // Both bounds start as NaN and are used only when both parsed, because only then is
            // the type fixed.
            MaskData.MaskType = GetDCAMaskTypes(setupCol, ref fRelY1BaseLine, ref fRelY2BaseLine);

            // ReadDCASetupRegion left the reader at position 0, so this loop scans the whole file
            // again. It ends only at a line containing END_SETUP, so every region must come before
            // that line.
            while (true)
            {
                Line = sr.ReadLine();
                if ((Line.ToUpper().Contains("POLYGON NUMBER")) ||
                    (Line.ToUpper().Contains("REGION NUMBER")) ||
                    (Line.ToUpper().Contains("END_SETUP")))
                {
                    if (Line.ToUpper().Contains("END_SETUP"))
                        break;

                    int RegionNumber = Convert.ToInt32(Line.Substring(Line.IndexOf("*/") + 2));
                    if (RegionNumber >= 4)
                    {
                        Exception exc = new Exception(string.Format("Region Numbur value is not supported.{0}", RegionNumber));
                        throw (exc);
                    }

                    // region name
                    Line = sr.ReadLine();
                    // The name, trimmed and upper-cased, picks the variant: STD, MARGIN_MAX or
                    // MARGIN_MIN; regions with other names are read and dropped.
                    string RegionName = Line.Substring(Line.IndexOf("*/") + 2).Trim().ToUpper();

                    Line = sr.ReadLine();
                    int iPointNum = Convert.ToInt32(Line.Substring(Line.IndexOf("*/") + 2));

                    System.Drawing.PointF[] pDataTmp = new System.Drawing.PointF[iPointNum];

                    for (int counter = 0; counter < iPointNum; counter++)
                    {
                        Line = sr.ReadLine();
                        if (Line.Contains("/*"))
                            Line = Line.Substring(Line.IndexOf("*/") + 2);
                        string Point = Line.Substring(0, Line.IndexOf(','));
                        if (Point.ToUpper().Contains("MIN"))
                        {
                            pDataTmp[counter].X = -99.0f;
                        }
                        else if (Point.ToUpper().Contains("MAX"))
                        {
                            pDataTmp[counter].X = 99.0f;
                        }
                        else
                        {
                            pDataTmp[counter].X = Convert.ToSingle(Point, CultureInfo.InvariantCulture);
                        }
                        Point = Line.Substring(Line.IndexOf(',') + 1);
                        if (Point.ToUpper().Contains("MIN"))
                        {
                            pDataTmp[counter].Y = -99.0f;
                        }
                        else if (Point.ToUpper().Contains("MAX"))
                        {
                            pDataTmp[counter].Y = 99.0f;
                        }
                        else
                        {
                            if (Point.EndsWith(","))
                            {
                                Point = Point.TrimEnd(new char[] { ',' });
                            }
                            pDataTmp[counter].Y = Convert.ToSingle(Point, CultureInfo.InvariantCulture);
                        }
                    }

                    switch (MaskData.MaskType)
                    {
                        // A fixed mask maps Y = 0 to Y1 and Y = 1 to Y2, then multiplies by 1000.
                        // For Y1 = 0.1, Y2 = 0.5 and Y = 0.5: (0.4 × 0.5 + 0.1) × 1000 = 300. MIN
                        // and MAX markers are scaled the same way.
                        case MaskTypes.FixedMask:
                            for (int ii = 0; ii < iPointNum; ii++)
                            {
                                pDataTmp[ii].Y = ((fRelY2BaseLine - fRelY1BaseLine) * pDataTmp[ii].Y) + fRelY1BaseLine;
                                pDataTmp[ii].Y *= 1000.0f;
                            }
                            break;
                        default:
                            break;
                    }

                    // CopyTo writes into the existing ten-slot arrays from index 0. A region with
                    // more than ten points throws, and a shorter one leaves the later slots as
                    // they were, so the count field says how many points to read.
                    switch (RegionName)
                    {
                        case "STD":
                            switch (RegionNumber)
                            {
                                case 1:
                                    MaskData.StandardMask.MiddleNumPoints = iPointNum;
                                    pDataTmp.CopyTo(MaskData.StandardMask.Middle, 0);
                                    break;
                                case 2:
                                    MaskData.StandardMask.TopNumPoints = iPointNum;
                                    pDataTmp.CopyTo(MaskData.StandardMask.Top, 0);
                                    break;
                                case 3:
                                    MaskData.StandardMask.BottomNumPoints = iPointNum;
                                    pDataTmp.CopyTo(MaskData.StandardMask.Bottom, 0);
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case "MARGIN_MAX":
                            switch (RegionNumber)
                            {
                                case 1:
                                    MaskData.MaxMarginMask.MiddleNumPoints = iPointNum;
                                    pDataTmp.CopyTo(MaskData.MaxMarginMask.Middle, 0);
                                    break;
                                case 2:
                                    MaskData.MaxMarginMask.TopNumPoints = iPointNum;
                                    pDataTmp.CopyTo(MaskData.MaxMarginMask.Top, 0);
                                    break;
                                case 3:
                                    MaskData.MaxMarginMask.BottomNumPoints = iPointNum;
                                    pDataTmp.CopyTo(MaskData.MaxMarginMask.Bottom, 0);
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case "MARGIN_MIN":
                            switch (RegionNumber)
                            {
                                case 1:
                                    MaskData.MinMarginMask.MiddleNumPoints = iPointNum;
                                    pDataTmp.CopyTo(MaskData.MinMarginMask.Middle, 0);
                                    break;
                                case 2:
                                    MaskData.MinMarginMask.TopNumPoints = iPointNum;
                                    pDataTmp.CopyTo(MaskData.MinMarginMask.Top, 0);
                                    break;
                                case 3:
                                    MaskData.MinMarginMask.BottomNumPoints = iPointNum;
                                    pDataTmp.CopyTo(MaskData.MinMarginMask.Bottom, 0);
                                    break;
                                default:
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            return MaskData;
        }

        /// <summary>
        /// Parses the five-parameter format. It runs the same AMET check, accepting only NRZEYE,
        /// then takes the first quoted line as the long name, skips one line, and reads five "XX
        /// value" lines. It computes all polygons from these values, with top and bottom spanning X
        /// 0 to 1. MaskType is never set, so it stays RelativeMask, the enum's default.
        /// </summary>
        static MaskInfo ReadDCAMaskPCM(StreamReader sr)
        {
            MaskInfo MaskData = new MaskInfo();
            string Line;

            do
            {
                Line = sr.ReadLine();
            } while (!Line.Contains("AMET") && !sr.EndOfStream);

            if (!Line.ToUpper().Contains("NRZEYE"))
            {
                AppMngWrapper.AmIfMessageBox((IntPtr)0, "Can not load this type of mask.", "Eye Mask Select", 0);
                Exception exc = new Exception("Mask format not supported.");
                throw (exc);
            }

            sr.BaseStream.Position = 0;
            sr.DiscardBufferedData();
            do
            {
                Line = sr.ReadLine();
            } while (!Line.Contains("\""));

            MaskData.ShortName = "User Defined";
            // Unlike the region format, only quotes are trimmed, so tabs around the name stay.
            MaskData.LongName = Line.Trim(new char[] { '"' });

            Line = sr.ReadLine();

            float fJitter = 0.0f;   // Timing Jitter
            float fSlandL = 0.0f;   // Sloping Level
            float fOblLenL = 0.0f;  // Sloping Length
            float fZeroSLevel = 0.0f;   // Height from baseline
            float fEyeH = 0.0f;         // Height

            // Exactly five lines are read. Each uses its first two characters as a code and the
            // text from index 3 on as the value, so "EH 0.4" sets the height to 0.4. Unknown codes
            // are ignored, missing ones stay 0, and a line shorter than two characters throws.
            for (int ii = 0; ii < 5; ii++)
            {
                Line = sr.ReadLine();

                switch (Line.Substring(0, 2))
                {
                    case "JT":
                        fJitter = Convert.ToSingle(Line.Substring(3), CultureInfo.InvariantCulture);
                        break;
                    case "SL":
                        fSlandL = Convert.ToSingle(Line.Substring(3), CultureInfo.InvariantCulture);
                        break;
                    case "OL":
                        fOblLenL = Convert.ToSingle(Line.Substring(3), CultureInfo.InvariantCulture);
                        break;
                    case "Z0":
                        fZeroSLevel = Convert.ToSingle(Line.Substring(3), CultureInfo.InvariantCulture);
                        break;
                    case "EH":
                        fEyeH = Convert.ToSingle(Line.Substring(3), CultureInfo.InvariantCulture);
                        break;
                    default:
                        break;
                }
            }
            System.Drawing.PointF[] fDrawPointTmp;

            // The top polygon is a band from Y = 1 + OL up to 99 across X 0 to 1. One array object
            // is given to all three variants, so a change made through one variant shows in the
            // others; the bottom and middle arrays are shared the same way.
            MaskData.MinMarginMask.TopNumPoints = MaskData.MaxMarginMask.TopNumPoints = MaskData.StandardMask.TopNumPoints = 4;

            // These locals refer to the same Mask objects, so assigning Top through them sets the
            // masks' own fields.
            Mask MaskItem1 = MaskData.MinMarginMask;
            Mask MaskItem2 = MaskData.MaxMarginMask;
            Mask MaskItem3 = MaskData.StandardMask;

            System.Drawing.PointF[] fPointF1;
            fPointF1 = new System.Drawing.PointF[4];
            fPointF1[0] = new System.Drawing.PointF(0, 99.0f);
            fPointF1[1] = new System.Drawing.PointF(0, 1 + fOblLenL);
            fPointF1[2] = new System.Drawing.PointF(1, 1 + fOblLenL);
            fPointF1[3] = new System.Drawing.PointF(1, 99.0f);
            MaskItem3.Top = fPointF1;
            MaskItem1.Top = MaskItem2.Top = fPointF1;

            // The bottom polygon runs from -99 up to Y = -Z0 across X 0 to 1; Z0 = 0.2 puts its
            // upper edge at -0.2.
            MaskData.MinMarginMask.BottomNumPoints = MaskData.MaxMarginMask.BottomNumPoints = MaskData.StandardMask.BottomNumPoints = 4;
            MaskItem1 = MaskData.MinMarginMask;
            MaskItem2 = MaskData.MaxMarginMask;
            MaskItem3 = MaskData.StandardMask;

            fPointF1 = new System.Drawing.PointF[4];
            fPointF1[0] = new System.Drawing.PointF(0, -99.0f);
            fPointF1[1] = new System.Drawing.PointF(0, -fZeroSLevel);
            fPointF1[2] = new System.Drawing.PointF(1, -fZeroSLevel);
            fPointF1[3] = new System.Drawing.PointF(1, -99.0f);
            MaskItem3.Bottom = fPointF1;
            MaskItem1.Bottom = MaskItem2.Bottom = fPointF1;

            // A hexagon centred on Y = 0.5 with height EH. For JT = 0.1, SL = 0.2 and EH = 0.4 the
            // points are (0.1,0.5), (0.3,0.3), (0.7,0.3), (0.9,0.5), (0.7,0.7) and (0.3,0.7).
            MaskData.MinMarginMask.MiddleNumPoints = MaskData.MaxMarginMask.MiddleNumPoints = MaskData.StandardMask.MiddleNumPoints = 6;
            fDrawPointTmp = new System.Drawing.PointF[6];
            fDrawPointTmp[0] = new System.Drawing.PointF(fJitter, 0.5f);
            fDrawPointTmp[1] = new System.Drawing.PointF(fJitter + fSlandL, 0.5f - fEyeH / 2);
            fDrawPointTmp[2] = new System.Drawing.PointF(1 - fJitter - fSlandL, 0.5f - fEyeH / 2);
            fDrawPointTmp[3] = new System.Drawing.PointF(1 - fJitter, 0.5f);
            fDrawPointTmp[4] = new System.Drawing.PointF(1 - fJitter - fSlandL, 0.5f + fEyeH / 2);
            fDrawPointTmp[5] = new System.Drawing.PointF(fJitter + fSlandL, 0.5f + fEyeH / 2);
            MaskData.MinMarginMask.Middle = MaskData.MaxMarginMask.Middle = MaskData.StandardMask.Middle = fDrawPointTmp;

            return MaskData;

        }

        #endregion

        /// <summary>
        /// Parses the given file and replaces the last list entry with the result. On any exception
        /// it returns false, and the list is unchanged because removal and addition happen only
        /// after parsing succeeds.
        /// </summary>
        public bool ReadUserMask(string FileLocation)
        {
            try
            {
                using (StreamReader sr = new StreamReader(FileLocation))
                {
                    string Line = sr.ReadLine();
                    MaskInfo MaskData;

                    // A first line containing MASK_FILE_861XX and PAR goes to the five-parameter
                    // reader, and MASK_FILE_861XX alone goes to the region reader. Anything else
                    // is read as the table format with a '#'-prefixed version. The first line is
                    // already consumed when the chosen reader starts.
                    if (Line.Contains("MASK_FILE_861XX"))
                    {
                        if (Line.Contains("PAR"))
                        {
                            MaskData = ReadDCAMaskPCM(sr);
                        }
                        else
                        {
                            MaskData = ReadDCAMaskMSK(sr);
                        }
                    }
                    else
                    {
                        // The version is stored before the table is parsed, so it keeps the new
                        // value even if parsing then fails and false is returned.
                        _MaskVersion = Convert.ToInt32(Line.Substring(Line.IndexOf("#") + 1));
                        MaskData = ReadMaskBitMasterV1(sr);
                    }
                    // The short name is the text after the last backslash, so dir\a.msk gives
                    // a.msk; a path without backslashes is kept whole.
                    MaskData.ShortName = FileLocation.Substring(FileLocation.LastIndexOf('\\') + 1);
                    _eyeMasks.RemoveAt(_eyeMasks.Count - 1);
                    _eyeMasks.Add(MaskData);
                }
            }
            catch
            {
                return (false);
            }
            return (true);
        }
        

        public int MaskVersion
        {
            get
            {
                return _MaskVersion;
            }
        }

        public int NumMasks
        {
            get
            {
                return _eyeMasks.Count;
            }
        }

        /// <summary>
        /// An index past the end is clamped to the last mask, so 5 with one mask reads index 0. A
        /// negative index is passed to the list unchanged and throws. The five accessors below
        /// follow the same rule.
        /// </summary>
        public string ShortName(int Index)
        {
            if (Index > _eyeMasks.Count - 1)
                Index = _eyeMasks.Count - 1;

            return _eyeMasks[Index].ShortName;
        }

        public string LongName(int Index)
        {
            if (Index > _eyeMasks.Count - 1)
                Index = _eyeMasks.Count - 1;

            return _eyeMasks[Index].LongName;
        }

        public MaskTypes MaskType(int Index)
        {
            if (Index > _eyeMasks.Count - 1)
                Index = _eyeMasks.Count - 1;

            return _eyeMasks[Index].MaskType;
        }

        /// <summary>
        /// Returns the stored Mask object itself, so changes the caller makes to it are seen by
        /// later calls.
        /// </summary>
        public Mask StandardMask(int Index)
        {
            if (Index > _eyeMasks.Count - 1)
                Index = _eyeMasks.Count - 1;
            return _eyeMasks[Index].StandardMask;
        }

        public Mask MinMarginMask(int Index)
        {
            if (Index > _eyeMasks.Count - 1)
                Index = _eyeMasks.Count - 1;
            return _eyeMasks[Index].MinMarginMask;
        }

        public Mask MaxMarginMask(int Index)
        {
            if (Index > _eyeMasks.Count - 1)
                Index = _eyeMasks.Count - 1;
            return _eyeMasks[Index].MaxMarginMask;
        }


    }
}

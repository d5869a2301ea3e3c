/*
 * EyeMask loads eye-mask polygons from text files and hands them out by index. The constructor
 * reads a default file, takes the mask version from its first line and parses the rest with
 * ReadMaskBitMasterV1. ReadUserMask picks a parser from the first line of a user file
 * (ReadDCAMaskPCM, ReadDCAMaskMSK or ReadMaskBitMasterV1), then puts the result in the last list
 * slot. Each MaskInfo carries three MaskPoints sets (standard, minimum margin and maximum margin),
 * each holding one polygon per eye position and overshoot position. The index accessors at the end
 * read fields of the stored MaskInfo and clamp indexes that are too large.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Collections.Specialized;

using static ApplicationWaveForm.AppMngWrapper;

namespace ApplicationWaveForm
{
    /// <summary>
    /// Class for storing mask information.
    /// MASK_FILE_861XX
    /// </summary>
    class EyeMask
    {
        /// <summary>
        /// Holds one polygon per eye position and one per overshoot position, in two jagged arrays
        /// sized from Scope's position arrays; the indexers cast the enum to int, so any enum value
        /// at or above the array length throws.
        /// </summary>
        public class MaskPoints
        {
            readonly PointF[][] EyePoints;
            readonly PointF[][] OverShootPoints;

            public MaskPoints()
            {
                EyePoints = new PointF[Scope.PAM4EyePositionArray.Length][];
                OverShootPoints = new PointF[Scope.OverShootPositionArray.Length][];

                // One zero-length array fills every slot, so an unset position yields no points
                // instead of null; setters only replace slots, and a zero-length array has nothing
                // to write into, so sharing it is harmless.
                PointF[] points = new PointF[0];

                foreach (Scope.PAM4EyePosition i in Scope.PAM4EyePositionArray)
                {
                    this[i] = points;
                }
                foreach (Scope.OverShootPosition i in Scope.OverShootPositionArray)
                {
                    this[i] = points;
                }
            }
            #region PropertyAccessors
            /// <summary>
            /// Indexed by eye position, so the same MaskPoints object can be read with either enum
            /// type.
            /// </summary>
            public PointF[] this[Scope.PAM4EyePosition eyePosition]
            {
                get { return EyePoints[(int)eyePosition]; }
                set { EyePoints[(int)eyePosition] = value; }
            }
            public PointF[] this[Scope.OverShootPosition overShootPosition]
            {
                get { return OverShootPoints[(int)overShootPosition]; }
                set { OverShootPoints[(int)overShootPosition] = value; }
            }
            #endregion
        }
        /// <summary>
        /// The numeric values are explicit, so casts to and from int stay stable.
        /// </summary>
        public enum MaskTypes { RelativeMask = 0, FixedMask = 1 };

        /// <summary>
        /// One loaded mask; each new instance starts with all three point sets empty, so positions
        /// a parser never assigns stay empty.
        /// </summary>
        class MaskInfo
        {
            public string ShortName;
            public string LongName;
            public MaskTypes MaskType;
            public MaskPoints StandardMask = new MaskPoints();
            public MaskPoints MinMarginMask = new MaskPoints();
            public MaskPoints MaxMarginMask = new MaskPoints();
        }

        /// <summary>
        /// The constructor adds one entry and ReadUserMask removes one before adding one, so the
        /// count stays at one with the code here.
        /// </summary>
        List<MaskInfo> _eyeMasks;
        /// <summary>
        /// Set from the "#" line of the default file and of user files without the MASK_FILE_861XX
        /// marker; the other user formats leave it unchanged.
        /// </summary>
        int _MaskVersion = 0;

        //----------------------------------------------------------------------
        // Default constructor, it reads default mask
        public EyeMask()
        {
            _eyeMasks = new List<MaskInfo>();

            // The file is looked for under the startup folder first, and beside the assembly only
            // when that path does not exist.
            string path = System.Windows.Forms.Application.StartupPath + @"\ModuleAppDll\eyeMask.txt";
            if (!File.Exists(path)) path = Path.Combine(Path.GetDirectoryName(typeof(EyeMask).Assembly.Location), "eyeMask.txt");  // beside the plug-in (ModuleAppDll in the install)
            using (StreamReader sr = new StreamReader(path))
            {
                // The first line holds the version after '#', e.g. "#1" gives 1; with no '#',
                // IndexOf returns -1, so the whole line is parsed.
                string sLine = sr.ReadLine();
                // #x means mask version x, used mostly for compatibility
                _MaskVersion = Convert.ToInt32(sLine.Substring(sLine.IndexOf('#') + 1));
                // The reader is already past the version line, so the parser starts at the header
                // line.
                MaskInfo mi = ReadMaskBitMasterV1(sr);
                _eyeMasks.Add(mi);
            }
        }

        /// <summary>
        /// Function to parse eye mask file and return the values.
        /// </summary>
        /// <param name="sr"></param>
        /// <returns></returns>
        static MaskInfo ReadMaskBitMasterV1(StreamReader sr)
        {
            // Header example "xABCy; Long Name> Relative": ';' at 5 gives ShortName "ABC" (chars 1
            // to 3), '>' at 16 gives LongName "Long Name" (chars 7 to 15), and the text from index
            // 18 on is "Relative"; the first '>' must come after ';'.
            MaskInfo mi = new MaskInfo();
            string str = sr.ReadLine();
            int pos = str.IndexOf(';');

            // Enb Name
            mi.ShortName = str.Substring(1, pos - 1 - 1);

            // Long Name
            int pos2 = str.IndexOf('>');
            mi.LongName = str.Substring(pos + 2, pos2 - pos - 2);

            // Mask Type
            str = str.Substring(pos2 + 2);
            // Any trailing text holding RELATIVE in any case gives RelativeMask; every other text
            // gives FixedMask.
            if (str.ToUpper().Contains("RELATIVE"))
            {
                mi.MaskType = MaskTypes.RelativeMask;
            }
            else
            {
                mi.MaskType = MaskTypes.FixedMask;
            }
            // Skips the heading line of the first block without checking its content.
            str = sr.ReadLine();

            // standard outer eye mask
            PointF p = new PointF();
            // These lists are reused for all three blocks and cleared between them; ToArray copies
            // them out before each Clear.
            List<PointF> pts = new List<PointF>(10);
            List<PointF> ptsMin = new List<PointF>(10);
            List<PointF> ptsMax = new List<PointF>(10);
            // Each block is exactly ten lines of six numbers: X and Y for the standard, minimum
            // and maximum masks; a pair whose X is -1 is dropped, so a polygon can have fewer than
            // ten points, and a line with fewer than six fields throws.
            for (int i = 0; i < 10; i++)
            {
                // An empty separator array makes Split break on any whitespace, and
                // RemoveEmptyEntries drops the gaps left by repeated spaces or tabs.
                str = sr.ReadLine();
                // Read the next 6 exame parameter as string array
                string[] strSplit = str.Split(new char[0], StringSplitOptions.RemoveEmptyEntries);

                // for standard mask
                p.X = Convert.ToSingle(strSplit[0], CultureInfo.InvariantCulture);
                // Parsing uses the invariant culture, so a decimal point is read the same on any
                // system locale.
                p.Y = Convert.ToSingle(strSplit[1], CultureInfo.InvariantCulture);
                // PointF is a struct, so Add stores a copy and reusing p for the next pair does
                // not change points already added.
                if (p.X != -1)
                    pts.Add(p);

                // for min mask
                p.X = Convert.ToSingle(strSplit[2], CultureInfo.InvariantCulture);
                p.Y = Convert.ToSingle(strSplit[3], CultureInfo.InvariantCulture);
                if (p.X != -1)
                    ptsMin.Add(p);

                // for max mask
                p.X = Convert.ToSingle(strSplit[4], CultureInfo.InvariantCulture);
                p.Y = Convert.ToSingle(strSplit[5], CultureInfo.InvariantCulture);
                if (p.X != -1)
                    ptsMax.Add(p);
            }
            // The first block fills the Top overshoot position, the second block the Middle eye
            // position, and the third the Bottom overshoot position.
            mi.StandardMask[Scope.OverShootPosition.Top] = pts.ToArray();
            mi.MinMarginMask[Scope.OverShootPosition.Top] = ptsMin.ToArray();
            mi.MaxMarginMask[Scope.OverShootPosition.Top] = ptsMax.ToArray();

            // Inner eye mask
            str = sr.ReadLine();
            // Emptied so the second block does not add to the points of the first.
            pts.Clear();
            ptsMin.Clear();
            ptsMax.Clear();
            for (int i = 0; i < 10; i++)
            {
                str = sr.ReadLine();
                string[] strSplit = str.Split(new char[0], StringSplitOptions.RemoveEmptyEntries);

                p.X = Convert.ToSingle(strSplit[0], CultureInfo.InvariantCulture);
                p.Y = Convert.ToSingle(strSplit[1], CultureInfo.InvariantCulture);
                if (p.X != -1) pts.Add(p);

                p.X = Convert.ToSingle(strSplit[2], CultureInfo.InvariantCulture);
                p.Y = Convert.ToSingle(strSplit[3], CultureInfo.InvariantCulture);
                if (p.X != -1) ptsMin.Add(p);

                p.X = Convert.ToSingle(strSplit[4], CultureInfo.InvariantCulture);
                p.Y = Convert.ToSingle(strSplit[5], CultureInfo.InvariantCulture);
                if (p.X != -1) ptsMax.Add(p);
            }
            // The second block is the eye opening and is stored under the Middle eye position.
            mi.StandardMask[Scope.PAM4EyePosition.Middle] = pts.ToArray();
            mi.MinMarginMask[Scope.PAM4EyePosition.Middle] = ptsMin.ToArray();
            mi.MaxMarginMask[Scope.PAM4EyePosition.Middle] = ptsMax.ToArray();

            // overshoot mask
            str = sr.ReadLine();
            // Emptied so the third block starts with no points.
            pts.Clear();
            ptsMin.Clear();
            ptsMax.Clear();
            for (int i = 0; i < 10; i++)
            {
                str = sr.ReadLine();
                string[] strSplit = str.Split(new char[0], StringSplitOptions.RemoveEmptyEntries);

                p.X = Convert.ToSingle(strSplit[0], CultureInfo.InvariantCulture);
                p.Y = Convert.ToSingle(strSplit[1], CultureInfo.InvariantCulture);
                if (p.X != -1)
                    pts.Add(p);

                p.X = Convert.ToSingle(strSplit[2], CultureInfo.InvariantCulture);
                p.Y = Convert.ToSingle(strSplit[3], CultureInfo.InvariantCulture);
                if (p.X != -1)
                    ptsMin.Add(p);

                p.X = Convert.ToSingle(strSplit[4], CultureInfo.InvariantCulture);
                p.Y = Convert.ToSingle(strSplit[5], CultureInfo.InvariantCulture);
                if (p.X != -1)
                    ptsMax.Add(p);
            }
            // The third block fills the Bottom overshoot position.
            mi.StandardMask[Scope.OverShootPosition.Bottom] = pts.ToArray();
            mi.MinMarginMask[Scope.OverShootPosition.Bottom] = ptsMin.ToArray();
            mi.MaxMarginMask[Scope.OverShootPosition.Bottom] = ptsMax.ToArray();

            return mi;
        }

        /// <summary>
        /// Reads the masks settings from DCA
        /// </summary>
        /// <param name="sr"></param>
        /// <returns></returns>
        static NameValueCollection ReadDCASetupRegion(StreamReader sr)
        {
            NameValueCollection ret = new NameValueCollection();

            // Rewinds to the start so the search does not depend on where the caller left the
            // reader; DiscardBufferedData is needed because the reader buffers ahead of
            // BaseStream.
            sr.BaseStream.Position = 0;
            sr.DiscardBufferedData();
            string lineStr;
            Regex cmdRegex = new Regex(@"\s+", RegexOptions.Singleline);
            Regex rightCurr = new Regex(@"(^\s|\s$|[a-z]|(\s*/\*.*\*/\s*))", RegexOptions.Singleline);

            // Skip until the SETUP
            do
            {
                // The match ignores case and stops at end of stream as well as at a match.
                lineStr = sr.ReadLine();
            } while ((!lineStr.ToUpper().Contains("SETUP"))&&(!sr.EndOfStream));

            // Check whether end of file
            if (!sr.EndOfStream)
            {
                lineStr = sr.ReadLine(); // Reads the next one.
                while ((!lineStr.ToUpper().Contains("END_SETUP")) && (!sr.EndOfStream))
                {                    
                    // Process the exact setup entries
                    lineStr = cmdRegex.Replace(lineStr, ' '.ToString());
                    lineStr = rightCurr.Replace(lineStr, "");
                    if(lineStr.Length > 0)
                    {
                        string[] arr1 = lineStr.Split(' ');
                        ret[arr1[0]] = String.Join(' '.ToString(), arr1,1,arr1.Length - 1);
                    }
                    lineStr = sr.ReadLine();
                }
            }
            // Rewinds again so the caller reads the file from its first line after this returns.
            sr.BaseStream.Position = 0;
            sr.DiscardBufferedData();

            return ret;
        }

        /// <summary>
        /// Checks whether the command exists. If exists read the float value in the 
        /// </summary>
        /// <param name="col"></param>
        /// <param name="cmd"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        static bool GetDCASetupRegionFloat(NameValueCollection col, string cmd, ref float param)
        {
            // Uses only the first value stored for the key; it returns false when the key is
            // absent or its text does not parse as an invariant-culture float. On absence param
            // keeps its value, while a failed TryParse sets it to 0.
            bool ret = false;
            var values = col.GetValues(cmd);                                 
            if (values != null)
            {
                int ii = 0;
                if (ii < values.Length)
                    ret = float.TryParse(values[ii], NumberStyles.Float, CultureInfo.InvariantCulture, out param);
            }
            return ret;
        }

        /// <summary>
        /// Reads the DCA setup region. Decides only fixed if only the y1 and y2 scales are present.
        /// </summary>
        /// <param name="col"></param>
        /// <param name="Y1Scale"></param>
        /// <param name="Y2Scale"></param>
        /// <returns></returns>
        static MaskTypes GetDCAMaskTypes(NameValueCollection col, ref float Y1Scale, ref float Y2Scale)
        {
            // Only when both Y1 and Y2 scale values parse are the bits 1 and 2 both set (ctrl ==
            // 3) and the mask is FixedMask; with only Y1, ctrl is 1 and the result stays
            // RelativeMask.
            MaskTypes ret = MaskTypes.RelativeMask;

            uint ctrl = 0;
            // The keys carry no lowercase letters, which matches the lowercase stripping in
            // ReadDCASetupRegion.
            if (GetDCASetupRegionFloat(col, ":MTES:SCAL:Y1", ref Y1Scale))
            {
                ctrl |= 1;
            }
            if (GetDCASetupRegionFloat(col, ":MTES:SCAL:Y2", ref Y2Scale))
            {
                ctrl |= 2;
            }
            if (ctrl == 3)
            {
                ret = MaskTypes.FixedMask;
            }
            return ret;
        }

        /// <summary>
        /// Reads mask from the msk file format.
        /// </summary>
        /// <param name="sr"></param>
        /// <returns></returns>
        static MaskInfo ReadDCAMaskMSK(StreamReader sr)
        {
            // Checks the content line, takes the description from the first quoted line, gets the
            // mask type and Y scales from the setup region, then reads region blocks and files
            // each polygon by its criterion and region number.
            MaskInfo mi = new MaskInfo();

            string sLine;
            // Content Test - should be true.
            do
            {
                // Stops at the first line containing "AMET" (case-sensitive) or at the last line,
                // and that line is tested below.
                sLine = sr.ReadLine();
            } while((!sLine.Contains("AMET"))&&(!sr.EndOfStream));

            // assert there should only one enb selected.
            if ((!sLine.ToUpper().Contains("NRZEYE")) && (!sLine.ToUpper().Contains("ECMEAN")))
            {
                // A message box is shown before throwing; ReadUserMask catches the exception and
                // returns false.
                AppMngWrapper.AmIfMessageBox(System.IntPtr.Zero, "Can not load this type of mask.", 
                    "Eye Mask Select", 0);
                throw new System.Exception("Mask format not supported.");
            }
   
            // Skip until "maskname
            sr.BaseStream.Position = 0;
            sr.DiscardBufferedData();
            do
            {
                sLine = sr.ReadLine();
            } while (!sLine.Contains("\""));
            // Mask Description should have the first line.

            // File Name without the Path.
            mi.ShortName = "User Defined";                
            // Quotes and tabs are trimmed only from the ends; the placeholder ShortName is
            // replaced with the file name by ReadUserMask.
            mi.LongName = sLine.Trim(new char[] { '"', '\t' });;

            NameValueCollection setupRegionCol = ReadDCASetupRegion(sr);
            // The NaN starting values stay NaN if a key is missing, but they are only used when
            // both scales parsed (FixedMask).
            float Y1Scale = float.NaN;
            float Y2Scale = float.NaN;
            mi.MaskType = GetDCAMaskTypes(setupRegionCol, ref Y1Scale, ref Y2Scale);

            // ReadDCASetupRegion left the reader at the start, so this scan runs from the first
            // line and ends at the first line holding END_SETUP.
            while (true)
            {
                sLine = sr.ReadLine();
                if ((sLine.ToUpper().Contains("REGION NUMBER")) || (sLine.ToUpper().Contains("POLYGON NUMBER")) || (sLine.ToUpper().Contains("END_SETUP")))
                {
                    if (sLine.ToUpper().Contains("END_SETUP"))
                        break; //Polygon loop completed.

                    int regDef = Convert.ToInt32(sLine.Substring(sLine.IndexOf("*/") + 2));
                    if(regDef >= 4)
                    {
                        throw new System.Exception(string.Format("Region Numbur value is not supported.{0}", regDef));                     
                    }

                    sLine = sr.ReadLine();// Reads the region Max or Min or STD definition value.
                    string regCriteria = sLine.Substring(sLine.IndexOf("*/") + 2).Trim().ToUpper();

                    sLine = sr.ReadLine(); // Reads the number of data points present.
                    int noPts = Convert.ToInt32(sLine.Substring(sLine.IndexOf("*/") + 2));

                    // A new array per region, so polygons stored earlier are never overwritten in
                    // place.
                    PointF[] polyPts = new PointF[noPts];

                    for (int i = 0; i < noPts; i++)
                    {
                        sLine = sr.ReadLine();
                        if (sLine.Contains("/*"))
                         sLine = sLine.Substring(sLine.IndexOf("*/") + 2);

                        // X is the text before the first comma and Y the text after it; the word
                        // MIN gives -99 and MAX gives 99, so "0.3,MAX" yields (0.3, 99).
                        string Stt = sLine.Substring(0, sLine.IndexOf(','));
                        if (Stt.ToUpper().Contains("MIN"))
                        {
                            polyPts[i].X = -99;
                        }
                        else if (Stt.ToUpper().Contains("MAX"))
                        {
                            polyPts[i].X = 99;
                        }
                        else
                        {
                            polyPts[i].X = Convert.ToSingle(Stt, CultureInfo.InvariantCulture);
                        }

                        Stt = sLine.Substring(sLine.IndexOf(',') + 1);
                        if (Stt.ToUpper().Contains("MIN"))
                        {
                            polyPts[i].Y = -99;
                        }
                        else if (Stt.ToUpper().Contains("MAX"))
                        {
                            polyPts[i].Y = 99;
                        }
                        else
                        {
                        // A trailing comma after Y is removed so the number parses.
                        if(Stt.EndsWith(",")){
                            Stt = Stt.TrimEnd(',');}
                            polyPts[i].Y = Convert.ToSingle(Stt, CultureInfo.InvariantCulture);
                        }                       
                    }

                    if (mi.MaskType == MaskTypes.FixedMask)
                    {
                        for (int i = 0; i < noPts; i++)
                        {
                            // Fixed masks map Y from the 0 to 1 range onto the scale values and
                            // multiply by 1000: with Y1 = -0.2 and Y2 = 0.2, y = 0.75 gives 0.4 *
                            // 0.75 - 0.2 = 0.1, then 100.
                            polyPts[i].Y = ((Y2Scale - Y1Scale) * polyPts[i].Y) + Y1Scale;
                            polyPts[i].Y *= 1000.0f;
                        }
                    }

                    // Updates the appropriate Page.
                    switch (regCriteria)
                    {
                        // Region 1 goes to the Middle eye position, 2 to the Top overshoot and 3
                        // to the Bottom overshoot; other criteria are ignored.
                        case "STD":
                            switch (regDef)
                            {
                                case 1:
                                    mi.StandardMask[Scope.PAM4EyePosition.Middle] = polyPts;
                                    break;
                                case 2:
                                    mi.StandardMask[Scope.OverShootPosition.Top] = polyPts;
                                    break;
                                case 3:
                                    mi.StandardMask[Scope.OverShootPosition.Bottom] = polyPts;
                                    break;
                            }
                            break;

                        case "MARGIN_MAX":
                            switch (regDef)
                            {
                                case 1:
                                    mi.MaxMarginMask[Scope.PAM4EyePosition.Middle] = polyPts;
                                    break;
                                case 2:
                                    mi.MaxMarginMask[Scope.OverShootPosition.Top] = polyPts;
                                    break;
                                case 3:
                                    mi.MaxMarginMask[Scope.OverShootPosition.Bottom] = polyPts;
                                    break;
                            }
                            break;

                        case "MARGIN_MIN":
                            switch (regDef)
                            {
                                case 1:
                                    mi.MinMarginMask[Scope.PAM4EyePosition.Middle] = polyPts;
                                    break;
                                case 2:
                                    mi.MinMarginMask[Scope.OverShootPosition.Top] = polyPts;
                                    break;
                                case 3:
                                    mi.MinMarginMask[Scope.OverShootPosition.Bottom] = polyPts;
                                    break;
                            }
                            break;
                    }
                }
            }

            return mi;
        }

        /// <summary>
        /// Reads MasK File from the pcm format files/
        /// </summary>
        /// <param name="sr"></param>
        /// <returns></returns>
        static MaskInfo ReadDCAMaskPCM(StreamReader sr)
        {
            // Builds a mask from five parameters instead of listed points: a hexagonal eye plus
            // two overshoot rectangles, with the same polygons used for the standard and both
            // margin masks.
            MaskInfo mi = new MaskInfo();

            string sLine;
            // Content Test - should be true.
            do
            {
                sLine = sr.ReadLine();
            } while ((!sLine.Contains("AMET")) && (!sr.EndOfStream));

            // assert there should only one enb selected.
            if (!sLine.ToUpper().Contains("NRZEYE"))
            {
                // Unlike the MSK reader, only NRZEYE is accepted here.
                AppMngWrapper.AmIfMessageBox(System.IntPtr.Zero, "Can not load this type of mask.",
                    "Eye Mask Select", 0);
                throw new System.Exception("Mask format not supported.");
            }

            // Skip until "maskname
            sr.BaseStream.Position = 0;
            sr.DiscardBufferedData();
            do
            {
                sLine = sr.ReadLine();
            } while (!sLine.Contains("\""));
            // Mask Description should have the first line.

            // File Name without the Path.
            mi.ShortName = "User Defined";
            // Only quotes are trimmed here, not tabs.
            mi.LongName = sLine.Trim(new char[] { '"' });

            sLine = sr.ReadLine();  // Skips one line.

            // Reads Valid DC Parameters to draw the mask
            float jitter = 0;
            float slewing = 0;
            float amplitudeUncertainity = 0;
            float Z0 = 0;
            float isi = 0;
            // Exactly five lines are read: a two-character code, one separator, then the value
            // from index 3, e.g. "JT 0.1" sets jitter to 0.1. Unknown codes are ignored, a missing
            // code leaves its value at 0, and a line shorter than two characters throws.
            for (int i = 0; i < 5; i++)
            {
                sLine = sr.ReadLine();
                switch (sLine.Substring(0, 2))
                {
                    case "JT":
                        jitter = Convert.ToSingle(sLine.Substring(3), CultureInfo.InvariantCulture);
                        break;
                    case "SL":
                        slewing = Convert.ToSingle(sLine.Substring(3), CultureInfo.InvariantCulture);
                        break;
                    case "OL":
                        amplitudeUncertainity = Convert.ToSingle(sLine.Substring(3), CultureInfo.InvariantCulture);
                        break;
                    case "Z0":
                        Z0 = Convert.ToSingle(sLine.Substring(3), CultureInfo.InvariantCulture);
                        break;
                    case "EH":
                        isi = Convert.ToSingle(sLine.Substring(3), CultureInfo.InvariantCulture);
                        break;
                }
            }

            // Top runs from y = 1 + the OL value up to 99 across x 0 to 1 (OL = 0.1 gives a lower
            // edge at 1.1); the chained assignment puts one shared array in all three masks.
            mi.StandardMask[Scope.OverShootPosition.Top] = mi.MaxMarginMask[Scope.OverShootPosition.Top] = mi.MinMarginMask[Scope.OverShootPosition.Top] = new PointF[4] { new PointF(0, 99), new PointF(0, 1 + amplitudeUncertainity), new PointF(1, 1 + amplitudeUncertainity), new PointF(1, 99) };
            // Bottom runs from -99 up to minus the Z0 value, again one array shared by all three
            // masks.
            mi.StandardMask[Scope.OverShootPosition.Bottom] = mi.MaxMarginMask[Scope.OverShootPosition.Bottom] = mi.MinMarginMask[Scope.OverShootPosition.Bottom] = new PointF[4] { new PointF(0, -99), new PointF(0, -Z0), new PointF(1, -Z0), new PointF(1, -99) };

            // Draw Mask.
            PointF[] pts = new PointF[6];
            pts[0] = new PointF(jitter, 0.5f);

            pts[1] = new PointF(
                                    (jitter) + slewing,
                                    (0.5f - (isi / 2))
                                );

            pts[2] = new PointF((1.0f) - jitter - slewing,
                                    (0.5f - (isi / 2))
                                );
            pts[3] = new PointF((1.0f) - jitter,
                                    (0.5f)
                                );
            pts[4] = new PointF((1.0f) - jitter - slewing,
                                    (0.5f + (isi / 2))
                                );
            pts[5] = new PointF((jitter) + slewing,
                                    (0.5f + (isi / 2))
                                );

            // The three masks share this one array, so a change made through one of them shows in
            // the others.
            mi.StandardMask[Scope.PAM4EyePosition.Middle] = mi.MaxMarginMask[Scope.PAM4EyePosition.Middle] = mi.MinMarginMask[Scope.PAM4EyePosition.Middle] = pts;

            return mi;
        }

        /// <summary>
        /// Returns false on any exception, such as a missing file, a parse error or an unsupported
        /// format; the list changes only after parsing succeeds, so a failure keeps the current
        /// mask.
        /// </summary>
        public bool ReadUserMask(string FileLocation)
        {
            try
            {
                using (StreamReader sr = new StreamReader(FileLocation))
                {
                    string sLine = sr.ReadLine();
                    MaskInfo mi;
                    // Check whether it is a DCA Mask
                    if (sLine.Contains("MASK_FILE_861XX"))
                    {
                        if (sLine.Contains("PAR"))
                        {
                            mi = ReadDCAMaskPCM(sr);                            
                        }
                        else
                        {
                            mi = ReadDCAMaskMSK(sr);
                        }
                    }
                    else //BitMASTER Mask Files.
                    {
                        // The version is assigned before parsing, so it keeps the new value even
                        // if the parse then fails.
                        _MaskVersion = Convert.ToInt32(sLine.Substring(sLine.IndexOf('#') + 1));
                        mi = ReadMaskBitMasterV1(sr);
                    }                    
                    // The name is the text after the last backslash; with no backslash LastIndexOf
                    // gives -1 and the whole path is kept.
                    mi.ShortName = FileLocation.Substring(FileLocation.LastIndexOf('\\') + 1);

                    // Since all the files will be present in the same folder. Always will be the 
                    // last one.
                    _eyeMasks.RemoveAt(_eyeMasks.Count - 1);
                    // With the removal just above, the new mask takes the last slot and the count
                    // is unchanged.
                    _eyeMasks.Add(mi);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        // default access to mask version
        public int MaskVersion { get { return _MaskVersion; } }

        // Encapsulate eye masks.
        public int NumMasks { get { return _eyeMasks.Count; } }
        /// <summary>
        /// Indexes above the range clamp to the last mask (count 1, index 5 reads index 0);
        /// negative indexes are not clamped and throw.
        /// </summary>
        public string ShortName(int Index)
        {
            if (Index > _eyeMasks.Count - 1) Index = _eyeMasks.Count - 1;
            return _eyeMasks[Index].ShortName;
        }
        public string LongName(int Index)
        {
            if (Index > _eyeMasks.Count - 1) Index = _eyeMasks.Count - 1;
            return _eyeMasks[Index].LongName;
        }
        public MaskTypes MaskType(int Index)
        {
            if (Index > _eyeMasks.Count - 1) Index = _eyeMasks.Count - 1;
            return _eyeMasks[Index].MaskType;
        }
        /// <summary>
        /// Returns the stored MaskPoints object itself, so the caller's changes to its arrays
        /// change the loaded mask.
        /// </summary>
        public MaskPoints StandardMask(int Index)
        {
            if (Index > _eyeMasks.Count - 1) Index = _eyeMasks.Count - 1;
            return _eyeMasks[Index].StandardMask;
        }
        public MaskPoints MinMarginMask(int Index)
        {
            if (Index > _eyeMasks.Count - 1) Index = _eyeMasks.Count - 1;
            return _eyeMasks[Index].MinMarginMask;
        }
        public MaskPoints MaxMarginMask(int Index)
        {
            if (Index > _eyeMasks.Count - 1) Index = _eyeMasks.Count - 1;
            return _eyeMasks[Index].MaxMarginMask;
        }
    }
}

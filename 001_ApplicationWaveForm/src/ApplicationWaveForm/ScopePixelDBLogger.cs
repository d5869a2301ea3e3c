/*
 * Writes diagnostic snapshots of scope state through a single shared instance, and only when the
 * Log section of the system ini file sets OutputScopeDBLog to TRUE. Dumps go to a ScopeDB folder
 * under the log path as pixel-database images, caller-written text files, setting files and copies
 * of correction data, each named by a millisecond timestamp plus a tag taken from PixelDBType or
 * given by the caller. A separate sampling-progress log appends timestamped lines to a text file,
 * starting a new file every 10000 lines, only while SamplingTaskLogEnabled is true and until
 * Dispose. Every write runs under one lock and swallows exceptions raised while writing.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace ApplicationWaveForm
{
    public class ScopePixelDBLogger : IDisposable
    {
        /// <summary>
        /// ログ識別名
        /// </summary>
        public enum PixelDBType
        {
            /// <summary>
            /// スナップショット実行
            /// </summary>
            SnapShot,

            /// <summary>
            /// AutoScaleの奇偶検知が完了した時点
            /// </summary>
            DivideRatioDetect,

            /// <summary>
            /// AutoScaleの奇偶検知後、途中のEye描画
            /// </summary>
            AutoScaleEye,

            /// <summary>
            /// AutoScaleが正常完了した時点
            /// </summary>
            AutoScaleCompleted,

            /// <summary>
            /// MultiAutoScaleの奇偶検知後、途中のEye描画
            /// </summary>
            MultiAutoScaleEye,

            /// <summary>
            /// MultiAutoScaleが正常完了した時点
            /// </summary>
            MultiAutoScaleCompleted,

            /// <summary>
            /// Tap計算用の内部データ
            /// </summary>
            TapCalculateSample,

            /// <summary>
            /// [ＴＤＥＣＱ]プリイコライザ測定のScope設定の結果
            /// </summary>
            PreEqualizer_None,
            /// <summary>
            /// [ＴＤＥＣＱ]プリイコライザ測定が無事に完了した時点
            /// </summary>
            PreEqualizer_Pass,
            /// <summary>
            /// [ＴＤＥＣＱ]プリイコライザ測定が３：１蓄積データ判定の結果、無評価となった時点
            /// </summary>
            PreEqualizer_FailPAM4,
            /// <summary>
            /// [ＴＤＥＣＱ]プリイコライザ測定(Extendを加えたTap計算)が完了した時点
            /// </summary>
            PreEqualizer_AddExtend,
            /// <summary>
            /// [ＴＤＥＣＱ]プリイコライザ測定(Extendを加えないTap計算)が完了した時点
            /// </summary>
            PreEqualizer_NoAddExtend,
            /// <summary>
            /// [ＴＤＥＣＱ]Tap計算の物理振幅始-終が収束しなかった場合
            /// </summary>
            TDECQTapCalculate_FailOMA,
            /// <summary>
            /// [ＴＤＥＣＱ]Tap計算のSERが収束しなかった場合
            /// </summary>
            TDECQTapCalculate_FailInvalidSER,
            /// <summary>
            /// [ＴＤＥＣＱ]Tap計算のSERが収束した時点
            /// </summary>
            TDECQTapCalculate_PassSER,
            /// <summary>
            /// [ＴＤＥＣＱ]Tap計算が正常に終了した時点
            /// </summary>
            TDECQTapCalculate_Complete
        }

        /// <summary>
        /// 専用のインスタンス
        /// </summary>
        static ScopePixelDBLogger instance;

        /// <summary>
        /// 出力ディレクトリ
        /// </summary>
        public readonly string DumpDBDirectoryPath = ScopeData.LogPath + @"ScopeDB\";

        /// <summary>
        /// PixelDBのログ出力が指定されているかどうか
        /// </summary>
        public readonly bool IsPixelDBLogEnabled = false;

        /// <summary>
        /// ログ開始スレッド同期オブジェクト
        /// </summary>
        private object lockObject { get; set; }

        /// <summary>
        /// インスタンスの取得
        /// </summary>
        public static ScopePixelDBLogger Instance
        {
            get
            {
                // Created on first access; the constructor reads the ini setting, so
                // IsPixelDBLogEnabled stays fixed for the life of that instance.
                if (instance == null)
                {
                    instance = new ScopePixelDBLogger();
                }
                return instance;
            }
        }

        /// <summary>
        /// 固定部分を除いてファイル名を取得します
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        static string GetDumpFileName(PixelDBType type)
        {
            // Each listed type maps to a short code or to its own name; the default branch applies
            // only to values outside the enum.
            string fileName;
            switch (type)
            {
                case PixelDBType.SnapShot: fileName = "SS"; break;
                case PixelDBType.DivideRatioDetect: fileName = "ASD"; break;
                case PixelDBType.AutoScaleEye: fileName = "ASE"; break;
                case PixelDBType.AutoScaleCompleted: fileName = "ASC"; break;
                case PixelDBType.MultiAutoScaleEye: fileName = "MAE"; break;
                case PixelDBType.MultiAutoScaleCompleted: fileName = "MAC"; break;

                case PixelDBType.TapCalculateSample: fileName = "TapCalculateSample"; break;

                case PixelDBType.PreEqualizer_None: fileName = "PreEqualizer_None"; break;
                case PixelDBType.PreEqualizer_Pass: fileName = "PreEqualizer_Pass"; break;
                case PixelDBType.PreEqualizer_FailPAM4: fileName = "PreEqualizer_FailPAM4"; break;
                case PixelDBType.PreEqualizer_AddExtend: fileName = "PreEqualizer_AddExtend"; break;
                case PixelDBType.PreEqualizer_NoAddExtend: fileName = "PreEqualizer_NoAddExtend"; break;
                case PixelDBType.TDECQTapCalculate_FailOMA: fileName = "TDECQTapCalculate_FailOMA"; break;
                case PixelDBType.TDECQTapCalculate_FailInvalidSER: fileName = "TDECQTapCalculate_FailInvalidSER"; break;
                case PixelDBType.TDECQTapCalculate_PassSER: fileName = "TDECQTapCalculate_PassSER"; break;
                case PixelDBType.TDECQTapCalculate_Complete: fileName = "TDECQTapCalculate_Complete"; break;

                default: fileName = "Other"; break;
            }

            return GetDumpFileName(fileName);
        }

        /// <summary>
        /// 固定部分を除いてファイル名を取得します
        /// </summary>
        /// <param name="defineFileName"></param>
        /// <returns></returns>
        public static string GetDumpFileName(string defineFileName)
        {
            // The prefix is the local time to the millisecond in the pattern yyyyMMdd_HHmmss_fff,
            // then an underscore and the tag, so two dumps of one type within the same millisecond
            // get the same name.
            return DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + "_" + defineFileName;
        }

        /// <summary>
        /// 破棄処理済みかどうか
        /// </summary>
        private bool _Disposed { get; set; }

        /// <summary>
        /// サンプリング進捗のログ行の出力が指定されているかどうか
        /// </summary>
        public bool SamplingTaskLogEnabled { get; private set; }

        /// <summary>
        ///  出力クローズまでの残り出力回数
        /// </summary>
        private long SamplingTaskLogCount { get; set; }

        /// <summary>
        ///  サンプリング進行度合いを出力するためのストリーム
        /// </summary>
        private StreamWriter SamplingTaskLogger { get; set; }

        /// <summary>
        /// プライベートコンストラクタ
        /// </summary>
        private ScopePixelDBLogger()
        {
            this.lockObject = new object();
            {
                string path = ScopeData.SystemFilePath + "MP2100A.ini";
                StringBuilder buf = new StringBuilder(255);
                // Reads OutputScopeDBLog from the Log section into a 255-character buffer with
                // FALSE as default; only the exact uppercase text TRUE enables logging, so true or
                // True leave it off.
                Win32APIWrapper.GetPrivateProfileString("Log", "OutputScopeDBLog", "FALSE", buf, buf.Capacity, path);
                this.IsPixelDBLogEnabled = buf.ToString() == "TRUE";
            }
            this.SamplingTaskLogEnabled = false;
            try
            {
                // The folder is created only when logging is enabled; if creation fails the error
                // is ignored, and each later write then fails and is swallowed inside its own try
                // block.
                if (this.IsPixelDBLogEnabled && !Directory.Exists(this.DumpDBDirectoryPath))
                {
                    Directory.CreateDirectory(this.DumpDBDirectoryPath);
                }
            }
            catch
            {
                //出力できなくても良い
            }
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        public void Dispose()
        {
            // Dispose shuts down only the sampling log; the dump methods do not check _Disposed
            // and keep writing while IsPixelDBLogEnabled is true.
            if (!_Disposed)
            {
                // Both flags are set before taking the lock, so later DumpSamplingTaskLog calls
                // return at the enabled check, and one already waiting on the lock returns at its
                // _Disposed check rather than using the closed stream.
                _Disposed = true;
                this.SamplingTaskLogEnabled = false;

                lock (lockObject)
                {
                    try
                    {
                        if(this.SamplingTaskLogger != null)
                        {
                            // Closing the writer also writes out lines still held back since the
                            // last every-tenth-line flush.
                            this.SamplingTaskLogger.Dispose();
                            this.SamplingTaskLogger = null;
                        }
                    }
                    catch
                    {
                        //できなくても良い
                    }
                }
            }
        }

        /// <summary>
        /// サンプリングの経過をファイルへ出力する。
        /// </summary>
        /// <param name="text"></param>
        public void DumpSamplingTaskLog(string text)
        {
            //ログが無効になっていたらすぐにリターン
            if (!this.SamplingTaskLogEnabled)
            {
                // The enabled check sits outside the lock, so disabled logging takes no lock.
                return;
            }

            lock (lockObject)
            {
                if (_Disposed)
                {
                    return;
                }

                try
                {
                    //初回のみ処理
                    if (this.SamplingTaskLogCount == 0)
                    {
                        this.SamplingTaskLogCount = 10000;
                        if (this.SamplingTaskLogger != null)
                        {
                            this.SamplingTaskLogger.Dispose();
                            this.SamplingTaskLogger = null;
                        }
                    }

                    //ストリームが用意されていなかったら、用意する
                    if (this.SamplingTaskLogger == null)
                    {
                        string fileName = DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + "_SamplingTaskLog.txt";
                        // The sampling file goes to LogPath itself, not the ScopeDB folder, named
                        // by a millisecond timestamp plus _SamplingTaskLog.txt.
                        this.SamplingTaskLogger = new StreamWriter(ScopeData.LogPath + fileName);
                    }

                    //ログ行を出力する
                    string log = DateTime.Now.ToString("[yyyy/MM/dd HH:mm:ss.fff]") + text;

                    // Each line starts with the time in brackets, as [yyyy/MM/dd HH:mm:ss.fff],
                    // with the text appended directly after it.
                    this.SamplingTaskLogger.WriteLine(log);

                    this.SamplingTaskLogCount--;

                    // After the decrement the count reaches a multiple of ten on every tenth line
                    // (9990, 9980, ... 0), so up to nine lines may sit in the buffer until the
                    // next flush or Dispose.
                    if (this.SamplingTaskLogCount % 10 == 0)
                    {
                        this.SamplingTaskLogger.Flush();
                    }
                }
                catch
                {
                    //できなくてもかまわない
                }
            }
        }

        /// <summary>
        /// PixelDBの内容をビットマップ化して出力ディレクトリに保存する
        /// </summary>
        /// <param name="logType"></param>
        /// <param name="channel"></param>
        /// <param name="PixelDBBuffer"></param>
        public void DumpPixelDBtoBitmap(PixelDBType logType, Scope.Channel channel, int[,] PixelDBBuffer)
        {
            // Every dump method returns at once when the ini setting is off, before building a
            // path or taking the lock.
            if (!this.IsPixelDBLogEnabled)
            {
                return;
            }

            // The name becomes timestamp, tag, then _Ch and the channel name, and the timestamp is
            // taken before waiting for the lock.
            string outputFilePath = this.DumpDBDirectoryPath + GetDumpFileName(logType);
            outputFilePath += "_Ch" + channel.ToString();
            outputFilePath += ".bmp";

            lock (lockObject)
            {
                try
                {
                    // The first array dimension becomes the bitmap width and the second its
                    // height; a zero dimension makes the Bitmap constructor throw, which the catch
                    // absorbs.
                    int pixelX = PixelDBBuffer.GetLength(0);
                    int pixelY = PixelDBBuffer.GetLength(1);

                    Bitmap dbBitmap = new Bitmap(pixelX, pixelY, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                    ScopeChannelModel.WriteDBToBitmap(dbBitmap, PixelDBBuffer, WaveFormColorCalculater.GetColorGrade);

                    dbBitmap.Save(outputFilePath, ImageFormat.Png);
                }
                catch
                {
                    //できなくてもかまわない
                }
            }
        }

        /// <summary>
        /// 状態を引数のPixelDBTypeの引数に従ったファイルへ出力する
        /// </summary>
        public void DumpPixelDBLog(PixelDBType logType, Action<StreamWriter, string> action)
        {
            if (!this.IsPixelDBLogEnabled)
            {
                return;
            }

            // Writes timestamp_tag.txt; the callback runs under the lock, so a slow callback also
            // delays other dumps and sampling log lines.
            string outputFilePath = this.DumpDBDirectoryPath + GetDumpFileName(logType);
            outputFilePath += ".txt";

            lock (lockObject)
            {
                try
                {
                    using (StreamWriter sw = new StreamWriter(outputFilePath))
                    {
                        // The callback gets the open writer and a one-space string; using closes
                        // the file even when the callback throws, and that exception is then
                        // swallowed.
                        action(sw, " ");
                    }
                }
                catch
                {
                    //できなくてもかまわない
                }
            }
        }

        /// <summary>
        /// 状態を引数のPixelDBTypeの引数に従ったファイルへ出力する
        /// </summary>
        public void DumpPixelDBLog(PixelDBType logType, Scope.Channel channel, Action<StreamWriter, string> action)
        {
            if (!this.IsPixelDBLogEnabled)
            {
                return;
            }

            // Same as the overload above, with _Ch and the channel name added before .txt.
            string outputFilePath = this.DumpDBDirectoryPath + GetDumpFileName(logType);
            outputFilePath += "_Ch" + channel.ToString();
            outputFilePath += ".txt";

            lock (lockObject)
            {
                try
                {
                    using (StreamWriter sw = new StreamWriter(outputFilePath))
                    {
                        action(sw, " ");
                    }
                }
                catch
                {
                    //できなくてもかまわない
                }
            }
        }

        internal void DumpSettingFile(PixelDBType type, ScopeModel Model)
        {
            if (!this.IsPixelDBLogEnabled)
            {
                return;
            }

            // 出力先ファイルパスの生成
            string outputFilePath = DumpDBDirectoryPath + GetDumpFileName(type);
            // The whole model is saved through ScopeLogFormat.SaveSettingData to
            // timestamp_tag.WFS.
            outputFilePath += ".WFS";

            lock (lockObject)
            {
                try
                {
                    // 出力先ファイルパスにセーブ
                    ScopeLogFormat.SaveSettingData(outputFilePath, Model);
                }
                catch
                {
                    //できなくてもかまわない
                }
            }
        }

        /// <summary>
        /// The text format is left to the correction model's FileSaveTxt.
        /// </summary>
        internal void DumpFirmCorrectionFile(AdjustmentDialogBase.CorrectionModelBase modelCorrection)
        {
            if (!this.IsPixelDBLogEnabled)
            {
                return;
            }

            // The string overload gets a name that already carries its extension, giving
            // timestamp_FirmCorrections.txt.
            string outputFilePath = DumpDBDirectoryPath + GetDumpFileName("FirmCorrections.txt");
            lock (lockObject)
            {
                try
                {
                    // 出力先ファイルパスにセーブ
                    modelCorrection.FileSaveTxt(outputFilePath);
                }
                catch
                {
                }
            }
        }

        internal void CopyOECorrectionXMLFile()
        {
            if (!this.IsPixelDBLogEnabled)
            {
                return;
            }

            string outputFilePath = DumpDBDirectoryPath + GetDumpFileName("correction.xml");
            lock (lockObject)
            {
                try
                {
                    // A missing source file skips the copy, and returning inside lock still
                    // releases it; File.Copy does not overwrite, so an existing target throws and
                    // is ignored.
                    if (!File.Exists(ScopeData.OECorrectionFilePath))
                    {
                        return;
                    }
                    File.Copy(ScopeData.OECorrectionFilePath, outputFilePath);
                }
                catch
                {
                }
            }
        }

        internal void CopyFilterCorrectionXMLFile(ScopeData Data)
        {
            if (!this.IsPixelDBLogEnabled)
            {
                return;
            }

            string outputFilePath = DumpDBDirectoryPath + GetDumpFileName("FilterCorrection.xml");
            lock (lockObject)
            {
                try
                {
                    // Collects every channel's FilterCorrectionTable into the save object before
                    // serializing it as XML to timestamp_FilterCorrection.xml.
                    FilterCorrectionSaveData saveData = new FilterCorrectionSaveData(Data, false);

                    foreach (Scope.Channel ch in Scope.ChannelArray)
                    {
                        saveData[ch] = Data[ch].FilterCorrectionTable;
                    }
                    ScopeSerialization.SaveObjectToXml(outputFilePath, saveData);
                }
                catch
                {
                }
            }
        }
    }
}

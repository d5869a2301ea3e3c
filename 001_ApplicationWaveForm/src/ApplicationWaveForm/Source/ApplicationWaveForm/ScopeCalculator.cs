/*
 * Converts between device and UI scale values, picks a confidence-interval coefficient from a
 * sample count's order of magnitude, and wraps Monitor locking in helpers that probe a lock, wait
 * for it, or run an action only when every lock is free. It also appends exception reports to the
 * log file at ScopeData.ExceptionLogFilePath, routing AggregateException and
 * TargetInvocationException to their own formatting. Last, it builds measurement-state request
 * tuples and lists. Apart from that log file and the lock objects callers pass in, each method
 * works only on its arguments and the read-only coefficient table.
 */
using System;
using System.Collections.Generic ;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Reflection ;
using System.Threading.Tasks;

namespace ApplicationWaveForm
{
    /// <summary>
    /// Static class for calculating voltage and time of scope.
    /// </summary>
    public static class ScopeCalculator
    {
        /// <summary>
        /// Coefficient from device scale to UI scale.
        /// </summary>
        public const double CoefficientUIScale = 0.001 ;

        /// <summary>
        /// Coefficient for confidence interval.
        /// </summary>
        private static readonly double[] ConfidenceCoefficient = new double[] { 1.0, 1.644854, 2.575829, 3.290527, 3.890592, 4.417173, 4.891638, 5.326724, 5.730729, 6.10941, 6.466951 };

        /// <summary>
        /// Convert from device scale to UI scale.
        /// </summary>
        /// <param name="scale">Device scale.</param>
        /// <returns>UI scale.</returns>
        public static double ConvertToUIScale(uint scale)
        {
            // Device units are thousandths of a UI unit, so a device scale of 250 becomes 0.25.
            return (scale * CoefficientUIScale);
        }

        /// <summary>
        /// Convert from UI scale to device scale.
        /// </summary>
        /// <param name="uiScale">UI scale.</param>
        /// <returns>Device scale</returns>
        public static uint ConvertFromUIScale(double uiScale)
        {
            // The inverse of ConvertToUIScale, rounded to the nearest whole device unit: 0.25
            // gives 250. Math.Round without a mode sends exact midpoints to the even neighbour.
            return ((uint)Math.Round(uiScale / CoefficientUIScale));
        }

        /// <summary>
        /// Get the fractional part of the number.
        /// </summary>
        /// <param name="source">Number.</param>
        /// <returns>Fractional part of number.</returns>
        public static double GetFractionalPart(this double source)
        {
            // The cast truncates toward zero, so the result keeps the sign of the input: 3.75
            // gives 0.75 and -2.75 gives -0.75.
            return (source - (int)source);
        }

        /// <summary>
        /// Get coefficient for confidence interval.
        /// </summary>
        /// <param name="totalSamples">Number of samples.</param>
        /// <returns>Coefficient for confidence interval.</returns>
        public static double GetCoefConfidenceInterval(double totalSamples)
        {
            // The table is indexed by the count's decimal digit count minus one: 5000 samples give
            // Log10 = 3.69, floor 3, and coefficient 3.290527.
            int digits = (int)Math.Floor(Math.Log10(totalSamples)) ;
            // Counts of 10^11 or more run past the 11 entries, and counts below 1 give a negative
            // index; both take the last entry.
            if (digits >= ConfidenceCoefficient.Length || digits < 0)
            {
                return (ConfidenceCoefficient.Last());
            }
            else
            {
                return (ConfidenceCoefficient[digits]);
            }
        }
    }

    /// <summary>
    /// スコープユーティリティクラス
    /// </summary>
    public static class ScopeUtility
    {
        /// <summary>
        /// ロックのチェックを行います。
        /// </summary>
        /// <param name="lockObject">ロック用オブジェクト</param>
        /// <returns>true:ロック可、false:ロック不可</returns>
        public static bool CheckLock(object lockObject)
        {
            // A zero timeout makes this a non-blocking probe. The lock is released at once, so the
            // answer can change before the caller acts on it, and a thread that already holds the
            // lock also gets true because Monitor is reentrant.
            if (Monitor.TryEnter(lockObject,0))
            {
                Monitor.Exit(lockObject);
                return(true);
            }
            return (false);
        }

        /// <summary>
        /// ロックを行います。
        /// </summary>
        /// <param name="lockObject">ロック用オブジェクト</param>
        /// <param name="action">ロック中に行う処理</param>
        public static void ExecuteActionWithLock(object lockObject,System.Action action)
        {
            while (true)
            {
                if (Monitor.TryEnter(lockObject))
                {
                    break;
                }
                // TryEnter without a timeout returns at once, so this loop spins, yielding the
                // rest of the time slice between attempts until the lock is taken.
                Thread.Sleep(0);
            }
            try
            {
                action();
            }
            finally
            {
                // Runs even when the action throws, so the lock is always released.
                Monitor.Exit(lockObject);
            }
        }

        /// <summary>
        /// ロックしていない場合にのみ処理を行います。
        /// </summary>
        /// <param name="lockObjects">ロック用オブジェクト</param>
        /// <param name="action">ロック中に行う処理</param>
        /// <returns>true:ロック成功、false:ロック失敗</returns>
        public static bool ExecuteActionWithoutLock(List<object> lockObjects, System.Action action)
        {
            bool retValue = true;

            try
            {
                foreach (object lockObject in lockObjects)
                {
                    // &= does not short-circuit, so TryEnter is tried on every object even after
                    // one has failed. The action then runs only if all of them were taken.
                    retValue &= Monitor.TryEnter(lockObject, 0);
                }
                if (retValue)
                {
                    action();
                }
            }
            finally
            {
                // Exit is attempted on every object whether or not TryEnter took it. Monitor.Exit
                // on one this thread does not hold throws SynchronizationLockException, which the
                // empty catch absorbs.
                foreach (object lockObject in lockObjects)
                {
                    try
                    {
                        Monitor.Exit(lockObject);
                    }
                    catch{}
                }
            }
            return (retValue);
        }

        /// <summary>
        /// ロックしていない場合にのみ処理を行います。
        /// </summary>
        /// <param name="lockObject">ロック用オブジェクト</param>
        /// <param name="action">ロック中に行う処理</param>
        /// <returns>true:ロック成功、false:ロック失敗</returns>
        public static bool ExecuteActionWithoutLock(object lockObject,System.Action action)
        {
            return (ExecuteActionWithoutLock(new List<object>() { lockObject }, action));
        }

        /// <summary>
        /// 例外ログファイル出力
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="title">タイトル</param>
        /// <param name="exception">例外情報</param>
        public static void WriteExceptionLog( string filePath, string title, Exception exception )
        {
            Type exceptionType = exception.GetType() ;
            // The type must match exactly, so a type derived from AggregateException or
            // TargetInvocationException takes the general path at the end.
            if( exceptionType == typeof( AggregateException ) ){
                InnerWriteExceptionLog(ScopeData.ExceptionLogFilePath, title, (AggregateException)exception);
            }else if( exceptionType == typeof( TargetInvocationException ) ){
                InnerWriteExceptionLog(ScopeData.ExceptionLogFilePath, title, (TargetInvocationException)exception);
            }else{
                InnerWriteExceptionLog(ScopeData.ExceptionLogFilePath, title, exception);
            }
        }

        /// <summary>
        /// 例外ログファイル出力
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="title">タイトル</param>
        /// <param name="exception">例外情報</param>
        private static void InnerWriteExceptionLog( string filePath, string title, Exception exception )
        {
            using( StreamWriter sw = new StreamWriter(filePath, true) ){
                // The file is opened in append mode, and each entry starts with the title and a
                // millisecond timestamp.
                sw.WriteLine("{0}({1})", title, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"));
                int countErrorLevel = 1 ;
                // Walks the InnerException chain from the outermost exception and numbers each
                // level as Error1, Error2 and so on.
                for(Exception currentException = exception;currentException != null;currentException = currentException.InnerException){
                    sw.WriteLine(" [Error{0}]", countErrorLevel.ToString());
                    sw.WriteLine("  Exception: " + currentException.GetType().Name);
                    if( currentException.Message != null ){
                        sw.WriteLine("  Error:     " + currentException.Message);
                    }
                    if( currentException.StackTrace != null ){
                        sw.WriteLine("  StackTrace:\n" + currentException.StackTrace.ToString());
                    }
                    countErrorLevel++;
                }
                sw.WriteLine();
            }
        }

        /// <summary>
        /// 例外ログファイル出力
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="title">タイトル</param>
        /// <param name="exception">例外情報</param>
        private static void InnerWriteExceptionLog( string filePath, string title, AggregateException exception )
        {
            using( StreamWriter sw = new StreamWriter(filePath, true) ){
                sw.WriteLine("{0}({1})", title, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff")) ;
                int countErrorLevelAsAggregateException = 1;
                // Flatten lifts nested AggregateExceptions into one list. The first label number
                // is the position in that list and the second is the depth in that element's
                // InnerException chain. For example, if the second failure wraps an IOException,
                // it prints [Error2-1] and then [Error2-2].
                foreach( Exception exceptionElement in exception.Flatten().InnerExceptions ){
                    int countErrorLevel = 1 ;
                    for( Exception currentException = exceptionElement; currentException != null; currentException = currentException.InnerException ){
                        sw.WriteLine(" [Error{0}-{1}]", countErrorLevelAsAggregateException.ToString(), countErrorLevel.ToString());
                        sw.WriteLine("  Exception: " + currentException.GetType().Name);
                        if( currentException.Message != null ){
                            sw.WriteLine("  Error:     " + currentException.Message);
                        }
                        if( currentException.StackTrace != null ){
                            sw.WriteLine("  StackTrace:\n" + currentException.StackTrace.ToString());
                        }
                        countErrorLevel++;
                    }
                    countErrorLevelAsAggregateException++ ;
                }
                sw.WriteLine();
            }
        }

        /// <summary>
        /// Invokeのエラー表示
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="title">タイトル</param>
        /// <param name="exception">例外情報</param>
        private static void InnerWriteExceptionLog( string filePath, string title, TargetInvocationException exception )
        {
            // Unwraps the reflection wrapper and dispatches again, so an AggregateException thrown
            // inside the invoked method still gets the flattened format.
            WriteExceptionLog( filePath, title, exception.InnerException ) ;
        }

        /// <summary>
        /// 計測状態要求情報作成関数
        /// </summary>
        /// <param name="targetChannels">計測状態要求情報の対象チャンネル</param>
        /// <param name="request">計測状態要求内容</param>
        /// <returns>計測状態要求情報</returns>
        public static Tuple<Scope.Channels,Scope.MeasurementStateRequest> MakeMeasurementStateRequest(Scope.Channels targetChannels,Scope.MeasurementStateRequest request )
        {
            return(new Tuple<Scope.Channels,Scope.MeasurementStateRequest>(targetChannels,request));
        }

        /// <summary>
        /// 計測状態要求情報リスト作成関数
        /// </summary>
        /// <param name="count">リストの容量</param>
        /// <returns>計測状態要求情報リスト</returns>
        public static List<Tuple<Scope.Channels, Scope.MeasurementStateRequest>> MakeMeasurementStateRequestList(int count = 0)
        {
            // count is only the initial capacity, so the list starts empty. A negative count makes
            // the List constructor throw ArgumentOutOfRangeException.
            return (new List<Tuple<Scope.Channels, Scope.MeasurementStateRequest>>(count));
        }

        /// <summary>
        /// Taskが実行中か
        /// </summary>
        /// <returns>true:実行中</returns>
        public static bool IsTaskRunning(this Task task)
        {
            // A null task counts as not running. IsCompleted is true for the RanToCompletion,
            // Faulted and Canceled states, so a task that was created but never started counts as
            // running.
            return(task != null && !task.IsCompleted );
        }
    }
}

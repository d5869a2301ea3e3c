/*
 * Copies a string array into unmanaged memory as ANSI strings, plus a pointer array that holds
 * their addresses, for native structures that take a list of char pointers. arrayPtr is valid from
 * construction until Dispose, which frees every string and then the pointer array.
 */
using System;
using System.Runtime.InteropServices;

namespace ApplicationWaveForm
{
    /// <summary>
    /// 文字列配列を AppMng へ渡すための LPSTR 配列(AESELECTBTNINFO.aSzSelectList)
    /// </summary>
    internal class packLPArray : IDisposable
    {
        private IntPtr[] stringPtrs;

        public packLPArray(string[] strings)
        {
            stringPtrs = new IntPtr[strings.Length];
            // Math.Max keeps at least one pointer slot, so an empty input still gives a non-zero
            // arrayPtr.
            arrayPtr = Marshal.AllocCoTaskMem(IntPtr.Size * Math.Max(strings.Length, 1));
            for (int i = 0; i < strings.Length; i++)
            {
                stringPtrs[i] = Marshal.StringToCoTaskMemAnsi(strings[i]);
                Marshal.WriteIntPtr(arrayPtr, i * IntPtr.Size, stringPtrs[i]);
            }
        }

        /// <summary>
        /// LPSTR 配列の先頭
        /// </summary>
        public IntPtr arrayPtr { get; private set; }

        public void Dispose()
        {
            // After the first Dispose, arrayPtr is zero, so a second call returns without freeing
            // anything twice.
            if (arrayPtr == IntPtr.Zero)
            {
                return;
            }
            foreach (IntPtr p in stringPtrs)
            {
                Marshal.FreeCoTaskMem(p);
            }
            Marshal.FreeCoTaskMem(arrayPtr);
            arrayPtr = IntPtr.Zero;
        }
    }
}

/*
 * Copies a managed byte array into a COM task-memory block whose address, ListPtr, can be passed
 * to native code. Single bytes can be overwritten in place by index, and Dispose frees the block
 * once.
 */
using System;
using System.Runtime.InteropServices;

namespace ApplicationWaveForm
{
    /// <summary>
    /// バイト配列を AppMng へ渡すためのアンマネージ領域(AESELECTBTNINFO.bitfieldShowSelectList)
    /// </summary>
    internal class AEByteArray : IDisposable
    {
        public AEByteArray(byte[] bytes)
        {
            // Math.Max keeps the allocation at least one byte, so an empty array still yields a
            // usable non-zero pointer.
            ListPtr = Marshal.AllocCoTaskMem(Math.Max(bytes.Length, 1));
            Marshal.Copy(bytes, 0, ListPtr, bytes.Length);
        }

        /// <summary>
        /// 配列の先頭
        /// </summary>
        public IntPtr ListPtr { get; private set; }

        public byte this[int index]
        {
            set { Marshal.WriteByte(ListPtr, index, value); }
        }

        public void Dispose()
        {
            if (ListPtr != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(ListPtr);
                ListPtr = IntPtr.Zero;
            }
        }
    }
}

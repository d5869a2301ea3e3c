/*
 * Wraps a raw correction byte array whose first two Int32 values give an element count and a
 * TypeInfo code, and turns the data after that 8-byte header into a typed array. The
 * TypeInfoExtension methods map a TypeInfo to a .NET type and an element size, so GetCorrection
 * can check T and size its copy.
 */
using System;
using System.Linq;
using static ApplicationWaveForm.ScopeBoardInterface;

namespace ApplicationWaveForm
{
    internal class CorrectionBuffer
    {
        /// <summary>
        /// Two Int32 fields, 8 bytes in all: the count at offset 0 and the TypeInfo code at offset
        /// 4.
        /// </summary>
        public static readonly int HeaderSize = sizeof(Int32) + sizeof(Int32);
        public CorrectionBuffer(byte[] buffer)
        {
            Buffer = buffer;
            // Despite the name, GetCorrection uses this as the number of elements, not bytes.
            CorrectionByteCount = BitConverter.ToInt32(buffer, 0);
            TypeInfo = (TypeInfo)BitConverter.ToInt32(buffer, sizeof(Int32));
        }
        public byte[] Buffer { get; private set; }
        public int CorrectionByteCount { get; private set; }
        public TypeInfo TypeInfo { get; private set; }

        public T[] GetCorrection<T>()
        {
            if (!TypeInfo.IsType(typeof(T)))
            {
                throw new Exception($"型名が一致しません。期待される型: {typeof(T).ToString()}, 指定した型: {TypeInfo.ConvertToType().ToString()}");
            }
            var data = new T[CorrectionByteCount];
            // Copies count × Size() bytes starting after the header; for example, count 4 with
            // Size() 2 copies 8 bytes into four elements.
            System.Buffer.BlockCopy(Buffer.ToList().Skip(HeaderSize).ToArray(), 0, data, 0, CorrectionByteCount * TypeInfo.Size());
            return data;
        }
    }

    internal static class TypeInfoExtension
    {
        public static bool IsType(this TypeInfo typeInfo, System.Type type)
        {
            return typeInfo.ConvertToType() == type;
        }
        public static System.Type ConvertToType(this TypeInfo typeInfo)
        {
            switch (typeInfo)
            {
                case TypeInfo.Int8:
                    return typeof(sbyte);
                case TypeInfo.Int16:
                    return typeof(Int16);
                case TypeInfo.Int32:
                    return typeof(Int32);
                case TypeInfo.Int64:
                    return typeof(Int64);
                case TypeInfo.Bit8:
                    return typeof(Byte);
                case TypeInfo.Bit16:
                    return typeof(UInt16);
                case TypeInfo.Bit32:
                    return typeof(UInt32);
                case TypeInfo.Bit64:
                    return typeof(UInt64);
            }
            // Unlisted values map to null, so IsType is false for every T and GetCorrection
            // throws.
            return null;
        }
        public static int Size(this TypeInfo typeInfo)
        {
            // The element size in bytes is taken from the low four bits of the enum value.
            return (int)typeInfo & 0x0F;
        }
    }
}

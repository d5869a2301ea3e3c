namespace ApplicationWaveForm
{
    /// <summary>
    /// 配列の変換
    /// </summary>
    internal static class ArrayFunction
    {
        /// <summary>
        /// PixelDB [x, y] を行ごとのジャグ配列 [y][x] に変換する (MeasurementFunctions の Y インデックス探索用)
        /// </summary>
        public static T[][] ConvertToJaggedArray<T>(T[,] source)
        {
            int xLength = source.GetLength(0);
            int yLength = source.GetLength(1);
            T[][] rows = new T[yLength][];
            for (int y = 0; y < yLength; y++)
            {
                rows[y] = new T[xLength];
                for (int x = 0; x < xLength; x++)
                {
                    rows[y][x] = source[x, y];
                }
            }
            return rows;
        }
    }
}

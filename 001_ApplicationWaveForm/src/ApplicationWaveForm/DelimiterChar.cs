namespace ApplicationWaveForm
{
    /// <summary>
    /// Delimiters of the text files the scope reads.
    /// </summary>
    internal static class DelimiterChar
    {
        public const char Comma = ',';
    }
}

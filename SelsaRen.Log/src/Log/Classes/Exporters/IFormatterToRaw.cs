namespace SelsaRen.Log.Classes.Exporters
{
    /// <summary>
    /// Formatter to raw interface
    /// </summary>
    /// <typeparam name="T">Type of value to convert</typeparam>
    public interface IFormatterToRaw<T>
    {
        /// <summary>
        /// Formats to raw value
        /// </summary>
        /// <param name="value">Value to convert to raw</param>
        /// <returns>Raw value</returns>
        string FormatToRaw( T value );
    }
}

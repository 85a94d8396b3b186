using System;

namespace ServerMDLP
{
    public static class Utils
    {
        /// <summary>
        /// Текущие дата и время для строк журнала.
        /// </summary>
        public static string DTnow => DateTime.Now.ToString();
    }
}

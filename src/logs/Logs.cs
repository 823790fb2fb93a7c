namespace logs
{
    /// <summary>
    /// Each call opens and closes the file; concurrent calls can fail because the file is held
    /// open.
    /// </summary>
    public class Logs
    {
        /// <summary>
        /// Отправка сообщений, указывающих на события работы приложения 
        /// </summary>
        public static void LogInfo(string info, string className, string methodName)
        {
            // файл для хранения инфо 
            string filePath = @"logInfo.txt";
            // сообщение для записи в лог-файл
            string message = info + ", Класс " + className + " - Метод " + methodName;
            // для записи инфо сообщения в файл используем внутреннюю статич. функцию WriteTXT()
            WriteTXT(filePath, message);

        }

        /// <summary>
        /// Отправка ошибок, возникающих при работе приложения
        /// </summary>
        public static void LogError(string error, string className, string methodName)
        {
            // файл для хранения кода ошибки
            string filePath = @"logError.txt";
            // сообщение для записи в лог-файл
            string message = error + ", Класс " + className + " - Метод " + methodName;
            // для записи кода ошибки в файл используем внутреннюю статич. функцию WriteTXT()
            WriteTXT(filePath, message);
        }

        /// <summary>
        /// Запись сообщения в лог-файл
        /// </summary>
        private static void WriteTXT(string filePath, string message)
        {
            // Relative path, so the log file lands in the current working directory; Append
            // creates the file if missing and adds to its end.
            using (System.IO.FileStream file = new System.IO.FileStream(filePath, System.IO.FileMode.Append))
            {
                // Unicode means UTF-16 with a byte-order mark, and each call opens a new writer,
                // so the mark may be written again on every append.
                using (System.IO.StreamWriter output = new System.IO.StreamWriter(file, System.Text.Encoding.Unicode))
                {
                    output.WriteLine(message);
                }
                    
            }
        }
    }
}

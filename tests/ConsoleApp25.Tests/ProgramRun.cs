/*
 * This base class runs the console program in-process through its entry point, with scripted input
 * lines. Each test instance makes a fresh temporary folder and makes it the current directory. It
 * copies the shipped question files literacy.txt and game.txt into the folder and deletes the
 * folder on Dispose. Parallel tests are turned off because the current directory, the console
 * streams and the culture are shared by the whole process.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConsoleApp25.Tests
{
    // Запуск программы через её точку входа: консоль перенаправлена, рабочая папка - новая временная
    // с поставляемыми файлами вопросов.
    public abstract class ProgramRun : IDisposable
    {
        /// <summary>
        /// The folder name starts with "quiz" and is unique for each test instance.
        /// </summary>
        readonly string dir = Directory.CreateTempSubdirectory("quiz").FullName;
        /// <summary>
        /// The directory is saved before the constructor changes it, so Dispose can restore it.
        /// </summary>
        readonly string start = Directory.GetCurrentDirectory();

        protected ProgramRun()
        {
            Directory.SetCurrentDirectory(dir);
            // The question files are taken from the test output folder, so they must be copied
            // there at build time.
            foreach (string file in new[] { "literacy.txt", "game.txt" })
                File.Copy(Path.Combine(AppContext.BaseDirectory, file), file);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(start);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// The two trailing "" lines acknowledge the registration messages.
        /// </summary>
        protected static string[] Register(string email, string password, string birthdate) =>
            ["2", email, password, birthdate, "", ""];

        protected static string[] Login(string email, string password) => ["3", email, password, ""];

        // Сеанс зарегистрированного и вошедшего пользователя ann@mail.ru с выходом из программы.
        protected static string[] Session(params string[] actions) =>
            [.. Register("ann@mail.ru", "Abc123", "25.03.1995"), .. Login("ann@mail.ru", "Abc123"), .. actions, "6", ""];

        // Строка "?" отвечает на текущий вопрос через answer, получающий текст вопроса.
        protected static string Run(params string[] lines) => Run(null, lines);

        /// <summary>
        /// The culture is set to ru-RU before each run, so culture-sensitive formatting and parsing
        /// follow Russian conventions. The two asserts make every script finish at the farewell,
        /// and make any "Вылет из системы" entry in logError.txt fail the test.
        /// </summary>
        protected static string Run(Func<string, string> answer, params string[] lines)
        {
            var output = new StringWriter();
            CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
            Console.SetOut(output);
            Console.SetIn(new Input(new Queue<string>(lines), output, answer));
            // The entry point is invoked with an empty argument array and returns only when the
            // program has finished.
            Assembly.Load("ConsoleApp25").EntryPoint.Invoke(null, [Array.Empty<string>()]);
            Assert.EndsWith("Вы покидаете викторину. Нажмите Enter.\n", output.ToString());
            Assert.DoesNotContain("Вылет из системы", File.Exists("logError.txt") ? Read("logError.txt") : "");
            return output.ToString();
        }

        protected static string Read(string file) => File.ReadAllText(file);

        /// <summary>
        /// The reader serves the queued lines one by one and captures the output written so far, so
        /// that "?" lines can be answered from the text on screen.
        /// </summary>
        class Input(Queue<string> lines, StringWriter output, Func<string, string> answer) : TextReader
        {
            public override string ReadLine()
            {
                // If the script runs out of lines, a test fails with the whole screen in the
                // message instead of waiting for input.
                if (lines.Count == 0) throw new EndOfStreamException("Программа ждёт ввода:\n" + output);
                string line = lines.Dequeue();
                if (line != "?") return line;
                string text = output.ToString();
                // The question is the text after the last "---\n" up to the next line break. For
                // example, "---Вопрос №1 из 5---\nВопрос?\n" gives "Вопрос?".
                int at = text.LastIndexOf("---\n") + 4;
                return answer(text.Substring(at, text.IndexOf('\n', at) - at));
            }
        }
    }
}

/*
 * These tests cover a topic the user makes, kept in own.txt. The admin utility writes the file,
 * and the quiz menu then offers the topic as item 4. The tests also check how the file is laid
 * out: each question is followed by numbered answer lines, then a "#" line, and the topic name is
 * the last line. Each test's runs share one working folder, so a file written in one run is still
 * there in the next.
 */
using System.IO;
using System.Text;
using Xunit;

namespace ConsoleApp25.Tests
{
    public class OwnTopicTests : ProgramRun
    {
        /// <summary>
        /// "3" with the admin credentials opens the utility. The trailing "4" and "" end the run
        /// with the farewell that Run requires.
        /// </summary>
        static string[] Utility(params string[] actions) => ["3", "admin", "123456", .. actions, "4", ""];

        [Fact]
        public void A_created_topic_is_played_under_its_whole_name()
        {
            // The "+" in front of an answer marks it as correct. The assertion shows that the mark
            // is stored as written.
            Run(Utility("1", "Старое кино", "1", "Кто снял «Солярис»?", "2", "+Тарковский", "Рязанов"));
            Assert.Equal("Кто снял «Солярис»?\n1\n+Тарковский\n2\nРязанов\n#\nСтарое кино\n", Read("own.txt"));

            // This run reads the own.txt that the utility run above left in the working folder.
            string output = Run(Session("1", "4", "1", "", "", "3", "4", "", "5"));

            Assert.Contains("4 - Старое кино\n", output);
            Assert.Contains("Рубрика Старое кино\n", output);
            Assert.Contains("Количество правильных ответов: 1 из 1", output);
            // The result line quotes the whole name, including its space.
            Assert.Contains("\n1 ann@mail.ru: \"Старое кино\" - 1\n", output);
        }

        [Fact]
        public void Editing_renames_changes_adds_and_deletes_questions()
        {
            Run(Utility("1", "Кино", "", "2", "Первый?", "2", "+А", "Б", "Второй?", "2", "А", "+Б"));

            string output = Run(Utility("2", "Фильмы",
                "1", "1", "Новый?", "2", "А", "+Б", "",
                "x", "", "2", "Третий?", "x", "3", "+А", "Б", "В", "",
                "3", "2", "", "4"));

            Assert.Contains("вместо Кино без пробелов", output);
            // The first question has been replaced and the second deleted by "3", "2". The third
            // was added with three answers, and the new name stands after "#".
            Assert.Equal("Новый?\n1\nА\n2\n+Б\nТретий?\n1\n+А\n2\nБ\n3\nВ\n#\nФильмы\n", Read("own.txt"));
        }

        [Fact]
        public void A_topic_file_with_windows_line_ends_keeps_its_name()
        {
            // The file is written in UTF-16 with CRLF line ends. The name must still show as
            // "Кино", with no trailing carriage return.
            File.WriteAllText("own.txt", "Вопрос?\r\n1\r\n+Да\r\n2\r\nНет\r\n#\r\nКино\r\n", Encoding.Unicode);

            Assert.Contains("4 - Кино\n", Run(Session("1", "5")));
        }

        [Fact]
        public void Without_a_topic_the_user_is_sent_to_the_utility()
        {
            // There is no own.txt here, so item 4 is shown as "Пустая", and choosing it points the
            // user to the utility.
            string output = Run(Session("1", "x", "", "4", ""));

            Assert.Contains("4 - Пустая\n", output);
            Assert.Contains("Для создания этой рубрики войдите в специальную утилиту.", output);
        }
    }
}

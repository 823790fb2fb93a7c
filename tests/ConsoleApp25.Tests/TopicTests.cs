/*
 * These tests play the shipped topics and the mixed topic, then check the count of correct answers
 * and the result stored in Results.xml. An answer counts only when it holds every correct answer
 * number and no other digit, in any order. The mixed topic draws questions from both literacy.txt
 * and game.txt.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace ConsoleApp25.Tests
{
    public class TopicTests : ProgramRun
    {
        // Верные ответы на вопросы поставляемых файлов literacy.txt и game.txt.
        static readonly Dictionary<string, string> Literacy = new()
        {
            ["Как правильно пишется это слово?"] = "1",
            ["Какие слова пишутся через дефис?"] = "13",
            ["Какое слово является синонимом слова «смелый»?"] = "2",
            ["Какое слово пишется с мягким знаком на конце?"] = "2",
            ["Какое слово является антонимом слова «горячий»?"] = "2",
        };

        /// <summary>
        /// "1" opens the quiz, the topic number picks the topic, and "" "" leave the result screen.
        /// </summary>
        static string[] Play(string topic, params string[] answers) => ["1", topic, .. answers, "", ""];

        /// <summary>
        /// Take "1 31 2 1 2" for "Буквоедство" and compare it with the answers 1, 13, 2, 2, 2. The
        /// "31" counts because order does not matter, and only the fourth answer "1" misses, giving
        /// 4 of 5.
        /// </summary>
        [Theory]
        [InlineData("1", "Буквоедство", "1 31 2 1 2")]
        [InlineData("2", "Игры", "2 13 2 1 3")]
        public void A_topic_scores_the_typed_answers(string choice, string topic, string answers)
        {
            string output = Run(Session(Play(choice, answers.Split(' '))));

            Assert.Contains($"Рубрика \"{topic}\"\n\n---Вопрос №1 из 5---", output);
            Assert.Contains("Количество правильных ответов: 4 из 5", output);
            Assert.Contains($"<Результат {topic}=\"4\">\n    <Пользователь>ann@mail.ru</Пользователь>", Read("Results.xml"));
        }

        [Fact]
        public void Mixed_asks_the_questions_of_both_files()
        {
            // Верно отвечаем только на вопросы "Буквоедства", на вопросы "Игр" - неверно.
            string output = Run(q => Literacy.GetValueOrDefault(q, "9"), Session(Play("3", Enumerable.Repeat("?", 10).ToArray())));

            Assert.Contains("---Вопрос №10 из 10---", output);
            Assert.Contains("Количество правильных ответов: 5 из 10", output);
            Assert.Contains("<Результат Смешанная=\"5\">", Read("Results.xml"));
        }

        [Fact]
        public void Mixed_asks_at_most_twenty_questions()
        {
            // Both files are replaced by 15 questions each, with "+Да" as answer 1. That makes 30
            // questions available, which is more than the limit of 20.
            foreach (string file in new[] { "literacy.txt", "game.txt" })
                File.WriteAllText(file, string.Concat(Enumerable.Range(1, 15).Select(i => $"Вопрос {file} {i}?\n1\n+Да\n2\nНет\n")) + "#\n", Encoding.Unicode);

            string output = Run(Session(Play("3", Enumerable.Repeat("1", 20).ToArray())));

            Assert.Contains("Количество правильных ответов: 20 из 20", output);
            Assert.DoesNotContain("№21", output);
        }

        [Fact]
        public void A_point_needs_every_correct_number_and_no_other_digit()
        {
            // The first run registers ann. The later runs in the same folder only log in.
            Assert.Contains("ответов: 5 из 5", Run(Session(Play("1", "1", "31", "2", "2", "2"))));
            Assert.Contains("ответов: 4 из 5", Run([.. Login("ann@mail.ru", "Abc123"), .. Play("1", "1", "1", "2", "2", "2"), "6", ""]));
            // "134" holds the correct 1 and 3 plus an extra 4, so the second question scores
            // nothing. "11" in the next run lacks 3.
            Assert.Contains("ответов: 4 из 5", Run([.. Login("ann@mail.ru", "Abc123"), .. Play("1", "1", "134", "2", "2", "2"), "6", ""]));
            Assert.Contains("ответов: 4 из 5", Run([.. Login("ann@mail.ru", "Abc123"), .. Play("1", "1", "11", "2", "2", "2"), "6", ""]));
        }
    }
}

/*
 * These tests check result storage in Results.xml and the two listings: the TOP-20 and a user's
 * own results. Each Results.xml entry is an element whose attribute name is the topic and whose
 * value is the score, with a child element for the user.
 */
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace ConsoleApp25.Tests
{
    public class ResultsTests : ProgramRun
    {
        /// <summary>
        /// Two mixed games by ann score 6 and 2, and the listing is expected in that order.
        /// </summary>
        const string Listed = "1 ann@mail.ru: \"Смешанная\" - 6\n2 ann@mail.ru: \"Смешанная\" - 2\n\nНажмите Enter.";

        [Fact]
        public void Replays_and_listings_show_each_question_and_result_once()
        {
            // "1" starts a quiz, "3" picks the mixed topic, then ten answers follow, and "" ""
            // leave the result screen.
            string[] mixed(string answer) => ["1", "3", .. Enumerable.Repeat(answer, 10), "", ""];
            string output = Run(Session([.. mixed("1"), .. mixed("2"), "3", "3", "", "5", "2", ""]));

            // Each of the two games shows its tenth question once, and no game goes past ten.
            Assert.Equal(2, output.Split("---Вопрос №10 из 10---").Length - 1);
            Assert.DoesNotContain("№11", output);
            // The listing shown after a game marks the new result with "<------ ВАШЕ МЕСТО".
            Assert.Contains("1 ann@mail.ru: \"Смешанная\" - 6 <------ ВАШЕ МЕСТО\n2 ann@mail.ru: \"Смешанная\" - 2\n", output);
            Assert.Contains("TOP-20 пользователей с лучшими результатами:\n\n" + Listed, output);
            Assert.Contains("Результаты викторин пользователя ann@mail.ru:\n\n" + Listed, output);
            Assert.Equal(2, Read("Results.xml").Split("<Результат ").Length - 1);
        }

        [Fact]
        public void TOP20_lists_the_best_twenty()
        {
            // Twenty-five users are written, where user u{i} has score i in "Игры". The file is
            // saved in UTF-16.
            File.WriteAllText("Results.xml", "<Результаты>" + string.Concat(Enumerable.Range(1, 25).Select(i =>
                $"<Результат Игры=\"{i}\"><Пользователь>u{i}@mail.ru</Пользователь></Результат>")) + "</Результаты>", Encoding.Unicode);

            string output = Run(Session("3", "x", "", "2", "", "5"));

            // The list is ordered by score from highest down. Place 1 is u25 with 25 and place 20
            // is u6 with 6, so u5 through u1 are left out.
            Assert.Contains("\n1 u25@mail.ru: \"Игры\" - 25\n", output);
            Assert.Contains("\n20 u6@mail.ru: \"Игры\" - 6\n\n", output);
            Assert.DoesNotContain("u5@mail.ru", output);
        }
    }
}

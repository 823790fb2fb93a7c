/*
 * These tests cover registration, login, and the profile menu. They check the messages on screen,
 * the user entries in Users.xml, and the lines in logInfo.txt and logError.txt. Users.xml stores
 * each user as a User element: the password is the attribute name and the e-mail is its value. A
 * user registered in one run stays in the shared working folder for later runs.
 */
using Xunit;

namespace ConsoleApp25.Tests
{
    public class ProfileTests : ProgramRun
    {
        [Fact]
        public void Registration_saves_the_user()
        {
            // The expected element carries the password "Abc123" as the attribute name and the
            // e-mail as its value.
            string output = Run([.. Register("ann@mail.ru", "Abc123", "25.03.1995"), "4", ""]);

            Assert.Contains("Пользователь успешно зарегистрирован!", output);
            Assert.Contains("<User Abc123=\"ann@mail.ru\" Birthdate=\"25.03.1995\" />", Read("Users.xml"));
        }

        [Fact]
        public void Registration_asks_again_for_each_invalid_field_and_refuses_a_taken_email()
        {
            // The first four attempts are each rejected, and each is followed by "" to leave the
            // "Повторите попытку." prompt. The failing fields are an e-mail without a dot after
            // "@", a password starting in lower case, a password starting with a digit, and the
            // impossible date 31.02. Then comes a valid attempt, then a second registration of the
            // same e-mail with another password, and finally a login with the first password.
            string output = Run(["2", "ann@mail", "Abc123", "25.03.1995", "",
                "ann@mail.ru", "abc123", "25.03.1995", "",
                "ann@mail.ru", "1Abc", "25.03.1995", "",
                "ann@mail.ru", "Abc123", "31.02.1995", "",
                "ann@mail.ru", "Abc123", "25.03.1995", "", "",
                .. Register("ann@mail.ru", "Xyz789", "01.01.2000"), .. Login("ann@mail.ru", "Abc123"), "6", ""]);

            Assert.Contains("Некорректный e-mail!", output);
            // Two password failures are expected: "abc123" and "1Abc".
            Assert.Equal(2, output.Split("Некорректный пароль!").Length - 1);
            Assert.Contains("Некорректная дата!", output);
            // The count is four, one for each rejected attempt, which shows that the refused
            // duplicate e-mail does not print this line.
            Assert.Equal(4, output.Split("Повторите попытку.").Length - 1);
            Assert.Contains("Такой пользователь уже зарегистрирован!", output);
            string users = Read("Users.xml");
            // Splitting on "<User " and dropping the text before the first match leaves one piece
            // per stored user, so exactly one user must remain.
            Assert.Single(users.Split("<User ")[1..]);
            Assert.DoesNotContain("Xyz789", users);
            Assert.Contains("Вы успешно вошли.", output);
        }

        [Fact]
        public void Login_opens_the_user_menu()
        {
            // "x" is not a menu item, so it must produce "Некорректный выбор.", and ""
            // acknowledges it. Session then adds "6", which is expected to log the user out.
            string output = Run(Session("x", ""));

            Assert.Contains("Вы успешно вошли.", output);
            Assert.Contains("1 - пройти викторину", output);
            Assert.Contains("Некорректный выбор.", output);
            Assert.Contains("Вошёл в систему пользователь ann@mail.ru", Read("logInfo.txt"));
            Assert.Contains("Выход из системы пользователя ann@mail.ru", Read("logInfo.txt"));
        }

        [Fact]
        public void Login_refuses_a_wrong_password_and_an_unknown_email()
        {
            // Each failed login is followed by "" before the next menu choice.
            string output = Run([.. Register("ann@mail.ru", "Abc123", "25.03.1995"),
                "3", "ann@mail.ru", "Abc124", "", "3", "bob@mail.ru", "Abc123", "", "4", ""]);

            Assert.Contains("Неверный пароль.", output);
            Assert.Contains("Такого пользователя не существует.", output);
            // Neither failed login may reach the user menu.
            Assert.DoesNotContain("1 - пройти викторину", output);
            string errors = Read("logError.txt");
            Assert.Contains("пользователем ann@mail.ru - неверный пароль", errors);
            Assert.Contains("пользователя bob@mail.ru - либо он не зарегистрирован", errors);
        }

        [Fact]
        public void Admin_login_opens_the_utility()
        {
            // The first "" is an invalid utility choice and the second acknowledges the message.
            string output = Run(["3", "admin", "123456", "", "", "4", ""]);

            Assert.Contains("У Т И Л И Т А", output);
            Assert.Contains("Некорректный выбор.", output);
            Assert.Contains("1 - создание викторины", output);
            Assert.Contains("Выход из утилиты", Read("logInfo.txt"));
        }

        [Fact]
        public void Changing_the_birth_date_keeps_other_users()
        {
            // Bob is registered first. Ann's date change must rewrite only her element and leave
            // Bob's as it was.
            string output = Run([.. Register("bob@mail.ru", "Bob123", "01.01.2000"), .. Session("4", "2", "31.12.1990", "")]);

            Assert.Contains("Данные успешно изменены!", output);
            string users = Read("Users.xml");
            Assert.Contains("<User Abc123=\"ann@mail.ru\" Birthdate=\"31.12.1990\" />", users);
            Assert.Contains("<User Bob123=\"bob@mail.ru\" Birthdate=\"01.01.2000\" />", users);
        }

        [Fact]
        public void Profile_refuses_a_bad_password_or_date_and_saves_a_good_password()
        {
            // In the profile, "x" is invalid, the passwords "abc" and "9Xyz" are rejected, and
            // "Xyz789" is saved. The date 32.12.1990 is then refused. After leaving, a second
            // login uses the new password.
            string output = Run(Session(["4", "x", "", "1", "abc", "", "1", "9Xyz", "", "1", "Xyz789", "", "4", "2", "32.12.1990", "", "3",
                "5", .. Login("ann@mail.ru", "Xyz789")]));

            Assert.Equal(2, output.Split("Некорректный пароль!").Length - 1);
            Assert.Contains("Некорректная дата!", output);
            // The password changed, but the birth date is still the one from registration.
            Assert.Contains("<User Xyz789=\"ann@mail.ru\" Birthdate=\"25.03.1995\" />", Read("Users.xml"));
            // Two logins must succeed, and the second one only works if the new password was
            // stored.
            Assert.Equal(2, output.Split("Вы успешно вошли.").Length - 1);
        }

        [Fact]
        public void Leaving_from_the_main_menu_ends_the_program()
        {
            // The output must end with the menu and the farewell, so nothing else is printed after
            // "4" and Enter.
            Assert.EndsWith("4 - выйти\nВы покидаете викторину. Нажмите Enter.\n", Run("4", ""));
        }
    }
}

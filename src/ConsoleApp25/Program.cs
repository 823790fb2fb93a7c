/*
 * Runs the console quiz as three menu loops, and the integer flag picks which one runs: 1 is the
 * entry menu (register or log in), 2 is the logged-in user's menu and 3 is the quiz-editing
 * utility. Profile.Enter switches menus by setting exit to 0 and flag to 2 or 3 through ref
 * parameters, so the loop that follows picks up once the current loop ends. Each pass of the outer
 * do loop creates a new Quiz and Profile and refills checkQuiz. loginEnter lives across passes and
 * tells the quiz and profile methods who is logged in.
 */
using System;
using profile;
using quest;
using quiz;

namespace ConsoleApp25
{
    class Program
    {
        static void Main(string[] args)
        {
            // Declared outside the try block so the catch handler can still name the user in its
            // log entry.
            string loginEnter = "";

            try
            {
                // Only the "exit program" menu choices set this to 0, and that ends the outer
                // loop; any other way out of an inner loop starts a new pass.
                int exitProgram = 1;
                do
                {
                    Quiz quiz = new Quiz();
                    string checkQuiz = "";
                    // InitOwn fills checkQuiz by reference; the value then goes to ChoiceQuiz,
                    // TOP20 and Edit.
                    quiz.InitOwn(ref checkQuiz);

                    // An empty result is replaced by a fixed placeholder word, and otherwise a
                    // trailing carriage return is stripped, so later comparisons don't see a stray
                    // '\r'.
                    if (checkQuiz == "")
                        checkQuiz = "Пустая";
                    else
                        checkQuiz = checkQuiz.TrimEnd('\r');

                    // flag is set back to 1 on every pass, so each new pass of the outer loop
                    // opens at the entry menu whatever flag an inner loop left.
                    int exit = 1, flag = 1;
                    Profile profile = new Profile();
                    while (exit != 0 && flag == 1)
                    {
                        Console.Clear();
                        Console.WriteLine("\tВ И К Т О Р И Н А\n");
                        Console.WriteLine($"Введите номер действия и нажмите Enter:\n" +
                            $"1 - утилита для создания и редактирования викторины\n\tподсказка: admin 123456\n" +
                            $"2 - зарегистрироваться\n" +
                            $"3 - войти\n" +
                            $"4 - выйти");

                        // The choice is compared as a raw string, so input with spaces such as "
                        // 1" falls to the default branch.
                        string str = Console.ReadLine();
                        switch (str)
                        {
                            case "1":
                                // Choices 1 and 3 both call Enter, and Enter picks the next menu
                                // from the credentials: the built-in pair sets flag 3, and a
                                // registered user sets flag 2.
                                profile.Enter(ref exit, ref flag, ref loginEnter);
                                break;
                            case "2":   
                                // Registration always leaves exit at 1, so the entry menu shows
                                // again afterwards.
                                profile.Registration(ref exit);
                                break;
                            case "3":
                                profile.Enter(ref exit, ref flag, ref loginEnter);
                                break;
                            case "4":
                                exit = 0;
                                exitProgram = 0;
                                flag = 0;
                                break;
                            default:
                                Console.WriteLine("Некорректный выбор. Нажмите Enter.");
                                Console.ReadLine();
                                exit = 1;
                                break;
                        }
                    }
                    // The previous loop ended with exit at 0, so it must be reset or the following
                    // loop would never run.
                    exit = 1;

                    while (exit != 0 && flag == 2)
                    {
                        Console.Clear();
                        Console.WriteLine("\tВ И К Т О Р И Н А\n");
                        Console.WriteLine($"Введите номер действия и нажмите Enter:\n" +
                            $"1 - пройти викторину\n" +
                            $"2 - посмотреть свои результаты\n" +
                            $"3 - ТОП-20\n" +
                            $"4 - внести изменения в профиль\n" +
                            $"5 - вернуться в предыдущее меню\n" +
                            $"6 - выйти из программы");

                        // When the input doesn't parse, TryParse leaves i at 0, which reaches the
                        // default branch.
                        int.TryParse(Console.ReadLine(), out int i);
                        switch (i)
                        {
                            case 1:
                                quiz.ChoiceQuiz(ref exit, loginEnter, checkQuiz);
                                break;
                            case 2:
                                quiz.OwnRes(ref exit, loginEnter);
                                break;
                            case 3:
                                quiz.TOP20(ref exit, checkQuiz);
                                break;
                            case 4:
                                profile.ChangeUser(ref exit, loginEnter);
                                break;
                            case 5:
                                exit = 0;
                                // Setting flag to 1 and exit to 0 ends this loop, skips the
                                // utility loop, and lets the outer loop start again at the entry
                                // menu.
                                flag = 1;
                                break;
                            case 6:
                                // Logs the logout. Setting exitProgram to 0 then ends the outer
                                // loop once this inner loop finishes.
                                logs.Logs.LogInfo(DateTime.Now + $" Выход из системы пользователя {loginEnter}", "Program", System.Reflection.MethodBase.GetCurrentMethod().Name);
                                exit = 0;
                                exitProgram = 0;
                                break;
                            default:
                                Console.WriteLine("Некорректный выбор. Нажмите Enter.");
                                Console.ReadLine();
                                exit = 1;
                                break;
                        }
                    }

                    // Reset for the same reason as after the first loop. When flag is 2 or 1 here,
                    // the utility loop is skipped.
                    exit = 1;

                    while (exit != 0 && flag == 3)
                    {
                        Console.Clear();
                        Console.WriteLine("\tУ Т И Л И Т А\n");
                        Console.WriteLine($"Введите номер действия и нажмите Enter:\n" +
                            $"1 - создание викторины\n" +
                            $"2 - редактирование викторины\n" +
                            $"3 - вернуться в предыдущее меню\n" +
                            $"4 - выйти из программы");

                        int.TryParse(Console.ReadLine(), out int i);
                        switch (i)
                        {
                            case 1:
                                quiz.Create(ref exit);
                                break;
                            case 2:
                                // Edit gets checkQuiz by reference, so a change made while editing
                                // applies for the rest of this pass.
                                quiz.Edit(ref exit, ref checkQuiz);
                                break;
                            case 3:
                                exit = 0;
                                // Ends the utility loop. The outer loop then starts a new pass,
                                // where flag goes back to 1.
                                flag = 2;
                                break;
                            case 4:
                                logs.Logs.LogInfo(DateTime.Now + $" Выход из утилиты создания и редактирования викторин", "Program", System.Reflection.MethodBase.GetCurrentMethod().Name);
                                exit = 0;
                                exitProgram = 0;
                                break;
                            default:
                                Console.WriteLine("Некорректный выбор. Нажмите Enter.");
                                Console.ReadLine();
                                exit = 1;
                                break;
                        }
                    }
                } while (exitProgram != 0);

                Console.WriteLine("Вы покидаете викторину. Нажмите Enter.");
                Console.ReadLine();
            }
            catch (Exception ex)
            {
                // Any exception that reaches Main is logged with the current login and its message
                // is shown, and then the program ends.
                logs.Logs.LogError(DateTime.Now + $" Вылет из системы по непредусмотренной ошибке пользователя {loginEnter}", "Program", System.Reflection.MethodBase.GetCurrentMethod().Name);
                Console.WriteLine(ex.Message + "\nВы покидаете викторину. Нажмите Enter.");
                Console.ReadLine();
            }
        }
    }
}

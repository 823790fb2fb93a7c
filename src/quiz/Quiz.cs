using logs;
using quest;
using result;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Text;
using static System.Console;
using System.Reflection;

namespace quiz
{
    [WhatIs]
    class Quiz                                           //Класс Quiz, реализующий выбор рубрики - Буквоедство, Игры, Смешанная, Собственная.
    {
        [WhatIs("Инициализация вопросов по рубрике \"Буквоедство\"")]
        public List<Quest> InitLiteracy()                       // Метод для инициализации вопросов по рубрике "Буквоедство" из файла.
        {
            literacy.Clear();
            string temp = "";
            List<int> Number = new List<int>();
            List<string> Answer = new List<string>();
            // The file layout is a question line, then pairs of lines (an answer number, then the
            // answer text), repeated for each question, and finally a line holding only "#". For
            // example: "Q1", "1", "+Yes", "2", "No", "Q2", "1", "A", "2", "+B", "#".
            string path = "literacy.txt";
            if (File.Exists("literacy.txt"))                         // Если файл существует.
            {
                int flag = 0;
                using (FileStream fstream = new FileStream(path, FileMode.Open))     // Открываем файл для чтения.
                {
                    using (StreamReader str = new StreamReader(fstream, System.Text.Encoding.Unicode))      // Открываем поток и для чтения на кириллице.
                    {
                        List<string> lines = new List<string>();
                        // The text is split only on "\n", so each line keeps any trailing "\r".
                        // int.TryParse still accepts a number line like "2\r", because trailing
                        // white space is allowed. Blank lines are dropped and do not count as
                        // entries.
                        lines.AddRange(str.ReadToEnd().Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries));
                        for (int i = 0; i < lines.Count(); i++)
                        {
                            // When flag is 0, the current line starts a new question. The same
                            // iteration then falls into the flag == 1 branch below with that same
                            // line, so a question whose whole text is an integer would be taken as
                            // an answer number.
                            if (flag == 0)
                            {
                                temp = lines[i];                          // Первая строка - это не число, это вопрос. Его мы сохраняем и делаем прыжок к следующей строке с помощью Flag.
                                flag = 1;
                            }
                            if (flag == 1)
                            {
                                // Any line that parses as an integer is an answer number, and the
                                // line after it is always taken as that answer's text, even if
                                // that text is itself numeric.
                                if (int.TryParse(lines[i], out int number))                // Пытаемся выяснить, является ли значение строки переменной number целым числом - parse.
                                {
                                    Number.Add(number);                                      // Номера ответов добавляем в Number.
                                    Answer.Add(lines[i + 1]);                              // Ответы добавляем в Answer.
                                    // lines[i + 2] is the line after the answer. If it is not a
                                    // number, it begins the next question (or is the "#"), so flag
                                    // drops to 0 and the finished question is stored below. This
                                    // index and lines[i + 1] are read without a bounds check, so
                                    // the file must end with "#" after the last answer.
                                    if (!int.TryParse(lines[i + 2], out number))       // Если вслед за ответом идёт вопрос, то прыжка в переменную быть не должно.
                                        flag = 0;
                                    // Together with the loop's own i++, this skips both the number
                                    // and the answer line. With the example layout, i goes 1, 3, 5
                                    // over the number lines of the first question.
                                    i++;

                                    // After the i++ above, lines[i + 1] is the line following the
                                    // answer. A "#" there ends parsing by pushing i past the end.
                                    // Anything after "#" is never read as questions.
                                    if (lines[i + 1] == "#")                                // Если все вопросы закончились, то с помощью # и прыжка на количества строк на саму # закрываем процесс.
                                    {
                                        flag = 0;
                                        i = lines.Count();
                                    }
                                }
                            }

                            // This stores the question only once flag has returned to 0 and at
                            // least one number/answer pair was collected. A question line followed
                            // directly by another non-number line is replaced by that next line on
                            // the following pass.
                            if (temp != "" && Number.Count() != 0 && Answer.Count() != 0 && flag == 0)           // Если все проверки проходят, то добавляем вопрос с ответами.
                            {
                                // The numbers and answers are copied into fresh arrays. Number and
                                // Answer are cleared right after, so the Quest must not share
                                // these lists.
                                int[] k = new int[Number.Count()];
                                string[] s;
                                for (int j = 0; j < Number.Count(); j++)
                                    k[j] = Number[j];
                                s = new string[Answer.Count()];
                                for (int j = 0; j < Answer.Count(); j++)
                                    s[j] = Answer[j];
                                literacy.Add(new Quest(temp, k, s));            // Добавляем вопрос с ответами в коллекцию.

                                                                                //Далее необходимо очистить временные файлы для добавления следующих ответов и вопросов.
                                temp = "";
                                flag = 0;
                                Number.Clear();
                                Answer.Clear();
                            }
                        }
                    }
                }
            }
            else Logs.LogError(DateTime.Now + " Отсутствует файл literacy.txt", GetType().Name, MethodBase.GetCurrentMethod().Name);  // Если нет файла, то запись об этом в лог-файл.
            return literacy;
        }


        [WhatIs("Инициализация вопросов по рубрике \"Игры\"")]
        public List<Quest> InitGame()                           // Метод для инициализации вопросов по рубрике "Игры" из файла.
        {
            game.Clear();
            string temp = "";
            List<int> Number = new List<int>();
            List<string> Answer = new List<string>();
            string path = "game.txt";
            if (File.Exists("game.txt"))                             // Если файл существует.
            {
                int flag = 0;
                using (FileStream fstream = new FileStream(path, FileMode.Open))     // Открываем файл для чтения.
                {
                    using (StreamReader str = new StreamReader(fstream, System.Text.Encoding.Unicode))      // Открываем поток и для чтения на кириллице.
                    {
                        List<string> lines = new List<string>();
                        lines.AddRange(str.ReadToEnd().Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries));
                        for (int i = 0; i < lines.Count(); i++)
                        {
                            if (flag == 0)
                            {
                                temp = lines[i];                          // Первая строка - это не число, это вопрос. Его мы сохраняем и делаем прыжок к следующей строке с помощью Flag.
                                flag = 1;
                            }
                            if (flag == 1)
                            {
                                if (int.TryParse(lines[i], out int number))                // Пытаемся выяснить, является ли значение строки переменной number целым числом - parse.
                                {
                                    Number.Add(number);                                      // Номера ответов добавляем в Number.
                                    Answer.Add(lines[i + 1]);                              // Ответы добавляем в Answer.
                                    if (!int.TryParse(lines[i + 2], out number))       // Если вслед за ответом идёт вопрос, то прыжка в переменную быть не должно.
                                        flag = 0;
                                    i++;

                                    if (lines[i + 1] == "#")                                // Если все вопросы закончились, то с помощью # и прыжка на количества строк на саму # закрываем процесс.
                                    {
                                        flag = 0;
                                        i = lines.Count();
                                    }
                                }
                            }

                            if (temp != "" && Number.Count() != 0 && Answer.Count() != 0 && flag == 0)           // Если все проверки проходят, то добавляем вопрос с ответами.
                            {
                                int[] k = new int[Number.Count()];
                                string[] s;
                                for (int j = 0; j < Number.Count(); j++)
                                    k[j] = Number[j];
                                s = new string[Answer.Count()];
                                for (int j = 0; j < Answer.Count(); j++)
                                    s[j] = Answer[j];
                                game.Add(new Quest(temp, k, s));            // Добавляем вопрос с ответами в коллекцию.

                                                                            //Далее необходимо очистить временные файлы для добавления следующих ответов и вопросов.
                                temp = "";
                                flag = 0;
                                Number.Clear();
                                Answer.Clear();
                            }
                        }
                    }
                }
            }
            else Logs.LogError(DateTime.Now + " Отсутствует файл game.txt", GetType().Name, MethodBase.GetCurrentMethod().Name);  // Если нет файла, то запись об этом в лог-файл.
            return game;
        }


        [WhatIs("Инициализация вопросов по рубрике \"Смешанная\"")]
        public List<Quest> InitMix()                            // Метод для инициализации вопросов по рубрике "Смешанная" из файла.
        {
            mix.Clear();
            InitLiteracy();                                    // Вызываем метод для инициализации вопросов по рубрике "Буквоедство".
            foreach (var i in literacy)                            // Из коллекции literacy сохраняем вопрос с ответами в коллекцию.
                mix.Add(new Quest(i.Question, i.Number, i.Answer));

            InitGame();                                       // Вызываем метод для инициализации вопросов по рубрике "Игры".
            foreach (var i in game)                                // Из коллекции game сохраняем вопрос с ответами в коллекцию.
                mix.Add(new Quest(i.Question, i.Number, i.Answer));

            Random rnd = new Random();
            // Ordering by a random key per element shuffles the list. The Random instance is
            // created once here, so all keys come from the same sequence.
            mix = mix.OrderBy(n => rnd.Next()).ToList();        // Вопросы перемешиваем в случайном порядке.
            // The list is capped at 20. For 35 loaded questions, RemoveRange(20, 15) keeps the
            // first 20 of the shuffled order; with 20 or fewer, nothing is removed.
            if (mix.Count > 20)
                mix.RemoveRange(20, mix.Count - 20);            // Выбираем первые 20 вопросов и делаем на них викторину.
            return mix;
        }

        [WhatIs("Выбор рубрики викторины пользователем")]
        public void ChoiceQuiz(ref int exit, string loginEnter, string ownNameQuiz) // Метод для выбора рубрики викторины.
        {
            int flag = 0;
            do
            {
                flag = 0;
                Clear();
                WriteLine("\tВ И К Т О Р И Н А\n");
                WriteLine("Введите номер рубрики и нажмите Enter:\n1 - Буквоедство\n2 - Игры\n3 - Смешанная\n4 - " + ownNameQuiz + "\n5 - выход в предыдущее меню");
                // int.TryParse leaves 0 for non-numeric or out-of-range text, so such input also
                // reaches the default branch.
                int.TryParse(ReadLine(), out int choice);
                switch (choice) // Запускаем необходимый метод в соответствии с выбором.
                {
                    case 1:
                        InitLiteracy();
                        LiteracyQuiz(ref exit, loginEnter);
                        break;
                    case 2:
                        InitGame();
                        GameQuiz(ref exit, loginEnter);
                        break;
                    case 3:
                        InitMix();
                        MixQuiz(ref exit, loginEnter);
                        break;
                    case 4:
                        // own is filled only by InitOwn, Create or Edit. An empty list means no
                        // custom topic exists yet, so the user is sent to the separate tool
                        // instead of getting an empty quiz.
                        if (own.Count == 0)
                        {
                            WriteLine("Для создания этой рубрики войдите в специальную утилиту.\nНажмите Enter.");
                            ReadLine();
                        }
                        else OwnQuiz(ref exit, loginEnter, ownNameQuiz);
                        break;
                    case 5:
                        exit = 1;
                        break;
                    default:
                        WriteLine("Некорректный выбор. Нажмите Enter.");
                        ReadLine();
                        flag = 1;
                        break;
                }
            } while (flag != 0);
        }

        [WhatIs("Вывод вопросов для рубрики \"Буквоедство\" и получение ответов от пользователя")]
        public void LiteracyQuiz(ref int exit, string loginEnter) // Метод для вывода вопросов для рубрики "Буквоедство" и получения ответов от пользователя.
        {
            Clear();
            WriteLine("\tВ И К Т О Р И Н А\n");
            WriteLine("Рубрика \"Буквоедство\"\n");
            int result = 0;
            int numerator = 0;
            foreach (var i in literacy) // Выводим по очреди с помощью run-on цикла вопросы и варианты ответов.
            {
                int check = 0;
                WriteLine($"---Вопрос №{++numerator} из {literacy.Count()}---");
                i.ShowQuest();
                Write("Введите один или несколько номеров подряд для ответа: ");
                string choice = ReadLine(); // Обрабатываем ответы пользователя.
                // An answer counts as correct if its text contains "+" anywhere, not only at the
                // start. q is a deferred query, so it is evaluated again each time it is
                // enumerated or counted below.
                var q = i.Answer.Where(p => p.Contains("+")); // Отбираем только правильные ответы, помеченные знаком "+".
                // Each typed character is compared with an answer number's text, so only answers
                // numbered 1 to 9 can be chosen. "10" is read as the two choices "1" and "0".
                foreach (var str in q)
                    for (int j = 0; j < i.Answer.Count(); j++)
                        for (int k = 0; k < choice.Length; k++)
                            if (choice[k].ToString() == i.Number[j].ToString())
                                if (str == i.Answer[j]) // Обрабатываем ответы пользователя - запись в check, если цифра является правильным ответом.
                                {
                                    // check counts the pairs where a typed character matches the
                                    // number of a correct answer.
                                    check++;
                                }

                // A point needs both the match count and the input length to equal the number of
                // correct answers. For example, if answers 1 and 3 are correct, "13" and "31" each
                // give check 2 and length 2, so both score. "1" gives length 1 and does not score,
                // "134" gives length 3 and does not score, and "11" repeats a digit and does not
                // score.
                if (check == q.Count() && choice.Length == q.Count() && choice.Distinct().Count() == choice.Length) // Если число цифр в check таково, что все правильные ответы совпадают - то их запись в result.
                    result++;
                WriteLine();
            }
            WriteLine($"Количество правильных ответов: {result} из {literacy.Count()}");     // Вывод результата в виде числа - results/количеству вопросов.
            WriteLine("\nНажмите Enter");
            ReadLine();

            // The new score is added before the file is read. It is therefore the first of its
            // score group in the list, and the stable sort below keeps it ahead of saved rows with
            // the same score.
            results.Clear();
            results.Add(new Results(loginEnter, "Буквоедство", result.ToString())); // Добавляем результат прохождения в неупорядоченную коллекцию результатов.
            WriteLine("Нажмите Enter");
            // Обрабатываем коллекцию всех результатов, выводим по убыванию и сохраняем.
            XmlDocument xDoc = new XmlDocument();
            // If Results.xml does not exist, nothing is shown. The new score is still written by
            // WriteResult below, which creates the file.
            if (File.Exists("Results.xml")) // Если существует файл результатов, то работаем...
            {
                Results temp = new Results();
                xDoc.Load("Results.xml");
                int flag = 0;
                // ReadXML appends every saved result to the same results field that already holds
                // the new score.
                ReadXML(xDoc.DocumentElement, temp, ref flag);
                Clear();
                WriteLine("\tВ И К Т О Р И Н А\n");
                // The sort is descending by the numeric score. int.Parse throws if any saved
                // Result is not an integer. OrderByDescending is stable, so rows with equal scores
                // keep their previous order.
                results = results.OrderByDescending(x => int.Parse(x.Result)).ToList();
                List<Results> another = new List<Results>(); // Убираем из вывода результатов дублирующие строки.
                // results[0] always exists here, because the new score was added just above.
                another.Add(new Results(results[0].NamePerson, results[0].NameQuiz, results[0].Result));
                for (int i = 1; i < results.Count(); i++)
                {
                    // Because && binds tighter than ||, a row is kept if its person or topic
                    // differs from the row before it, or if its score differs and its topic is not
                    // "Пустая". Only neighbours are compared, so a repeat separated by another row
                    // stays. For example, after sorting, rows (ann, Игры, 5), (ann, Игры, 5),
                    // (bob, Игры, 5) become the first and third rows.
                    if (!(results[i].NamePerson == results[i - 1].NamePerson && results[i].NameQuiz == results[i - 1].NameQuiz) || results[i].Result != results[i - 1].Result && results[i].NameQuiz != "Пустая") another.Add(new Results(results[i].NamePerson, results[i].NameQuiz, results[i].Result)); // Добавляем, если строка не повторяет предыдущую.
                }
                // The reduced list replaces results, so the rows dropped here are also left out
                // when WriteResult rewrites the file.
                results = another;
                WriteLine("\nТаблица всех пользователей:\n");
                int count = 0;
                foreach (var data in results)
                {
                    // Every row with this login, topic and score gets the marker. Earlier equal
                    // results of the same user are marked too, unless the neighbour check above
                    // dropped them.
                    if (data.NamePerson == loginEnter && data.NameQuiz == "Буквоедство" && data.Result == result.ToString()) // Если дошли до строки текущего пользователя, то выводим с пометкой.
                    {
                        Write($"{++count} ");
                        data.ShowResult();
                        WriteLine(" <------ ВАШЕ МЕСТО");
                    }
                    else
                    {
                        Write($"{++count} ");
                        data.ShowResult();
                        WriteLine();
                    }
                }
                WriteLine("\nНажмите Enter.");
            }
            else Logs.LogError(DateTime.Now + " Отсутствует файл Users.xml", GetType().Name, MethodBase.GetCurrentMethod().Name);
            // This runs whether or not the file existed. It overwrites Results.xml with the whole
            // results list: the deduplicated merged list when the file was read, or only the
            // new score when it was not.
            WriteResult();
            ReadLine();
            exit = 1;
        }


        [WhatIs("Вывод вопросов для рубрики \"Игры\" и получение ответов от пользователя")]
        public void GameQuiz(ref int exit, string loginEnter)     // Метод для вывода вопросов для рубрики "Игры" и получения ответов от пользователя.
        {
            Clear();
            WriteLine("\tВ И К Т О Р И Н А\n");
            WriteLine("Рубрика \"Игры\"\n");
            int result = 0;
            int numerator = 0;
            foreach (var i in game) // Выводим по очреди с помощью run-on цикла вопросы и варианты ответов.
            {
                int check = 0;
                WriteLine($"---Вопрос №{++numerator} из {game.Count()}---");
                i.ShowQuest();
                Write("Введите один или несколько номеров подряд для ответа: ");
                string choice = ReadLine(); // Обрабатываем ответы пользователя.
                // Here too, any answer text containing "+" is correct, and q is evaluated again on
                // each use.
                var q = i.Answer.Where(p => p.Contains("+")); // Отбираем только правильные ответы, помеченные знаком "+".
                foreach (var str in q)
                    for (int j = 0; j < i.Answer.Count(); j++)
                        for (int k = 0; k < choice.Length; k++)
                            if (choice[k].ToString() == i.Number[j].ToString())
                                if (str == i.Answer[j]) // Обрабатываем ответы пользователя - запись в check, если цифра является правильным ответом.
                                {
                                    check++;
                                }

                // A point needs exact agreement: the count of typed correct numbers and the input
                // length must both equal the number of correct answers.
                if (check == q.Count() && choice.Length == q.Count() && choice.Distinct().Count() == choice.Length) // Если число цифр в check таково, что все правильные ответы совпадают - то их запись в result.
                    result++;
                WriteLine();
            }
            WriteLine($"Количество правильных ответов: {result} из {game.Count()}");     // Вывод результата в виде числа - results/количеству вопросов.
            WriteLine("\nНажмите Enter");
            ReadLine();

            // The new score goes in before the saved ones are merged, so it leads its score group
            // after the stable sort.
            results.Clear();
            results.Add(new Results(loginEnter, "Игры", result.ToString())); // Добавляем результат прохождения в неупорядоченную коллекцию результатов.
            WriteLine("Нажмите Enter");
            // Обрабатываем коллекцию всех результатов, выводим по убыванию и сохраняем.
            XmlDocument xDoc = new XmlDocument();
            if (File.Exists("Results.xml")) // Если существует файл результатов, то работаем...
            {
                Results temp = new Results();
                xDoc.Load("Results.xml");
                int flag = 0;
                ReadXML(xDoc.DocumentElement, temp, ref flag);
                Clear();
                WriteLine("\tВ И К Т О Р И Н А\n");
                results = results.OrderByDescending(x => int.Parse(x.Result)).ToList();
                List<Results> another = new List<Results>(); // Убираем из вывода результатов дублирующие строки.
                another.Add(new Results(results[0].NamePerson, results[0].NameQuiz, results[0].Result));
                for (int i = 1; i < results.Count(); i++)
                {
                    // A row is dropped only when it repeats the previous row's person and topic
                    // and also either has the same score or has the topic "Пустая".
                    if (!(results[i].NamePerson == results[i - 1].NamePerson && results[i].NameQuiz == results[i - 1].NameQuiz) || results[i].Result != results[i - 1].Result && results[i].NameQuiz != "Пустая") another.Add(new Results(results[i].NamePerson, results[i].NameQuiz, results[i].Result)); // Добавляем, если строка не повторяет предыдущую.
                }
                results = another;
                WriteLine("\nТаблица всех пользователей:\n");
                int count = 0;
                foreach (var data in results)
                {
                    if (data.NamePerson == loginEnter && data.NameQuiz == "Игры" && data.Result == result.ToString()) // Если дошли до строки текущего пользователя, то выводим с пометкой.
                    {
                        Write($"{++count} ");
                        data.ShowResult();
                        WriteLine(" <------ ВАШЕ МЕСТО");
                    }
                    else
                    {
                        Write($"{++count} ");
                        data.ShowResult();
                        WriteLine();
                    }
                }
                WriteLine("\nНажмите Enter.");
            }
            else Logs.LogError(DateTime.Now + " Отсутствует файл Users.xml", GetType().Name, MethodBase.GetCurrentMethod().Name);
            // The file is rewritten from the merged and deduplicated list, or from the new score
            // alone if the file was missing.
            WriteResult();
            ReadLine();
            exit = 1;
        }


        [WhatIs("Смешивание вопросов из рубрик \"Буквоедство\" и \"Игры\" и получение ответов от пользователя")]
        public void MixQuiz(ref int exit, string loginEnter)       // Метод для смешивания вопросов из рубрик "Буквоедство" и "Игры" и получения ответов от пользователя.
        {
            Clear();
            WriteLine("\tВ И К Т О Р И Н А\n");
            WriteLine("Викторина по темам \"Буквоедство\" и \"Игры\"\n");
            int result = 0;
            int numerator = 0;
            foreach (var i in mix) // Выводим по очреди с помощью run-on цикла вопросы и варианты ответов.
            {
                int check = 0;
                WriteLine($"---Вопрос №{++numerator} из {mix.Count()}---");
                i.ShowQuest();
                Write("Введите один или несколько номеров подряд для ответа: ");
                string choice = ReadLine(); // Обрабатываем ответы пользователя.
                // The same rules apply: any "+" in the text marks a correct answer, and only
                // single-digit answer numbers can be typed.
                var q = i.Answer.Where(p => p.Contains("+")); // Отбираем только правильные ответы, помеченные знаком "+".
                foreach (var str in q)
                    for (int j = 0; j < i.Answer.Count(); j++)
                        for (int k = 0; k < choice.Length; k++)
                            if (choice[k].ToString() == i.Number[j].ToString())
                                if (str == i.Answer[j]) // Обрабатываем ответы пользователя - запись в check, если цифра является правильным ответом.
                                {
                                    check++;
                                }

                // A point is given only when the typed digits hit exactly the correct answers'
                // count and the input has no extra characters.
                if (check == q.Count() && choice.Length == q.Count() && choice.Distinct().Count() == choice.Length) // Если число цифр в check таково, что все правильные ответы совпадают - то их запись в result.
                    result++;
                WriteLine();
            }
            WriteLine($"Количество правильных ответов: {result} из {mix.Count()}");     // Вывод результата в виде числа - results/количеству вопросов.

            WriteLine("\nНажмите Enter");
            ReadLine();

            // Added before the merge, so after the stable sort it comes first among equal scores.
            results.Clear();
            results.Add(new Results(loginEnter, "Смешанная", result.ToString())); // Добавляем результат прохождения в неупорядоченную коллекцию результатов.
            WriteLine("Нажмите Enter");
            // Обрабатываем коллекцию всех результатов, выводим по убыванию и сохраняем.
            XmlDocument xDoc = new XmlDocument();
            if (File.Exists("Results.xml")) // Если существует файл результатов, то работаем...
            {
                Results temp = new Results();
                xDoc.Load("Results.xml");
                int flag = 0;
                ReadXML(xDoc.DocumentElement, temp, ref flag);
                Clear();
                WriteLine("\tВ И К Т О Р И Н А\n");
                results = results.OrderByDescending(x => int.Parse(x.Result)).ToList();
                List<Results> another = new List<Results>(); // Убираем из вывода результатов дублирующие строки.
                another.Add(new Results(results[0].NamePerson, results[0].NameQuiz, results[0].Result));
                for (int i = 1; i < results.Count(); i++)
                {
                    // Only adjacent duplicates of person and topic with an equal score (or with
                    // the topic "Пустая") are removed.
                    if (!(results[i].NamePerson == results[i - 1].NamePerson && results[i].NameQuiz == results[i - 1].NameQuiz) || results[i].Result != results[i - 1].Result && results[i].NameQuiz != "Пустая") another.Add(new Results(results[i].NamePerson, results[i].NameQuiz, results[i].Result)); // Добавляем, если строка не повторяет предыдущую.
                }
                results = another;
                WriteLine("\nТаблица всех пользователей:\n");
                int count = 0;
                foreach (var data in results)
                {
                    if (data.NamePerson == loginEnter && data.NameQuiz == "Смешанная" && data.Result == result.ToString()) // Если дошли до строки текущего пользователя, то выводим с пометкой.
                    {
                        Write($"{++count} ");
                        data.ShowResult();
                        WriteLine(" <------ ВАШЕ МЕСТО");
                    }
                    else
                    {
                        Write($"{++count} ");
                        data.ShowResult();
                        WriteLine();
                    }
                }
                WriteLine("\nНажмите Enter.");
            }
            else Logs.LogError(DateTime.Now + " Отсутствует файл Users.xml", GetType().Name, MethodBase.GetCurrentMethod().Name);
            // This saves the merged list back to Results.xml, replacing its contents.
            WriteResult();
            ReadLine();
            exit = 1;
        }


        [WhatIs("Считывание файла результатов прохождения викторины Results.xml")]
        private void ReadXML(XmlNode node, Results res, ref int flag)       // Метод для считывания файла результатов прохождения викторины Results.xml.
        {
            // The topic is stored as the attribute's name and the score as its value. If there are
            // several attributes, the last one wins.
            if (node.Name == "Результат")                                  // Когда доходим до ключевого имени файла - это и есть результат.
                if (node.Attributes != null)
                {
                    foreach (XmlAttribute attribute in node.Attributes)
                    {
                        // NameQuiz and Result are written onto the shared res object. A
                        // "Результат" element's attribute is read before its "Пользователь" child
                        // is visited, so the topic and score are set by the time the name arrives.
                        res.NameQuiz = XmlConvert.DecodeName(attribute.Name);
                        res.Result = attribute.Value;
                        // Записываем в результаты.
                    }
                }
            // This flag marks that the next text node is a user name. It is passed by ref, so the
            // setting reaches the recursive call for the child text node.
            if (node.Name == "Пользователь") flag = 1;              // Признак того, что это пользователь - добавляем в результаты.
            if (node.Name == "#text" && flag == 1)                    // Признак того, что файл валидный - добавляем в результаты.
            {
                // A text node has no children, so recursion stops here. The entry is added just
                // below, within this same call.
                res.NamePerson = node.Value;                        // Записываем в результаты.
            }
            else
            {
                if (node.HasChildNodes)
                {
                    foreach (XmlNode childnode in node.ChildNodes)
                    {
                        ReadXML(childnode, res, ref flag);
                    }
                }
            }

            // This fires as soon as all three fields are set and flag is 1, which happens right
            // after the user name is read. Resetting flag to 0 stops the enclosing calls from
            // adding the same entry again as the recursion unwinds.
            if (res.NamePerson != null && res.NameQuiz != null && res.Result != null && flag == 1) // Все поля результата заполнены.
            {
                results.Add(new Results(res.NamePerson, res.NameQuiz, res.Result)); // Добавляем результат в коллекцию.
                // This only rebinds the local parameter. The caller's object keeps its old values
                // until the next "Результат" and user text overwrite them, and flag alone prevents
                // a second add.
                res = new Results();
                flag = 0;                                 // Флаг, чтобы результат взялся из пользователя.
            }
        }


        [WhatIs("Запись результатов прохождения викторины в файл Results.xml")]
        public void WriteResult()                   // Метод для записи результатов прохождения викторины в файл.
        {
            XmlTextWriter xWrite = null;
            try
            {
                xWrite = new XmlTextWriter("Results.xml", System.Text.Encoding.Unicode);    // Создаём объект для записи.
                // Indented output is only for readability. ReadXML would add nothing for the
                // whitespace text nodes between elements, because flag is 0 at those points.
                xWrite.Formatting = Formatting.Indented;          // Строка будет сдвигаться с помощью табуляции пропорционально её уровню в имени файла, что позволяет визуализировать файл.
                xWrite.WriteStartDocument();                     // Документ начинается.
                xWrite.WriteStartElement("Результаты");                // Начинается дочерний элемент Результаты.
                foreach (var data in results)                    // Заполняем каждый элемент имени файла.
                {
                    xWrite.WriteStartElement("Результат");             // Начинаем элемент результат.
                    // The topic name becomes an XML attribute name, so it is encoded into a valid
                    // XML name (a space becomes "_x0020_"), and ReadXML decodes it back.
                    xWrite.WriteAttributeString(XmlConvert.EncodeLocalName(data.NameQuiz), data.Result);      // Пишем в атрибут Результат рубрику и цифру.
                    xWrite.WriteElementString("Пользователь", data.NamePerson);     // Таг Пользователь, затем его имя.
                    xWrite.WriteEndElement();                      // Закрываем.
                }
                xWrite.WriteEndElement();                        // Закрываем результаты.
                Logs.LogInfo(DateTime.Now + " Результаты прохождения викторины записаны в файл Results.xml", GetType().Name, MethodBase.GetCurrentMethod().Name);
            }
            catch (Exception exc)
            {
                WriteLine(exc.Message);
                Logs.LogError(DateTime.Now + " Не удаётся записать файл Results.xml", GetType().Name, MethodBase.GetCurrentMethod().Name);  // Если не удаётся записать файл, то запись об этом в лог-файл.
            }
            finally
            {
                // Closing in finally releases the file even after a failed write. Any part written
                // before the failure is left in the file.
                xWrite?.Close();
            }
        }

        [WhatIs("Вывод пользователей в порядке убывания результатов и максимум 20 шт")]
        public void TOP20(ref int exit, string ownNameQuiz) // Метод для вывода пользователей в порядке убывания результатов и максимум 20 шт.
        {
            Clear();
            XmlDocument xDoc = new XmlDocument();
            if (File.Exists("Results.xml")) // Если существует файл результатов, то работаем...
            {
                Results temp = new Results();
                xDoc.Load("Results.xml");
                int flag = 0;
                results.Clear();
                ReadXML(xDoc.DocumentElement, temp, ref flag);
            }
            else Logs.LogError(DateTime.Now + " Отсутствует файл Users.xml", GetType().Name, MethodBase.GetCurrentMethod().Name);
            int got = 0;
            do
            {
                Clear();
                WriteLine("\tВ И К Т О Р И Н А\n");
                WriteLine("Выберите категорию, по которой нужно сделать выборку:\n1 - Буквоедство\n2 - Игры\n3 - Смешанная\n4 - " + ownNameQuiz + "\n5 - Вернуться в предыдущее меню");
                int.TryParse(ReadLine(), out int choice_top);
                Clear();
                WriteLine("\tВ И К Т О Р И Н А\n");
                WriteLine("TOP-20 пользователей с лучшими результатами:\n");
                switch (choice_top)
                {
                    case 1:
                        var temp1 = results.Where(p => p.NameQuiz == "Буквоедство");
                        // The query is materialised with ToList, so the ElementAt calls below
                        // index a list instead of filtering and sorting the results once per row.
                        temp1 = temp1.OrderByDescending(x => int.Parse(x.Result)).ToList();
                        // At exactly 20 or more rows, only the first 20 are printed. Below that,
                        // every row is printed with the same numbering.
                        if (temp1.Count() >= 20) // Если больше 20, то выводим 20 первых.
                        {
                            for (int i = 0; i < 20; i++)
                            {
                                Write($"{i + 1} ");
                                temp1.ElementAt(i).ShowResult();
                                WriteLine();
                            }
                        }
                        else
                        {
                            int count = 0;
                            foreach (var data in temp1) // Если меньше 20, то выводим всех, сколько есть.
                            {
                                Write($"{++count} ");
                                data.ShowResult();
                                WriteLine();
                            }
                        }
                        WriteLine("\nНажмите Enter.");
                        ReadLine();
                        got = 1;
                        break;
                    case 2:
                        var temp2 = results.Where(p => p.NameQuiz == "Игры");
                        temp2 = temp2.OrderByDescending(x => int.Parse(x.Result)).ToList();
                        if (temp2.Count() >= 20)
                        {
                            for (int i = 0; i < 20; i++)
                            {
                                Write($"{i + 1} ");
                                temp2.ElementAt(i).ShowResult();
                                WriteLine();
                            }
                        }
                        else
                        {
                            int count = 0;
                            foreach (var data in temp2)
                            {
                                Write($"{++count} ");
                                data.ShowResult();
                                WriteLine();
                            }
                        }
                        WriteLine("\nНажмите Enter.");
                        ReadLine();
                        got = 1;
                        break;
                    case 3:
                        var temp3 = results.Where(p => p.NameQuiz == "Смешанная");
                        temp3 = temp3.OrderByDescending(x => int.Parse(x.Result)).ToList();
                        if (temp3.Count() >= 20)
                        {
                            for (int i = 0; i < 20; i++)
                            {
                                Write($"{i + 1} ");
                                temp3.ElementAt(i).ShowResult();
                                WriteLine();
                            }
                        }
                        else
                        {
                            int count = 0;
                            foreach (var data in temp3)
                            {
                                Write($"{++count} ");
                                data.ShowResult();
                                WriteLine();
                            }
                        }
                        WriteLine("\nНажмите Enter.");
                        ReadLine();
                        got = 1;
                        break;
                    case 4:
                        // The custom topic is matched by its current name, so results saved under
                        // an earlier name are not listed.
                        var temp4 = results.Where(p => p.NameQuiz == ownNameQuiz);
                        temp4 = temp4.OrderByDescending(x => int.Parse(x.Result)).ToList();
                        if (temp4.Count() >= 20)
                        {
                            for (int i = 0; i < 20; i++)
                            {
                                Write($"{i + 1} ");
                                temp4.ElementAt(i).ShowResult();
                                WriteLine();
                            }
                        }
                        else
                        {
                            int count = 0;
                            foreach (var data in temp4)
                            {
                                Write($"{++count} ");
                                data.ShowResult();
                                WriteLine();
                            }
                        }
                        WriteLine("\nНажмите Enter.");
                        ReadLine();
                        got = 1;
                        break;
                    case 5:
                        // Choice 5 is the only way out of this loop. Invalid input and every
                        // listing set got to 1 and show the menu again.
                        got = 0;
                        exit = 1;
                        break;
                    default:
                        WriteLine("Некорректный выбор. Нажмите Enter."); // Если команда не опознана, то...
                        ReadLine();
                        got = 1;
                        break;
                }
            } while (got != 0);
        }


        [WhatIs("Просмотр пользователем всех своих результатов")]
        public void OwnRes(ref int exit, string loginEnter)    // Метод для просмотра пользователем всех своих результатов.
        {
            Clear();
            WriteLine("\tВ И К Т О Р И Н А\n");
            WriteLine("Результаты викторин пользователя " + loginEnter + ":\n");
            XmlDocument xDoc = new XmlDocument();
            if (File.Exists("Results.xml")) // Если существует файл результатов, то работаем...
            {
                Results temp = new Results();
                xDoc.Load("Results.xml");
                int flag = 0;
                results.Clear();
                ReadXML(xDoc.DocumentElement, temp, ref flag);
            }
            else Logs.LogError(DateTime.Now + " Отсутствует файл Users.xml", GetType().Name, MethodBase.GetCurrentMethod().Name);

            // This is a deferred query over the results field, evaluated once by the foreach
            // below.
            var my_res = results.Where(p => p.NamePerson == loginEnter);
            int count = 0;
            foreach (var data in my_res)
            {
                Write($"{++count} ");
                data.ShowResult();
                WriteLine();
            }
            WriteLine("\nНажмите Enter.");
            ReadLine();
            exit = 1;
        }


        [WhatIs("Создание собственной викторины")]
        public void Create(ref int exit)    // Метод для создания собственной викторины.
        {
            Write("Введите название рубрики: ");
            string ownNameQuiz = ReadLine();
            Write("Сколько будет вопросов? ");
            // A count of 0 adds no questions, but own.txt is still rewritten with whatever own
            // already holds.
            int count;
            while (!int.TryParse(ReadLine(), out count))
                Write("Сколько будет вопросов? ");
            int[] n = null;
            string[] s = null;
            for (int i = 0; i < count; i++)
            {
                Write($"\nВведите {i + 1} вопрос: ");
                string ansquest = ReadLine();
                Write("Введите количество ответов: ");
                int amount;
                while (!int.TryParse(ReadLine(), out amount))
                    Write("Введите количество ответов: ");
                n = new int[amount];
                for (int j = 0; j < amount; j++)
                {
                    // Answers are always numbered from 1 upward, so a question with more than 9
                    // answers has numbers that cannot be typed as a single character in the quiz.
                    n[j] = j + 1;
                }
                WriteLine("Вводите варианты ответов через Enter, правильный ответ вначале помечайте знаком \"+\" и не дублируйте ответы: ");
                s = new string[amount];
                for (int j = 0; j < amount; j++)
                {
                    Write($"{j + 1}-й ответ: ");
                    s[j] = ReadLine();
                }
                // The new questions are appended to any already in own, and the whole list is
                // written below.
                own.Add(new Quest(ansquest, n, s));     // Когда все ответы на вопрос введены, элемент добавляется в коллекцию собственной викторины.
            }

            // FileMode.Create truncates any existing own.txt, so the file always matches own
            // exactly.
            using (FileStream fstream = new FileStream("own.txt", FileMode.Create))       // Открываем файл.
            {
                using (StreamWriter str = new StreamWriter(fstream, Encoding.Unicode))            // Открываем поток для записи на кириллице.
                {
                    foreach (var data in own)                                                // Записываем по очереди вопросы, номера и ответы, в конце пишем название рубрики.
                    {
                        str.WriteLine(data.Question);
                        for (int i = 0; i < data.Number.Count(); i++)
                        {
                            str.WriteLine(data.Number[i]);
                            str.WriteLine(data.Answer[i]);
                        }
                    }
                    // The "#" line ends the questions for the parser. The line after it is the
                    // topic name, which InitOwn takes from the file's last line.
                    str.WriteLine("#");
                    str.WriteLine(ownNameQuiz);
                }
            }
            exit = 1;
        }


        [WhatIs("Редактирование собственной викторины")]
        public void Edit(ref int exit, ref string ownNameQuiz)    // Метод для редактирования собственной викторины.
        {
            Write("Введите название рубрики вместо " + ownNameQuiz + " без пробелов, спецсимволов и, не начиная с цифры: ");
            ownNameQuiz = ReadLine(); // Ввод названия рубрики.
            Clear();
            WriteLine("\tВ И К Т О Р И Н А\n");
            WriteLine("Рубрика " + ownNameQuiz + "\n");
            int flag = 1;
            do
            {
                Clear();
                WriteLine("Выберите действие и нажмите Enter:\n1 - изменить существующие вопросы/ответы\n2 - добавить новые вопросы/ответы\n3 - удалить лишние вопросы/ответы\n4 - вернуться в предыдущее меню");
                int.TryParse(ReadLine(), out int choice);
                switch (choice)
                {
                    case 1:
                        Clear();
                        WriteLine("Выводим существующие вопросы/ответы:");
                        int numerator = 0;
                        foreach (var i in own)
                        {
                            WriteLine($"---Вопрос №{++numerator} из {own.Count()}---");
                            i.ShowQuest(); // Выводим старые вопросы/ответы.
                        }
                        WriteLine("=======================================");
                        Write("Введите номер вопроса, который хотите изменить: ");
                        int.TryParse(ReadLine(), out int new_change); // Обрабатываем ввод пользователя.
                        // Numbers outside 1..own.Count, or text that is not a number, change
                        // nothing, but the "changed" message is still shown.
                        if (new_change > 0)
                        {
                            for (int i = 0; i < own.Count; i++)
                                if (new_change == i + 1)
                                {
                                    // The question is removed and a new one is inserted at the
                                    // same index, so the numbering of the other questions is kept.
                                    // Since new_change is then no longer equal to any later i + 1,
                                    // the loop replaces only once.
                                    own.RemoveAt(i); // Удаляем старый вопрос с ответами, чтобы заменить новым.
                                    Write($"\nВведите {i + 1} вопрос: "); // Начинаем вводить новый вопрос.
                                    string ansquest = ReadLine();
                                    Write("Введите количество ответов: ");
                                    int amount;
                                    while (!int.TryParse(ReadLine(), out amount))
                                        Write("Введите количество ответов: ");
                                    int[] n = new int[amount];
                                    for (int j = 0; j < amount; j++)
                                    {
                                        n[j] = j + 1;
                                    }
                                    WriteLine("Вводите варианты ответов через Enter, правильный ответ вначале помечайте знаком \"+\" и не дублируйте ответы: ");
                                    string[] s = new string[amount];
                                    for (int j = 0; j < amount; j++)
                                    {
                                        Write($"{j + 1}-й ответ: ");
                                        s[j] = ReadLine();
                                    }
                                    own.Insert(i, new Quest(ansquest, n, s)); // Вставляем новый.
                                }
                        }
                        Clear();
                        WriteLine("Выводим новые вопросы/ответы:");
                        numerator = 0;
                        foreach (var i in own)
                        {
                            WriteLine($"---Вопрос №{++numerator} из {own.Count()}---");
                            i.ShowQuest(); // Выводим измененные вопросы/ответы.
                        }
                        WriteLine("=======================================");
                        WriteLine("Ваш вопрос успешно изменён. Нажмите Enter.");
                        ReadLine();
                        break;

                    case 2:
                        Clear();
                        Write($"\nВведите вопрос: ");
                        string ansquest_2 = ReadLine();
                        Write("Введите количество ответов: ");
                        int amount_2;
                        while (!int.TryParse(ReadLine(), out amount_2))
                            Write("Введите количество ответов: ");
                        int[] n2 = new int[amount_2];
                        for (int j = 0; j < amount_2; j++)
                        {
                            n2[j] = j + 1;
                        }
                        WriteLine("Вводите варианты ответов через Enter, правильный ответ вначале помечайте знаком \"+\" и не дублируйте ответы: ");
                        string[] s2 = new string[amount_2];
                        for (int j = 0; j < amount_2; j++)
                        {
                            Write($"{j + 1}-й ответ: ");
                            s2[j] = ReadLine();
                        }
                        own.Add(new Quest(ansquest_2, n2, s2)); // Добавление нового вопроса с ответами.
                        Clear();
                        WriteLine("Выводим изменённые вопросы/ответы:");
                        numerator = 0;
                        foreach (var i in own)
                        {
                            WriteLine($"---Вопрос №{++numerator} из {own.Count()}---");
                            i.ShowQuest(); // Вывод вопросов с ответами.
                        }
                        WriteLine("=======================================");
                        WriteLine("Ваш вопрос успешно добавлен. Нажмите Enter.");
                        ReadLine();
                        break;

                    case 3:
                        Clear();
                        WriteLine("Выводим существующие вопросы/ответы:");
                        numerator = 0;
                        foreach (var i in own)
                        {
                            WriteLine($"---Вопрос №{++numerator} из {own.Count()}---");
                            i.ShowQuest(); // Вывод вопросов с ответами.
                        }
                        WriteLine("=======================================");
                        Write("Введите номер вопроса, который хотите удалить: ");
                        int.TryParse(ReadLine(), out int new_change_2);
                        // After RemoveAt, later items shift down while i keeps growing, so no
                        // second item matches and only one question is removed.
                        for (int i = 0; i < own.Count; i++)
                            if (new_change_2 == i + 1)
                                own.RemoveAt(i);  // Удаление вопроса с заданным номером.
                        Clear();
                        WriteLine("Выводим существующие вопросы/ответы:");
                        numerator = 0;
                        foreach (var i in own)
                        {
                            WriteLine($"---Вопрос №{++numerator} из {own.Count()}---");
                            i.ShowQuest(); // Вывод вопросов с ответами.
                        }
                        WriteLine("=======================================");
                        WriteLine("Ваш вопрос успешно удалён. Нажмите Enter.");
                        ReadLine();
                        break;
                    case 4:
                        flag = 0;
                        break;
                    default:
                        WriteLine("Некорректный выбор. Нажмите Enter.");
                        ReadLine();
                        break;
                }
            } while (flag != 0);

            // The file is rewritten even if nothing was changed, and it carries the name entered
            // at the start of this method.
            using (FileStream fstream = new FileStream("own.txt", FileMode.Create))       // Открываем файл.
            {
                using (StreamWriter str = new StreamWriter(fstream, Encoding.Unicode))            // Открываем поток для записи на кириллице.
                {
                    foreach (var data in own)                                                // Записываем по очереди вопросы, номера и ответы, в конце пишем название рубрики.
                    {
                        str.WriteLine(data.Question);
                        for (int i = 0; i < data.Number.Count(); i++)
                        {
                            str.WriteLine(data.Number[i]);
                            str.WriteLine(data.Answer[i]);
                        }
                    }
                    str.WriteLine("#");
                    str.WriteLine(ownNameQuiz);
                }
            }

            exit = 1;
        }


        [WhatIs("Инициализация собственной викторины")]
        public List<Quest> InitOwn(ref string ownNameQuiz)    // Метод для инициализации собственной викторины.
        {
            string temp = "";
            List<int> Number = new List<int>();
            List<string> Answer = new List<string>();
            string path = "own.txt";
            if (File.Exists("own.txt"))
            {
                int flag = 0;
                using (FileStream fstream = new FileStream(path, FileMode.Open))     // Открываем файл для чтения.
                {
                    using (StreamReader str = new StreamReader(fstream, System.Text.Encoding.Unicode))      // Открываем поток и для чтения на кириллице.
                    {
                        List<string> lines = new List<string>();
                        lines.AddRange(str.ReadToEnd().Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries));
                        for (int i = 0; i < lines.Count(); i++)
                        {
                            if (flag == 0)
                            {
                                temp = lines[i];                          // Первая строка - это не число, это вопрос. Его мы сохраняем и делаем прыжок к следующей строке с помощью Flag.
                                flag = 1;
                            }
                            if (flag == 1)
                            {
                                if (int.TryParse(lines[i], out int number))    // Пытаемся выяснить, является ли значение строки переменной number целым числом - parse.
                                {
                                    Number.Add(number);                          // Номера ответов добавляем в Number.
                                    Answer.Add(lines[i + 1]);                  // Ответы добавляем в Answer.
                                    // The "#" line after the last answer stops the parsing. It
                                    // also guarantees that this index exists, because the topic
                                    // name follows the "#".
                                    if (!int.TryParse(lines[i + 2], out number))   // Если вслед за ответом идёт вопрос, то прыжка в переменную быть не должно.
                                        flag = 0;
                                    i++;

                                    if (lines[i + 1] == "#")                    // Если все вопросы закончились, то с помощью # и прыжка на количества строк на саму # закрываем процесс.
                                    {
                                        flag = 0;
                                        i = lines.Count();
                                    }
                                }
                            }
                            if (temp != "" && Number.Count() != 0 && Answer.Count() != 0 && flag == 0)   // Если все проверки проходят, то добавляем вопрос с ответами.
                            {
                                int[] k = new int[Number.Count()];
                                string[] s;
                                for (int j = 0; j < Number.Count(); j++)
                                    k[j] = Number[j];
                                s = new string[Answer.Count()];
                                for (int j = 0; j < Answer.Count(); j++)
                                    s[j] = Answer[j];
                                own.Add(new Quest(temp, k, s));  // Добавляем вопрос с ответами в коллекцию.

                                //Далее необходимо очистить временные файлы для добавления следующих ответов и вопросов.
                                temp = "";
                                flag = 0;
                                Number.Clear();
                                Answer.Clear();
                            }
                            // This runs on every pass but always reads the same line, the last
                            // non-empty one, which Create and Edit write as the topic name. If the
                            // file has no lines, the loop body never runs and the name is left
                            // unchanged.
                            ownNameQuiz = lines[lines.Count() - 1]; // Ввод названия рубрики.
                        }
                    }
                }
            }
            else
            {
                Logs.LogError(DateTime.Now + " Отсутствует файл own.txt", GetType().Name, MethodBase.GetCurrentMethod().Name);   // Если нет файла, то запись об этом в лог-файл.
            }
            return own;
        }

        [WhatIs("Вывод вопросов для рубрики \"Своя\" и получение ответов от пользователя")]
        public void OwnQuiz(ref int exit, string loginEnter, string ownNameQuiz)     // Метод для вывода вопросов для рубрики "Своя" и получения ответов от пользователя.
        {
            Clear();
            WriteLine("\tВ И К Т О Р И Н А\n");
            WriteLine("Рубрика " + ownNameQuiz + "\n");
            int result = 0;
            int numerator = 0;
            foreach (var i in own) // Выводим по очреди с помощью run-on цикла вопросы и варианты ответов.
            {
                int check = 0;
                WriteLine($"---Вопрос №{++numerator} из {own.Count()}---");
                i.ShowQuest();
                Write("Введите один или несколько номеров подряд для ответа: ");
                string choice = ReadLine(); // Обрабатываем ответы пользователя.
                // As in the built-in topics, correctness is marked by a "+" anywhere in the answer
                // text.
                var q = i.Answer.Where(p => p.Contains("+")); // Отбираем только правильные ответы, помеченные знаком "+".
                foreach (var str in q)
                    for (int j = 0; j < i.Answer.Count(); j++)
                        for (int k = 0; k < choice.Length; k++)
                            if (choice[k].ToString() == i.Number[j].ToString())
                                if (str == i.Answer[j]) // Обрабатываем ответы пользователя - запись в check, если цифра является правильным ответом.
                                {
                                    check++;
                                }

                // A point needs an exact match: the same number of correct hits as correct
                // answers, and no extra typed characters.
                if (check == q.Count() && choice.Length == q.Count() && choice.Distinct().Count() == choice.Length) // Если число цифр в check таково, что все правильные ответы совпадают - то их запись в result.
                    result++;
                WriteLine();
            }
            WriteLine($"Количество правильных ответов: {result} из {own.Count()}");     // Вывод результата в виде числа - results/количеству вопросов.
            WriteLine("\nНажмите Enter");
            ReadLine();

            // The score is stored under the current name. If the topic is renamed later, the rows
            // saved under the old name stay in the file under that old name.
            results.Clear();
            results.Add(new Results(loginEnter, ownNameQuiz, result.ToString())); // Добавляем результат прохождения в неупорядоченную коллекцию результатов.
            WriteLine("Нажмите Enter");
            // Обрабатываем коллекцию всех результатов, выводим по убыванию и сохраняем.
            XmlDocument xDoc = new XmlDocument();
            if (File.Exists("Results.xml")) // Если существует файл результатов, то работаем...
            {
                Results temp = new Results();
                xDoc.Load("Results.xml");
                int flag = 0;
                ReadXML(xDoc.DocumentElement, temp, ref flag);
                Clear();
                WriteLine("\tВ И К Т О Р И Н А\n");
                results = results.OrderByDescending(x => int.Parse(x.Result)).ToList();
                List<Results> another = new List<Results>(); // Убираем из вывода результатов дублирующие строки.
                another.Add(new Results(results[0].NamePerson, results[0].NameQuiz, results[0].Result));
                for (int i = 1; i < results.Count(); i++)
                {
                    // Adjacent rows with the same person, topic and score are collapsed, as in the
                    // other quizzes.
                    if (!(results[i].NamePerson == results[i - 1].NamePerson && results[i].NameQuiz == results[i - 1].NameQuiz) || results[i].Result != results[i - 1].Result && results[i].NameQuiz != "Пустая") another.Add(new Results(results[i].NamePerson, results[i].NameQuiz, results[i].Result)); // Добавляем, если строка не повторяет предыдущую.
                }
                results = another;
                WriteLine("\nТаблица всех пользователей:\n");
                int count = 0;
                foreach (var data in results)
                {
                    if (data.NamePerson == loginEnter && data.NameQuiz == ownNameQuiz && data.Result == result.ToString()) // Если дошли до строки текущего пользователя, то выводим с пометкой.
                    {
                        Write($"{++count} ");
                        data.ShowResult();
                        WriteLine(" <------ ВАШЕ МЕСТО");
                    }
                    else
                    {
                        Write($"{++count} ");
                        data.ShowResult();
                        WriteLine();
                    }
                }
                WriteLine("\nНажмите Enter.");
            }
            else Logs.LogError(DateTime.Now + " Отсутствует файл Own.xml", GetType().Name, MethodBase.GetCurrentMethod().Name);
            // Results.xml is overwritten with the merged list, which now includes this custom
            // topic's score.
            WriteResult();
            ReadLine();
            exit = 1;
        }

        private List<Quest> literacy = new List<Quest>();       // Вопросы рубрики "Буквоедство".
        private List<Quest> game = new List<Quest>();           // Вопросы рубрики "Игры".
        private List<Quest> mix = new List<Quest>();            // Вопросы рубрики "Смешанная".
        private List<Quest> own = new List<Quest>();            // Вопросы собственной рубрики.
        private List<Results> results = new List<Results>();    // Результаты прохождения викторин.
    }
}

/*
 * Manages user accounts stored in Users.xml in the working directory: registration, login checks,
 * and changes of password or birth date. Each User element holds one account in two attributes:
 * one whose name is the password and whose value is the email, and a Birthdate attribute. Lookups
 * walk the XML tree recursively. Writes go through the shared users list: Registration and
 * ProfileChange fill it from the file with ReadXML, change it, rewrite the whole file with
 * WriteXML and then clear it, so the list is empty between calls. A WhatIs attribute marks the
 * class and its methods with descriptive text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using user;

namespace profile
{
        /// <summary>
        /// Attribute that stores a descriptive text for a class or method and returns it from
        /// ToString with a fixed prefix.
        /// </summary>
        [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
        public class WhatIsAttribute: Attribute
        {
            /// <summary>
            /// Default text, kept when the parameterless constructor is used, as it is on Profile.
            /// </summary>
            private string info = "Класс для работы с профилями пользователей";
            public WhatIsAttribute() { }
            public WhatIsAttribute(string info)
            {
                try
                {
                    this.info = info;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    logs.Logs.LogError(DateTime.Now + " Не удаётся получить инфо для пользовательских атрибутов", this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
            }
            public override string ToString() => "Информация: " + info;
        }
        
        [WhatIs]
        class Profile
        {
            /// <summary>
            /// Reads a login and a password. A fixed built-in pair opens the utility (flag 3). Any
            /// other pair is checked against Users.xml, and on a match loginEnter is set and flag
            /// becomes 2. Setting exit to 0 ends the entry loop in Main. On any failure, exit and
            /// flag stay as they were, so the entry menu repeats.
            /// </summary>
            [WhatIs("Вход существующего пользователя в систему")]
            public void Enter(ref int exit, ref int flag, ref string loginEnter)
            {
                Console.Write("Введите логин - email: "); 
                string login = Console.ReadLine();
                Console.Write("Введите пароль: ");
                string password = Console.ReadLine();

                // The built-in pair is checked before the file is read, so it works even when
                // Users.xml is missing or empty.
                if (login == "admin" && password == "123456")
                {
                    Console.WriteLine("Вы вошли в утилиту создания и редактирования викторин.");
                    exit = 0;
                    flag = 3;
                }
                else
                {
                    // Both flags start at 0 because CheckLoginPassword only ever sets them to 1.
                    int checkLogin = 0, checkPassword = 0;
                    CheckLoginPassword(login, password, ref checkLogin, ref checkPassword);
                    if (checkLogin == 1 && checkPassword == 1)
                    {
                        Console.WriteLine("Вы успешно вошли. Нажмите Enter.");
                        // loginEnter changes only on a successful login, so a failed attempt keeps
                        // the previous value.
                        loginEnter = login;
                        logs.Logs.LogInfo(DateTime.Now + $" Вошёл в систему пользователь {loginEnter}", GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                        exit = 0;
                        flag = 2;

                        Console.ReadLine();
                    }
                    else if (checkLogin == 1 && checkPassword == 0)
                    {
                        logs.Logs.LogError(DateTime.Now + $" Неудачная попытка входа под пользователем {login} - неверный пароль", GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                        Console.WriteLine("Неверный пароль. Нажмите Enter.");
                        Console.ReadLine();
                    }
                    else if (checkLogin == 0)
                    {
                        logs.Logs.LogError(DateTime.Now + $" Неудачная попытка входа пользователя {login} - либо он не зарегистрирован, либо отсутствует файл Users.xml", GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                        Console.WriteLine("Такого пользователя не существует. Нажмите Enter.");
                        Console.ReadLine();
                    }
                }
            }

            /// <summary>
            /// Repeats the input form until the email, the password and the date all pass their
            /// checks. It then refuses an email that is already registered. Otherwise it loads
            /// every stored user, appends the new one and rewrites Users.xml. In all outcomes exit
            /// ends at 1, so Main's entry menu shows again.
            /// </summary>
            [WhatIs("Регистрация новых пользователей после проверки на существование или отсутствие такового")]
            public void Registration(ref int exit)
            {
                string emailPattern = @"^[\w!#$%&'*+\-/=?\^_`{|}~]+(\.[\w!#$%&'*+\-/=?\^_`{|}~]+)*@((([\-\w]+\.)+[a-zA-Z]{2,4})|(([0-9]{1,3}\.){3}[0-9]{1,3}))$";
                // The first character must be a letter, and there must be at least one digit, one
                // lowercase and one uppercase letter, with only letters and digits and at least 4
                // characters. "Abc1" passes; "1Abc" fails on its first character and "abc1" fails
                // for lack of an uppercase letter.
                string passwordPattern = @"^(?=[a-zA-Z])(?=.*\d)(?=.*[a-z])(?=.*[A-Z])[a-zA-Z0-9]{4,}$";
                Regex regexEmail = new Regex(emailPattern);
                Regex regexPassword = new Regex(passwordPattern);

                Console.WriteLine();
                string email, password, birthdate;

                do
                {
                    Console.Clear();
                    Console.WriteLine("\tВ И К Т О Р И Н А\n");
                    Console.WriteLine("Регистрация.");
                    Console.Write("Введите логин - e-mail: ");
                    email = Console.ReadLine();
                    Console.WriteLine();
                    Console.WriteLine("Введите пароль согласно следующих условий:\n" +
                        "Содержать обязательно символы латинского алфавита в верхнем и нижнем регистре\n" +
                        "Начинаться обязательно с символа латинского алфавита\n" +
                        "Содержать обязательно цифры\nНедопустимо вводить спецсимволы (*,.<>/\\?!@&^%$#(){}[])\")\n" +
                        "Минимальная длина 4 символа");
                    password = Console.ReadLine();
                    Console.Write("\nВведите дату рождения в формате дд.мм.гггг: ");
                    birthdate = Console.ReadLine();
                    DateTime dateValue;
                    // Parsed with the current culture's rules only to validate it; the birth date
                    // is stored exactly as typed.
                    bool dateTest = DateTime.TryParse(birthdate, out dateValue);

                    Console.WriteLine();

                    Console.WriteLine(regexEmail.IsMatch(email) ? "E-mail корректный" : "Некорректный e-mail!");
                    Console.WriteLine(regexPassword.IsMatch(password) ? "Пароль корректный" : "Некорректный пароль!");
                    Console.WriteLine(dateTest ? "Дата корректна" : "Некорректная дата!");

                    // Shows the retry message when any one of the three checks fails; the loop
                    // condition below repeats the same three checks.
                    if (!(regexEmail.IsMatch(email) && regexPassword.IsMatch(password)) || !dateTest)
                    {
                        Console.WriteLine("Повторите попытку. Нажмите Enter.");
                        logs.Logs.LogError(DateTime.Now + " Некорректно вводятся данные для регистрации", GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                    }
                    else Console.WriteLine("Нажмите Enter");

                    Console.ReadLine();
                }
                while (!regexEmail.IsMatch(email) || !regexPassword.IsMatch(password) || !DateTime.TryParse(birthdate, out _));

                int checkLogin = 0, checkPassword = 0;
                CheckLoginPassword(email, password, ref checkLogin, ref checkPassword);

                // Only the email decides whether the account is a duplicate; the password entered
                // has no effect here.
                if (checkLogin == 1)
                {
                    Console.WriteLine("Такой пользователь уже зарегистрирован! Нажмите Enter.");
                    logs.Logs.LogError(DateTime.Now + $" Попытка повторно зарегистрировать пользователя {email}", GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                    exit = 1;

                    Console.ReadLine();
                }
                else
                {
                    // WriteXML rewrites the whole file from the list, so existing users must be
                    // loaded first or they would be lost. If the file is missing, the new file
                    // holds only the new user.
                    XmlDocument xDoc = new XmlDocument();
                    if (File.Exists("Users.xml"))
                    {
                        xDoc.Load("Users.xml");
                        ReadXML(xDoc.DocumentElement);
                    }
                    else logs.Logs.LogError(DateTime.Now + " Отсутствует файл Users.xml", GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);

                    User userNew = new User(email, password, birthdate);
                    users.Add(userNew);
                    if (WriteXML())
                    {
                        logs.Logs.LogInfo(DateTime.Now + $" Добавлен новый пользователь {email}", GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                        Console.WriteLine("Пользователь успешно зарегистрирован! Нажмите Enter.");
                    }
                    // Emptied so that the next ReadXML into the shared list doesn't add the same
                    // users twice.
                    users.Clear();
                    exit = 1;
                    Console.ReadLine();
                }
            }

            /// <summary>
            /// Walks the tree recursively and adds a User to the shared list for each User element
            /// that has an attribute whose value contains "@" (its name is taken as the password)
            /// and a Birthdate attribute. Elements of other names are only descended into. An
            /// element missing any of the three values adds nothing.
            /// </summary>
            [WhatIs("Считывание файла User.xml и запись пользователей в коллекцию List")]
            void ReadXML(XmlNode node)
            {
                string email = "", password = "", birthdate = "";
                if (node.Name == "User")
                {
                    if (node.Attributes != null)
                    {
                        foreach (XmlAttribute attr in node.Attributes)
                        {
                            if (attr.Value.Contains("@"))
                            {
                                email = attr.Value;
                                password = attr.Name;
                            }
                            if (attr.Name == "Birthdate") birthdate = attr.Value;
                        }
                    }
                }
                else
                {
                    if (node.HasChildNodes)
                    {
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            ReadXML(childNode);
                        }
                    }
                }
                // Only a User element can fill these locals, so a call on any other element adds
                // nothing after its recursion.
                if (email != "" && password != "" && birthdate != "")
                {
                    User userNew = new User(email, password, birthdate);
                    users.Add(userNew);
                }
            }

            /// <summary>
            /// For a User element, sets checkLogin when some attribute value equals the email, and
            /// also sets checkPassword when that attribute's name equals the password. Other
            /// elements recurse into their children only while both flags are still 0. That test
            /// runs once on entering an element, so the remaining User siblings are still scanned
            /// after a match.
            /// </summary>
            [WhatIs("Проверка на существование логина и пары логин-пароль с возвратом соответствующего флага")]
            static void CheckNode(XmlNode node, string email, string password, ref int checkLogin, ref int checkPassword)
            {
                if (node.Name == "User")
                {
                    if (node.Attributes != null)
                    {
                        foreach (XmlAttribute attr in node.Attributes)
                        {
                            if (attr.Value == email) checkLogin = 1;
                            if (attr.Value == email && attr.Name == password) checkPassword = 1;
                        }
                    }
                }
                else
                {
                    if (node.HasChildNodes && checkLogin == 0 && checkPassword == 0)
                    {
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            CheckNode(childNode, email, password, ref checkLogin, ref checkPassword);
                        }
                    }
                }
            }
            /// <summary>
            /// Leaves both flags untouched when Users.xml is missing. A load or parse error is
            /// logged and printed instead of thrown, and the flags keep whatever was set before it.
            /// </summary>
            public void CheckLoginPassword(string email, string password, ref int checkLogin, ref int checkPassword)
            {
                try
                {
                    XmlDocument xDoc = new XmlDocument();
                    if (File.Exists("Users.xml"))
                    {
                        xDoc.Load("Users.xml");
                        CheckNode(xDoc.DocumentElement, email, password, ref checkLogin, ref checkPassword);
                    }
                }
                catch (Exception ex)
                {
                    logs.Logs.LogError(DateTime.Now + " Не удаётся считать файл Users.xml", GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                    Console.WriteLine(ex.Message);
                }
            }

            /// <summary>
            /// Overwrites Users.xml in UTF-16 with indentation: a Users root and one User element
            /// per list entry, with the password written as the attribute name and the email as its
            /// value. It returns true on success; on failure it logs, prints the message and
            /// returns false. The finally block closes the writer on both paths.
            /// </summary>
            [WhatIs("Запись пользователей в файл User.xml")]
            public bool WriteXML()
            {
                XmlTextWriter textWriter = null;
                try
                {
                    textWriter = new XmlTextWriter("Users.xml", Encoding.Unicode);
                    textWriter.Formatting = Formatting.Indented;
                    textWriter.WriteStartDocument();
                    textWriter.WriteStartElement("Users");
                    foreach (User user in users)
                    {
                        textWriter.WriteStartElement("User");
                        // This works as an attribute name because the password rule only lets
                        // through a letter followed by letters and digits, which is a valid XML
                        // name.
                        textWriter.WriteAttributeString(user.Password, user.Email);
                        textWriter.WriteAttributeString("Birthdate", user.Birthdate);
                        textWriter.WriteEndElement();
                    }
                    textWriter.WriteEndElement();
                    return true;
                }
                catch (Exception ex)
                {
                    logs.Logs.LogError(DateTime.Now + " Не удаётся записать файл Users.xml", GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                    Console.WriteLine(ex.Message);
                    return false;
                }
                finally
                {
                    if (textWriter != null)
                        textWriter.Close();
                }
            }

            /// <summary>
            /// Loads the logged-in user's data with ReadProfile and then offers to change the
            /// password or the birth date. An invalid entry sets exit to 1 and asks again, while a
            /// valid change or choice 3 ends the loop. When Users.xml is missing, no menu is shown
            /// at all.
            /// </summary>
            [WhatIs("Изменение пароля или даты рождения в пользователе")]
            public void ChangeUser(ref int exit, string loginEnter)
            {
                Console.Clear();
                Console.WriteLine("\tВ И К Т О Р И Н А\n");
                Console.WriteLine("Вы вошли в профиль.");

                XmlDocument xDoc = new XmlDocument();
                User user = new User();
                if (File.Exists("Users.xml"))
                {
                    xDoc.Load("Users.xml");
                    // If no User element matches loginEnter, the User keeps its null fields.
                    // ProfileChange then matches no entry, since it compares by email.
                    ReadProfile(xDoc.DocumentElement, loginEnter, ref user);

                    do
                    {
                        Console.WriteLine($"\nЧто хотите изменить:\n1 - пароль\n2 - дату рождения\n3 - вернуться в предыдущее меню");
                        int.TryParse(Console.ReadLine(), out int choice);
                        switch (choice)
                        {
                            case 1:
                                string passwordPattern = @"^(?=[a-zA-Z])(?=.*\d)(?=.*[a-z])(?=.*[A-Z])[a-zA-Z0-9]{4,}$";
                                Regex regexPassword = new Regex(passwordPattern);

                                Console.WriteLine("Введите пароль согласно следующих условий:\n" +
                                    "Содержать обязательно символы латинского алфавита в верхнем и нижнем регистре\n" +
                                    "Начинаться обязательно с символа латинского алфавита\n" +
                                    "Содержать обязательно цифры\nНедопустимо вводить спецсимволы (*,.<>/\\?!@&^%$#(){}[])\")\n" +
                                    "Минимальная длина 4 символа");
                                string password = Console.ReadLine();

                                Console.WriteLine(regexPassword.IsMatch(password) ? "Пароль корректный" : "Некорректный пароль!");

                                if (!regexPassword.IsMatch(password))
                                {
                                    logs.Logs.LogError(DateTime.Now + $" Некорректный пароль при смене инфо в профиле {loginEnter}", GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                                    exit = 1;
                                    Console.WriteLine("Повторите попытку. Нажмите Enter.");
                                }
                                else
                                {
                                    logs.Logs.LogInfo(DateTime.Now + $" Смена пароля пользователем {loginEnter}", GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                                    // ProfileChange reloads the file itself and decides which
                                    // field to update from the new value.
                                    ProfileChange(xDoc.DocumentElement, user, password);
                                    exit = 0;
                                }
                                Console.ReadLine();
                                break;
                            case 2:
                                Console.Write("\nВведите новую дату рождения в формате дд.мм.гггг: ");
                                DateTime dateValue;
                                string birthdate = Console.ReadLine();
                                bool dateTest = DateTime.TryParse(birthdate, out dateValue);

                                Console.WriteLine(dateTest ? "Дата корректна" : "Некорректная дата!");

                                if (!dateTest)
                                {
                                    logs.Logs.LogError(DateTime.Now + $" Некорректная дата при смене инфо в профиле {loginEnter}", GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                                    exit = 1;
                                    Console.WriteLine("Повторите попытку. Нажмите Enter.");
                                    Console.ReadLine();
                                }
                                else
                                {
                                    logs.Logs.LogInfo(DateTime.Now + $" Смена даты рождения пользователем {loginEnter} с {user.Birthdate} на {birthdate}", GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
                                    ProfileChange(xDoc.DocumentElement, user, birthdate);
                                    Console.ReadLine();
                                    exit = 0;
                                }
                                break;
                            case 3:
                                exit = 0;
                                break;
                            default:
                                Console.WriteLine("Некорректный выбор. Нажмите Enter.");
                                Console.ReadLine();
                                exit = 1;
                                break;
                        }
                    }
                    while (exit != 0);
                }
                // Resets exit to 1 after every path, so Main's user menu loop keeps running.
                exit = 1;
            }

            /// <summary>
            /// Same walk as ReadXML, except that the email and password are taken only from an
            /// attribute whose value equals loginEnter. Every User element's Birthdate is read, but
            /// only the matching element ends up with all three values. For that element it fills
            /// the given User and prints it.
            /// </summary>
            [WhatIs("Считывание файла User.xml на данные одного пользователя, который вошёл в викторину")]
            public void ReadProfile(XmlNode node, string loginEnter, ref User user)
            {
                string email = "", password = "", birthdate = "";
                if (node.Name == "User")
                {
                    if (node.Attributes != null)
                    {
                        foreach (XmlAttribute attr in node.Attributes)
                        {
                            if (attr.Value.Contains("@"))
                            {
                                if (loginEnter == attr.Value)
                                {
                                    email = attr.Value;
                                    password = attr.Name;
                                }
                            }
                            if (attr.Name == "Birthdate") birthdate = attr.Value;
                        }
                    }
                }
                else
                {
                    if (node.HasChildNodes)
                    {
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            ReadProfile(childNode, loginEnter, ref user);
                        }
                    }
                }

                if (email != "" && password != "" && birthdate != "")
                {
                    user.Email = email;
                    user.Password = password;
                    user.Birthdate = birthdate;
                    user.ShowUser();
                }
            }

            /// <summary>
            /// Loads every user into the shared list, updates each entry whose email matches the
            /// given user, rewrites the file and clears the list. The field to update is chosen by
            /// parsing: "01.02.2000" parses as a date and replaces the birth date, while "Abc1"
            /// doesn't and replaces the password.
            /// </summary>
            [WhatIs("Запись пользователей в файл User.xml с изменёнными паролем или датой рождения")]
            public void ProfileChange(XmlNode node, User user, string newValue)
            {
                XmlDocument xDoc = new XmlDocument();
                if (File.Exists("Users.xml"))
                {
                    xDoc.Load("Users.xml");
                    ReadXML(xDoc.DocumentElement);
                }
                else logs.Logs.LogError(DateTime.Now + " Отсутствует файл Users.xml", GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name);

                // Every entry with a matching email is updated, not only the first one.
                for (int i = 0; i < users.Count; i++)
                {
                    if (users[i].Email == user.Email)
                    {
                        DateTime dateValue;
                        if (DateTime.TryParse(newValue, out dateValue))
                            users[i].Birthdate = newValue;
                        else users[i].Password = newValue;
                    }
                }

                if (WriteXML())
                    Console.WriteLine("Данные успешно изменены! Нажмите Enter.");
                // Cleared after writing, as in Registration, so the shared list starts empty for
                // the next read.
                users.Clear();
            }
            /// <summary>
            /// List shared by ReadXML, WriteXML, Registration and ProfileChange, and filled only
            /// while one of those operations runs.
            /// </summary>
            List<User> users = new List<User>();
        }
    
}

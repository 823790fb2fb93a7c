/*
 * Holds one account's email, password and birth date as plain strings with get and set properties,
 * and prints them with ShowUser. Profile creates these from Users.xml attributes and writes them
 * back. The parameterless constructor leaves all three fields null until ReadProfile sets them.
 */
using System;

namespace user
{
    internal class User
    {
        private string email;
        private string password;
        private string birthdate;

        public User() { }
        public User(string login, string password, string birthdate)
        {
            this.email = login;
            this.password = password;
            this.birthdate = birthdate;
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        public string Birthdate
        {
            get { return birthdate; }
            set { birthdate = value; }
        }

        public void ShowUser()
        {
            Console.WriteLine($"Логин - e-mail: {email}\nПароль: {password}\nДата рождения: {birthdate}");
        }
    }
}
